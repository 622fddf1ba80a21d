/*
 * Keeps a list of buffer config entries on a component that is loaded as a singleton from a config
 * prefab, and looks entries up by id. The Instance getter instantiates the "BufferPropsConfig"
 * data prefab on first use and hands the copy to DonotDesotyObjs. Awake and OnDestroy keep the
 * static reference in step with the live object. Each entry's bufferInfo reads the player's
 * current state from User.m_buffer under the same Id.
 */
using UnityEngine;
using System.Collections.Generic;

public class BufferPropsConfig : MonoBehaviour {

    public List<BufferPropsConfigInfo> m_bufferPropsConfigList;

    static BufferPropsConfig s_instance;

    void Awake()
    {
        s_instance = this;
    }

    void OnDestroy()
    {
        s_instance = null;
    }

    static public BufferPropsConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject tmp = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.CONFIG, RES_TYPE.DATA, "BufferPropsConfig");
                if (tmp != null)
                {
                    GameObject retObj = Instantiate(tmp) as GameObject;
                    s_instance = retObj.GetComponent<BufferPropsConfig>();
                    retObj.name = "BufferPropsConfig";
                    DonotDesotyObjs.GetInstance().AddObj(retObj);
                }
            }
            return s_instance;
        }
    }

    public BufferPropsConfigInfo GetBufferPropsConfigById(int id)
    {
        if (m_bufferPropsConfigList != null)
        {
            // Find returns the first entry whose Id matches, or null when none does.
            return m_bufferPropsConfigList.Find(s => s.Id == id); ;
        }
        return null;
    }

    static public void Destroy()
    {
        if (s_instance != null)
        {
            // Unity's Destroy takes effect at the end of the frame, and OnDestroy then clears
            // s_instance so the next Instance read loads the prefab again.
            Destroy(s_instance.gameObject);
        }
    }
}


[System.Serializable]
public class BufferPropsConfigInfo
{
    public int Id;
    public int order;
    public int bufferIcon;
    public string buffertext;
    public int initVaule;
    public List<int> propsIds;

    public BufferInfo bufferInfo
    {
        get
        {
            return User.m_buffer.GetBufferInfoById(Id);
        }
    }

}
