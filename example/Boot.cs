using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>
/// The boot scene: the two cameras, the screen manager with every screen template, the sound manager
/// with blank clips, and the managers the screens call.
/// </summary>
public static class Boot
{
    public static readonly string[] BgmClips = { "MenuMusic", "PyramidTossMusic", "BasketballMusic", "TubsofFunMusic" };
    public static readonly string[] VoiceClips = { "awesome", "excellent", "thatwassuper", "waytogo", "wow", "youdidit", "TryAgain" };

    /// <summary>A fresh scene with the prefs from the file (or none), loaded and awake; the first frame opens the first screen.</summary>
    public static void Start(string prefsFile = null, int seed = 1, string firstScreen = "MenuGUI")
    {
        Host.NewScene(seed, prefsFile);

        GameObject camera = Make.Node((Transform)null, "Camera", new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        Camera uiCamera = Make.Add<Camera>(camera);
        Make.Add<CameraZoomIn>(camera);
        GameObject stuffieCamera = Make.Node((Transform)null, "StuffiePageCamera", new Vector3(0, 0, -10));
        Make.Add<Camera>(stuffieCamera).enabled = false;

        var screens = new List<GameObject> { Menu.Screen(), Menu.TestScreen(), Hub.Screen() };
        screens.AddRange(Platform.Screens());
        screens.AddRange(Stuffie.Screens());
        screens.AddRange(Games.Screens());

        GameObject ui = Make.Node((Transform)null, "UIManager");
        Make.Set(Make.Add<GenericScreenManager>(ui), "pfScreens", screens.ToArray());
        Make.Set(Make.Set(Make.Add<UIManager>(ui), "mUIcamera", uiCamera), "mFirstScreen", firstScreen);

        foreach (GameObject root in new[] { camera, stuffieCamera, Sound(), Platform.Handler(), Stuffie.Manager(), Games.Manager(), ui })
            Host.Load(root);
    }

    static GameObject Sound()
    {
        GameObject go = Make.Node((Transform)null, "SoundManager");
        SoundManager sound = Make.Add<SoundManager>(go);
        Make.Set(sound, "asBGM", Make.Add<AudioSource>(Make.Node(go, "BGM")));
        Make.Set(sound, "asSFX", Enumerable.Range(0, 4).Select(i => Make.Add<AudioSource>(Make.Node(go, "SFX" + i))).ToArray());
        Make.Set(sound, "asVoice", Make.Add<AudioSource>(Make.Node(go, "Voice")));
        Make.Set(sound, "ClipBgm", BgmClips.Select(n => Make.Clip(n, 30f)).ToArray());
        Make.Set(sound, "clipSFX", Enumerable.Range(0, 50).Select(i => Make.Clip("sfx" + i, 0.5f)).ToArray());
        Make.Set(sound, "ClipVoice", VoiceClips.Select(n => Make.Clip(n, 1f)).ToArray());
        return go;
    }
}
