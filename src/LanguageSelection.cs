/*
 * Fills the attached NGUI popup list with the known localization languages and selects the current
 * one in Awake; Start then makes each selection set Localization.language.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}

	void Start () { EventDelegate.Add(mList.onChange, () => Localization.language = UIPopupList.current.value); }

	/// <summary>
	/// Refresh the text of all children labels.
	/// </summary>

	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}
	}
}
