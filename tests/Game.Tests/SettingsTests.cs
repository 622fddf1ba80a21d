/*
 * Checks that turning sound and music off in the game settings page is saved to GlobalConfig.xml
 * and read back at the next start. The first sandboxed run flips both switches and copies the
 * saved file to Kept. The second run starts with fresh folders and static state, and moves the
 * file into place before signing in so the start path loads it. The stored state is 1 for a switch
 * set to 0.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Game settings, from MenuUIControl.ShowSetting (nothing in the code calls it; a button would)
// in City Base: the options window, its game settings page, the sound and music switches.
public class SettingsTests
{
    /// <summary>
    /// Kept lies in the test output folder, not in the temp folder TestGame deletes on dispose, so
    /// it outlives the first run.
    /// </summary>
    static readonly string Kept = Path.Combine(AppContext.BaseDirectory, "SettingsTests-GlobalConfig.xml");

    static string ConfigFile()
    {
        return Path.Combine(Application.persistentDataPath, "Config", "GlobalConfig.xml");
    }

    static GameSettingUI OpenGameSettings(CityBaseScene scene)
    {
        // Each click needs a frame before the next one; afterwards the options window is hidden
        // and the game settings page shows.
        scene.MenuControl.ShowSetting();
        Engine.RunFrame();
        scene.MenuControl.m_settingControl.m_settingUI.m_gameSettingObj.SendMessage("OnClick");
        Engine.RunFrame();
        return scene.MenuControl.m_settingControl.m_gameSettingUI;
    }

    [Fact]
    public void TurningSoundAndMusicOffSavesThemAndTheNextStartReadsThemBack()
    {
        Sandbox.Run(() =>
        {
            using TestGame game = new TestGame();
            Assert.True(game.SignIn());
            CityBaseScene scene = CityBaseScene.Enter();
            // A listener and a source on the main camera, plus a playing source tagged as
            // background sound, give the switches something to act on.
            GameObject camera = GameObject.FindWithTag("MainCamera");
            camera.AddComponent<AudioListener>();
            AudioSource sound = camera.AddComponent<AudioSource>();
            GameObject music = new GameObject("BgSound");
            music.tag = TAG.BG_SOUND;
            music.AddComponent<AudioSource>().Play();

            GameSettingUI page = OpenGameSettings(scene);
            Assert.False(scene.MenuControl.m_settingControl.m_settingUI.gameObject.activeSelf);
            Assert.Equal(new[] { "音乐设置", "音效设置" }, new[] { page.m_music.m_titleLabel.text, page.m_sound.m_titleLabel.text });
            Assert.Equal(1f, page.m_sound.m_switch.value);
            page.m_sound.m_switch.value = 0;
            // This is called by hand, as the switch's change callback would be after its value is
            // set.
            page.m_sound.OnVauleChange();
            page.m_music.m_switch.value = 0;
            page.m_music.OnVauleChange();

            Assert.Equal(0f, sound.volume);
            Assert.Equal(new[] { 1, 1 }, new[] { User.s_settingData.m_soundState, User.s_settingData.m_musicState });
            string saved = File.ReadAllText(ConfigFile());
            Assert.Contains("<SoundOnOff>1</SoundOnOff>", saved);
            Assert.Contains("<MusicOnOff>1</MusicOnOff>", saved);
            File.WriteAllText(Kept, saved);
        });
        Sandbox.Run(() =>
        {
            using TestGame game = new TestGame();
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile()));
            File.Move(Kept, ConfigFile());
            Assert.True(game.SignIn());

            Assert.Equal(new[] { 1, 1 }, new[] { User.s_settingData.m_soundState, User.s_settingData.m_musicState });
            Assert.Equal(0f, User.s_settingData.m_soundVolume);
            GameSettingUI page = OpenGameSettings(CityBaseScene.Enter());
            Assert.Equal(new[] { 0f, 0f }, new[] { page.m_sound.m_switch.value, page.m_music.m_switch.value });
        });
    }
}
