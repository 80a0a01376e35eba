/*
 * Applies the saved mute setting in Start and registers OnMute as GameSave's mute callback, so
 * later toggles reach the mixer.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundMananger : MonoBehaviour
{
    [SerializeField]
    private AudioMixer audioMixer;

    // Use this for initialization
    private void Start()
    {
        OnMute(GameSave.Mute);
        GameSave.onMute = OnMute;
    }

    private void OnMute(bool t)
    {
        if (t == true)
        {
            // -80 dB on the MasterVolume mixer parameter silences the mix; 0 dB restores normal
            // volume.
            audioMixer.SetFloat("MasterVolume", -80);
        }
        else
        {
            audioMixer.SetFloat("MasterVolume", 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
