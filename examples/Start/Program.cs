// The start: does the engine's part of launching the game, and no more. It loads the Title scene
// as the engine would (scenes are not written, so it creates the objects the Title scene's code
// needs), runs the engine stand-in's player loop and reads typed commands, one a line:
//   tap     taps the start button        site    taps the fan-site button
//   wait N  runs N seconds of game time  quit    ends (so does the end of input)
// After each command it prints what changed: the loaded scene, the URLs opened, the analytics
// page views recorded by the Android bridge stand-in and the calls recorded by the AppDriver stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Program
{
    private static int shownURLs;
    private static int shownPageViews;
    private static int shownAppDriverCalls;

    public static void Main()
    {
        Application.levelLoaded = delegate(string name) { Console.WriteLine("scene: " + name); };
        Application.LoadLevel(AppConst.SceneNameTitle);

        new GameObject("AppManager").AddComponent<AppManager>();

        // The scene holds one clip per sound effect; the stand-in has no sound, so they are blank.
        GameObject audio = new GameObject("AudioManager");
        audio.active = false;
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        AudioClip[] clips = new AudioClip[Enum.GetValues(typeof(AudioManager.SE)).Length];
        for (int i = 0; i < clips.Length; i++)
        {
            clips[i] = new AudioClip();
        }
        typeof(AudioManager).GetField("_clips", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(audioManager, clips);
        audio.active = true;

        GameObject fader = new GameObject("ScreenFader");
        fader.active = false;
        AddChild(fader, "ImageScreen").AddComponent<UISprite>();
        AddChild(fader, "ImageLoading").AddComponent<UISprite>();
        fader.AddComponent<ScreenFader>();
        fader.active = true;

        new GameObject("AdBannerObserver").AddComponent<AdBannerObserver>();
        new GameObject("AppDriverLaunch").AddComponent<AppDriverLaunch>();

        GameObject title = new GameObject("TitleSceneGUI");
        title.AddComponent<TitleSceneGUI>();
        UIButtonMessage start = Button(title, "BtnStart", "OnClickBtnStart");
        UIButtonMessage site = Button(title, "BtnOjisanSite", "OnClickBtnOjisanSite");

        PlayerLoop.RunFrame();
        Report();

        string line;
        float seconds;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            if (words[0] == "tap" || words[0] == "site")
            {
                UIButtonMessage button = words[0] == "tap" ? start : site;
                if (button == null)
                {
                    Console.WriteLine("the title is no longer shown");
                }
                else
                {
                    button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (words[0] == "wait" && words.Length == 2
                && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
            {
                PlayerLoop.RunSeconds(seconds);
            }
            else
            {
                Console.WriteLine("commands: tap, site, wait N, quit");
                continue;
            }
            Report();
        }

        PlayerLoop.Quit();
        Report();
    }

    private static GameObject AddChild(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static UIButtonMessage Button(GameObject target, string name, string functionName)
    {
        UIButtonMessage button = AddChild(target, name).AddComponent<UIButtonMessage>();
        button.target = target;
        button.functionName = functionName;
        return button;
    }

    private static void Report()
    {
        PrintNew("url opened: ", Application.openedURLs, ref shownURLs);
        PrintNew("page view: ", AndroidBridge.PageViews, ref shownPageViews);
        PrintNew("appdriver: ", AppDriver.Android.AppDriverTracker.Calls, ref shownAppDriverCalls);
        Console.WriteLine("[" + Time.time.ToString("0.0") + " s] scene " + Application.loadedLevelName);
    }

    // Prints the entries added since the last report, each once.
    private static void PrintNew(string label, List<string> entries, ref int shown)
    {
        for (; shown < entries.Count; shown++)
        {
            Console.WriteLine(label + entries[shown]);
        }
    }
}
