/*
 * Abstract base for screens: subclasses implement Init and call onGoNext or onGoBack, which
 * SetGoNext and SetGoBack store.
 */
using UnityEngine;

public abstract class UIBase : MonoBehaviour
{
	public abstract void Init();

	public virtual void SetGoNext(GameEvent callBack)
	{
		this.onGoNext = callBack;
	}

	public virtual void SetGoBack(GameEvent callBack)
	{
		this.onGoBack = callBack;
	}

	protected GameEvent onGoNext;

	protected GameEvent onGoBack;
}
