/*
 * Copies the source sprite's draw region onto every target sprite whenever it changes, and does so
 * in the editor too.
 */
using UnityEngine;

/// <summary>
/// 图片信息相关联 
/// </summary>
[ExecuteInEditMode]
public class ForeSpriteUI : MonoBehaviour
{
	public UISprite m_Sources;

	public UISprite[] m_TargetArr;

	Vector4 _drawRegion = Vector4.zero;

	void Start ()
	{
	}

	void Update ()
	{
		// The cached region skips the copy on frames where nothing changed.
		if (m_Sources != null && m_TargetArr.Length > 0 && m_Sources.drawRegion != this._drawRegion)
		{
			this._drawRegion = m_Sources.drawRegion;
			foreach(UISprite item in m_TargetArr)
			{
				item.drawRegion = this._drawRegion;
			}
		}

	}
}
