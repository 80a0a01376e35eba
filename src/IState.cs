/*
 * Contract for StateMachine states: start hooks, with or without the previous state, plus update,
 * exit and the next state.
 */
using UnityEngine;

public interface IState
{
	IState NextState{ get; } 
	void StartState(StateMachine stateMachine);
	void StartState(IState lastState,StateMachine stateMachine);

	void UpdateState();
	void ExitState();
}
