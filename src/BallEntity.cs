/*
 * Runs one ball: its state picks its physics mode and collision layer, and its level sets its mass
 * and texture tile and starts its explosion at GameDefine.boom_Num. Init resets a ball to a color
 * at level 1. Update keeps fast balls inside the arena, grows the scale toward the merged size and
 * runs the blow countdown. When two free, non-black balls of the same color touch, or one of them
 * is colour, the faster ball absorbs the slower and their levels add. Blow removes the ball,
 * scores, feeds the launcher, hits nearby balls and can spawn leftover balls.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallEntity : MonoBehaviour
{
    public enum BallState { None, WaitShoot, Free, Blowing }
    private BallState state = BallState.None;
    public BallState State
    {
        get
        {
            return state;
        }
        set
        {
            // Side effects run only on a real change; None has no case, so it keeps whatever
            // kinematic flag and layer the ball already had.
            if (state != value)
            {
                switch (value)
                {
                    case BallState.WaitShoot:
                        {
                            // Kinematic while waiting, so physics does not move the ball before it
                            // is shot.
                            Rigidbody.isKinematic = true;
                            transform.Find("Body").gameObject.layer = GameDefine.Layer.GetLayer(BallColor.black);
                            break;
                        }
                    case BallState.Free:
                        {
                            Rigidbody.isKinematic = false;
                            transform.Find("Body").gameObject.layer = GameDefine.Layer.GetLayer(ballColor);
                            break;
                        }
                    case BallState.Blowing:
                        {
                            // Restarts the 2-second countdown that BlowHandle runs before calling
                            // Blow.
                            timeCount_Blow = 0;
                            transform.Find("Body").gameObject.layer = GameDefine.Layer.GetLayer(BallColor.black);
                            break;
                        }
                }
                state = value;
            }
        }
    }

    private Rigidbody rigidbody;
    public Rigidbody Rigidbody
    {
        get
        {
            return rigidbody;
        }
    }
    private BallColor ballColor;
    public BallColor BallColor
    {
        get
        {
            return ballColor;
        }
    }

    private Renderer bodyRenderer;

    /// <summary>
    /// Original material color of each of the five colored models, captured in Awake; black and
    /// colour have no entry, so InitColor leaves their material color as it is.
    /// </summary>
    private Dictionary<BallColor, Color> defaultColors = new Dictionary<BallColor, Color>();
    /// <summary>
    /// The scale tweens from lastSize to size; growth runs only while lastSize is smaller than
    /// size.
    /// </summary>
    private Vector3 lastSize = Vector3.one;
    private Vector3 size = Vector3.one;
    private float timeCount_Size = 0;
    [SerializeField]
    private AnimationCurve tweenSize;
    private int level = 1;
    public int Level
    {
        get { return level; }
        private set
        {
            if (level != value)
            {
                level = value;
                if (ballColor == BallColor.black)
                {
                    // A black ball weighs five times its level, so level 2 gives mass 10 against 2
                    // for a colored ball.
                    Rigidbody.mass = 5 * level;
                }
                else
                {
                    Rigidbody.mass = level;
                }
                // Picks a tile from a grid three tiles wide: level 1 gives offset (1, 1), level 2
                // gives (1.33, 1), level 4 gives (1, 0.67) and level 5 gives (1.33, 0.67), using
                // integer division for the row.
                bodyRenderer.material.SetTextureOffset("_MainTex", new Vector2((1 + ((level - 1) % 3) * 0.33f), (1 - ((level - 1) / 3) * 0.33f)));
                // Reaching the threshold, including by jumping past it in one merge, starts the
                // blow countdown through the State setter.
                if (level >= GameDefine.boom_Num)
                {
                    State = BallState.Blowing;
                }
            }
        }
    }
    private float timeCount_Blow = 0;

    void Awake()
    {
        // Each colored model must exist under Body as Model_Ball_<color>, or Find returns null and
        // Awake throws.
        rigidbody = GetComponent<Rigidbody>();
        var body = transform.Find("Body");
        defaultColors.Add(BallColor.blue, body.Find("Model_Ball_" + BallColor.blue.ToString()).GetComponentInChildren<Renderer>(true).material.color);
        defaultColors.Add(BallColor.red, body.Find("Model_Ball_" + BallColor.red.ToString()).GetComponentInChildren<Renderer>(true).material.color);
        defaultColors.Add(BallColor.yellow, body.Find("Model_Ball_" + BallColor.yellow.ToString()).GetComponentInChildren<Renderer>(true).material.color);
        defaultColors.Add(BallColor.green, body.Find("Model_Ball_" + BallColor.green.ToString()).GetComponentInChildren<Renderer>(true).material.color);
        defaultColors.Add(BallColor.purple, body.Find("Model_Ball_" + BallColor.purple.ToString()).GetComponentInChildren<Renderer>(true).material.color);
    }

    public void Init(BallColor color)
    {
        // Zeroing first makes the later Level = 1 count as a change, so mass and texture are reset
        // even when the ball was already level 1.
        level = 0;
        Rigidbody.velocity = Vector3.zero;
        Rigidbody.angularVelocity = Vector3.zero;
        // The color must be set before Level, because the Level setter reads ballColor and
        // bodyRenderer.
        InitColor(color);
        InitTrail();
        // Writes the field directly to skip the setter, so neither the layer nor the kinematic
        // flag is touched.
        state = BallState.None;
        size = Vector3.one;
        lastSize = size;
        transform.localScale = size;
        Level = 1;

        // Hides merge effects that a previous merge may have left switched on.
        transform.Find("Effect/Effect_Merge0").gameObject.SetActive(false);
        for (int i = 0; i < transform.Find("Effect/Effect_MergeTip").childCount; i++)
        {
            transform.Find("Effect/Effect_MergeTip").GetChild(i).gameObject.SetActive(false);
        }
    }

    internal void InitTrail()
    {
        // For example, NowTrail 2 selects the child named Effect_Trail2 and hides every other
        // trail.
        string t = "Effect_Trail" + GameSave.NowTrail.ToString();
        var trail = transform.Find("Trail");
        Transform usefulTrail = null;
        for (int i = 0; i < trail.childCount; i++)
        {
            if (trail.GetChild(i).gameObject.name == t)
            {
                trail.GetChild(i).gameObject.SetActive(true);
                usefulTrail = trail.GetChild(i);
            }
            else
            {
                trail.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Trails above 1 hold one child per color, such as Effect_Trail2_red, and only the child
        // matching this ball's color stays active.
        if (GameSave.NowTrail > 1 && usefulTrail != null)
        {
            t = t + "_" + ballColor.ToString();
            for (int i = 0; i < usefulTrail.childCount; i++)
            {
                usefulTrail.GetChild(i).gameObject.SetActive(usefulTrail.GetChild(i).gameObject.name == t);
            }
        }
    }

    private void InitColor(BallColor color)
    {
        ballColor = color;
        string name = "Model_Ball_" + ballColor.ToString();
        var body = transform.Find("Body");
        // Shows only the matching model; if no child matches, bodyRenderer keeps the renderer from
        // the previous color.
        for (int i = 0; i < body.childCount; i++)
        {
            if (body.GetChild(i).gameObject.name == name)
            {
                bodyRenderer = body.GetChild(i).gameObject.GetComponentInChildren<Renderer>(true);
                body.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                body.GetChild(i).gameObject.SetActive(false);
            }
        }
        if (defaultColors.ContainsKey(ballColor))
        {
            bodyRenderer.material.color = defaultColors[ballColor];
        }
    }

    void Update()
    {
        // Walls are enforced only above speed 10: past z ±19.5 or x ±14.5 the velocity on that
        // axis is turned back toward the center and the ball is moved to ±19 or ±14. For example,
        // z 19.7 with z speed 30 becomes z 19 with z speed -30.
        if (Rigidbody.velocity.magnitude > 10)
        {
            transform.Find("Trail").gameObject.SetActive(true);
            // Resets the trail's world rotation every frame so it does not spin with the rolling
            // ball.
            transform.Find("Trail").transform.eulerAngles = Vector3.zero;
            var pos = transform.position;
            if (pos.z > 19.5f)
            {
                Rigidbody.velocity = new Vector3(Rigidbody.velocity.x, Rigidbody.velocity.y, -Mathf.Abs(Rigidbody.velocity.z));
                Rigidbody.MovePosition(new Vector3(transform.position.x, transform.position.y, 19f));
            }
            else if (pos.z < -19.5f)
            {
                Rigidbody.velocity = new Vector3(Rigidbody.velocity.x, Rigidbody.velocity.y, Mathf.Abs(Rigidbody.velocity.z));
                Rigidbody.MovePosition(new Vector3(transform.position.x, transform.position.y, -19f));
            }
            if (pos.x > 14.5f)
            {
                Rigidbody.velocity = new Vector3(-Mathf.Abs(Rigidbody.velocity.x), Rigidbody.velocity.y, Rigidbody.velocity.z);
                Rigidbody.MovePosition(new Vector3(14f, transform.position.y, transform.position.z));
            }
            else if (pos.x < -14.5f)
            {
                Rigidbody.velocity = new Vector3(Mathf.Abs(Rigidbody.velocity.x), Rigidbody.velocity.y, Rigidbody.velocity.z);
                Rigidbody.MovePosition(new Vector3(-14f, transform.position.y, transform.position.z));
            }
        }
        else
        {
            transform.Find("Trail").gameObject.SetActive(false);
        }
        SizeHandle();

        BlowHandle();
    }

    private void SizeHandle()
    {
        if (lastSize.sqrMagnitude < size.sqrMagnitude)
        {
            if (timeCount_Size < 1.2f)
            {
                // The tween lasts 1.2 s: at 0.6 s, i is 0.5 and the scale is lastSize plus
                // tweenSize(0.5) times the growth still to come.
                float i = timeCount_Size / 1.2f;
                transform.localScale = lastSize + tweenSize.Evaluate(i) * (size - lastSize);
                timeCount_Size += Time.deltaTime;
            }
            else
            {
                // Making lastSize equal size ends the growth, because the check above then fails.
                lastSize = size;
                transform.localScale = size;
            }
            // Keeps the centre height equal to the scale, so the centre rises as the ball grows.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localScale.y, transform.localPosition.z);
        }
    }

    private void BlowHandle()
    {
        if (State == BallState.Blowing)
        {
            // The elapsed time is mapped from 0..2 s to 0..1 and squared, so the sine runs from
            // 0.5π to 10.5π and gets faster. Squared again, that gives ten flashes toward grey
            // that speed up. At t = 0 and t = 2, blend is 1, which is full grey.
            float blend = timeCount_Blow / 2;
            blend = Mathf.Pow(blend, 2.0f);
            blend = Mathf.Sin(Mathf.PI * (0.5f + 10 * blend));
            blend = Mathf.Pow(blend, 2.0f);
            float h, s, v;
            Color.RGBToHSV(defaultColors[ballColor], out h, out s, out v);
            // Same hue and value with zero saturation, which is the grey version of the ball's
            // color.
            Color newColor = Color.HSVToRGB(h, 0, v);
            bodyRenderer.material.color = Color.Lerp(defaultColors[ballColor], newColor, blend);

            if (timeCount_Blow < 2)
            {
                timeCount_Blow += Time.deltaTime;
            }
            else
            {
                Blow();
            }
        }
        else if(State == BallState.Free && level == GameDefine.boom_Num - 1)
        {
            float blend = Mathf.Sin(Mathf.PI * Time.time);
            blend = Mathf.Pow(blend, 2.0f);
            float h, s, v;
            Color.RGBToHSV(defaultColors[ballColor], out h, out s, out v);
            Color newColor = Color.HSVToRGB(h, 0, v);
            bodyRenderer.material.color = Color.Lerp(defaultColors[ballColor], newColor, blend);
        }
    }

    private void Blow()
    {
        // The velocity is captured before the ball leaves play, so the leftover balls spawned
        // below inherit it.
        var nowVelocity = Rigidbody.velocity;
        // Leaving Blowing stops BlowHandle from calling Blow again on later frames.
        State = BallState.None;
        BallEntityManager.Instance.Remove(this);
        if (GameSave.Shake)
        {
            Handheld.Vibrate();
        }
        GameSave.Explode++;
        GameRule.Instance.AddScore(Level, transform.position);
        //傳球爆炸光效
        MaterialsManage.Instance.Flash.ChangeFlashLight(this.BallColor);
        EffectManager.Instance.Blow(ballColor, transform.position);
        BallLauncher.Instance.AddClip(GameRule.Instance.GetBalls(GameDefine.boom_Ball_Num).ToArray(), transform.position);

        // The blast radius grows with level: with boom_Num 8, level 8 gives 10 and level 12 gives
        // 15.
        float blowrange = 10.0f * Level / GameDefine.boom_Num;
        var colliders = Physics.SphereCastAll(transform.position, blowrange, Vector3.up);
        foreach (var hit in colliders)
        {
            if (hit.rigidbody != null)
            {
                BallEntity hitBall = hit.rigidbody.GetComponent<BallEntity>();
                // Only free or blowing balls react: black balls are removed at once for one point
                // each, and all other balls get an impulse of 100 from a point at height 1.
                if (hitBall.State == BallEntity.BallState.Free || hitBall.State == BallEntity.BallState.Blowing)
                {
                    if(hitBall.BallColor == BallColor.black)
                    {
                        BallEntityManager.Instance.Remove(hitBall);
                        EffectManager.Instance.Blow(BallColor.black, hitBall.transform.position);
                        GameRule.Instance.AddScore(1, hitBall.transform.position);
                        GameSave.Explode++;
                    }
                    else
                    {
                        hit.rigidbody.AddExplosionForce(100, new Vector3(transform.position.x, 1, transform.position.z), blowrange,
                                0, ForceMode.Impulse);
                    }
                }
            }
        }
        // Leftover balls form a ring with radius 1.1 / sin(π/n), so neighbouring centres are 2 ×
        // 1.1 = 2.2 apart. With n = 3 the radius is about 1.27. A single ball has radius 0, sits
        // at the blast point and gets no push.
        if(GameDefine.Leave_Ball_Switch && GameDefine.Leave_Ball_Num > 0)
        {
            var balls = GameRule.Instance.GetBalls(GameDefine.Leave_Ball_Num);
            var randomAngle = Random.Range(0.0f, 90.0f);
            float distance = 0.0f;
            if(GameDefine.Leave_Ball_Num > 1)
            {
                distance = 1.1f / Mathf.Sin(Mathf.PI / GameDefine.Leave_Ball_Num);
            }
            for (int i = 0; i < GameDefine.Leave_Ball_Num; i++)
            {
                BallEntity ball = BallEntityManager.Instance.Creat(balls[i]);
                ball.State = BallState.Free;
                // Balls are spaced 360/n degrees apart, starting from a random angle between 0 and
                // 90.
                var pos = Quaternion.Euler(0, randomAngle + 360f * i / GameDefine.Leave_Ball_Num, 0) * (Vector3.forward * distance);
                ball.transform.position = new Vector3(transform.position.x, 1, transform.position.z) + pos;
                ball.Rigidbody.velocity = nowVelocity;
                if (GameDefine.Leave_Ball_Num > 1)
                {
                    ball.Rigidbody.AddForce(pos.normalized * 100, ForceMode.Impulse);
                }
            }
        }
    }

    void FixedUpdate()
    {
        // While the ball grows, the rigidbody is also moved each physics step to the height of its
        // scale, so physics does not undo SizeHandle's height change.
        if (lastSize.sqrMagnitude < size.sqrMagnitude)
        {
            Rigidbody.MovePosition(new Vector3(transform.localPosition.x, transform.localScale.y, transform.localPosition.z));
        }
    }

    void OnTriggerEnter(Collider other)
    {
        BallEntity ball = other.GetComponent<BallEntity>();

        // Both balls must be free and neither black; colors merge when they are equal and not
        // colour, or when exactly one is colour, so two colour balls never merge.
        if(ball != null && ball.BallColor != BallColor.black && this.BallColor != BallColor.black
            && ball.State == BallState.Free && State == BallState.Free)
        {
            if ((ball.BallColor == this.BallColor && ball.BallColor != BallColor.colour && this.BallColor != BallColor.colour)
                || (ball.BallColor == BallColor.colour && this.BallColor != BallColor.colour) || (this.BallColor == BallColor.colour && ball.BallColor != BallColor.colour))
            {
                if (ball.gameObject.activeInHierarchy)
                {
                    // Only the faster ball absorbs, so each touching pair merges once; when the
                    // speeds are exactly equal, neither ball merges.
                    if (ball.Rigidbody.velocity.sqrMagnitude < Rigidbody.velocity.sqrMagnitude)
                    {
                        if(this.BallColor == BallColor.colour)
                        {
                            // A colour ball takes on the other ball's color, trail and collision
                            // layer.
                            InitColor(ball.BallColor);
                            InitTrail();
                            transform.Find("Body").gameObject.layer = GameDefine.Layer.GetLayer(ballColor);
                        }

                        // Levels add, so 3 and 2 give 5; the setter may then start Blowing.
                        int i = Mathf.Max(Level, ball.Level);
                        int j = Mathf.Min(Level, ball.Level);
                        Level = i + j;
                        timeCount_Size = 0;
                        // Growth starts from the larger of the two current scales and targets
                        // level^0.6, so level 5 grows to about 2.63.
                        lastSize = transform.localScale.sqrMagnitude > ball.transform.localScale.sqrMagnitude ? transform.localScale : ball.transform.localScale;
                        size = Vector3.one * Mathf.Pow(level, 0.6f);
                        BallEntityManager.Instance.Remove(ball);

                        // The merged ball moves to the midpoint of the two balls.
                        Rigidbody.MovePosition((ball.transform.position + transform.position) / 2);

                        GameSave.Merge++;

                        transform.Find("Effect/Effect_Merge0").gameObject.SetActive(true);
                        transform.Find("Effect/Effect_MergeTip/Merge_" + ballColor.ToString()).gameObject.SetActive(true);
                        return;
                    }
                }
            }
        }
    }

    // Hit effect
    void OnCollisionEnter(Collision collision)
    {
        // The hit effect plays only for impacts faster than 50, at the first contact point.
        if (collision.relativeVelocity.magnitude > 50)
        {
            EffectManager.Instance.Collision(collision.contacts[0].point);
        }
    }
}
