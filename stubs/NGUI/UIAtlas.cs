// Stand-in of NGUI's UIAtlas: the texture atlas a UISprite takes its sprites from. The game only
// passes atlases around, so it holds nothing here.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
