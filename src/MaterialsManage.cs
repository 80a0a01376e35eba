/*
 * Registers the first instance as Instance in Awake and exposes the table material, the ball
 * materials and a child FlashLight. Every frame it loads from Resources the ball and table
 * textures named by GameSave.NowSkin and GameSave.NowTable and applies them.
 */
using UnityEngine;

public class MaterialsManage : MonoBehaviour
{

    static MaterialsManage instance;

    [SerializeField]
    Material table;
    [SerializeField]
    Material[] ball;
    FlashLight flash;

    public static MaterialsManage Instance
    {
        get
        {
            return instance;
        }
    }
    public Material Table
    {
        get
        {
            return table;
        }
    }

    void Update()
    {

        // The name is built by concatenation: NowSkin 3 gives "Texture_Ball03". A missing texture
        // yields null and is assigned as null.
        Texture ballTexture = Resources.Load("Texture_Ball0" + GameSave.NowSkin, typeof(Texture)) as Texture;
        Texture tableTex = Resources.Load("Texture_Pooltable0" + GameSave.NowTable, typeof(Texture)) as Texture;
        table.SetTexture("_EmissionMap", tableTex);
        // The ball array must hold at least five materials, or ball[i] throws
        // IndexOutOfRangeException.
        for (int i=0;i<5;i++)
        {
            ball[i].SetTexture("_MainTex", ballTexture);
        }
    }

    public Material[] Ball { get => ball; set => ball = value; }
    public FlashLight Flash
    {
        get
        {
            return flash;
        }
    }
    void Awake()
    {
        // Later instances do not replace the registered one, but each still finds its own
        // FlashLight.
        if (instance == null)
            instance = this;

        flash = GetComponentInChildren<FlashLight>();

    }
}
