using UnityEngine;

public class LocalizationText : MonoBehaviour
{
    public string key = " ";

    // Use this for initialization
    void Start()
    {
        // Looked up once at start; later language changes are not applied.
        GetComponent<UILabel>().text = LocalizationManager.GetInstance.GetValue(key);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
