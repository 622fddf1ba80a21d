/*
 * Keeps the loaded shop entries in a lazily created singleton and returns them filtered by
 * category and ordered by categorySort.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ShopUtil
{
    private List<ShopPropsInfo>  m_shopPropsList;
    public List<ShopPropsInfo> shopPropsList
    {
        get
        {
            if (null == m_shopPropsList) { m_shopPropsList = new List<ShopPropsInfo>(); }
            return m_shopPropsList;
        }
    }

    private static ShopUtil m_instance;
    public static ShopUtil Instance
    {
        get
        {
            if (null == m_instance) { m_instance = new ShopUtil(); }
            return m_instance;
        }
    }

    public List<ShopPropsInfo> GetShopPropsLisyByCategory(ShopCategory catrgory)
    {
        // Returns null until shopPropsList or LoadShop first creates the list. After that, a
        // category with no entries gives an empty list.
        if (null != m_shopPropsList)
        {
            return m_shopPropsList.Where(s=>s.category == (int)catrgory).OrderBy(s=>s.categorySort).ToList();
        }
        return null;
    }

    public void LoadShop(List<ShopPropsInfo> shopPropsData)
    {
        shopPropsList.Clear();
        shopPropsList.AddRange(shopPropsData);
    }
}
