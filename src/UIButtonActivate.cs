using UnityEngine;

/// <summary>
/// Simple script showing how it's possible to enable/disable the object the script is attached to, depending on the button's state.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// Sets a fixed state rather than toggling, so repeated clicks leave the target the same.
		if (target != null) NGUITools.SetActive(target, state);
	}
}
