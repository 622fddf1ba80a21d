/*
 * Holds the configuration of one piece of equipment as Unity-serialized private fields. Each field
 * is exposed through a plain get/set property that neither validates nor derives anything. Stats
 * come in pairs of an initial value and a growth factor, and this class only stores them, so any
 * calculation that combines the two happens in the code that reads these properties. Values
 * normally come from serialized data on the object, and setters can overwrite them at runtime on
 * that instance.
 */
using UnityEngine;


/// <summary>
/// Being a MonoBehaviour, it exists only as a component on a GameObject. Unity's serializer fills
/// its fields, which is why they are private yet marked SerializeField.
/// </summary>
public class EquipmentInfo : MonoBehaviour {
	
	/// <summary>
	/// Identity fields: a numeric id, an index, a display name and an icon id. They are stored as
	/// given, with no uniqueness check.
	/// </summary>
	[SerializeField]
	private int m_equipId;

	[SerializeField]
	private int m_equipIndex;

	[SerializeField]
	private string m_equipName;

	[SerializeField]
	private int m_iconId;

	/// <summary>
	/// Kit index and kit name group this item with others and are stored independently of the equip
	/// identity fields above.
	/// </summary>
	[SerializeField]
	private int m_kitIndex;

	[SerializeField]
	private string m_kitName;

	/// <summary>
	/// Two model names, one per detail level. They are plain strings, so a misspelt name is not
	/// caught here.
	/// </summary>
	[SerializeField]
	private string m_highModel;

	[SerializeField]
	private string m_lowModel;

	[SerializeField]
	private EquipmentSkeletalType m_skeletalType;

	[SerializeField]
	private EquipmentBulletType m_bulletType;

	[SerializeField]
	private int m_equipStar;

	[SerializeField]
	private EquipmentType m_equipType;

	[SerializeField]
	private TankType m_tankType;

	/// <summary>
	/// From here on, each stat has an initial field followed by its growth factor. The numeric
	/// types differ between pairs: weight and MP pair an int start with a float growth, while crit,
	/// dodge and reload time are floats throughout, so readers must convert accordingly.
	/// </summary>
	[SerializeField]
	private int m_initialWeight;

	[SerializeField]
	private float m_growthFactorWeight;

	[SerializeField]
	private int m_initialHP;

	[SerializeField]
	private int m_growthFactorHP;

	[SerializeField]
	private int m_initialMP;

	[SerializeField]
	private float m_growthFactorMP;

	[SerializeField]
	private int m_initialMiniAtk;

	[SerializeField]
	private int m_growthFactorMiniAtk;

	[SerializeField]
	private int m_initialMaxAtk;

	[SerializeField]
	private int m_growthFactorMaxAtk;


	[SerializeField]
	private float m_initialCri;

	[SerializeField]
	private float m_growthFactorCri;

	[SerializeField]
	private int m_initialDef;

	[SerializeField]
	private int m_growthFactorDef;

	[SerializeField]
	private float m_initialDod;

	[SerializeField]
	private float m_growthFactorDod;

	[SerializeField]
	private float m_initialReloadTime;

	[SerializeField]
	private float m_growthFactorReloadTime;

	[SerializeField]
	private int m_initialPowerValue;

	[SerializeField]
	private int m_growthFactorPowerValue;

	/// <summary>
	/// Left empty because Unity constructs components itself, including during deserialization, so
	/// setup belongs in serialized values rather than here.
	/// </summary>
	public EquipmentInfo()
	{
	}

	void Start()
	{
	}

	public int equipId
	{
		get { return m_equipId; }
		set { m_equipId = value; }
	}
	public int equipIndex
	{
		get { return m_equipIndex; }
		set { m_equipIndex = value; }
	}	
	public string equipName
	{
		get { return m_equipName; }
		set { m_equipName = value; }
	}	
	public int iconId
	{
		get { return m_iconId; }
		set { m_iconId = value; }
	}	
	public int kitIndex
	{
		get { return m_kitIndex; }
		set { m_kitIndex = value; }
	}
	public string kitName
	{
		get { return m_kitName; }
		set { m_kitName = value; }
	}
	public string highModel
	{
		get { return m_highModel; }
		set { m_highModel = value; }
	}	
	public string lowModel
	{
		get { return m_lowModel; }
		set { m_lowModel = value; }
	}	
	public EquipmentSkeletalType skeletalType
	{
		get { return m_skeletalType; }
		set { m_skeletalType = value; }
	}
	public EquipmentBulletType bulletType
	{
		get { return m_bulletType; }
		set { m_bulletType = value; }
	}
	public int equipStar
	{
		get { return m_equipStar; }
		set { m_equipStar = value; }
	}
	public EquipmentType equipType
	{
		get { return m_equipType; }
		set { m_equipType = value; }
	}	
	public TankType tankType
	{
		get { return m_tankType; }
		set { m_tankType = value; }
	}
	public int initialWeight
	{
		get { return m_initialWeight; }
		set { m_initialWeight = value; }
	}
	public float growthFactorWeight
	{
		get { return m_growthFactorWeight; }
		set { m_growthFactorWeight = value; }
	}
	public int initialHP
	{
		get { return m_initialHP; }
		set { m_initialHP = value; }
	}	
	public int growthFactorHP
	{
		get { return m_growthFactorHP; }
		set { m_growthFactorHP = value; }
	}	
	public int initialMP
	{
		get { return m_initialMP; }
		set { m_initialMP = value; }
	}	
	public float growthFactorMP
	{
		get { return m_growthFactorMP; }
		set { m_growthFactorMP = value; }
	}	
	public int initialMiniAtk
	{
		get { return m_initialMiniAtk; }
		set { m_initialMiniAtk = value; }
	}
	public int growthFactorMiniAtk
	{
		get { return m_growthFactorMiniAtk; }
		set { m_growthFactorMiniAtk = value; }
	}	
	public int initialMaxAtk
	{
		get { return m_initialMaxAtk; }
		set { m_initialMaxAtk = value; }
	}	
	public int growthFactorMaxAtk
	{
		get { return m_growthFactorMaxAtk; }
		set { m_growthFactorMaxAtk = value; }
	}	
	public float initialCri
	{
		get { return m_initialCri; }
		set { m_initialCri = value; }
	}
	public float growthFactorCri
	{
		get { return m_growthFactorCri; }
		set { m_growthFactorCri = value; }
	}	
	public int initialDef
	{
		get { return m_initialDef; }
		set { m_initialDef = value; }
	}	
	public int growthFactorDef
	{
		get { return m_growthFactorDef; }
		set { m_growthFactorDef = value; }
	}	
	public float initialDod
	{
		get { return m_initialDod; }
		set { m_initialDod = value; }
	}	
	public float growthFactorDod
	{
		get { return m_growthFactorDod; }
		set { m_growthFactorDod = value; }
	}	
	public float initialReloadTime
	{
		get { return m_initialReloadTime; }
		set { m_initialReloadTime = value; }
	}
	public float growthFactorReloadTime
	{
		get { return m_growthFactorReloadTime; }
		set { m_growthFactorReloadTime = value; }
	}	
	public int initialPowerValue
	{
		get { return m_initialPowerValue; }
		set { m_initialPowerValue = value; }
	}
	public int growthFactorPowerValue
	{
		get { return m_growthFactorPowerValue; }
		set { m_growthFactorPowerValue = value; }
	}
}
