using UnityEngine;

/// <summary>
/// Item template data read from a per-item prefab.
/// </summary>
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
