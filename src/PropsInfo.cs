/*
 * Describes one stack of an item: an id string, a count, a category and a template id. The
 * template component is loaded on demand from a per-item prefab at RES_PATH.PROPS_DATA plus the
 * template id, and is cached until the id changes.
 */
using UnityEngine;

public class PropsInfo
{
    public string propsId;

    public int propsNum;

    public PropsCategory category = PropsCategory.Props;

    int m_propsTemplateId;

    public int propsTemplateId
    {
        get
        {
            return m_propsTemplateId;
        }
        set
        {
            m_propsTemplateId = value;
            // Dropping the cached template makes the next propsTemplate read load the prefab for
            // the new id.
            m_propsTemplate = null;
        }
    }

    PropsTemplate m_propsTemplate;

    public PropsTemplate propsTemplate
    {
        get
        {
            if (m_propsTemplate == null)
            {
                // A failed load leaves the cache null, so every later read tries the load again.
                GameObject go = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.PROPS, RES_TYPE.DATA, RES_PATH.PROPS_DATA + m_propsTemplateId);
                if (go != null)
                {
                    m_propsTemplate = go.GetComponent<PropsTemplate>();
                }
            }
            return m_propsTemplate;
        }
    }

    public int propsType
    {
        get
        {
            if (propsTemplate != null)
            {
                return propsTemplate.propsType;
            }
            else
            {
                // 0 stands in when the template prefab cannot be loaded.
                return 0;
            }
        }
    }
}
