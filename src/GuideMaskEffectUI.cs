/*
 * Draws the guide highlight: a mask texture with a transparent hole over the target, a clickable
 * frame around the hole and an arrow beside it. InitData maps the incoming screen rect into a
 * virtual UI space built on 960x640. Init then builds an alpha texture of that size, clears the
 * hole, places the frame and attaches the click callback. ResetSignEffectByType places and rotates
 * the arrow. RectInt is the small mutable rect passed between these steps.
 */
using UnityEngine;
using System;

public class GuideMaskEffectUI : MonoBehaviour
{
	public UITexture m_MaskBg;
	public UISprite m_SpriteKuang;
	public UISprite m_SpriteArrow;
	public GameObject m_SpriteArrowParent;
	public Texture2D m_AlphaTex;
	/// <summary>
	/// Virtual UI size: one axis stays at 960 or 640 and the other stretches to the real aspect
	/// ratio.
	/// </summary>
	public Vector2 m_Screen;
	public RectInt _rectInt;
	
	private VoidDelegate _onClickDelegate;
	
	public enum SignType{
		left = 0,
		right = 1,
		up = 2,
		down = 3,
		none = 4,
	}
	
	private SignType _signType = SignType.none;
	void Awake ()
	{
	}
	
	/// <summary>
	/// arrow is cast to SignType. Values 0 to 3 pick a side; 4, or any other value, leaves the
	/// arrow at its local origin.
	/// </summary>
	public void InitData(RectInt rectInt, int arrow, VoidDelegate args)
	{
		NGUITools.SetActive (gameObject, true);
		CaculateScreen ();
		
		_rectInt = rectInt;
		//转换额外大小
		_rectInt.m_x = (int)(m_Screen.x * (_rectInt.m_x ) / Screen.width);
		// x is scaled from pixels to the virtual width, and y is flipped to a top origin and
		// scaled. On a 1920x1080 screen m_Screen is about 1137.8x640, so a center of (960, 270)
		// becomes (568, 480). RectInt is a class, so these writes change the caller's object.
		_rectInt.m_y = (int)(m_Screen.y * (Screen.height - _rectInt.m_y ) / Screen.height);
		
		// Width and height are not rescaled; they are only padded by 20.
		_rectInt.m_width += 20;
		_rectInt.m_height += 20;
		
		_signType = (SignType)Enum.ToObject (typeof(SignType), arrow);
		_onClickDelegate = args;
		Init ();
	}
	
	void Init()
	{
		m_AlphaTex = CreateTexture ((int)m_Screen.x, (int)m_Screen.y, TextureFormat.Alpha8);
		SetTexWithR (_rectInt, ref m_AlphaTex);
		
		
		// Moves the top-left-origin center to NGUI local coordinates around the screen center, so
		// (568, 480) becomes about (-0.9, -160).
		m_SpriteKuang.transform.localPosition = new Vector3(_rectInt.m_x  - m_Screen.x * 0.5f, m_Screen.y * 0.5f - _rectInt.m_y, 0);
		m_SpriteKuang.width = _rectInt.m_width + 10;
		m_SpriteKuang.height = _rectInt.m_height + 10;
		
		// Assigning onClick replaces any earlier handler, so repeated InitData calls do not stack
		// callbacks.
		UIEventListener.Get(m_SpriteKuang.gameObject).onClick = OnKuangClick;
		ResetSignEffectByType(m_SpriteArrowParent,_signType, _rectInt, m_SpriteArrow);
	}
	
	void OnKuangClick(GameObject gobj)
	{
		
		if(_onClickDelegate != null)
		{
			_onClickDelegate();
		}
		
	}
	
	void CaculateScreen()
	{
		// Example for a 4:3 screen: 1.333 is below 1.5, so the size becomes 960 by 640*1.5/1.333,
		// which is 720.
		float designAspect = 3f / 2f;
		float screenAspect = (float)Screen.width / (float)Screen.height;
		
		if(screenAspect >= designAspect)
		{
			this.m_Screen.x = (960) * (screenAspect / designAspect);
			this.m_Screen.y = (640 );
		}else{
			this.m_Screen.x = (960 );
			this.m_Screen.y = (640) * (designAspect / screenAspect);
		}
		
		
	}
	
	Texture2D CreateTexture(int width, int height, TextureFormat format)
	{
		Texture2D tex = new Texture2D(width, height, format, false);
		// Point filtering keeps the hole's edges hard instead of blending them with neighbouring
		// texels.
		tex.filterMode = FilterMode.Point;
		tex.wrapMode = TextureWrapMode.Clamp;
		tex.Apply();
		
		return tex;
	}
	
	void SetTexWithR(RectInt maskRect, ref Texture2D alphaTex)
	{
		if(maskRect != null)
		{
			// Treats the rect as a center plus a size and flips y, because texture row 0 is at the
			// bottom. For a center of (568, 480) and a size of 120x80, columns 508-627 and rows
			// 120-199 are made fully transparent.
			int xmin = maskRect.m_x - maskRect.m_width/2 ;
			int ymin = alphaTex.height -  maskRect.m_y - maskRect.m_height / 2;
			int xmax = xmin + maskRect.m_width;
			int ymax = ymin + maskRect.m_height;
			
			xmin = Mathf.Clamp(xmin, 0, alphaTex.width + 1);
			ymin = Mathf.Clamp(ymin, 0, alphaTex.height + 1);
			// Ends are capped at the texture size, so a rect partly off screen clears only its
			// visible part.
			xmax = xmax > alphaTex.width ? alphaTex.width: xmax;
			ymax = ymax > alphaTex.height ? alphaTex.height : ymax;
			
			for(int i = xmin; i < xmax; ++i)
			{
				for(int j = ymin; j < ymax; ++j)
				{
					alphaTex.SetPixel(i, j, new Color(0, 0, 0, 0));
				}
			}
			
			alphaTex.Apply();
		}
		// Runs even when maskRect is null; the material then gets the texture with no hole
		// cleared.
		m_MaskBg.material.SetTexture("_AlphaTex", alphaTex);
	}
	
	void ResetSignEffectByType(GameObject gobj, SignType type, RectInt rectInt, UISprite m_Sprite)
	{
		// Moves the arrow out by half the rect plus half the arrow sprite along the chosen axis.
		gobj.transform.localPosition = Vector3.zero;
		
		
		switch(type)
		{
		case SignType.left:
			gobj.transform.localPosition -= new Vector3(rectInt.m_width * 0.5f + m_Sprite.width * 0.5f, 0, 0);
			gobj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
			break;
		case SignType.right:
			gobj.transform.localPosition += new Vector3(rectInt.m_width * 0.5f + m_Sprite.width * 0.5f, 0, 0);
			gobj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			break;
		case SignType.up:
			gobj.transform.localPosition += new Vector3(0,rectInt.m_height * 0.5f + m_Sprite.height * 0.5f, 0);
			gobj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
			break;
		case SignType.down:
			gobj.transform.localPosition -= new Vector3(0,rectInt.m_height * 0.5f + m_Sprite.height * 0.5f, 0);
			gobj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
			break;
		}
	}
}

[Serializable]
public class RectInt{
	public int m_x;
	public int m_y;
	public int m_width;
	public int m_height;
	
	public RectInt()
	{
		
	}
	
	public RectInt(int x, int y, int width, int height)
	{
		m_x = x;
		m_y = y;
		m_width = width;
		m_height = height;
	}
}
