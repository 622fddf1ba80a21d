/*
 * One map cell widget that shows either a player base (name and level) or an ore (level and
 * sprite) for the MapObjInfo assigned to it. After Start has run, the mapObjInfo setter redraws at
 * once. Before that, Start draws whatever was assigned, so OreMapUI can set the info right after
 * spawning the cell.
 */
using UnityEngine;

public class MapItemUI : MonoBehaviour
{
	public UISprite m_sprite;

	public GameObject m_oreObj;

	public UILabel m_levelLabel;

	public GameObject m_playerObj;

	public UILabel m_nameLabel;

	public UILabel m_playerLevelLabel;

	public UISprite m_vipSprite;

	public UISprite m_medalSprite;
	
	private MapObjInfo mMapObjInfo;

	private bool mStarted;

	void Start ()
	{
		if (!mStarted)
		{
			UpdateContent();

			mStarted = true;
		}
	}

	private void UpdateContent()
	{
		// A cell with no info assigned keeps its prefab look.
		if (mMapObjInfo != null)
		{
			if(mMapObjInfo.type == MapObjType.Player)
			{
				m_playerObj.SetActive(true);
				m_oreObj.SetActive(false);

				m_nameLabel.text = mMapObjInfo.name;
				m_playerLevelLabel.text = mMapObjInfo.level.ToString ();
			}
			else
			{
				m_playerObj.SetActive(false);
				m_oreObj.SetActive(true);

				m_levelLabel.text = string.Format("{0}", mMapObjInfo.level);

                // Each ore type maps to its small sprite; a type with no branch here keeps the
                // sprite name already on the widget.
                if(mapObjInfo.type == MapObjType.Crystal)
                {
                    m_sprite.spriteName = MapAtlas.Crystal_Small;
                }
                else if(mapObjInfo.type == MapObjType.Iron)
                {
                    m_sprite.spriteName = MapAtlas.Iron_Small;
                }
                else if(mapObjInfo.type == MapObjType.Lead)
                {
                    m_sprite.spriteName = MapAtlas.Lead_Small;
                }
                else if(mapObjInfo.type == MapObjType.Oil)
                {
                    m_sprite.spriteName = MapAtlas.Oil_Small;
                }
                else if(mapObjInfo.type == MapObjType.Titanium)
                {
                    m_sprite.spriteName = MapAtlas.Titanium_Small;
                }
			}
		}
	}


	public MapObjInfo mapObjInfo
	{
		set
		{
			mMapObjInfo = value;
			
			if (mStarted)
			{
				UpdateContent();
			}
		}
		get
		{
			return mMapObjInfo;
		}
	}
}
