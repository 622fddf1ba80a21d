/*
 * Tracks the newbie guide's current step. The data is loaded only while m_IsGuide is on, either
 * when Instance is first used or through StartGuide. StepOver moves to the next step, and past the
 * last one ClearData ends the guide and resets two global flags.
 */
using UnityEngine;
using System;

public class GuideDataUtil  {

	public static bool m_IsGuide = CONFIG.IS_SHOW_NEWBIE;

    public static bool m_IsOver = false;
	private int _index;
	
	
	private static GuideDataUtil instance = null;
	
	
	private GuideBaseData _baseData;


    public GuideMonoData _monoData;


	
	public static GuideDataUtil Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GuideDataUtil();
				if(m_IsGuide)
				{
					instance.LoadData();
				}
			}
			return instance;
			
		}
		
	}

    public void StartGuide()
    {
        m_IsOver = false;
        m_IsGuide = true;
        LoadData();
    }


	public void LoadData()
    {

        _index = 0;

		if(m_IsGuide)
		{
			string name = "guide/guideConfigData";

            GameObject obj = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUILDINGBASE, RES_TYPE.DATA, name);
            if (obj != null)
            {
                _baseData = obj.GetComponent<GuideBaseData>();
            }
			
			if(_baseData != null)
			{
				// The step list must not be empty, or this index fails.
				_monoData = _baseData.m_DicGuideData[_index];
			}
		}
	}
		

    public GuideMonoData GetGuideMonoData(int id)
    {

       // Needs the data to be loaded; returns null when no step has that id.
       GuideMonoData data= _baseData.m_DicGuideData.Find(delegate(GuideMonoData s){ 
           return s.m_Id == id;
       });

       return data;
    }

	public void StepOver()
	{
		_index++;
		if(_index < _baseData.m_DicGuideData.Count)
		{
			
				_monoData = _baseData.m_DicGuideData[_index];
			
		}
		else
		{
			ClearData();

		}
	}

	public void ClearData()
	{
        // Ending the guide also turns these two global flags off, along with the guide's own
        // state.
        DEBUG_TRACE.DEBUG_NET_COMMAND = false;
        CONFIG.CLOSE_NET_WORK = false;
        _index = 0;

        _monoData = null;
        _baseData = null;
        m_IsGuide = false;
        m_IsOver = true;
	}

}
