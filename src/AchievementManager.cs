/*
 * Loads achievement definitions from the "Config" text resource when the single lazily created
 * instance is built, and files each record twice: by achievement kind in table and by reward kind
 * in RewardTable. SetAchievement is then given a kind and a current counter. It walks that kind's
 * definitions, and for each threshold reached whose ID is not yet in GameSave.Achievement, it
 * writes to GameSave and queues the reward in Reward. OpenUiAchievement later opens the tips UI
 * when rewards are queued, and only while openUi is still true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchievementManager
{

    /// <summary>
    /// Records are keyed by matching their first column against AchievementType names, and each
    /// list keeps records in file order, so SetAchievement checks thresholds in that order.
    /// </summary>
    public Dictionary<AchievementType, List<Config>> table = new Dictionary<AchievementType, List<Config>>();
    /// <summary>
    /// Holds the same Reward objects as the Config entries in table, grouped by reward kind, so a
    /// change made through one dictionary is visible through the other.
    /// </summary>
    public Dictionary<type, List<Config.Reward>> RewardTable = new Dictionary<type, List<Config.Reward>>();
    static AchievementManager instance;
    /// <summary>
    /// Starts true and is cleared the first time OpenUiAchievement opens the tips UI; nothing in
    /// this class sets it back to true.
    /// </summary>
    public bool openUi = true;
    /// <summary>
    /// Grows by one for each reward granted in SetAchievement and is never cleared here, so from
    /// the first grant on it stays non-empty.
    /// </summary>
    public List<Config.Reward> Reward = new List<Config.Reward>();

    /// <summary>
    /// Any parse failure in LoadConfig escapes this constructor, so Instance() leaves instance null
    /// and the next call tries loading again.
    /// </summary>
    public AchievementManager()
    {
        LoadConfig();
    }

    public static AchievementManager Instance()
    {
        if(instance == null)
        {
            instance = new AchievementManager();
        }
        return instance;
    }

    private void LoadConfig()
    {
        // If no TextAsset named Config sits under a Resources folder, Load returns null and
        // reading .text throws.
        string text= Resources.Load<TextAsset>("Config").text;
        Debug.Log(text);
       
        // For example "A&B&" yields two records, because the empty piece after the trailing '&' is
        // dropped.
        string[] records = text.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);               //读取存储Config 对象的数组
        for (int k = 0; k < records.Length; k++)//每一个为一行数据
        {
            Config con = new Config();
            // Empty fields are dropped too, which would shift later columns left, so each record
            // needs seven non-empty fields: kind, ID, threshold, tips, reward type, reward ID and
            // reward value.
            string[] columns = records[k].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            
            con.Type = columns[0];
            // int.Parse throws on non-numeric text, which aborts the whole load, including records
            // that come after this one.
            con.ID = int.Parse(columns[1]);
            con.value = int.Parse(columns[2]);
            
            // The tips column holds two texts split by ';', with English first; a tips field
            // without ';' makes tips[1] throw when the language is Chinese.
            string[] tips = columns[3].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Language re-reads the system language on each access and returns only "Chinese" or
            // "English".
            if (LocalizationManager.Language == "Chinese")
            {
                con.rewards.tips = tips[1];
            }
           else
            {
                con.rewards.tips = tips[0];
            }
            
            
            
            con.rewards.type = columns[4];
            con.rewards.RewardId = int.Parse(columns[5]);
            con.rewards.value = columns[6];

            // The reward type is found by matching enum names, starting at type.trail and scanning
            // the next two values; if nothing matches, the loop leaves rewardType one past that
            // range and the reward is filed under that key.
            type rewardType = type.trail;
            for (; rewardType < type.trail + 3; rewardType++)
            {
                if (rewardType.ToString() == con.rewards.type)
                {
                    break;
                }
            }
            if (RewardTable.ContainsKey(rewardType) == false)
            {
                List<Config.Reward> newlist = new List<Config.Reward>()
                {
                    con.rewards
                 };
                RewardTable.Add(rewardType,newlist);

            }
            else
            {
                RewardTable[rewardType].Add(con.rewards);
            }
            // Kinds are matched by name among eight values starting at TotalScore; a record whose
            // name does not match any of them is filed under TotalScore + 8.
            AchievementType achievementType = AchievementType.TotalScore;
            for (; achievementType < AchievementType.TotalScore + 8; achievementType++)
            {
                if (achievementType.ToString() == con.Type)
                {
                    break;
                }
            }

            if(table.ContainsKey(achievementType)==false)
            {
                List<Config> newlist = new List<Config>()
                {
                    con
                  };
                table.Add(achievementType,newlist);


            }
            else
            {
                table[achievementType].Add(con);
            }
        }
    }


    /// <summary>
    /// type must be a key in table, or the indexer throws KeyNotFoundException. Each definition
    /// whose threshold is at most value qualifies: with TotalScore thresholds 500 and 2000 and
    /// value 2100, both qualify in one call.
    /// </summary>
    public void SetAchievement(AchievementType type,int value)
    {
        List<int> skinIds = new List<int>();
        List<int> tableIds = new List<int>();
        List<int> trailIds = new List<int>();

    
        foreach (Config con in table[type])
        {

            // The copy is rebuilt on every iteration, so the ID check sees any write to
            // GameSave.Achievement made for an earlier definition in this loop.
            List<int> achievements = new List<int>();
            foreach(int i in GameSave.Achievement)
            {
                achievements.Add(i);
            }

            if (value >= con.value)
            {
                if (!achievements.Contains(con.ID))
                {
					Debug.Log("打开获得成就");
                    Debug.Log(con.ID);
                    GameSave.Achievement = new int[] { con.ID };
                    // The reward type is compared as a raw string, so a type other than "ball",
                    // "table" or "trail" records the achievement but grants nothing.
                    switch (con.rewards.type)
                    {
                        case "ball":
                            {
                                // skinIds, tableIds and trailIds live only for this call, so they
                                // stop duplicate grants within a single call and nothing more.
                                if (!skinIds.Contains(con.rewards.RewardId))
                                {
                                    skinIds.Add(con.rewards.RewardId);
                                    Reward.Add(con.rewards);
                                    Debug.Log(con.rewards.RewardId);
                                    // GameSave.Skin receives only the IDs granted so far in this
                                    // call: two ball rewards 3 and 5 write {3} and then {3, 5}.
                                    GameSave.Skin = skinIds.ToArray();
                                    Debug.Log("获得球皮肤");
                                }
                            }
                            break;
                        case "table":
                            {
                                if (!tableIds.Contains(con.rewards.RewardId))
                                {
                                   tableIds.Add(con.rewards.RewardId);
                                  
                                    Reward.Add(con.rewards);
                                    GameSave.Table = tableIds.ToArray();
                                    Debug.Log("获得左面皮肤" + con.rewards.RewardId);
                                }
                            }
                            break;
                        case "trail":
                            {
                                if (!trailIds.Contains(con.rewards.RewardId))
                                {
                                    trailIds.Add(con.rewards.RewardId);
                                    Reward.Add(con.rewards);
                                    GameSave.Trail = trailIds.ToArray();
                                      Debug.Log("获得特效");
                                }
                            }
                            break;
                    }
                   

                }
                

            }
        }
    }
    /// <summary>
    /// Does nothing while Reward is empty. Otherwise it opens the tips UI once and clears openUi,
    /// so later calls open nothing.
    /// </summary>
    public void OpenUiAchievement()
    {
        if(Reward.Count!=0)
        {
            if(openUi==true)
            {
                GameObject tips = UIMgr.Instance().OpenUi("UI_Tips").gameObject;

                // Transform.Find looks up BG by name among the children; if no such child exists
                // it returns null and this line throws.
                tips.transform.Find("BG").gameObject.SetActive(true);

                openUi = false;
            }

        }
       
    }

	/// <summary>
	/// This nested Config is separate from the top-level Config class, and inside
	/// AchievementManager the bare name refers to this one. Reward.value is kept as text and is
	/// never parsed here.
	/// </summary>
	public class Config
	{
		public string Type;
		public int ID;
		public int value;
		public Reward rewards = new Reward();

        public class Reward
        {
            public string type;
            public int RewardId;
            public string value;
            public string tips;
        }
	}
}
