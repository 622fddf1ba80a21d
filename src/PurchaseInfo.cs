/*
 * Plain data record for one purchase, holding ids, quantities, cost and gold values.
 */
using UnityEngine;

public class PurchaseInfo  {
    public int templateId;          // 模板id
    public int quantity;
    public int AddType;

    public int currentQuantity;
    public int cost;

    public int currentGold;

    public string instanceId;
}
