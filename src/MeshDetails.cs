using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One record per distinct mesh found by DebugProfile, with the components that use it.
/// </summary>
public class MeshDetails
{
    public Mesh _Mesh;

    public List<MeshFilter> FoundInMeshFilters = new List<MeshFilter>();
    public List<MeshRenderer> FoundInMeshRenders = new List<MeshRenderer>();
    public List<SkinnedMeshRenderer> FoundInSkinnedMeshRenderer = new List<SkinnedMeshRenderer>();
}
