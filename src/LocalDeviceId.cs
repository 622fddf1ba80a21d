/*
 * Holds string prefixes for device ids; CONFIG.GetDeviceId prefixes EDIT_ID.
 */
using UnityEngine;

public class LocalDeviceId : MonoBehaviour {
    public static string IOS_ID = "IOS_KK";

    public static string ANDROID_ID = "IOS_XDP_TEST1";
    public static string EDIT_ID = "EDIT_KK";


}
