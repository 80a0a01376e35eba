/*
 * Draws an on-screen resource inspector with four tabs, shown only while
 * Singleton<ProfileToggle>.Instance.Toggle is on. Update re-finds all UIAtlas and UITexture
 * objects every tenth frame and sets _ListsFilled, and OnGUI waits for that flag before calling
 * Toolbar. Each Toolbar call resets _TotalMemorySize, lets the chosen tab build its labels while
 * summing their sizes, shows them in a selection grid, and previews the selected item's texture at
 * the screen's right edge. The mesh tab fills the _ActiveMeshDetails cache through CheckMesh, and
 * the material tab reads that same cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public class DebugProfile : MonoBehaviour
{
    /// <summary>
    /// Bytes per megabyte, so dividing a byte count by it gives megabytes, e.g. 2097152 / 1048576 =
    /// 2.00M.
    /// </summary>
    const float _MBSize = 1024 * 1024;
    /// <summary>
    /// Update rescans only on frames whose count is a multiple of this value.
    /// </summary>
    const int _Interval = 10;

    /// <summary>
    /// _SelectIdx is the toolbar tab. _GridIdx is the chosen grid cell and is shared by all tabs,
    /// so it carries over when the tab changes.
    /// </summary>
    int _SelectIdx = 0;
    int _GridIdx = 0;


    /// <summary>
    /// These arrays are replaced by Update, and _UIAtlases also by the UIAtlas tab. Grid indices
    /// are used directly as indices into them.
    /// </summary>
    Object[] _UIAtlases;
    Object[] _UITextures;
    Object[] _GameObjects;

    /// <summary>
    /// The tab order matches the ResourcesType values, so the toolbar index can be compared with
    /// the enum casts in Toolbar.
    /// </summary>
    string[] _TabMenuGroup = { "UIAtlas", "UITexture", "Mesh", "Material" };

    /// <summary>
    /// Reset at the start of every Toolbar call and summed by the active tab's list builder. It is
    /// in megabytes on every tab except the mesh tab, where MeshList adds kilobytes.
    /// </summary>
    float _TotalMemorySize = 0;
    enum ResourcesType
    {
        UIAtlas = 0,
        UITexutre,
        SceneMesh,
        Material,
    }
    /// <summary>
    /// Filled by MaterialList in the same order as its labels, so a grid index picks the matching
    /// texture for ShowMaterialTexture.
    /// </summary>
    List<Texture> _Materials = new List<Texture>();
    /// <summary>
    /// One entry per distinct mesh found by CheckMesh. Entries are only ever added, never removed.
    /// </summary>
    List<MeshDetails> _ActiveMeshDetails = new List<MeshDetails>();

    /// <summary>
    /// Stays false until Update's first refresh, so OnGUI never reaches Toolbar while _UITextures
    /// is still null.
    /// </summary>
    bool _ListsFilled = false;
    /// <summary>
    /// Redraws the tab toolbar and the chosen tab's grid on every OnGUI call. The memory total is
    /// rebuilt from zero each time, so it reflects only what the current call listed.
    /// </summary>
    void Toolbar()
    {
        _TotalMemorySize = 0;
        _SelectIdx = GUI.Toolbar(new Rect(20, 70, 400, 40), _SelectIdx, _TabMenuGroup);
        switch(_SelectIdx)
        {
            case (int)ResourcesType.UIAtlas:
                // This tab rescans atlases itself on every call, so its list does not depend on
                // the refresh in Update. Atlases without a texture are left out, as in the labels.
                _UIAtlases = Array.FindAll(Resources.FindObjectsOfTypeAll(typeof(UIAtlas)), a => (a as UIAtlas).texture != null);
                List<string> atlases = AtlasList();

                GUI.Label(new Rect(20, 130, 200, 45), "TotalUseMemorySize:" + _TotalMemorySize.ToString() + "M");
                // The grid has five columns. Because _GridIdx is shared between tabs, ShowUIAtlas
                // checks it against the array length.
                _GridIdx = GUI.SelectionGrid(new Rect(20, 270, 900, 400), _GridIdx, atlases.ToArray(), 5);

                ShowUIAtlas(_GridIdx);
                break;
            case (int)ResourcesType.UITexutre:
                List<string> textures = TextureList();

                GUI.Label(new Rect(250, 130, 200, 45), "TotalUseMemorySize:" + _TotalMemorySize.ToString() + "M");
                // One column, with the height grown by 45 pixels per label; for example, 4
                // textures give a 180-pixel-tall grid.
                _GridIdx = GUI.SelectionGrid(new Rect(250, 170, 200, textures.Count * 45), _GridIdx, textures.ToArray(), 1);

                ShowUITexture(_GridIdx);
                break;
            case (int)ResourcesType.SceneMesh:

                // Runs before MeshList on every draw, so meshes that appear later are added to the
                // cache.
                CheckMesh();

                List<string> meshes = MeshList();

                // The unit is KB because MeshList divides byte counts by 1024 rather than by
                // _MBSize.
                GUI.Label(new Rect(20, 130, 200, 45), "TotalUseMemorySize:" + _TotalMemorySize.ToString() + "KB");
                _GridIdx = GUI.SelectionGrid(new Rect(20, 170, 1500, 180), _GridIdx, meshes.ToArray(), 6);
                break;

            case (int)ResourcesType.Material:
                // This reads _ActiveMeshDetails, which only CheckMesh fills, so the list stays
                // empty until the mesh tab has been shown.
                List<string> materials = MaterialList();

                GUI.Label(new Rect(20, 130, 200, 45), "TotalUseMemorySize:" + _TotalMemorySize.ToString() + "M");
                _GridIdx = GUI.SelectionGrid(new Rect(20, 170, 1500, 180), _GridIdx, materials.ToArray(), 6);
                ShowMaterialTexture(_GridIdx);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds one label per atlas that has a texture, and adds each size in megabytes to the
    /// running total. Atlases without a texture are skipped; the UIAtlas tab leaves them out of
    /// _UIAtlases too, so grid indices stay in line with it.
    /// </summary>
    List<string> AtlasList()
    {
        List<string> list = new List<string>();
        foreach(Object item in _UIAtlases)
        {
            if(item == null)
            {
                continue;
            }
            // Only ArgumentOutOfRangeException is caught. It is logged and the atlas is skipped,
            // while any other exception leaves the method.
            try
            {
                UIAtlas atlas = item as UIAtlas;
                if(atlas.texture == null)
                {
                    continue;
                }

                float size = UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(atlas.texture) / _MBSize;
                _TotalMemorySize += size;

                list.Add(string.Format("{0}: {1:N2}M\n{2}x{3}", item.name , size, atlas.texture.width, atlas.texture.height));

            }
            catch (ArgumentOutOfRangeException ee)
            {
                DebugConsole.Log(ee.Message);
            }
            
        }
        return list;
    }


    /// <summary>
    /// Builds one label per UITexture that has a main texture, naming the texture rather than the
    /// widget, and adds each size in megabytes to the running total.
    /// </summary>
    List<string> TextureList()
    {
        List<string> list = new List<string>();
        foreach (Object item in _UITextures)
        {
            if (item == null)
            {
                continue;
            }

            try
            {
                UITexture node = (UITexture)item;
                if( node.mainTexture == null)
                {
                    continue;
                }
                float size = UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(node.mainTexture) / _MBSize;
                list.Add(string.Format("{0}: {1:N2}M\n{2}x{3}", node.mainTexture.name,size, node.mainTexture.width, node.mainTexture.height));
                _TotalMemorySize += size;
            }
            catch (ArgumentOutOfRangeException ee)
            {
                DebugConsole.Log(ee.Message);
            }
        }
        return list;
    }

    /// <summary>
    /// Builds one label per cached mesh whose mesh still exists. Unity's == treats destroyed
    /// objects as null, so those entries are skipped.
    /// </summary>
    List<string> MeshList()
    {
        List<string> list = new List<string>();
        foreach(MeshDetails node in _ActiveMeshDetails)
        {
             if(node._Mesh == null)
             {
                continue;
             }

             int meshsize = 0;
             int skinnedMeshSize = 0;
             foreach(MeshFilter mesh in node.FoundInMeshFilters)
             {
                if(mesh == null)
                {
                    continue;
                }
                // Each pass overwrites the value, so the size comes from the last non-null filter
                // in the list.
                meshsize = UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(mesh.sharedMesh);
             }
             foreach(SkinnedMeshRenderer skinnedMesh  in node.FoundInSkinnedMeshRenderer)
             {
                if(skinnedMesh == null)
                {
                    continue;
                }
                skinnedMeshSize = UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(skinnedMesh.sharedMesh);
             }

             // The skinned size is used only when no filter size was found. For example, 20480
             // bytes / 1024 = 20.0000K.
             float size = (meshsize == 0 ? skinnedMeshSize : meshsize) / 1024.0f;

             string text = string.Format("{0}\nvert: {1}\n{2:N4}K", node._Mesh.name, node._Mesh.vertexCount, size);
             list.Add(text);
             _TotalMemorySize += size;
        }
        return list;
    }

    /// <summary>
    /// Rebuilds _Materials and the labels together in one order: mesh renderers first, then skinned
    /// renderers. A texture shared by several renderers is listed, and added to the total, once for
    /// each renderer.
    /// </summary>
    List<string> MaterialList()
    {
        // Clearing first keeps _Materials aligned with the labels returned by this call.
        _Materials.Clear();
        List<string> list = new List<string>();

        foreach(MeshDetails node in _ActiveMeshDetails)
        {
            if(node == null)
            {
                continue;
            }
            foreach(MeshRenderer mesh in node.FoundInMeshRenders)
            {

                // The shared material is read, so looking gives no renderer its own material
                // instance.
                if (mesh == null || mesh.sharedMaterial == null)
                {
                    continue;
                }
                Texture texture = mesh.sharedMaterial.mainTexture;


                if (texture == null)
                {
                    continue;
                }

                _Materials.Add(texture);         
                float size = UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(texture) / _MBSize;
                list.Add(string.Format("{0} {1:N2}M\n{2}x{3}", texture.name, size, texture.width, texture.height));
                _TotalMemorySize += size ;
            }
        }

        // The second pass appends skinned-renderer textures after all the mesh-renderer ones, so
        // the grid order matches _Materials.
        foreach (MeshDetails node in _ActiveMeshDetails)
        {
            if (node == null)
            {
                continue;
            }
            foreach (SkinnedMeshRenderer skinnedMesh in node.FoundInSkinnedMeshRenderer)
            {
                if(skinnedMesh == null || skinnedMesh.sharedMaterial == null)
                {
                    continue;
                }
                Texture texture = skinnedMesh.sharedMaterial.mainTexture;

                if (texture == null)
                {
                    continue;
                }

                _Materials.Add(texture);
                float size = UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(texture) / _MBSize;
                list.Add(string.Format("{0} {1:N2}M\n{2}x{3}", texture.name, size, texture.width, texture.height));
                _TotalMemorySize += size;
            }
        }
        return list;
    }

    /// <summary>
    /// Scans the active MeshFilter and SkinnedMeshRenderer components. A MeshDetails is added only
    /// for a mesh not already cached, so only the first component found for each mesh is recorded.
    /// A mesh first seen through a filter never gets its skinned renderers added.
    /// </summary>
    void CheckMesh()
    {
        MeshFilter[] mfArray = (MeshFilter[])FindObjectsOfType(typeof(MeshFilter));
        foreach (MeshFilter mf in mfArray)
        {
            Mesh mesh = mf.sharedMesh;
            if (mesh == null)
            {
                continue;
            }

            MeshDetails details = FindMeshDetails(mesh);
            if (details == null)
                {
                    details = new MeshDetails();
                    details._Mesh = mesh;
                    _ActiveMeshDetails.Add(details);
                    details.FoundInMeshFilters.Add(mf);
                // The renderer is taken from the filter's own GameObject; if it has none, nothing
                // is added and the material tab skips this mesh.
                MeshRenderer meshrender = mf.gameObject.GetComponent<MeshRenderer>();
                if (meshrender != null)
                {
                    details.FoundInMeshRenders.Add(meshrender);
                }
            }

        }

        SkinnedMeshRenderer[] smArray = (SkinnedMeshRenderer[])FindObjectsOfType(typeof(SkinnedMeshRenderer));
        foreach (SkinnedMeshRenderer sm in smArray)
        {
            Mesh mesh = sm.sharedMesh;
            if (mesh == null)
            {
                continue;
            }

            MeshDetails details = FindMeshDetails(mesh);
            if (details == null)
            {
                details = new MeshDetails();
                details._Mesh = mesh;
                _ActiveMeshDetails.Add(details);
                details.FoundInSkinnedMeshRenderer.Add(sm);
            }
        }
    }


    /// <summary>
    /// Linear search by Unity object equality. It returns null when the mesh is not cached, which
    /// makes CheckMesh's cost grow with the square of the mesh count.
    /// </summary>
    MeshDetails FindMeshDetails(Mesh mesh)
    {
        foreach (MeshDetails details in _ActiveMeshDetails)
        {
            if (details._Mesh == mesh)
            {
                return details;
            }
        }

        return null;
    }

    /// <summary>
    /// Shows the atlas texture at native size in the top-right corner. For example, a
    /// 512-pixel-wide texture on a 1920-pixel-wide screen starts at x = 1408. An empty button is
    /// drawn at the same rectangle first.
    /// </summary>
    void ShowUIAtlas(int idx)
    {
        if (idx < _UIAtlases.Length)
        {
            Texture mtex = (_UIAtlases[idx] as UIAtlas).texture;
            if (mtex != null)
            {              
                GUI.Button(new Rect(Screen.width - mtex.width, 0, mtex.width, mtex.height), string.Empty);
                GUI.DrawTexture(new Rect(Screen.width - mtex.width, 0, mtex.width, mtex.height), mtex);
            }
        }
    }
    /// <summary>
    /// Works like ShowUIAtlas but places the preview 300 pixels down. It checks only the upper
    /// bound of idx.
    /// </summary>
    void ShowUITexture(int idx)
    {
        if (idx < _UITextures.Length)
        {
            Texture mtex = (_UITextures[idx] as UITexture).mainTexture;
            if (mtex != null)
            {         
                GUI.Button(new Rect(Screen.width - mtex.width, 300, mtex.width, mtex.height), string.Empty);
                GUI.DrawTexture(new Rect(Screen.width - mtex.width, 300, mtex.width, mtex.height), mtex);
            }
        }
    }

    /// <summary>
    /// The texture is checked for null here because _Materials holds textures directly, unlike the
    /// atlas and widget arrays.
    /// </summary>
    void ShowMaterialTexture(int idx)
    {
        if(idx < _Materials.Count && _Materials[idx] != null)
        {
            GUI.Button(new Rect(Screen.width - _Materials[idx].width, 0, _Materials[idx].width, _Materials[idx].height), string.Empty);
            GUI.DrawTexture(new Rect(Screen.width - _Materials[idx].width, 0, _Materials[idx].width, _Materials[idx].height), _Materials[idx]);
        }
    }

    void Start()
	{
        
    }

    void OnGUI()
    {
        // Toolbar needs the arrays filled by Update, so nothing is drawn before the first refresh
        // or while the toggle is off.
        if (_ListsFilled && Singleton<ProfileToggle>.Instance.Toggle)
        {
            Toolbar();
        }
    }

    void Update()
    {
        // The arrays are replaced only while the toggle is on, so with the toggle off they keep
        // their last contents.
        if (Time.frameCount % _Interval == 0 && Singleton<ProfileToggle>.Instance.Toggle )
        {
            _ListsFilled = true;
            _UIAtlases = Resources.FindObjectsOfTypeAll(typeof(UIAtlas));
            _UITextures = Resources.FindObjectsOfTypeAll(typeof(UITexture));
        }
    }
}
