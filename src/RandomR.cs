using UnityEngine;

/// <summary>
/// Each instance keeps its own state words, so one sequence does not depend on calls made on
/// other instances, and seeding resets the whole state.
/// </summary>
public class RandomR  {
    private const uint MAX = 0xffffffFF;

    private uint random_seed_val;
    private uint t;        
    public void SetSeedData(uint value)
    {
        random_seed_val = value;
        Y = 362436069;
        Z = 521288629;
        W = 88675123;
    }

    private uint Y = 362436069;
    private uint Z = 521288629;
    private uint W = 88675123;
    public uint RandomInt()
    {
        // Xorshift step: the oldest state word is shifted and mixed with the newest; the three
        // words move down one place and W receives the result.
        t = random_seed_val ^ (random_seed_val << 11);
        random_seed_val = Y;
        Y = Z;
        Z = W;
        uint ret = (W = (W ^ (W >> 19)) ^ (t ^ (t >> 8)));
        return ret;
    }

    // [0,1) : 除以 0xffffffff+1， 实际是除以这个数 0xffffffffL + 1L = 4294967296，打成小数：4294967296.0f
    public float RandomFloat()
    {
        // Divides by 2^32, not by MAX, so the result stays below 1; float rounding can still make
        // a value close to 2^32 come out as 1.0.
        float ret = RandomInt() / 4294967296.0f;
        return ret;
    }

    public uint RandomInt(uint low, uint high)
    {
        uint n = high - low;
        if (n == 0) return low;
        uint val = (low + (RandomInt() % n));
        return val;
    }

}
