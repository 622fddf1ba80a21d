/*
 * Describes one shop entry and lazily loads its PropsTemplate from the props data resources by
 * propsId.
 */
using UnityEngine;

public class ShopPropsInfo  {

	public int category;
    public int categorySort;
    public int sales;


    private int m_propsId;
    public int propsId 
    {
        get { return m_propsId; }
        // Changing the id drops the cached template, so the next read loads the template for the
        // new id.
        set { m_propsId = value; m_propsTemplate = null; }
    }

    private PropsTemplate m_propsTemplate;
    public PropsTemplate propsTemplate
    {
        get 
        {
            if (null == m_propsTemplate)
            {
                GameObject goItem = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.PROPS, RES_TYPE.DATA, RES_PATH.PROPS_DATA + propsId.ToString());
                // If the resource is missing, the getter returns null and tries the load again on
                // the next read.
                if (null != goItem)
                {
                    m_propsTemplate = goItem.GetComponent<PropsTemplate>();
                }
            }
            return m_propsTemplate;
        }
    }
}
