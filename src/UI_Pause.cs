/*
 * Pause panel: enabling it hides the pause object and sets Time.timeScale to 0, and both close and
 * restart show the object again and restore the time scale to 1. Close calls onGoBack, while
 * restart calls onGoNext and then clears both callbacks, which happens only when onGoNext is set.
 * Init sets each toggle's On and Off children from GameSave and needs Awake to have found Shake
 * and Mute first. Clicking a toggle flips its GameSave value and mirrors it on the button.
 */
using UnityEngine;

public class UI_Pause : UIBase
{

    public GameObject pause;

    void Awake()
    {
        Shake = transform.Find("Top/Shake").gameObject;
        Mute = transform.Find("Top/Mute").gameObject;
        UIEventListener.Get(transform.Find("ButtonClose").gameObject).onClick = OnCloseClick;
        UIEventListener.Get(transform.Find("ButtonRestart").gameObject).onClick = OnRestartClick;
        UIEventListener.Get(Shake).onClick = OnOpenShake;
        UIEventListener.Get(Mute).onClick = OnMute;
    }

    void OnEnable()
    {
        pause.SetActive(false);
        Time.timeScale = 0;
    }

    private void OnCloseClick(GameObject obj)
    {
        pause.SetActive(true);
        Time.timeScale = 1;
        if(onGoBack!=null) { onGoBack(); }
    }
    private void OnRestartClick(GameObject obj)
    {
        pause.SetActive(true);
        Time.timeScale = 1;
        if (onGoNext != null) {
            onGoNext();
            onGoNext = null;
            onGoBack = null;
        }
    }
    GameObject Mute;
    GameObject Shake;
    public override void Init()
    {
        Shake.transform.Find("On").gameObject.SetActive(GameSave.Shake);
        Shake.transform.Find("Off").gameObject.SetActive(!GameSave.Shake);
        Mute.transform.Find("On").gameObject.SetActive(GameSave.Mute);
        Mute.transform.Find("Off").gameObject.SetActive(!GameSave.Mute);
    }
    public void OnOpenShake(GameObject Button)
    {
        if (GameSave.Shake)
        {
            GameSave.Shake = false;
        }
        else
        {
            GameSave.Shake = true;
        }

        Button.transform.Find("On").gameObject.SetActive(GameSave.Shake);
        Button.transform.Find("Off").gameObject.SetActive(!GameSave.Shake);
    }
    private void OnMute(GameObject Button)
    {
        // Setting GameSave.Mute saves immediately and raises onMute with the new value.
        if (GameSave.Mute)
        {
            GameSave.Mute = false;
        }
        else
        {
            GameSave.Mute = true;
        }

        Button.transform.Find("On").gameObject.SetActive(GameSave.Mute);
        Button.transform.Find("Off").gameObject.SetActive(!GameSave.Mute);
    }
}
