/*
 * Creates the shared RandomT once and always seeds it with the fixed SEED, so later Init calls
 * keep that instance.
 */
using System;
using LitJson;


public class RandomUtil
{
	public static RandomT s_gameRandom = null;
	public const int SEED = 67541;
	public static void Init()
	{
		if( s_gameRandom == null )
		{
			s_gameRandom = new RandomT();
			int seed = UnityEngine.Random.Range(1000, 60000);
			seed = SEED;
			s_gameRandom.SetData(seed);
		}
	}
}
