/*
 * Keeps the game's persistent state in Unity PlayerPrefs behind static properties that all go
 * through one lazily created GameSave instance, whose fields act only as in-session caches. Each
 * getter reloads its key when the key exists and otherwise returns the cached field, so a field's
 * initializer is the default on a fresh install. Setters update the field, write the key and call
 * PlayerPrefs.Save at once, and most of them skip the write when the value has not changed.
 * Unlocked trails, skins, tables and achievements are stored as '|'-joined id strings that the
 * setters only append to. Setting Score also offers the value to Best, which keeps only equal or
 * higher values.
 */
using System;
using System.Globalization;

using UnityEngine;

public class GameSave
{
    private static GameSave instance;

    /// <summary>
    /// Created on first use from any static property. Nothing is read from PlayerPrefs here; each
    /// property loads its own key when accessed.
    /// </summary>
    public static GameSave Instance{
        get{
            if (instance == null) {

                instance = new GameSave();

            }
            return instance;
        }
    }

    private DateTime now;
    /// <summary>
    /// Reading always deletes the key Now if it is present, while the date itself lives under
    /// NowDay. Without NowDay, the getter returns the cached field, which is default(DateTime)
    /// until it is set this session.
    /// </summary>
    internal static DateTime Today
    {
        get
        {
            if (PlayerPrefs.HasKey("Now"))
            {
                PlayerPrefs.DeleteKey("Now");
            }
            if (PlayerPrefs.HasKey("NowDay"))
            {
                // Stored with ToString and read with Parse, both in the invariant culture, so only
                // whole seconds survive the round trip.
                Instance.now = DateTime.Parse(PlayerPrefs.GetString("NowDay", DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            }
            return Instance.now;
        }
        // Writes on every assignment, even when the date is unchanged, in the invariant-culture
        // form that the getter parses.
        set
        {
            Instance.now = value;

            PlayerPrefs.SetString("NowDay", Instance.now.ToString(CultureInfo.InvariantCulture));

            PlayerPrefs.Save();
        }
    }

    private int rateTime;
    /// <summary>
    /// Defaults to 0 when the key is absent, and the setter writes unconditionally.
    /// </summary>
    public static int RateTime
    {
        get
        {
            if (PlayerPrefs.HasKey("RateTime"))
            {
                Instance.rateTime = PlayerPrefs.GetInt("RateTime", 0);
            }
            return Instance.rateTime;
        }
        set
        {
            Instance.rateTime = value;

            PlayerPrefs.SetInt("RateTime", Instance.rateTime);

            PlayerPrefs.Save();
        }
    }
    private int rewaring;
    /// <summary>
    /// Same pattern as RateTime under the key Rewaring, with a default of 0.
    /// </summary>
    internal static int Rewaring
    {
        get
        {
            if (PlayerPrefs.HasKey("Rewaring"))
            {
                Instance.rewaring = PlayerPrefs.GetInt("Rewaring");
            }
            return Instance.rewaring;
        }
        set
        {
            Instance.rewaring = value;

            PlayerPrefs.SetInt("Rewaring", Instance.rewaring);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Held only in memory on the shared instance and never written to PlayerPrefs, so each run
    /// starts at type.ball.
    /// </summary>
    public type type = type.ball;

    private int score;
    public static int Score
    {
        get
        {
            if (PlayerPrefs.HasKey("Score"))
            {
                Instance.score = PlayerPrefs.GetInt("Score");
            }
            return Instance.score;
        }
        // Compares against the cached field, which matches the stored value only once the getter
        // has run this session. On a change, the new score is also offered to Best: with Best at
        // 40, setting Score to 50 raises Best to 50, while setting it to 30 leaves Best at 40.
        set
        {
            if (Instance.score != value)
            {

                Instance.score = value;
                Best = value;
                PlayerPrefs.SetInt("Score", Instance.score);

                PlayerPrefs.Save();
            }
        }
    }


    private bool shake;
    public static bool Shake
    {
        // A missing key counts as 1, so shaking is on by default, and any stored value other than
        // 1 reads as off.
        get
        {
            int tem = 1;
            if (PlayerPrefs.HasKey("Shake"))
            {

                tem = PlayerPrefs.GetInt("Shake");
                Debug.Log(tem);
            }

            if (tem == 1)
            {
                Instance.shake = true;
                return Instance.shake;
            }
            else
            {
                Instance.shake = false;
                return Instance.shake;
            }
        }
        set
        {
            // Compares through the getter, so the check is made against PlayerPrefs; true is saved
            // as 1 and false as 0.
            if (Shake != value)
            {

                Instance.shake = value;

                int tem;
                if (Instance.shake)
                {
                    tem = 1;
                }
                else
                {
                    tem = 0;
                }
                PlayerPrefs.SetInt("Shake", tem);

                PlayerPrefs.Save();

            }
        }
    }

    private int nowSkin = 1;
    /// <summary>
    /// Starts at 1 rather than 0 when nothing is saved. NowTable and NowTrail follow the same
    /// pattern under the keys nowTable and nowTrail.
    /// </summary>
    public static int NowSkin
    {
        get
        {
            if (PlayerPrefs.HasKey("nowSkin"))
            {
                Instance.nowSkin = PlayerPrefs.GetInt("nowSkin");
            }
            return Instance.nowSkin;
        }
        set
        {
            if (Instance.nowSkin != value)
            {

                Instance.nowSkin = value;

                PlayerPrefs.SetInt("nowSkin", Instance.nowSkin);

                PlayerPrefs.Save();
            }
        }
    }

    private int nowTable = 1;
    public static int NowTable
    {
        get
        {
            if (PlayerPrefs.HasKey("nowTable"))
            {
                Instance.nowTable = PlayerPrefs.GetInt("nowTable");
            }
            return Instance.nowTable;
        }
        set
        {
            if (Instance.nowTable != value)
            {

                Instance.nowTable = value;

                PlayerPrefs.SetInt("nowTable", Instance.nowTable);

                PlayerPrefs.Save();
            }
        }
    }

    private int nowTrail = 1;
    public static int NowTrail
    {
        get
        {
            if (PlayerPrefs.HasKey("nowTrail"))
            {
                Instance.nowTrail = PlayerPrefs.GetInt("nowTrail");
            }
            return Instance.nowTrail;
        }
        set
        {
            if (Instance.nowTrail != value)
            {

                Instance.nowTrail = value;

                PlayerPrefs.SetInt("nowTrail", Instance.nowTrail);

                PlayerPrefs.Save();
            }
        }
    }

    private int best;
    public static int Best
    {
        get
        {
            if (PlayerPrefs.HasKey("Best"))
            {
                Instance.best = PlayerPrefs.GetInt("Best");
            }
            return Instance.best;
        }
        set
        {
            // Reads the stored best through the getter, so a lower value is ignored and Best never
            // drops through this setter, while an equal value is rewritten.
            if (Best <= value)
            {

                Instance.best = value;


                PlayerPrefs.SetInt("Best", Instance.best);

                PlayerPrefs.Save();
            }
        }
    }

    private int allScore;
    /// <summary>
    /// Stored under the key allScore. Merge, Explode, Begin and Reborn below use the same
    /// change-only write under their own keys, and all of them default to 0.
    /// </summary>
    public static int TotalScore
    {
        get
        {
            if (PlayerPrefs.HasKey("allScore"))
            {
                Instance.allScore = PlayerPrefs.GetInt("allScore");
            }
            return Instance.allScore;
        }
        set
        {
            if (Instance.allScore != value)
            {
                Instance.allScore = value;

                PlayerPrefs.SetInt("allScore", Instance.allScore);

                PlayerPrefs.Save();
            }
        }
    }

    private int mergeTime;
    public static int Merge
    {
        get
        {
            if (PlayerPrefs.HasKey("mergeTime"))
            {
                Instance.mergeTime = PlayerPrefs.GetInt("mergeTime");
            }
            return Instance.mergeTime;
        }
        set
        {
            if (Instance.mergeTime != value)
            {
                Instance.mergeTime = value;

                PlayerPrefs.SetInt("mergeTime", Instance.mergeTime);

                PlayerPrefs.Save();
            }
        }
    }



    private int explodeTime;
    public static int Explode
    {
        get
        {
            if (PlayerPrefs.HasKey("explodeTime"))
            {
                Instance.explodeTime = PlayerPrefs.GetInt("explodeTime");
            }
            return Instance.explodeTime;
        }
        set
        {
            if (Instance.explodeTime != value)
            {
                Instance.explodeTime = value;

                PlayerPrefs.SetInt("explodeTime", Instance.explodeTime);

                PlayerPrefs.Save();
            }
        }
    }

    private int beginGame;
    public static int Begin
    {
        get
        {
            if (PlayerPrefs.HasKey("beginGame"))
            {
                Instance.beginGame = PlayerPrefs.GetInt("beginGame");
            }
            return Instance.beginGame;
        }
        set
        {
            if (Instance.beginGame != value)
            {
                Instance.beginGame = value;

                PlayerPrefs.SetInt("beginGame", Instance.beginGame);

                PlayerPrefs.Save();
            }
        }
    }

    private int rebornTime;
    public static int Reborn
    {
        get
        {
            if (PlayerPrefs.HasKey("rebornTime"))
            {
                Instance.rebornTime = PlayerPrefs.GetInt("rebornTime");
            }
            return Instance.rebornTime;
        }
        set
        {
            if (Instance.rebornTime != value)
            {
                Instance.rebornTime = value;

                PlayerPrefs.SetInt("rebornTime", Instance.rebornTime);

                PlayerPrefs.Save();
            }
        }
    }


    public static int[] Trail
    {
        // Splits the stored string on '|' and skips empty pieces, which the setter's leading
        // separator always produces, so "|3|5" yields [3, 5]. A missing or empty key gives an
        // empty array, and a non-numeric piece makes int.Parse throw.
        get
        {
            string tem = string.Empty;
            if (PlayerPrefs.HasKey("trail"))
            {
                tem = PlayerPrefs.GetString("trail");
            }

            string[] arr = tem.Split('|');
            var ids = new System.Collections.Generic.List<int>();
            foreach (string obj in arr)
            {
                if (obj.Length != 0)
                    ids.Add(int.Parse(obj));
            }
            return ids.ToArray();
        }

        // Adds ids rather than replacing the list: each id in value is appended as '|' plus the
        // number unless the stored list already holds it. The stored list is reread for every id
        // but written only after the loop, so an id repeated inside value is appended each time;
        // with "|3" stored, value [4, 4] saves "|3|4|4". An empty value rewrites the current
        // string unchanged.
        set
        {
            string tem = PlayerPrefs.GetString("trail");
            for (int i = 0; i < value.Length; i++)
            {
                var ids = new System.Collections.Generic.List<int>();
                foreach (int obj in Trail)
                {
                    ids.Add(obj);
                }
                if (!ids.Contains(value[i]))
                {
                    Debug.Log(value.Length);
                    tem += '|';
                    tem += value[i];
                }
            }

            PlayerPrefs.SetString("trail", tem);

            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Same '|'-separated scheme and append-only setter as Trail, under the key skin.
    /// </summary>
    public static int[] Skin
    {
        get
        {
            string tem = string.Empty;
            if (PlayerPrefs.HasKey("skin"))
            {
                tem = PlayerPrefs.GetString("skin");
            }

            string[] arr = tem.Split('|');
            var ids = new System.Collections.Generic.List<int>();
            foreach (string obj in arr)
            {
                if (obj.Length != 0)
                    ids.Add(int.Parse(obj));
            }
            return ids.ToArray();
        }

        set
        {
            string tem = PlayerPrefs.GetString("skin");
            for (int i = 0; i < value.Length; i++)
            {
                var ids = new System.Collections.Generic.List<int>();
                foreach (int obj in Skin)
                {
                    ids.Add(obj);
                }

                if (!ids.Contains(value[i]))
                {
                    Debug.Log(value.Length);
                    tem += '|';
                    tem += value[i];
                }
            }

            PlayerPrefs.SetString("skin", tem);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Same scheme as Trail under the key table, except that the setter also logs the string before
    /// and after appending.
    /// </summary>
    public static int[] Table
    {
        get
        {
            string tem = string.Empty;
            if (PlayerPrefs.HasKey("table"))
            {
                tem = PlayerPrefs.GetString("table");
            }

            string[] arr = tem.Split('|');
            var ids = new System.Collections.Generic.List<int>();
            foreach (string obj in arr)
            {
                if (obj.Length != 0)
                    ids.Add(int.Parse(obj));
            }
            return ids.ToArray();
        }

        set
        {
            string tem = PlayerPrefs.GetString("table");
            Debug.Log(tem);
            for (int i = 0; i < value.Length; i++)
            {
                var ids = new System.Collections.Generic.List<int>();
                foreach (int obj in Table)
                {
                    ids.Add(obj);
                }

                if (!ids.Contains(value[i]))
                {
                    Debug.Log(value.Length);
                    tem += '|';
                    tem += value[i];
                }
            }
            Debug.Log(tem);
            PlayerPrefs.SetString("table", tem);

            PlayerPrefs.Save();
        }
    }

    private string trail = string.Empty;
    private string skin = string.Empty;
    private string table = string.Empty;
    private string achievement;

    //Achievement
    public static int[] Achievement
    {
        // Same scheme and append-only setter as Trail, under the key achievement.
        get
        {
            string tem = string.Empty;
            if (PlayerPrefs.HasKey("achievement"))
            {
                tem = PlayerPrefs.GetString("achievement");
            }

            string[] arr = tem.Split('|');
            var ids = new System.Collections.Generic.List<int>();
            foreach (string obj in arr)
            {
                if (obj.Length != 0)
                    ids.Add(int.Parse(obj));
            }
            return ids.ToArray();
        }

        set
        {
            string tem = PlayerPrefs.GetString("achievement");
            for (int i = 0; i < value.Length; i++)
            {
                var ids = new System.Collections.Generic.List<int>();
                foreach (int obj in Achievement)
                {
                    ids.Add(obj);
                }

                if (!ids.Contains(value[i]))
                {
                    Debug.Log(value.Length);
                    tem += '|';
                    tem += value[i];
                }
            }

            PlayerPrefs.SetString("achievement", tem);

            PlayerPrefs.Save();
        }
    }



    public static GameEvent<bool> onMute;
    private bool mute;
    /// <summary>
    /// A stored 1 means muted. Without the key, the getter returns the cached field, which is false
    /// unless it was set this session.
    /// </summary>
    public static bool Mute
    {
        get
        {
            if (PlayerPrefs.HasKey("Mute"))
            {
                Instance.mute = PlayerPrefs.GetInt("Mute").Equals(1);
            }
            return Instance.mute;
        }
        set
        {
            // Writes and raises onMute on every assignment, before the save, passing the new value
            // even when it is unchanged.
            Instance.mute = value;
            if (onMute != null) { onMute(value); }

            PlayerPrefs.SetInt("Mute", Instance.mute ? 1 : 0);

            PlayerPrefs.Save();
        }
    }
}
