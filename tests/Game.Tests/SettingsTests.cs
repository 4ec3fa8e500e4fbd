using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests : GameTest
    {
        // Job 13: each toggle flips its setting in the AudioManager, saves it and shows config_on / config_off.
        [Fact]
        public void SoundAndMusicTogglesFlipSaveAndShowTheirState()
        {
            MakeSettingsScene();
            PlayerLoop.RunFrame();
            Assert.Equal("config_on", Sprite("BtnConfigSE"));
            Assert.Equal("config_on", Sprite("BtnConfigBGM"));

            // Each tap saves: a restart keeps it.
            Tap(GameObject.Find("BtnConfigSE"));
            Restart();
            Assert.False(AppDataManager.IsSeEnabled());
            Assert.False(AudioField<bool>("_seEnabled"));
            Assert.Equal("config_off", Sprite("BtnConfigSE"));
            Assert.Equal("config_on", Sprite("BtnConfigBGM"));

            Tap(GameObject.Find("BtnConfigBGM"));
            Restart();
            Assert.False(AppDataManager.IsBgmEnabled());
            Assert.False(AudioField<bool>("_bgmEnabled"));
            Assert.Equal("config_off", Sprite("BtnConfigBGM"));

            // A new Settings scene shows the saved state.
            PlayerLoop.Reset();
            MakeSettingsScene();
            PlayerLoop.RunFrame();
            Assert.Equal("config_off", Sprite("BtnConfigSE"));
            Assert.Equal("config_off", Sprite("BtnConfigBGM"));

            Tap(GameObject.Find("BtnConfigSE"));
            Assert.True(AppDataManager.IsSeEnabled());
            Assert.True(AudioField<bool>("_seEnabled"));
            Assert.Equal("config_on", Sprite("BtnConfigSE"));
            Assert.Equal(new[] { "/button/help/settings_se", "/button/help/settings_bgm", "/button/help/settings_se" },
                AndroidBridge.PageViews.FindAll(v => v.StartsWith("/button/help/")).ToArray());

            // A looping sound still stops once sound is switched off.
            AudioManager.PlaySeWithLoop(AudioManager.SE.Decide);
            Tap(GameObject.Find("BtnConfigSE"));
            AudioManager.StopSe(AudioManager.SE.Decide);
            Assert.False(AudioField<AudioSource[]>("_seSource")[(int)AudioManager.SE.Decide].isPlaying);
            Assert.Empty(PlayerLoop.exceptions);
        }

        // How to play: a tap on the window goes one step on, a step button jumps to its step, and a
        // tap on the sixth step goes back to Help.
        [Fact]
        public void HowToPlayWindowAdvancesAStepAndTheLastStepReturnsToHelp()
        {
            Application.LoadLevel(AppConst.SceneNameHowToPlay);
            AppDataManager.SetIsCompleteTutorial(true);
            CompleteTests.AddAppObjects();
            var gui = Add<HowToPlaySceneGUI>("HowToPlaySceneGUI");
            var window = Add<UISprite>("BtnHowToWindow");
            Button(window.gameObject, gui.gameObject, "OnClickBtnHowToWindow");
            var step = Make("Step").transform;
            for (int i = 1; i <= HowToPlaySceneGUI.MaxStep; i++)
            {
                Add<UISprite>("BtnStep" + i, step);
                Button(Make("BtnStep" + i, step), gui.gameObject, "OnClickBtnStep" + i);
            }
            PlayerLoop.RunFrame();
            Assert.Equal("howto_1", window.spriteName);
            Assert.Equal("step1btn_on", GameObject.Find("BtnStep1").GetComponent<UISprite>().spriteName);

            Tap(window.gameObject);
            PlayerLoop.RunSeconds(1f);
            Assert.Equal(2, gui.nowStep);
            Assert.Equal("howto_2", window.spriteName);
            Assert.Equal(1f, window.alpha);
            Assert.Equal("step1btn_off", GameObject.Find("BtnStep1").GetComponent<UISprite>().spriteName);
            Assert.Equal("step2btn_on", GameObject.Find("BtnStep2").GetComponent<UISprite>().spriteName);

            Tap(GameObject.Find("BtnStep6"));
            PlayerLoop.RunSeconds(1f);
            Assert.Equal("howto_6", window.spriteName);
            Assert.Equal(AppConst.SceneNameHowToPlay, Application.loadedLevelName);

            Tap(window.gameObject);
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameHelp, 5f));
            Assert.Empty(PlayerLoop.exceptions);
        }

        private static void MakeSettingsScene()
        {
            Application.LoadLevel(AppConst.SceneNameSettings);
            CompleteTests.AddAppObjects();
            var gui = Add<SettingsSceneGUI>("SettingsSceneGUI");
            var config = Make("Config").transform;
            // The sprite sits on a child of each button, as in NGUI's button prefab.
            Add<UISprite>("SE/BtnConfigSE/Background", config);
            Add<UISprite>("BGM/BtnConfigBGM/Background", config);
            Button(Make("SE/BtnConfigSE", config), gui.gameObject, "OnClickBtnConfigSE");
            Button(Make("BGM/BtnConfigBGM", config), gui.gameObject, "OnClickBtnConfigBGM");
        }

        private static string Sprite(string button)
        {
            return GameObject.Find(button).GetComponentInChildren<UISprite>().spriteName;
        }

        // What the AudioManager plays by: its own copy of each setting, and its sources.
        private static T AudioField<T>(string name)
        {
            return (T)typeof(AudioManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AudioManager.Instance);
        }
    }
}
