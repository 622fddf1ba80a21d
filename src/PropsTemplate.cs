using UnityEngine;

/// <summary>
/// Item template data read from a per-item prefab.
/// </summary>
/// <summary>
/// Values of PropsTemplate.useRule: NONE cannot be used from the bag, ONLY_ONE one at a time.
/// </summary>
public class PropsUseRule
{
    public const int NONE = 0;
    public const int ONLY_ONE = 1;
}

public class PropsTemplate : MonoBehaviour
{
    public int propsId;
    public int iconId;
    public string name;
    public string des;
    public int quality;
    public int price;
    public int propsType;
    public string effect1;
    public string effect2;
    public string effect3;
    public string effect4;
    public string effect5;
    public int useRule;
}
