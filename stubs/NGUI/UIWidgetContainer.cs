// Stand-in of NGUI's UIWidgetContainer: the base of scripts that manage widgets (buttons,
// toggles, progress bars, grids, tables).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
