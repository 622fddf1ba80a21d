/*
 * A seeded Lehmer generator: each draw sets state to A times state modulo M, the prime 2^31-1, so
 * state stays in 1..M-1. Q and R are M/A and M%A, which let Schrage's split compute that product
 * without overflowing int. Seed with SetData first; the integer, ranged and float draws all
 * advance the same state.
 */
using UnityEngine;

public class RandomT  
{
    //算法 A 提供 2^31-2 个互不重复的随机数。
    private const int A = 48271;        //专门用于计算的乘数
    //任选的素数模数
    private const int M = 2147483647;
//M = 2 ^31 - 1
    private const int Q = 44488;        //M/A 的商
    private const int R = 3399;         //M/A 的余数

    private int state;                  //当前状态
    private int index;

    public void SetData(int initialVal)
    {
        if (initialVal < 0)
        {
            initialVal += M;
        }
        state = initialVal;
        if(state == 0)
        {
            state = 1;
        }
        index = 0;
    }

    public int RandomInt()
    {
        // hi - lo equals A*state mod M or that value minus M, so a non-positive test is lifted
        // back into range by adding M.
        int hi = A * (state % Q);
        int lo = R * (state / Q);
        int test = hi - lo;

        if (test > 0)
        {
            state = test;
        }
        else
        {
            state = test + M;       //如果新的值 state 是负的，则将它调整为正值
        }
        index++;
        return state;
    }

    //[low,high)
    public int RandomInt(int low, int high)
    {
        int range = high - low;
        int val = low;
        if(range > 0)
        {
            val += (RandomInt() % range);
        }
        return val;
    }

    public float RandomFloat()
    {
        float ret = RandomInt() / 2147483648.0f;
        return ret;
    }
    public float RandomFloat(float low,float high)
    {
        int lowInt = (int)low;
        int highInt = (int)high;
        int val   = RandomInt(lowInt,highInt);
        float ret = RandomFloat() + val;
        return ret;
    }
    
}
