/*
 * Customization screen with three tabs, table, ball and trail, each holding a grid of numbered
 * slots. Every time it is enabled it localizes the tab labels and lights or greys slots 2 to 8
 * from the saved unlock lists. It also wires each slot to its category's select handler when
 * unlocked, or to the reward pop-up when locked. Tab clicks show one grid and record the category
 * in GameSave.Instance.type, which the pop-up reads. Select handlers store the chosen slot number
 * in GameSave, and Update marks that slot each frame; saved unlock values are one less than slot
 * names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_SelectEffect : MonoBehaviour
{
	private void OnEnable()
	{
		// Each grid is a child named like its tab, so "table/table" is the slot grid under the
		// table tab.
		this.TSTable = base.transform.Find("table/table");
		this.TSSkin = base.transform.Find("ball/ball");
		this.TSTrail = base.transform.Find("trail/trail");
		if (LocalizationManager.Language == "Chinese")
		{
			this.TSSkin.parent.Find("Label").GetComponent<UILabel>().text = "皮肤";
			this.TSTrail.parent.Find("Label").GetComponent<UILabel>().text = "拖尾";
			this.TSTable.parent.Find("Label").GetComponent<UILabel>().text = "桌面";
		}
		else
		{
			this.TSSkin.parent.Find("Label").GetComponent<UILabel>().text = "Ball";
			this.TSTrail.parent.Find("Label").GetComponent<UILabel>().text = "Trail";
			this.TSTable.parent.Find("Label").GetComponent<UILabel>().text = "Table";
		}
		// Slots 0 and 1 are never greyed, matching the k <= 1 rule below that keeps them always
		// selectable.
		for (int i = 2; i < 9; i++)
		{
			this.MakeBlack(this.TSTable, i, GameSave.Table);
			this.MakeBlack(this.TSSkin, i, GameSave.Skin);
			this.MakeBlack(this.TSTrail, i, GameSave.Trail);
		}
		this.ReturnButton = base.transform.Find("Return").gameObject;
		UIEventListener.Get(this.ReturnButton).onClick =  ReturnLobby;
		// This order fixes j: 0 is table, 1 is ball, 2 is trail, and the branches below depend on
		// it.
		this.categories[0] = base.transform.Find("table").gameObject;
		this.categories[1] = base.transform.Find("ball").gameObject;
		this.categories[2] = base.transform.Find("trail").gameObject;
		for (int j = 0; j < this.categories.Length; j++)
		{
			UIEventListener.Get(this.categories[j]).onClick =  OnSelectCategory;
			List<GameObject> list = new List<GameObject>();
			// OnEnable runs on every opening, so the key and slot checks keep EffectList free of
			// duplicates and EffectList[tab][k] stays the slot named k.
			if (!this.EffectList.ContainsKey(this.categories[j]))
			{
				this.EffectList.Add(this.categories[j], list);
			}
			for (int k = 0; k < this.categories[j].transform.Find(this.categories[j].name).transform.childCount; k++)
			{
				// Slots are looked up by name, so the grid's children must be named 0 to
				// childCount - 1; a gap makes Find return null.
				GameObject slot = this.categories[j].transform.Find(this.categories[j].transform.name + "/" + k).gameObject;
				if (!this.EffectList[this.categories[j]].Contains(slot))
				{
					this.EffectList[this.categories[j]].Add(slot);
				}
				List<int> tableIds = new List<int>();
				foreach (int item in GameSave.Table)
				{
					tableIds.Add(item);
				}
				List<int> skinIds = new List<int>();
				foreach (int item in GameSave.Skin)
				{
					skinIds.Add(item);
				}
				List<int> trailIds = new List<int>();
				foreach (int item in GameSave.Trail)
				{
					trailIds.Add(item);
				}
				if (j == 0)
				{
					// Slot k is selectable when the save holds k - 1, and slots 0 and 1 always
					// are. For example, Table {4} makes table slot 5 selectable, while slot 6
					// opens the reward pop-up.
					if (tableIds.Contains(k - 1) || k <= 1)
					{
						// Plain assignment replaces the handler from the previous opening, so a
						// slot unlocked since then switches to selecting.
						UIEventListener.Get(this.EffectList [this.categories [j]][k]).onClick =  OnSelectTableSkin;
					}
					else
					{
						UIEventListener.Get( this.EffectList [this.categories [j]][k]).onClick =OpenUi_Achievement;
					}
				}
				else if (j == 1)
				{
					if (skinIds.Contains(k - 1) || k <= 1)
					{
						UIEventListener.Get(this.EffectList[this.categories[j]][k]).onClick =   OnSelectBallSkin;
					}
					else
					{
						UIEventListener.Get(this.EffectList[this.categories[j]][k]).onClick =  OpenUi_Achievement;
					}
				}
				else if (trailIds.Contains(k - 1) || k <= 1)
				{
					// Any j other than 0 or 1, which is the trail tab, lands in this branch.
					UIEventListener.Get(this.EffectList[this.categories[j]][k]).onClick =  OnSelectTrail;
				}
				else
				{
					UIEventListener.Get(this.EffectList[this.categories[j]][k]).onClick =  OpenUi_Achievement;
				}
			}
		}
	}

	/// <summary>
	/// unlocked holds saved unlock values, which are shifted by one to match slot names. For example,
	/// unlocked {2, 5} lights slots 3 and 6. The grid's name picks the palette, and any other name
	/// leaves the colours unchanged.
	/// </summary>
	public void MakeBlack(Transform grid, int index, int[] unlocked)
	{
		// Shifts each saved value up by one so it can be compared with slot numbers.
		List<int> list = new List<int>();
		for (int i = 0; i < unlocked.Length; i++)
		{
			list.Add(unlocked[i] + 1);
		}
		if (list.Contains(index))
		{
			Debug.Log(grid + "有的 东西");
			switch (grid.name)
			{
			case "table":
				Debug.Log("有的桌面" + index);
				// An unlocked slot's frame takes the tab's accent colour, the same one
				// OnSelectCategory gives the active tab, and its inner icon at index/index turns
				// white.
				grid.Find(index.ToString()).GetComponent<UISprite>().color = new Color(0.9019608f, 0.5803922f, 0.078431375f, 1f);
				grid.Find(index.ToString() + "/" + index).GetComponent<UISprite>().color = Color.white;
				break;
			case "ball":
				grid.Find(index.ToString()).GetComponent<UISprite>().color = new Color(0.11764706f, 0.7490196f, 0.77254903f, 1f);
				grid.Find(index.ToString() + "/" + index).GetComponent<UISprite>().color = Color.white;
				break;
			case "trail":
				grid.Find(index.ToString()).GetComponent<UISprite>().color = new Color(0.93333334f, 0.14117648f, 0.3647059f, 1f);
				grid.Find(index.ToString() + "/" + index).GetComponent<UISprite>().color = Color.white;
				break;
			}
		}
		else
		{
			Debug.Log(grid  + "没有的 东西");
			switch (grid.name)
			{
			case "table":
				Debug.Log("没有的桌面" + index);
				// A locked slot gets a grey frame and a darker grey icon, whose shade differs per
				// category.
				grid.Find(index.ToString()).GetComponent<UISprite>().color = new Color(0.5137255f, 0.5137255f, 0.5137255f, 1f);
				grid.Find(index.ToString() + "/" + index).GetComponent<UISprite>().color = new Color(0.33333334f, 0.33333334f, 0.33333334f, 1f);
				break;
			case "ball":
				grid.Find(index.ToString()).GetComponent<UISprite>().color = new Color(0.5137255f, 0.5137255f, 0.5137255f, 1f);
				grid.Find(index.ToString() + "/" + index).GetComponent<UISprite>().color = new Color(0.39607844f, 0.39607844f, 0.39607844f, 1f);
				break;
			case "trail":
				grid.Find(index.ToString()).GetComponent<UISprite>().color = new Color(0.5137255f, 0.5137255f, 0.5137255f, 1f);
				grid.Find(index.ToString() + "/" + index).GetComponent<UISprite>().color = new Color(0.23137255f, 0.23137255f, 0.23137255f, 1f);
				break;
			}
		}
	}

	/// <summary>
	/// The slot name minus 2 indexes the reward table of the current category, so slot 2 maps to
	/// reward 0. This relies on OnSelectCategory having set the type first.
	/// </summary>
	private void OpenUi_Achievement(GameObject go)
	{
		GameObject notice =
		 UIMgr.Instance().OpenUi("UI_Achievement").gameObject;
		// int.Parse throws if the slot's name is not a number; slots 0 and 1 never reach here
		// because they are always selectable.
		AchievementManager.Config.Reward reward = AchievementManager.Instance().RewardTable[GameSave.Instance.type][int.Parse(go.name) - 2];
		notice.transform.Find("BG/Skin").GetComponent<UISprite>().spriteName = reward.value;
		notice.transform.Find("BG/Tips").GetComponent<UILabel>().text = reward.tips;
	}

	private void ReturnLobby(GameObject go)
	{
		UIMgr.Instance().OpenUi("UILobby");
		UIMgr.Instance().CloseUi("UI_SelectEffect");
	}

	private void OnSelectCategory(GameObject go)
	{
		// If the tab's name matches no case, the colour stays default(Color), which is fully
		// transparent black.
		Color color = default(Color);
		go.transform.Find(go.name).gameObject.SetActive(true);
		switch (go.name)
		{
		case "ball":
			GameSave.Instance.type = type.ball;
			color = new Color(0.11764706f, 0.7490196f, 0.77254903f, 1f);
			break;
		case "trail":
			GameSave.Instance.type = type.trail;
			color = new Color(0.93333334f, 0.14117648f, 0.3647059f, 1f);
			break;
		case "table":
			GameSave.Instance.type = type.table;
			color = new Color(0.9019608f, 0.5803922f, 0.078431375f, 1f);
			break;
		}
		go.GetComponent<UISprite>().color = color;
		// Every other tab hides its grid and gets a darker shade of its own colour.
		foreach (GameObject category in this.categories)
		{
			if (go != category)
			{
				category.transform.Find(category.name).gameObject.SetActive(false);
				switch (category.name)
				{
				case "ball":
					color = new Color(0.03529412f, 0.23137255f, 0.23529412f, 1f);
					break;
				case "trail":
					color = new Color(0.28235295f, 0.043137256f, 0.105882354f, 1f);
					break;
				case "table":
					color = new Color(0.27058825f, 0.19607843f, 0.02745098f, 1f);
					break;
				}
				category.GetComponent<UISprite>().color = color;
			}
		}
	}

	public int RandomInt(int[] random)
	{
		List<int> list = new List<int>();
		foreach (int item in random)
		{
			list.Add(item);
		}
		// Slot 1 is always a candidate. Range with int bounds excludes the maximum, so each entry
		// is equally likely, and an empty input returns 1.
		if (!list.Contains(1))
		{
			list.Add(1);
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		return list[index];
	}

	private void OnSelectBallSkin(GameObject go)
	{
		// A slot named above 0 is stored as is, while slot 0 picks at random.
		if (int.Parse(go.name) > 0)
		{
			GameSave.NowSkin = int.Parse(go.name);
		}
		else
		{
			List<int> list = new List<int>();
			foreach (int item in GameSave.Skin)
			{
				list.Add(item + 1);
			}
			// Adding 1 here means RandomInt adds nothing more. For example, Skin {2, 5} gives {3,
			// 6, 1}, each with a one-third chance; if the save holds 0, slot 1 appears twice and
			// is twice as likely.
			list.Add(1);
			int nowSkin = this.RandomInt(list.ToArray());
			GameSave.NowSkin = nowSkin;
		}
	}

	private void OnSelectTableSkin(GameObject go)
	{
		if (int.Parse(go.name) > 0)
		{
			GameSave.NowTable = int.Parse(go.name);
		}
		else
		{
			List<int> list = new List<int>();
			foreach (int item in GameSave.Table)
			{
				list.Add(item + 1);
			}
			// Same random pick as for ball skins, over the unlocked table slots and slot 1.
			list.Add(1);
			int nowTable = this.RandomInt(list.ToArray());
			GameSave.NowTable = nowTable;
		}
	}

	private void OnSelectTrail(GameObject go)
	{
		if (int.Parse(go.name) > 0)
		{
			GameSave.NowTrail = int.Parse(go.name);
		}
		else
		{
			List<int> list = new List<int>();
			foreach (int item in GameSave.Trail)
			{
				list.Add(item + 1);
			}
			list.Add(1);
			int nowTrail = this.RandomInt(list.ToArray());
			GameSave.NowTrail = nowTrail;
		}
	}

	private void Update()
	{
		// Each frame only the selected slot among 1 to 8 shows its BG highlight. A saved value
		// outside that range hides all eight, and slot 0's BG is never touched.
		for (int i = 1; i < 9; i++)
		{
			if (GameSave.NowSkin != i)
			{
				this.TSSkin.Find(i + "/BG").gameObject.SetActive(false);
			}
			else
			{
				this.TSSkin.Find(GameSave.NowSkin + "/BG").gameObject.SetActive(true);
			}
			if (GameSave.NowTable != i)
			{
				this.TSTable.Find(i + "/BG").gameObject.SetActive(false);
			}
			else
			{
				this.TSTable.Find(GameSave.NowTable + "/BG").gameObject.SetActive(true);
			}
			if (GameSave.NowTrail != i)
			{
				this.TSTrail.Find(i + "/BG").gameObject.SetActive(false);
			}
			else
			{
				this.TSTrail.Find(GameSave.NowTrail + "/BG").gameObject.SetActive(true);
			}
		}
	}

	private Transform TSTable;

	private Transform TSSkin;

	private Transform TSTrail;

	private GameObject ReturnButton;

	private GameObject[] categories = new GameObject[3];

	/// <summary>
	/// Maps each tab to its slot objects in name order. It persists across openings, which the
	/// checks in OnEnable rely on.
	/// </summary>
	private Dictionary<GameObject, List<GameObject>> EffectList = new Dictionary<GameObject, List<GameObject>>();
}
