/*
 * StateMachine holds one current IState. ChangeState(from) advances only when from is the current
 * state: it reads NextState, exits the current state and starts the next one with the previous
 * state. The app machine switches between lobby and game, and the game owns a nested machine that
 * runs NewGame, GamePlay and End, then either Reborn and back to GamePlay or GameOver. GameOver's
 * Stop fires the callback that moves the app back to the lobby. States often advance themselves by
 * calling ChangeState(this) inside InitState, so several transitions can chain within one call.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppStateMachine : StateMachine
{
    /// <summary>
    /// The lobby starts during construction, so its InitState, including opening UILobby, runs
    /// before the constructor returns.
    /// </summary>
    public AppStateMachine() { StartMachine(new StateLobby()); }
}

public abstract class AAppState : IState
{
    public AppStateMachine myStateMachine;
    protected UIBase uiControl;
    protected AAppState lastState;

    /// <summary>
    /// The cast throws InvalidCastException if the machine passed in is not an AppStateMachine.
    /// </summary>
    public void StartState(StateMachine stateMachine)
    {
        myStateMachine = (AppStateMachine)stateMachine;
        InitState();
    }
    public void StartState(IState lastState, StateMachine stateMachine)
    {
        // The previous state must also be an AAppState, or this cast throws.
        this.lastState = (AAppState)lastState;
        StartState(stateMachine);
    }
    public abstract void ExitState();
    public abstract IState NextState
    {
        get;
    }
    public abstract void InitState();
    public abstract void UpdateState();
    public void OpenUI(string UiName)
    {
        uiControl = UIMgr.Instance().OpenUi(UiName);
    }
    public void CloseUI(string UiName)
    {
        UIMgr.Instance().CloseUi(UiName);
    }
}

public class GameStateMachine : StateMachine
{
    GameEvent onFinish;

    /// <summary>
    /// Set when GameState_End offers a revive, so a second End in the same game skips the offer.
    /// Each new GameStateMachine starts with it false.
    /// </summary>
    internal bool haveReborn;
    public GameStateMachine(GameEvent onFinishCallBack)
    {
        // onFinish is assigned only after StartMachine returns, so a Stop reached during this
        // synchronous start would find it null and notify no one.
        StartMachine(new GameState_NewGame());//第一步
        onFinish = onFinishCallBack;
    }
    /// <summary>
    /// Clearing onFinish after the call makes repeated Stop calls notify only once.
    /// </summary>
    internal void Stop()
    {
        if (onFinish != null)
        {
            onFinish(); onFinish = null;
        }
    }
}
public abstract class AGameState : IState
{
    public GameStateMachine myStateMachine;
    protected UIBase uiControl;
    protected AGameState lastState;

    public void StartState(StateMachine stateMachine)
    {
        myStateMachine = (GameStateMachine)stateMachine;
        InitState();
    }
    public void StartState(IState lastState, StateMachine stateMachine)
    {
        this.lastState = (AGameState)lastState;
        StartState(stateMachine);
    }

    public abstract void ExitState();
    public abstract IState NextState { get; }
    public abstract void InitState();
    public abstract void UpdateState();

    public void OpenUI(string UiName)
    {
        uiControl = UIMgr.Instance().OpenUi(UiName);
    }
    public void CloseUI(string UiName)
    {
        UIMgr.Instance().CloseUi(UiName);
    }



}
public class StateGame : AAppState
{
    GameStateMachine subMachine;

    public StateGame()
    {


    }

    override public IState NextState
    {
        get { return new StateLobby(); }
    }

    public override void InitState()
    {

        // Building the sub-machine runs NewGame and, through it, GamePlay's InitState right away.
        subMachine = new GameStateMachine(GameOver);

        Debug.Log("进入游戏");
    }
    public override void ExitState()
    {
        // Each of these six kinds must have an entry in the achievement table, or SetAchievement
        // throws. This runs before the lobby's InitState, so rewards earned in the game are queued
        // before the lobby checks them.
        AchievementManager.Instance().SetAchievement(AchievementType.Reborn,GameSave.Reborn);
        AchievementManager.Instance().SetAchievement(AchievementType.Best, GameSave.Best);
        AchievementManager.Instance().SetAchievement(AchievementType.Begin, GameSave.Begin);
        AchievementManager.Instance().SetAchievement(AchievementType.Explode, GameSave.Explode);
        AchievementManager.Instance().SetAchievement(AchievementType.Merge, GameSave.Merge);
        AchievementManager.Instance().SetAchievement(AchievementType.TotalScore, GameSave.TotalScore);
    }

    public override void UpdateState()
    {
        subMachine.Update();
    }
    void UploadScoreBack(bool success)
    {


    }
    public void WillReborn()
    {

    }

    /// <summary>
    /// Passed to the sub-machine as its finish callback. ChangeState(this) has an effect only while
    /// this StateGame is the current app state.
    /// </summary>
    public void GameOver()
    {
        myStateMachine.ChangeState(this);
    }

}
public class StateLobby : AAppState
{
    StateMachine MyStateMathine;

    public StateLobby()
    {
    }

    override public IState NextState
    {
        get
        {
            return new StateGame();
        }
    }

    public override void ExitState()
    {

        CloseUI("UILobby");
    }

    public override void UpdateState()
    {
    }

    void PlayGame()
    {
        // Given to the lobby UI as its go-next action, and it moves the app into StateGame.
        myStateMachine.ChangeState(this);
    }

    public override void InitState()
    {
        // Clears leftover balls before the lobby UI opens, then shows the tips UI if any
        // achievement rewards are waiting.
        BallEntityManager.Instance.Clean();
        OpenUI("UILobby");
        uiControl.Init();

        uiControl.SetGoNext(PlayGame);

        AchievementManager.Instance().OpenUiAchievement();


    }
}
public class GameState_End : AGameState
{
    IState next;
    public GameState_End()
    {

    }

    override public IState NextState
    {
        get { return next; }
    }

    public override void ExitState()
    {
        if (uiControl != null) CloseUI("UIGameResult");
    }

    /// <summary>
    /// This runs after the machine has already made this state current, so GoOver's
    /// ChangeState(this) inside InitState takes effect. A revive is offered only once per game, and
    /// only when AndroidSDK.interstitial equals "1"; otherwise the game ends at once.
    /// </summary>
    public override void InitState()
    {
        if (myStateMachine.haveReborn)
        {
            GoOver();
            return;
        }

        if (AndroidSDK.interstitial.Equals("1"))
        {
            OpenUI("UIGameResult");
            uiControl.Init();
            uiControl.SetGoBack(GoReborn);
            uiControl.SetGoNext(GoOver);
            myStateMachine.haveReborn = true;
        }
        else
        {
            GoOver();
        }

    }

    public override void UpdateState()
    {

    }
    void GoOver()
    {
        next = new GameState_GameOver(false);
        myStateMachine.ChangeState(this);
    }
    void GoReborn()
    {
        next = new GameState_Reborn();
        myStateMachine.ChangeState(this);
    }
}
public class GameState_GameOver : AGameState
{
    IState next;
    bool restart;

    float timeCount;
    bool done;
    /// <summary>
    /// Both callers here pass false. With true, GoEnd would start a new game in the same machine
    /// instead of stopping it.
    /// </summary>
    public GameState_GameOver(bool restart)
    {
        this.restart = restart;
    }

    override public IState NextState
    {
        get { return next; }
    }

    public override void ExitState()
    {

    }

    public override void InitState()
    {
        CloseUI("UIGame");

    }

    /// <summary>
    /// The first ball goes on the first frame, since timeCount starts at 0. With three balls in
    /// play, removals happen at about 0, 0.1 and 0.2 seconds, then a 1.5 second pause before GoEnd.
    /// Times are counted in whole frames.
    /// </summary>
    public override void UpdateState()
    {
        if (!done)
        {
            if (timeCount > 0)
                timeCount -= Time.deltaTime;
            else
            {
                if (BallEntityManager.Instance.InUseCount > 0)
                {
                    BallEntity be = BallEntityManager.Instance.GetInUse(0);
                    EffectManager.Instance.Blow(be.BallColor, be.transform.position);
                    BallEntityManager.Instance.Remove(be);

                    timeCount = 0.1f;
                    if (BallEntityManager.Instance.InUseCount == 0)
                        timeCount = 1.5f;
                }
                else
                {
                    done = true;
                    GoEnd();
                }
            }
        }
    }

    void GoEnd()
    {
        if (restart)
        {
            next = new GameState_NewGame();
            myStateMachine.ChangeState(this);
        }
        else { myStateMachine.Stop();
            AndroidSDK.Instance.Rate(null);
        }

    }
}
public class GameState_GamePlay : AGameState
{
    IState next;
    UIGame game;
    public GameState_GamePlay()
    {

    }

    override public IState NextState
    {
        get { return next; }
    }

    public override void ExitState()
    {

        game.CleanOnPause();
    }

    public override void InitState()
    {
        // GoEnd is handed to BallLauncher, which decides when play ends and then moves to
        // GameState_End.
        BallLauncher.Instance.SetActive(GoEnd);

        if (GameDefine.Banner_Switch)
        {
            Debug.Log("ShowBanner");
            AndroidSDK.Instance.CAll_ShowBannerAd();
        }

        game = (UIGame)UIMgr.Instance().OpenUi("UIGame");

        // The UIGame pause action leads to GameState_GameOver(false), which ends the round through
        // Stop.
        game.SetOnPause(GoRestart);
    }

    public override void UpdateState()
    {

    }

    void GoEnd()
    {

        next = new GameState_End();
        myStateMachine.ChangeState(this);
    }
    void GoRestart()
    {
        next = new GameState_GameOver(false);
        myStateMachine.ChangeState(this);
    }
}
public class GameState_NewGame : AGameState
{
    public GameState_NewGame() { }
    override public IState NextState
    {
        get { return new GameState_GamePlay(); }
    }
    public override void ExitState()
    {
    }
    public override void InitState()
    {
        // Counts a game start before setup; StateGame.ExitState later feeds this counter to the
        // Begin achievements.
        GameSave.Begin++;
        OpenUI("UIGame");
        uiControl.Init();
        BallLauncher.Instance.Init();
        GameRule.Instance.Init();
        int count = 5;
        List<BallColor> lstColor = GameRule.Instance.GetBalls(count);

        float angle = UnityEngine.Random.Range(0f, 180f);
        // With count 5, 10 * 5 / 2 is integer 25, so distance is about 7.96. The balls sit 72
        // degrees apart at height 1, with radius factors from 0.3 to 0.86, which is about 2.39 to
        // 6.85 units.
        float distance = 10 * count / 2 / Mathf.PI;
        for (int i = 0; i < count; i++)
        {
            BallEntity be = BallEntityManager.Instance.Creat(lstColor[i]);
            be.State = BallEntity.BallState.Free;
            be.transform.position = Vector3.up + Quaternion.Euler(0, angle + 360 * i / count, 0) * Vector3.forward * distance * (0.3f + 0.7f * i / count);
        }

        BallLauncher.Instance.AddClip(GameRule.Instance.GetBalls(15).ToArray(), BallLauncher.Instance.transform.position);

        // Moves straight on to GamePlay, so this state lasts only for this call.
        myStateMachine.ChangeState(this);
    }
    public override void UpdateState()
    {
    }
}
public class GameState_Reborn : AGameState
{

    public GameState_Reborn()
    {

    }

    override public IState NextState
    {
        get { return new GameState_GamePlay(); }
    }

    public override void ExitState()
    {

    }

    /// <summary>
    /// A revive adds GameDefine.Reborn_Ball_Num (5) balls to the launcher and counts the revive
    /// before play resumes.
    /// </summary>
    public override void InitState()
    {
        BallLauncher.Instance.AddClip(GameRule.Instance.GetBalls(GameDefine.Reborn_Ball_Num).ToArray(),BallLauncher.Instance.transform.position);
        GameSave.Reborn++;
        myStateMachine.ChangeState(this);
    }

    public override void UpdateState()
    {

    }
}
/// <summary>
/// A standalone timer that is not an IState. Because of the else-if chain, each UpdateState call
/// completes at most one step: if time jumps past 0.7 in a single frame, only the first step fires
/// then, and the rest fire on following frames.
/// </summary>
public class GameEndState
{
    float time;
    bool[] Switch = new bool[6];


    public GameEndState()
    {

    }


    public void InitState()
    {
        for (int i = 0; i < 6; i++)
        {
            Switch[i] = false;
        }
        time = 0;
    }

    public void UpdateState()
    {
        time += Time.deltaTime;
        if (time > 0.2 && Switch[0] == false)
        {
            Debug.Log("清红球");
            Switch[0] = true;
        }
        else if (time > 0.3 && Switch[1] == false)
        {
            Debug.Log("清黄球");
            Switch[1] = true;
        }
        else if (time > 0.4 && Switch[2] == false)
        {
            Debug.Log("清蓝球");
            Switch[2] = true;
        }
        else if (time > 0.5 && Switch[3] == false)
        {
            Debug.Log("清绿球");
            Switch[3] = true;
        }
        else if (time > 0.6 && Switch[4] == false)
        {
            Switch[4] = true;
            Debug.Log("清紫球");
        }
        else if (time > 2.6 && Switch[5] == false)
        {
            Switch[5] = true;

        }
    }
}

public class StateMachine
{
    public IState nowState = null;
    public IState lastState = null;
    public StateMachine()
    {

    }
    /// <summary>
    /// A null state is ignored. nowState is set before StartState, so a state that calls
    /// ChangeState(this) in its InitState is already current.
    /// </summary>
    public void StartMachine(IState state)
    {
        if (state != null)
        {
            nowState = state;
            state.StartState(this);
        }
    }
    /// <param name="fromState">参数为进入下一个状态的执行状态</param>
    public void ChangeState(IState fromState)
    {
        // Only the current state can advance the machine, so a late callback from a state that has
        // already exited is ignored.
        if (fromState == nowState)
        {
            // NextState is read once, since several states return a new object on each read. A
            // null result leaves the machine unchanged, as in GameState_End before a choice sets
            // next.
            IState next = nowState.NextState;
            if (next != null)
            {
                if (nowState != null)
                {
                    nowState.ExitState();  //执行退出当前方法
                }

                lastState = nowState;
                nowState = next;
                // StartState can call ChangeState itself, so transitions may nest inside this
                // call, as in NewGame starting GamePlay.
                nowState.StartState(lastState, this);
            }
        }
    }

    public void Update()
    {
        if (nowState != null)
        {
            nowState.UpdateState();
        }
        else
        {
            Debug.Log(this + ":nowState为空");
        }
    }
    public IState GetNowState(GameObject gameObject)
    {
        return nowState;
    }
}
