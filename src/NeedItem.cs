/*
 * Shows one requirement row: a name, the needed and owned amounts, a tick or a cross, and for
 * resources an optional buy button. Init fills the row by type and returns 0 when the need is met
 * and 1 otherwise, which callers collect to enable their actions. Buying waits a frame and then
 * either calls the owner's refresh callback or reads the new amount itself and redraws the status.
 */
using UnityEngine;
using System.Collections;

public class NeedItem : MonoBehaviour {

	public GameObject m_IconParent;
	public UISprite m_Icon;
	public UILabel m_LabelName;
	public UILabel m_Need;
	public UILabel m_Own;
	public  UISprite m_SpriteV;
	public  UISprite m_SpriteX;
	public  UISprite m_SpriteBuy;
	
	
	
	NeedItemType _type;
	long _need;
	long _own;
	string _iconId;
	
	
	int status;
	bool _isShowBuy=true;

	VoidDelegate onBuyRefresh;

	public int Init(NeedItemType type,string iconName,string typeName,long need,long own,VoidDelegate onDele)
	{
		onBuyRefresh = onDele;
		// The five-argument form does not clear onBuyRefresh, so a callback set by an earlier call
		// stays in use.
		return Init(type,iconName,typeName,need,own);
	}
	
	public int Init(NeedItemType type,string iconName,string typeName,long need,long own)
	{
		
		_iconId = iconName;
		_type = type;
		_need = need;
		_own = own;
		
		m_LabelName.text = typeName;
		
		switch(_type)
		{
		case NeedItemType.Build:
			// An empty icon name hides the icon, as the construction panel does for its command
			// post row.
			if(string.IsNullOrEmpty(iconName))
			{
				m_IconParent.gameObject.SetActive(false);
				
			}
			else
			{
				NGUIAltasManager.Instance.SetSprite(ref m_Icon,NGUIAltasManager.IconType.Buidling,iconName);
			}
			
			m_Need.text =string.Format("LV {0}",_need.ToString());
			m_Own.text =string.Format("LV {0}",_own.ToString());
			break;
		case NeedItemType.Resouce:
			m_IconParent.gameObject.SetActive(true);
			NGUIAltasManager.Instance.SetSprite(ref m_Icon,NGUIAltasManager.IconType.Resources,iconName);
			m_Need.text =Util.ConvertIntToKMGString(_need);
			m_Own.text = Util.ConvertIntToKMGString(_own);

            m_Icon.MakePixelPerfect();
			break;
		case NeedItemType.Tank:
			m_IconParent.gameObject.SetActive(true);
			NGUIAltasManager.Instance.SetSprite(ref m_Icon,NGUIAltasManager.IconType.Tank,iconName);
			m_Need.text =_need.ToString();
			m_Own.text = _own.ToString();
			break;
			
		}
		
		// Runs after the texts above and overwrites m_Own with a colour-tagged version.
		UpdateStatus();
		
		if(m_SpriteBuy != null)
		{
			UIEventListener listener = UIEventListener.Get(m_SpriteBuy.gameObject);
			// Assigning onClick replaces any earlier handler, so repeated Init calls do not stack
			// clicks.
			listener.onClick = OnBuyClick;
		}
		
		
		return status;
		
	}
	
	public void IsShowBuyButton(bool showBuy)
	{
		_isShowBuy = showBuy;

		UpdateShowBuy();
		
	}
	
	void UpdateStatus()
	{
		
		
		// The need counts as met when it is not greater than the owned amount: need 500 with own
		// 800 compares below 1 and gives status 0, while need 800 with own 500 gives 1.
		if(_need.CompareTo(_own) <1)
		{
			switch(_type)
			{
			case NeedItemType.Build:
				// Build levels also go through ConvertIntToKMGString, with an NGUI colour tag
				// around the text.
				m_Own.text = string.Format("[{0}]LV {1}[-]","70FF0A",Util.ConvertIntToKMGString(_own));
				
				break;
			case NeedItemType.Resouce:
			case NeedItemType.Tank:
				m_Own.text = string.Format("[{0}]{1}[-]","70FF0A",Util.ConvertIntToKMGString(_own));
				
				break;
			}
			
			NGUITools.SetActive(m_SpriteV.gameObject,true);
			NGUITools.SetActive(m_SpriteX.gameObject,false);
			if( m_SpriteBuy != null)
			{
				NGUITools.SetActive(m_SpriteBuy.gameObject,false);
				
			}
			
			status =	0;
			
		}else
		{
			switch(_type)
			{
			case NeedItemType.Build:
				m_Own.text =string.Format("[{0}]LV {1}[-]","FE0000",Util.ConvertIntToKMGString(_own));
				
				break;
			case NeedItemType.Resouce:
			case NeedItemType.Tank:
				m_Own.text =string.Format("[{0}]{1}[-]","70FF0A",Util.ConvertIntToKMGString(_own));
				
				break;
			}
			
			NGUITools.SetActive(m_SpriteX.gameObject,true);
			NGUITools.SetActive(m_SpriteV.gameObject,false);
			UpdateShowBuy();
			status =	1;
		}
		
	}
	
	void UpdateShowBuy()
	{
		if(m_SpriteBuy != null)
		{
			// Only resource rows can show the buy button; build rows keep it hidden.
			if(_isShowBuy)
			{
				switch(_type)
				{
				case NeedItemType.Build:
					NGUITools.SetActive(m_SpriteBuy.gameObject,false);
					break;
				case NeedItemType.Resouce:
					NGUITools.SetActive(m_SpriteBuy.gameObject,true);
					break;
				}
			}else
			{
				NGUITools.SetActive(m_SpriteBuy.gameObject,false);
			}
		}
		
	}
	
	void OnBuyClick(GameObject gobj)
	{
		MessageControl.Instance.ShowResourcesAddUI(_iconId,RefreshOwn);


	}

	void RefreshOwn()
	{
		StartCoroutine("YieldRefresh");
	}
	
	IEnumerator YieldRefresh()
	{
		// The refresh runs on the next frame, after the add-resource UI's callback has returned.
		yield return null;
		if(onBuyRefresh != null)
		{
			onBuyRefresh();
		}
		else
		{
			

			// The type from UITools.GetProductTypeById picks which resource becomes the owned
			// amount; a value outside 1 to 5 leaves it unchanged before the status is redrawn.
			int type = UITools.GetProductTypeById(_iconId);

			
			switch(type)
			{
			case 1:
				_own =User.m_resource.crystal.currentValue;
				break;
			case 2:
				_own = User.m_resource.iron.currentValue;
				break;
			case 3:
				_own = User.m_resource.oil.currentValue;
				break;
			case 4:
				_own =User.m_resource.lead.currentValue;
				break;
			case 5:
				_own = User.m_resource.titanium.currentValue;
				break;
			}
			
			UpdateStatus();
		}
		
	}

}
