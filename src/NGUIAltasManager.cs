/*
 * Global access point for drawing icons. Awake publishes the component as Instance and registers
 * its GameObject with DonotDesotyObjs. SetSprite draws an icon on a UISprite, either from the
 * shared atlas or, for props, from a texture loaded through ResManager onto a UITexture on the
 * same object.
 */
using UnityEngine;

/// <summary>
/// ngui图集管理对象 可提取为通用图标管理类
/// </summary>
public class NGUIAltasManager : MonoBehaviour
{
	public static NGUIAltasManager Instance = null;

	/// <summary>
	/// 包含商店道具
	/// </summary>
	public UIAtlas m_IconAtlas;

	private void Awake()
	{
		Instance = this;

		DonotDesotyObjs.GetInstance().AddObj(this.gameObject);
	}

	public void SetSprite(ref UISprite sprite, NGUIAltasManager.IconType iconType, string spriteName)
	{
		// The sprite is switched on and any UITexture on it switched off first, so an object
		// reused after showing a prop goes back to atlas drawing.
		UITexture texture = sprite.gameObject.GetComponent<UITexture>();
		sprite.enabled = true;
		if (texture != null)
		{
			texture.enabled = false;
		}

		switch (iconType)
		{
			case NGUIAltasManager.IconType.Resources:
				sprite.atlas = m_IconAtlas;
				sprite.spriteName = spriteName;
				break;
			case NGUIAltasManager.IconType.Buidling:
				sprite.atlas = m_IconAtlas;
				sprite.spriteName = spriteName;
				break;
			case NGUIAltasManager.IconType.Tank:
				sprite.atlas = m_IconAtlas;
				sprite.spriteName = spriteName;
				// Tank icons are resized to their native pixel size, except on objects whose name
				// ends in "0", which keep their laid-out size.
				if (!(sprite.gameObject).name.EndsWith("0"))
				{
					sprite.MakePixelPerfect();
				}
				break;
			case NGUIAltasManager.IconType.Technology:
				sprite.atlas = m_IconAtlas;
				sprite.spriteName = spriteName;
				break;
			case NGUIAltasManager.IconType.Skill:
				sprite.atlas = m_IconAtlas;
				sprite.spriteName = spriteName;
				break;
			case NGUIAltasManager.IconType.Prop:
				// Props hide the sprite and draw through a UITexture instead. The texture is added
				// on first use and given the sprite's depth, so it stacks in the same place.
				sprite.enabled = false;
				if (texture == null)
				{
                    texture = sprite.gameObject.AddComponent<UITexture>();
                }
				texture.enabled = true;
				texture.depth = sprite.depth;
                texture.mainTexture = ResManager.GetInstance().LoadResToTexture(RES_FUNC_TYPE.PROPS, RES_TYPE.TEXTURE, spriteName);
				texture.MakePixelPerfect();
				break;
			case NGUIAltasManager.IconType.Task:
				sprite.atlas = m_IconAtlas;
				sprite.spriteName = spriteName;
				break;
		}
	}

	public enum IconType : int
	{
		Resources = 0,
		Technology = 1,
		Tank = 2,
		Buidling = 3,
		Skill = 4,
		Prop = 5,
		Task = 6
	}
}
