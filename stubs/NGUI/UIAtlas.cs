// Stand-in for NGUI's UIAtlas: the texture that holds a set of sprites.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public Texture texture;
}
