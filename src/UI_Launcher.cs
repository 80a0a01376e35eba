/*
 * Draws the launcher's NGUI overlay, which holds a pooled row of queued ball markers with a "+N"
 * count, the drag-to-aim dots and a hint arrow. BallLauncher and the ball manager supply world
 * positions, which UIMgr maps into UI space. Creat and Remove keep inUse keyed by ball index and
 * move markers in and out of the pool. Update then runs Aim, Sort and Help every frame. Dragging
 * away from the launcher aims opposite the drag, and releasing fires through BallLauncher.Shoot.
 */
using System.Collections.Generic;
using UnityEngine;


public class UI_Launcher : MonoBehaviour {

    private static UI_Launcher instance;

    public static UI_Launcher Instance {
        get {
            return instance;
        }
    }
    

    [SerializeField]
    UILabel remain;

    Dictionary<int, UI_Ball> inUse = new Dictionary<int, UI_Ball>();
    /// <summary>
    /// Markers still waiting to appear: -1 means not yet shown, and after that the value is the
    /// seconds since the marker appeared, until Sort drops the entry after 0.05 s.
    /// </summary>
    Dictionary<int, float> newInUse = new Dictionary<int, float>();
    /// <summary>
    /// Pooled markers, deactivated by Remove and reused first by Creat.
    /// </summary>
    List<UI_Ball> unUse = new List<UI_Ball>();
    [SerializeField]
    UI_Ball templet;
    [SerializeField]
    Transform aim;

    [SerializeField]
    Transform clip;


    Vector3 dir;
    float power;
    [SerializeField]
    Color canShoot;
    [SerializeField]
    Color noShoot;

    float sortSpeed = 2000;

    void Awake()
    {
        // The first instance to wake is kept, and later ones leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }
        help = transform.Find("Help");
    }

    /// <summary>
    /// Pools every current marker, copying the keys first because Remove edits inUse. It then
    /// places the overlay over the launcher's world position and sets the count label 120 right and
    /// 130 down from it.
    /// </summary>
    internal void Init()
    {
        List<int> keys = new List<int>(inUse.Keys);

        for (int i = 0; i < keys.Count; i++)
        {
            Remove(keys[i]);
        }
        transform.position = UIMgr.Instance().WorldToUIPoint(BallLauncher.Instance.transform.position);
        remain.transform.localPosition = Vector3.down * 130 + Vector3.right * 120 * 1;
    }
    /// <summary>
    /// Registers the marker as new with -1 so that Sort shows it later; a reused marker stays
    /// inactive from Remove until then. An index already in inUse makes Dictionary.Add throw.
    /// </summary>
    public UI_Ball Creat(int index, BallColor ballColor, Vector3 worldPoint)
    {
        UI_Ball ui = null;
        if (unUse.Count > 0)
        {
            ui = unUse[0];
            unUse.RemoveAt(0);
        }
        else
        {

            ui = Instantiate(templet.gameObject, clip).GetComponent<UI_Ball>();

        }

        inUse.Add(index, ui);
        newInUse.Add(index, -1);

        Vector3 uiPoint = UIMgr.Instance().WorldToUIPoint(worldPoint);
        ui.transform.position = uiPoint;
        ui.ShowColor(ballColor);

        ReCount();

        return ui;
    }
    /// <summary>
    /// An unknown index is ignored, but the count label is refreshed either way.
    /// </summary>
    public void Remove(int index)
    {
        if (inUse.ContainsKey(index))
        {
            UI_Ball ui = inUse[index];
            if (!unUse.Contains(ui))
            {
                unUse.Add(ui);
            }
            inUse.Remove(index);
            ui.gameObject.SetActive(false);
        }

        if (newInUse.ContainsKey(index))
        {
            newInUse.Remove(index);
        }
        ReCount();
    }

    private void ReCount()
    {
        if (inUse.Count > 0)
        {
            remain.text = "+" + inUse.Count;
        }
        else
        {
            remain.text = string.Empty;
        }
    }
    private UIRoot root;

    void Start()
    {
        root = GetComponentInParent<UIRoot>();
    }

    // Update is called once per frame
    void Update()
    {
        Aim();
        Sort();
        Help();

    }

    private Transform help;
    private void Help()
    {
        // The hint shows only while a ball is loaded and IndexShoot is below 10.
        if (BallLauncher.Instance.Current != null && BallLauncher.Instance.IndexShoot < 10)
        {
            TweenPosition move = help.GetComponentInChildren<TweenPosition>(true);
            // Restarts the tween from the centre whenever the hint reappears.
            if (!help.gameObject.activeInHierarchy)
            {
                move.from = Vector3.zero;
                move.ResetToBeginning();
            }
            help.gameObject.SetActive(true);

            // Picks the nearest other ball of the loaded ball's colour, ignoring any ball within
            // 0.5 units of the launcher.
            Transform near = null;
            for (int i = 0; i < BallEntityManager.Instance.InUseCount; i++)
            {
                BallEntity ball = BallEntityManager.Instance.GetInUse(i);
                float dis = Vector3.Distance(ball.transform.position, BallLauncher.Instance.transform.position);
                if (ball != BallLauncher.Instance.Current && ball.BallColor == BallLauncher.Instance.Current.BallColor && dis>0.5f)
                {
                    if (near == null)
                    {
                        near = ball.transform;
                    }
                    else {
                        float dis2 = Vector3.Distance(near.position, BallLauncher.Instance.transform.position);
                        if(dis2>dis){
                            near = ball.transform;
                        }
                    }
                }
            }
            Vector3 dir = Vector3.down;
            if (near != null)
            {
                Vector3 from = this.transform.position;
                Vector3 to = UIMgr.Instance().WorldToUIPoint(near.position);
                // from - to points away from the target, which is the way the player must drag to
                // shoot at it. With no match, the hint points straight down, a drag that aims
                // along world +z.
                dir = from - to;
            }

            // The hint travels a fifth of the screen height.
            float dis2screen = Screen.height / 5f;

            move.to = dir.normalized * dis2screen;
        }
        else {
            help.gameObject.SetActive(false);
        }
    }

    private void Aim()
    {
        // dir is a field, so the value from the last held frame survives to the release check
        // below; on the release frame GetMouseButton is already false.
        bool aiming = Input.GetMouseButton(0);
        aim.gameObject.SetActive(aiming);
        if (aiming)
        {
            Vector3 point = UIMgr.Instance().GetMousePoint();
            Vector3 from = UICamera.mainCamera.WorldToViewportPoint(this.transform.position);
            from = Camera.main.ViewportToScreenPoint(from);
            // GetMousePoint's result is converted with ViewportToScreenPoint, so it is taken as a
            // viewport point, and both ends are then in screen pixels.
            Vector3 to = Camera.main.ViewportToScreenPoint(point);
            dir = from - to;

            float maxDis = Screen.height / 10f;
            // Power grows linearly from 0.05 with no drag to 1 at a tenth of the screen height. On
            // a 1080-pixel screen, maxDis is 108, and a 54-pixel drag gives 0.05 + 0.95 × 0.5 =
            // 0.525.
            power = Mathf.Max(0, Mathf.Min(1f, 0.05f + 0.95f * dir.magnitude / maxDis));

            Color color = canShoot;
            // An upward drag would fire backwards, so the dots turn noShoot and the release is
            // refused.
            if (dir.y < 0)
            {
                color = noShoot;
            }

            for (int i = 0; i < aim.childCount; i++)
            {
                aim.GetChild(i).GetComponent<UISprite>().color = color;
                // Dot i sits 68 units out plus the share i/(n-1) of half the root's active height,
                // scaled by power, so the last dot reaches the full length. Sizes shrink from 1.5
                // toward 0.5 along the row.
                aim.GetChild(i).transform.localPosition = dir.normalized * 68 + dir.normalized * (root.activeHeight * 0.5f) * power * i / (aim.childCount - 1f);
                aim.GetChild(i).localScale = Vector3.one * Mathf.Lerp(1.5f,0.5f, i * 1f / aim.childCount);
            }
            // Screen x and y map onto world x and z.
            BallLauncher.Instance.AimTo(new Vector3(dir.x, 0, dir.y).normalized);
        }

        if (dir.y>0 && Input.GetMouseButtonUp(0))  {
            BallLauncher.Instance.Shoot(new Vector3(dir.x, 0, dir.y).normalized, power);
        }
    }

    private void Sort() 
    {
        List<int> keys = new List<int>(inUse.Keys);
        keys.Sort();

        List<int> newKeys = new List<int>(newInUse.Keys);
        newKeys.Sort();

        // Only the lowest new index is handled each frame, so markers appear one after another at
        // least 0.05 s apart.
        if (newKeys.Count > 0)
        {
            int index = newKeys[0];
            if (newInUse[index] < 0.05f)
            {
                if (newInUse[index] < 0)
                {
                    inUse[index].gameObject.SetActive(true);

                    inUse[index].Born();
                    newInUse[index] = 0;
                }
                else
                {
                    newInUse[index] += Time.deltaTime;
                }
            }
            else
            {
                newInUse.Remove(index);
            }
        }
        for (int i = 0; i < keys.Count; i++)
        {
            int index = keys[i];
            // Markers still in their appear phase keep the spot Creat gave them. The rest slide
            // toward slot i, 200 below the launcher and 120 further left per rank, so the third
            // marker targets 240 left.
            if (!newInUse.ContainsKey(index))
            {
                Vector3 targetPos = transform.localPosition + Vector3.down * 200 + Vector3.left * 120 * i;
                Vector3 dir = targetPos - inUse[index].transform.localPosition;
                // Moves at most 2000 units per second and snaps into place once within one step,
                // so it never overshoots.
                float step = sortSpeed * Time.deltaTime;

                if (dir.magnitude > step)
                {
                    inUse[index].transform.localPosition += dir.normalized * step;
                }
                else
                {
                    inUse[index].transform.localPosition += dir;
                }
            }
        }
    }

}
