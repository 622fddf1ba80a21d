/*
 * Names the keys under which FileManager stores settings in its XML files. Each key is written as
 * an element name, so it has to be a valid XML name; CONFIG.GetVersiton reads VERSION_UPDATE.
 */
using UnityEngine;

public class CONFIG_KEY {

    public const string SOUND_ON_OFF = "SoundOnOff";
    public const string MUSIC_ON_OFF = "MusicOnOff";
    public const string MUSIC_VOLUME = "MusicVolume";
    public const string SOUND_VOLUME = "SoundVolume";
    public const string BATTLE_CAMERA = "BattleCamera";
    public const string BATTLE_AUTO_SKILL = "BattleAutoSkill";
    public const string CITY_CAMERA_CHANGE = "CityCameraC";
    public const string CITY_CAMERA_POSTION = "CityCameraP";
    public const string CITY_CAMERA_TR = "CityCameraT";
    public const string CITY_CAMERA_DISTANCE = "CityCameraD";
    public const string CITY_CAMEAR_OBJ_POSTION = "CityCameraO";
    public const string VERSION_UPDATE = "UpdateVersion";

    /// <summary>
    /// Unlike the constants above, these are mutable static fields, so code can reassign them at
    /// run time and every reader sees the new value.
    /// </summary>
    public static string ACCOUNT = "Account";
    public static string PASSWORD = "Password";
    public static string MD = "MD5";
    public static string ContinueLoginGetTime = "ContinueLoginGetTime";
    public static string LastFuelRecoverTime = "LastFuelRecoverTime";
    public static string LastOrderRecoverTime = "LastOrderRecoverTime";
    public static string LastSelectLineUp = "LastSelectLineUp";
}
