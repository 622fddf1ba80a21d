/*
 * Sprite-name constants for the PVP map, one small and one big name for each object kind: the
 * player base and five ore types. MapItemUI picks the small names by MapObjType.
 */
using UnityEngine;

public class MapAtlas
{
	public const string Player_Small = "ui_pvp_playerbase1";
	public const string Player_Big = "ui_pvp_playerbase2";

	public const string Lead_Small = "ui_pvp_qian1";
	public const string Lead_Big = "ui_pvp_qian2";

	public const string Iron_Small = "ui_pvp_tiekuang1";
	public const string Iron_Big = "ui_pvp_tiekuang2";

	public const string Oil_Small = "ui_pvp_shiyou1";
	public const string Oil_Big = "ui_pvp_shiyou2";

	public const string Titanium_Small = "ui_pvp_taikuang1";
	public const string Titanium_Big = "ui_pvp_taikuang2";

	public const string Crystal_Small = "ui_pvp_shuijing1";
	public const string Crystal_Big = "ui_pvp_shuijing2";
}
