/*
 * Keeps a queue of ball colours keyed by a running index and feeds them one at a time to the
 * launch position. AddClip appends colours, inserting bonus colour and black entries after every
 * so many normal balls, and mirrors each entry in UI_Launcher. Once SetActive supplies a lose
 * callback, Update waits 0.5 seconds with nothing loaded and then loads the next entry through
 * BallEntityManager. Shoot releases the loaded ball with force and restarts that wait. When the
 * queue is empty and no ball is moving, the lose callback fires once and is cleared. Init resets
 * the counters and empties the queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BallLauncher : MonoBehaviour
{
    static BallLauncher instance;

    Dictionary<int, BallColor> ballsClip = new Dictionary<int, BallColor>();
    BallEntity current;

    GameEvent onLoseCall;

    int indexCount;
    int indexShoot;
    float reloadTimeCount;
    float countNormalBall;

    public BallLauncher() {}

    public static BallLauncher Instance
    {
        get {return instance;}
    }

    public BallEntity Current
    {
        get { return current; }
        private set
        {
            current = value;
        }
    }

    public int IndexShoot
    {
        get {return indexShoot;}
    }

    public void Init()
    {
        indexCount = 0;
        indexShoot = 0;
        countNormalBall = 0;
        reloadTimeCount = 0;
        Current = null;
        ballsClip.Clear();
    }

    public void SetActive(GameEvent onLoseCallback)
    {
        onLoseCall = onLoseCallback;
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void AddClip(BallColor[] balls, Vector3 worldPoint)
    {
        for (int i = 0; i < balls.Length; i++)
        {
            AddClip(balls[i], worldPoint);
        }
    }
    public void AddClip(BallColor ball, Vector3 worldPoint)
    {
        // Keys are handed out in increasing order, and LoadOne consumes them from indexShoot
        // upward. Entries, bonus ones included, therefore come out in the order they were added.
        ballsClip.Add(indexCount, ball);
        UI_Launcher.Instance.Creat(indexCount, ball, worldPoint);
        indexCount++;
        // Special balls are not counted, so they never trigger further specials. For example, with
        // colour_Num 5 the fifth normal ball added is followed directly by a colour ball.
        if(ball != BallColor.colour && ball != BallColor.black)
        {
            countNormalBall++;
            if (GameDefine.Colour_Switch && countNormalBall % GameDefine.colour_Num == 0)
                AddClip(BallColor.colour, worldPoint);
            if (GameDefine.Black_Switch && countNormalBall % GameDefine.black_Num == 0)
                AddClip(BallColor.black, worldPoint);
        }
    }

    void Update()
    {
        if (onLoseCall != null)
        {
            if (current == null)
            {
                // The timer only advances while nothing is loaded. After a successful load it
                // stays at 0.5 or more, so no further load is attempted until Shoot resets it. If
                // the queue is empty, it drops back to 0, so the lose check repeats every 0.5
                // seconds.
                if (reloadTimeCount < 0.5f)
                {
                    reloadTimeCount += Time.deltaTime;
                    if (reloadTimeCount >= 0.5f)
                    {
                        if (!LoadOne())
                        {
                            reloadTimeCount = 0;
                            CheckLose();
                        }
                    }
                }
            }
        }
    }

    void CheckLose()
    {
        if (!BallEntityManager.Instance.CheckBallMove())
        {
            if (onLoseCall!=null)
            {
                onLoseCall();
                // Clearing the callback also stops Update from doing anything, so the lose event
                // runs at most once per SetActive.
                onLoseCall = null;
            }
        }
    }

    bool LoadOne()
    {
        if (ballsClip.Count > 0)
        {
            if(current == null)
            {
                // The UI entry and the dictionary key share indexShoot, which depends on keys
                // running without gaps from 0.
                UI_Launcher.Instance.Remove(indexShoot);
                Current = BallEntityManager.Instance.Creat(ballsClip[indexShoot]);
                Current.transform.position = transform.position;
                Current.State = BallEntity.BallState.WaitShoot;
                ballsClip.Remove(indexShoot);
                indexShoot++;
            }
            return true;
        }
        return false;
    }

    internal void Shoot(Vector3 dir, float power)
    {
        if (current != null)
        {
            BallEntity ball = Current;
            Current = null;
            ball.State = BallEntity.BallState.Free;
            // For example, power 0.5 gives a scaler of 100, which is applied as a velocity change
            // along dir. The spin around transform.right uses the same scaler divided by 2π and
            // multiplied by 360.
            float scaler = 200f * power;
            Vector3 force = dir * scaler;
            ball.Rigidbody.AddForce(force, ForceMode.VelocityChange);
            ball.Rigidbody.AddTorque(transform.right * scaler / (float)(Math.PI * 2d) * 360f, ForceMode.VelocityChange);
            reloadTimeCount = 0;
        }
    }

    internal void AimTo(Vector3 dir)
    {
        if(current != null)
            current.transform.localRotation = Quaternion.LookRotation(dir, Vector3.up);
    }

    void OnTriggerExit(Collider other)
    {
        BallEntity ball = other.GetComponentInParent<BallEntity>();
        if(ball != null)
        {

        }
    }
}
