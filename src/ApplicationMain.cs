/*
 * Creates the app state machine in Start, registers an empty Game Center init callback and ticks
 * the state machine every frame.
 */
using UnityEngine;

public class ApplicationMain : MonoBehaviour
{
    public AppStateMachine playSM;

    void Start()
    {
        playSM = new AppStateMachine();
        GameCenterManager.Instance.SetGameCenterInitCallBack(GameCenterSignBack);
    }

    private void GameCenterSignBack(bool success)
    {
    }

    private void OnApplicationFocus(bool focus)
    {
    }

    void Update()
    {
        playSM.Update();
    }
}
