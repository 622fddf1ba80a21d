/*
 * Keeps the sprite on this object sized to its label plus fixed padding, and calls ReSize from
 * Update on every frame.
 */
using UnityEngine;

public class AutoSetSpriteSizeWithLabel : MonoBehaviour 
{
	public UILabel m_leabel;
	private UISprite m_sprite;
	private string m_oldText;
	public int m_rowOffsetHeight=8;
	public int m_rowOffsetWidth=16;
    
    public void ReSize()
    {
        // The sprite is looked up on the first resize and cached. Empty or null label text leaves
        // the sprite's size unchanged.
        if(m_sprite==null)
        {
            m_sprite = gameObject.GetComponent<UISprite>();
        }
        if (!string.IsNullOrEmpty(m_leabel.text))
        {			
            int rowWidth = m_leabel.width;
            int rowHeight = m_leabel.height;
            // Example: a 100×24 label with the default offsets gives a 116×32 sprite.
            m_sprite.width = rowWidth + m_rowOffsetWidth ;
            m_sprite.height = rowHeight + m_rowOffsetHeight ;
        }
    }
   
	void Start () 
	{
        
    }
	
	void Update () 
	{
		if (m_oldText!=null&&!m_oldText.Equals (m_leabel.text))
        {
			ReSize();
		}
        else
        {
            ReSize();
        }
	}
}
