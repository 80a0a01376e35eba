// Prints what the player would see: UI labels and sprites, device overlays, IMGUI, balls and settings.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Writes one line per active UI label or sprite, then lines for the device, IMGUI, balls, effects,
/// flashes, table, mixers, camera, saves and time scale, always in that order.
/// </summary>
public static class ScreenPrinter
{
    /// <summary>
    /// Yields active objects root by root, lazily, with each root's tree walked depth-first and a
    /// parent before its children.
    /// </summary>
    public static IEnumerable<GameObject> ActiveObjects()
    {
        foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            foreach (GameObject go in Walk(root))
            {
                yield return go;
            }
        }
    }

    static IEnumerable<GameObject> Walk(Transform t)
    {
        // An inactive object ends the walk of its whole subtree, since none of its children are
        // active in the hierarchy either.
        if (!t.gameObject.activeInHierarchy)
        {
            yield break;
        }
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (GameObject go in Walk(t.GetChild(i)))
            {
                yield return go;
            }
        }
    }

    /// <summary>
    /// Builds the path upward but stops at an ancestor holding UIRoot and at the top root, so
    /// neither appears: UIRoot/Menu/Play gives "Menu/Play", and a root Scene with Panel/Label gives
    /// "Panel/Label".
    /// </summary>
    public static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null && t.GetComponent<UIRoot>() == null && t.parent != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }

    static string Colour(Color c)
    {
        // White gives nothing, so only tinted sprites carry a colour, e.g. "
        // color(1.00,0.50,0.00,1.00)".
        return c == Color.white ? "" : string.Format(" color({0:0.00},{1:0.00},{2:0.00},{3:0.00})", c.r, c.g, c.b, c.a);
    }

    public static void Print(TextWriter output)
    {
        foreach (GameObject go in ActiveObjects())
        {
            UILabel label = go.GetComponent<UILabel>();
            UISprite sprite = go.GetComponent<UISprite>();
            // A label wins over a sprite on the same object; newlines are written as \n so that
            // each label stays on one line, and alpha is shown only below 1.
            if (label != null)
            {
                output.WriteLine("ui " + PathOf(go) + " \"" + (label.text ?? "").Replace("\n", "\\n") + "\"" + (label.alpha < 1 ? " alpha " + label.alpha.ToString("0.00") : ""));
            }
            else if (sprite != null)
            {
                // The fill is shown only when below 1.
                output.WriteLine("ui " + PathOf(go) + " sprite " + sprite.spriteName + (sprite.fillAmount < 1 ? " fill " + sprite.fillAmount.ToString("0.00") : "") + Colour(sprite.color));
            }
        }
        // ShowLines clears toasts, vibrations and GA events, so each show lists only those since
        // the previous show.
        foreach (string line in Device.ShowLines())
        {
            output.WriteLine("device " + line);
        }
        foreach (string line in GUI.Drawn)
        {
            output.WriteLine("gui " + line.Replace("\n", " "));
        }
        // Ordering by instance ID keeps the ball lines in the same order from one show to the
        // next.
        foreach (BallEntity ball in Object.FindObjectsOfType<BallEntity>().OrderBy(b => b.GetInstanceID()))
        {
            Renderer body = ball.transform.Find("Body").GetComponentInChildren<Renderer>();
            Texture texture = body != null ? body.sharedMaterial.mainTexture : null;
            Transform trail = ball.transform.Find("Trail");
            // The active children of Trail are listed, each followed by its own active children,
            // so children A (with active a1) and B give "A,a1,B".
            string trails = string.Join(",", Enumerable.Range(0, trail.childCount).Select(trail.GetChild)
                .Where(t => t.gameObject.activeSelf).SelectMany(t => new[] { t.name }.Concat(Enumerable.Range(0, t.childCount)
                .Select(t.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name))));
            // "(shown)" is added only when Trail itself is active; the texture is "none" when Body
            // has no renderer.
            output.WriteLine(string.Format("ball {0} level {1} {2} x {3:0.00} z {4:0.00} scale {5:0.00} texture {6} trail {7}{8}",
                ball.BallColor, ball.Level, ball.State, ball.transform.position.x, ball.transform.position.z, ball.transform.localScale.x,
                texture != null ? texture.name : "none", trails, trail.gameObject.activeSelf ? " (shown)" : ""));
        }
        foreach (EffectTimeTrigger effect in Object.FindObjectsOfType<EffectTimeTrigger>())
        {
            // The instance ID tells apart effects with the same name.
            output.WriteLine("effect " + effect.name + " #" + effect.GetInstanceID());
        }
        foreach (FlashLight flash in Object.FindObjectsOfType<FlashLight>())
        {
            Animation animation = flash.GetComponent<Animation>();
            output.WriteLine("flash " + (animation.isPlaying ? animation.clip : "off"));
        }
        Material table = MaterialsManage.Instance.Table;
        Texture tableTexture = table.GetTexture("_EmissionMap");
        output.WriteLine("table texture " + (tableTexture != null ? tableTexture.name : "none"));
        // FindObjectsOfTypeAll also returns loaded assets, which is how mixers are found even
        // though they are not scene objects.
        foreach (AudioMixer mixer in Resources.FindObjectsOfTypeAll(typeof(AudioMixer)))
        {
            float volume;
            mixer.GetFloat("MasterVolume", out volume);
            output.WriteLine("mixer " + mixer.name + " MasterVolume " + volume.ToString("0"));
        }
        Rect rect = Camera.main.rect;
        output.WriteLine(string.Format("camera rect x {0:0.000} y {1:0.000} w {2:0.000} h {3:0.000}", rect.x, rect.y, rect.width, rect.height));
        output.WriteLine(string.Format("saves score {0} best {1} total {2} merge {3} explode {4} begin {5} reborn {6} skin {7} table {8} trail {9}",
            GameSave.Score, GameSave.Best, GameSave.TotalScore, GameSave.Merge, GameSave.Explode, GameSave.Begin, GameSave.Reborn,
            GameSave.NowSkin, GameSave.NowTable, GameSave.NowTrail));
        output.WriteLine("timeScale " + Time.timeScale.ToString("0.##"));
        // Flushing makes the dump reach the reader before Program writes "--- shown" to standard
        // error.
        output.Flush();
    }
}
