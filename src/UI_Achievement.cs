/*
 * Popup that replays the scale tween on its BG child each time it is enabled and labels its OK
 * button in Chinese or English from LocalizationManager.Language. Clicking the button resets the
 * tween to its start and hides the popup, so it is ready for the next OnEnable.
 */
using UnityEngine;

public class UI_Achievement : UIBase
{
    private GameObject button;
    private TweenScale tween;
    private GameObject yesButton;
    void OnEnable()
    {
        tween = transform.Find("BG").GetComponent<TweenScale>();
        tween.enabled = true;
    }
    void Start()
    {
        yesButton = transform.Find("BG/Button/OK").gameObject;
        button = transform.Find("BG/Button").gameObject;
        if (LocalizationManager.Language == "Chinese")
        {
            yesButton.GetComponent<UILabel>().text = "确定";
        }
        else {
            yesButton.GetComponent<UILabel>().text = "OK";
        }
        UIEventListener.Get(button).onClick = OnCloseUI;
    }

    private void OnCloseUI(GameObject go)
    {
        tween.ResetToBeginning();
        this.transform.gameObject.SetActive(false);
    }

    public override void Init()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
