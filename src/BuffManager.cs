using UnityEngine;

public class BuffManager : MonoBehaviour {
	
	public GameObject[] m_bfConfig;
	
	
	Buff[,,] m_buff;
	int[] m_buffNumber;
	int[] m_value;
	int[] m_skyValue;
	int m_skyUseType;
	
	int m_landUseType;
	int[] m_landValue;
	
	TankLeader1 m_leader;
	
	Transform thisTransform;
	
	public static bool m_isSkillUpdateTime = false;

	void Awake() {
		// Indexed [type 0-1, use type 0-8, target 0-5], one active buff per cell.
		m_buff = new Buff[2, 9, 6];
		
		m_value = new int[9];
		
		m_skyValue = new int[3];
		
		m_landValue = new int[3];
		
		m_leader = GetComponent<TankLeader1>();
		
		m_buffNumber = new int[9];
		
		m_skyUseType = -1;
	}
	
	void Start () {
		thisTransform = transform;
	}
	
	/// <summary>
	/// Use the this buff.
	/// </summary>
	/// <param name="bfObj">
	/// 
	/// </param>
	public void UseBuffer(Buff bfObj)
	{
		int useKind = (int)bfObj.m_useType;
		
		int targetKind = (int)bfObj.m_target;
		
		int typeKind = (int)bfObj.m_type;
		
		// A same-slot buff of equal or larger absolute value replaces the old one, whose value is
		// subtracted first; a weaker one is destroyed without effect.
		if (m_buff[typeKind, useKind,targetKind] != null)
		{
			if (Mathf.Abs(m_buff[typeKind, useKind,targetKind].m_useValue) <= Mathf.Abs(bfObj.m_useValue))
			{
				AddBfValue(useKind,m_buff[typeKind, useKind,targetKind],false);
			
				m_buff[typeKind, useKind,targetKind].CastBF();
				
				m_buff[typeKind, useKind,targetKind] = bfObj;
				
				AddBfValue(useKind,bfObj,true);
				
				bfObj.UseBF(m_leader,this);
			}
			else
			{
				Destroy(bfObj.gameObject);
			}
		}
		else
		{
			m_buff[typeKind, useKind,targetKind] = bfObj;
				
			AddBfValue(useKind,bfObj,true);
				
			bfObj.UseBF(m_leader, this);
		}
	}
	
	public bool CastBuffer(Buff bfObj)
	{
		int useKind = (int)bfObj.m_useType;
		
		int desKind = (int)bfObj.m_target;
		
		int typeKind = (int)bfObj.m_type;
		
		if (m_buff[typeKind, useKind,desKind] != null)
		{
			// Subtracts the passed buff's value while destroying the stored one, so the two should
			// be the same object.
			AddBfValue(useKind,bfObj,false);
			
			m_buff[typeKind, useKind,desKind].CastBF();
			
			m_buff[typeKind, useKind,desKind] = null;
			
			return true;
		}
		
		return false;
	}
	
	public int GetBfValue(int useType)
	{
		return m_value[useType];
	}
	
	public int GetBfValue(int useType,int tankType ,bool isSky)
	{
		int value = 0;
		
		if (isSky)
		{
			if (useType == m_skyUseType)
			{
				// tankType is one-based; 1 to 3 are valid.
				value = m_skyValue[tankType - 1];
			}
		}
		else
		{
			if (useType == m_landUseType)
			{
				value = m_landValue[tankType - 1];
			}
		}
		
		return value;
	}
	
	public Buff GetBf(int type, int useType, int rangeType = 0)
	{
		return m_buff[type, useType, rangeType];
	}
	
	/// <summary>
	/// Gets the bf number.
	/// </summary>
	/// <returns>
	/// The bf number.
	/// </returns>
	/// <param name='useType'>
	/// Use type.
	/// </param>
	public int GetBfNumber(int useType)
	{
		return m_buffNumber[useType];
	}
	
	public int GetSkyBuffUseType()
	{
		return m_skyUseType;
	}
	
	/// <summary>
	/// Gets the land buff use type.
	/// </summary>
	/// <returns>
	/// The land buff use type.
	/// </returns>
	public int GetLandBuffUseType()
	{
		return m_landUseType;	
	}
	
	/// <summary>
	/// Configs the BF.
	/// </summary>
	public void ConfigBF()
	{
		if( m_bfConfig != null )
		{
			for(int i = 0; i < m_bfConfig.Length; ++i)
			{	
				if( m_bfConfig[i] == null ) continue;
				
				GameObject obj = GameObject.Instantiate(m_bfConfig[i]) as GameObject;
				
				obj.transform.parent = thisTransform;
				
				Buff buff = obj.GetComponent<Buff>();
				
				// The prefab entry is replaced by its instance, so running this twice would clone
				// instances.
				m_bfConfig[i] = obj;
				
				UseBuffer(buff);
			}
		}	
	}
	
	/// <summary>
	/// Sets the BF.
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	public void SetBFData(int[] data)
	{
		if( data != null )
		{	
			int allBFNumber = data.Length;
			
			m_bfConfig = new GameObject[allBFNumber];
			
			// Zero or negative ids leave a null slot, which ConfigBF skips.
			for(int i = allBFNumber - 1 ; i >= 0; --i)
			{
				if( data[i] > 0 )
				{	
					m_bfConfig[i] = ResManager.GetInstance().LoadResToGameObj(RES_FUNC_TYPE.BUFF,RES_TYPE.DATA,"Buff_"+ data[i]);
				}
				else
				{
					Debug.Log("Error BF id is error.");	
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Ticks this instance.
	/// </summary>
	public void Tick()
	{
		// Parsed as (no skill playing AND battle running) OR skill-update override.
		if( !TankSkill.s_isPlaySkill  && TankLeader.s_isBattle || m_isSkillUpdateTime )
		{
			for( int i = 1 ; i >= 0; --i)
			{
				for( int j = 8 ; j >= 0 ; --j )
				{
					for( int k = 5; k >= 0 ; --k )
					{
						if( m_buff[i,j,k] != null )
						{
							m_buff[i,j,k].Tick();
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Adds the type of the bf value by use.
	/// </summary>
	/// <param name='useType'>
	/// Is use type.
	/// </param>
	/// <param name='obj'>
	/// Object.
	/// </param>
	/// <param name='isAdd'>
	/// Is add.
	/// </param>
	private void AddBfValue(int useType, Buff obj, bool isAdd)
	{
		int value = obj.m_valuePercent;
		
		if (!isAdd)
		{
			value = -value;	
		}
		
		Buff.RES_TYPE resType= obj.m_resType;
		
		if (!isAdd)
		{
			m_buffNumber[useType]--;
		}
		else
		{
			m_buffNumber[useType]++;	
		}
		
		// Count and running total move together; removal undoes the matching add.
		m_value[useType] += value;
	}
}
