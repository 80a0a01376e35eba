/*
 * Pools ball objects for the scene. Creat reuses an inactive ball from the spare list or
 * instantiates the template under this transform, then records it as in use, activates it and
 * initializes it with a colour. Remove moves a ball back to the spare list and deactivates it.
 * Clean destroys only spare balls. The first instance to run Awake becomes the shared Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallEntityManager : MonoBehaviour
{
    static BallEntityManager instance;

    [SerializeField] BallEntity templet;

    List<BallEntity> inUse = new List<BallEntity>();
    List<BallEntity> unUse = new List<BallEntity>();

    public BallEntityManager() {}

    public static BallEntityManager Instance
    {
        get {return instance;}
    }

    internal int InUseCount
    {
        get {return inUse.Count;}
    }

    internal bool CheckBallMove()
    {
        foreach(BallEntity ball in inUse)
        {
            // A ball counts as still active if it has any nonzero velocity or its level has
            // reached GameDefine.boom_Num. One such ball is enough to return true, and an empty
            // in-use list returns false.
            if(ball.Rigidbody.velocity.sqrMagnitude > 0 || ball.Level >= GameDefine.boom_Num)
                return true;
        }
        return false;
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    internal BallEntity GetInUse(int index)
    {
        return inUse[index];
    }

    public BallEntity Creat(BallColor ballColor)
    {
        BallEntity ball;
        if (unUse.Count > 0)
        {
            // The spare ball that was returned earliest is reused first.
            ball = unUse[0];
            unUse.RemoveAt(0);
        }
        else
        {
            ball = Instantiate(templet.gameObject, transform).GetComponent<BallEntity>();
        }
        inUse.Add(ball);
        ball.gameObject.SetActive(true);
        ball.Init(ballColor);
        return ball;
    }
    public void Remove(BallEntity ball)
    {
        // The Contains checks keep each ball in the spare list at most once. Removing a ball
        // twice, or removing one that is not in use, still just deactivates it.
        if (!unUse.Contains(ball))
            unUse.Add(ball);
        if(inUse.Contains(ball))
            inUse.Remove(ball);
        ball.gameObject.SetActive(false);
    }
    public void Clean()
    {
        // The loop iterates a copy because unUse shrinks inside it. Balls currently in use are
        // left alone.
        foreach (BallEntity item in new List<BallEntity>(unUse))
        {
            unUse.Remove(item);
            DestroyImmediate(item.gameObject);
        }
    }
}
