/*
 * Holds a formation relation's id, name, active level and a semicolon-separated list of child ids.
 * The list is parsed into an int array the first time childs is read.
 */
using UnityEngine;

public class FormationRelation : MonoBehaviour 
{
	[SerializeField]
	private int mId;
	[SerializeField]
	private string mChildsText;
    [SerializeField]
    private string m_nameText;
    [SerializeField]
    private int m_activeLevel;
	
	private int[] mChilds;
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () 
	{
	}
	
	public int id
	{
		get
		{
			return mId;
		}
		set 
		{
			mId = value;
		}
	}
	
	public string childsText
	{
		get
		{
			return mChildsText;
		}
		set
		{
			mChildsText = value;
			// Dropping the parsed array makes the next childs read parse the new text.
			mChilds = null;
		}
	}

    public string formationName
    {
        get
        {
            return m_nameText;
        }
        set
        {
            m_nameText = value;
        }
    }
	
    public int activeLevel
    {
        get
        {
            return m_activeLevel;
        }
        set
        {
            m_activeLevel = value;
        }
    }

	public int[] childs
	{
		get
		{
			if (mChilds == null || mChilds.Length == 0)
			{
				if (string.IsNullOrEmpty(childsText))
				{
					return null;
				}
				
				// Last ";" character remove
				string cd = childsText;
				if (cd.Substring(cd.Length - 1) == ";")
				{
					cd = cd.Substring(0, cd.Length - 1);
				}
				// Split string
				string[] c = cd.Split(new char[]{';'});
				
				// Convert to sequence array
				int num = c.Length;
				mChilds = new int[num];
				for (int i=0; i < num; i++)
				{
					// Empty slots are kept as -1 so positions stay aligned: "4;;7;" becomes
					// {4,-1,7}.
					if (string.IsNullOrEmpty(c[i]))
					{
						mChilds[i] = -1;
					}
					else
					{
						mChilds[i] = System.Convert.ToInt32(c[i]);
					}
				}
			}
			return mChilds;
		}
	}
}
