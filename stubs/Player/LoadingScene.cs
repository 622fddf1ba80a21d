// The host's part, not the game: the objects Unity's "Loading" scene would hold: LoadController
// with its LoadingUI, slider and audio source. LoadController makes SyncData itself.
using UnityEngine;

public class LoadingScene
{
    public static LoadController Build()
    {
        GameObject root = new GameObject("Loading");
        root.SetActive(false);
        LoadController load = root.AddComponent<LoadController>();
        load.m_loadingUI = StartScene.Widget<LoadingUI>(root, "LoadingUI");
        load.m_loadingUI.m_loadingLabel = StartScene.Widget<UILabel>(load.m_loadingUI.gameObject, "Label");
        load.m_loadSlider = StartScene.Widget<UISlider>(root, "Slider");
        load.loadingAudioSource = root.AddComponent<AudioSource>();
        load.m_maxTime = 2f;
        load.m_loadBeginStep = 50;
        load.m_loadMaxStep = 100;
        root.SetActive(true);
        return load;
    }
}
