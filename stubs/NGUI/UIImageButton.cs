// Stand-in of NGUI's UIImageButton: a button that swaps sprites. The game only names the type.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
