/*
 * Singleton, created on first access, that deals ball colours and scores hits. GetBalls draws
 * without replacement from a bag that is refilled only when empty, so every colour in a bag
 * appears once before any repeat. AddScore applies a combo multiplier, shows the result through
 * UI_BallAward, adds it to both GameSave totals and reports the new score.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRule
{
    static GameRule instance;
    int countBalls = 0;

    internal GameEvent<int> onScoreChange;
    List<BallColor> ballArray = new List<BallColor>();

    int combo;
    float lastScoreTime;

    string text;

    GameRule() 
    {
        combo = 1;
        lastScoreTime = -1;
        text = string.Empty;
    }

    public static GameRule Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new GameRule();
            }
            return instance;
        }
    }

    public void Init()
    {
        countBalls = 0;
        ballArray.Clear();

        combo = 1;
        lastScoreTime = -1;
    }
    public List<BallColor> GetBalls(int count)
    {
        List<BallColor> list = new List<BallColor>();
        for (int i = 0; i < count; i++)
        {
            if (ballArray.Count == 0)
            {
                ballArray.Add(BallColor.red);
                ballArray.Add(BallColor.blue);
                ballArray.Add(BallColor.green);
                // The bag gains purple once at least 15 balls have been dealt and yellow once at
                // least 30 have. Because the bag refills only when empty, a new colour first
                // appears in the next refill.
                if (countBalls > 14)
                    ballArray.Add(BallColor.purple);
                if (countBalls > 29)
                    ballArray.Add(BallColor.yellow);
            }
            int index = UnityEngine.Random.Range(0, ballArray.Count);
            list.Add(ballArray[index]);
            ballArray.RemoveAt(index);
            countBalls++;
        }
        return list;
    }
    public void AddScore(int value, Vector3 position)
    {
        // A hit within 3 seconds of the previous one raises the combo. For example, two hits worth
        // 10 two seconds apart score 10 and then 20, and the second shows "×2 +20". A longer gap
        // resets the combo to 1.
        if (Time.time - lastScoreTime < 3)
        {
            combo++;
            value = combo * value;
        }
        else combo = 1;
        text = "×" + combo + " +" + value;
        lastScoreTime = Time.time;

        UI_BallAward.Instance.Creat(text, position);

        GameSave.TotalScore += value;
        GameSave.Score += value;
        if(onScoreChange != null)
            onScoreChange(GameSave.Score);
    }
}
