// Stand-in of NGUI's BetterList<T>: a growable list whose count is the public field `size`.
using System.Collections.Generic;

public class BetterList<T>
{
    readonly List<T> mItems = new List<T>();

    /// <summary>Number of items in the list.</summary>
    public int size;

    public T this[int i]
    {
        get { return mItems[i]; }
    }

    internal void Add(T item)
    {
        mItems.Add(item);
        size = mItems.Count;
    }

    internal bool Remove(T item)
    {
        bool removed = mItems.Remove(item);
        size = mItems.Count;
        return removed;
    }

    internal bool Contains(T item)
    {
        return mItems.Contains(item);
    }

    internal void Sort(System.Comparison<T> comparison)
    {
        // A stable sort, so items that compare equal keep the order they were added in.
        List<T> copy = new List<T>(mItems);
        mItems.Clear();
        while (copy.Count > 0)
        {
            int best = 0;
            for (int i = 1; i < copy.Count; i++)
                if (comparison(copy[i], copy[best]) < 0) best = i;
            mItems.Add(copy[best]);
            copy.RemoveAt(best);
        }
        size = mItems.Count;
    }
}
