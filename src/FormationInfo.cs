/*
 * Holds one formation's settings as serialized fields behind plain get/set properties. It also
 * turns the semicolon-separated sequence text into an int array the first time that array is read.
 */
using UnityEngine;

public class FormationInfo : MonoBehaviour
{
	[SerializeField]
	private int mFormationIndex;
	[SerializeField]
	private int mFormationId;
	[SerializeField]
	private string mFormationName;
	[SerializeField]
	private int mFormationIcon;
	[SerializeField]
	private int mFormationLevel;
	[SerializeField]
	private int mUnlockLevel;
	[SerializeField]
	private string mSequence;
	[SerializeField]
	private int mBufferId;
	[SerializeField]
	private FormationType mFormationType;
	[SerializeField]
	private int mResearchLevel;
	[SerializeField]
	private int mConsumeLightStone;
	[SerializeField]
	private int mConsumeTime;
	
	/// <summary>
	/// Filled lazily by sequenceArray. A null or empty array counts as not yet parsed, so the text
	/// is parsed again on the next read.
	/// </summary>
	private int[] mSequenceArray;
	private int[] mBufferArray;
	
	public int formationIndex {
		get {
			return mFormationIndex;
		}
		set {
			mFormationIndex = value;
		}
	}
	
	public int formationId {
		get {
			return mFormationId;
		}
		set {
			mFormationId = value;
		}
	}

	public string formationName {
		get {
			return mFormationName;
		}
		set {
			mFormationName = value;
		}
	}
	
	public int formationIcon {
		get {
			return mFormationIcon;
		}
		set {
			mFormationIcon = value;
		}
	}
	
	public int formationLevel {
		get {
			return mFormationLevel;
		}
		set {
			mFormationLevel = value;
		}
	}
	
	public FormationType formationType {
		get {
			return mFormationType;
		}
		set {
			mFormationType = value;
		}
	}
	
	public int unlockLevel {
		get {
			return mUnlockLevel;
		}
		set {
			mUnlockLevel = value;
		}
	}
		
	public string sequence {
		get {
			return mSequence;
		}
		set {
			mSequence = value;
		}
	}
	
	/// <summary>
	/// Parses on demand and caches the result. For example, "3;5;8;" loses its trailing semicolon,
	/// becomes "3;5;8" and gives {3,5,8}. Null or empty text gives null.
	/// </summary>
	public int[] sequenceArray {
		get {
			if (mSequenceArray == null || mSequenceArray.Length == 0)
			{
				if (string.IsNullOrEmpty(sequence))
				{
					return null;
				}

				string seq = sequence;
				// Only one trailing semicolon is removed. An empty entry such as the middle one in
				// "3;;8" reaches Convert.ToInt32, which throws FormatException.
				if (seq.Substring(seq.Length - 1) == ";")
				{
					seq = seq.Substring(0, seq.Length - 1);
				}
				// Split string array
				string[] seqStr = seq.Split(new char[]{';'});
				
				if (seqStr.Length <= 0)
				{
					return null;
				}
				
				mSequenceArray = new int[seqStr.Length];
				for (int s=0; s < seqStr.Length; s++)
				{
					mSequenceArray[s] = System.Convert.ToInt32(seqStr[s]);
				}
			}	
			return mSequenceArray;
		}
	}
	public int bufferId {
		get {
			return mBufferId;
		}
		set {
			mBufferId = value;
		}
	}
	
	public int researchLevel
	{
		get
		{
			return mResearchLevel;
		}
		set
		{
			mResearchLevel = value;
		}
	}

	public int consumeLightStone
	{
		get
		{
			return mConsumeLightStone;
		}
		set
		{
			mConsumeLightStone = value;
		}
	}

	public int consumeTime
	{
		get
		{
			return mConsumeTime;
		}
		set
		{
			mConsumeTime = value;
		}
	}
	
}
