/*
 * Tests the omikuji scene. The constructor hooks Application.levelLoaded to record every loaded
 * scene name and to build the omikuji objects whenever that scene loads, and Dispose unhooks it
 * before the base reset. The tests check that a door-list change detours through omikuji, that the
 * draw adds the character's omikujiPoint to both areas once, and that Next reaches the current
 * area's door list. They also check that 3000 draws cover 48 IDs including 1 and 48.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OmikujiTests : GameTest
    {
        private readonly List<string> loads = new List<string>();

        public OmikujiTests()
        {
            // Building inside the hook puts the omikuji objects in place as soon as that scene has
            // loaded.
            Application.levelLoaded = delegate(string name)
            {
                loads.Add(name);
                if (name == AppConst.SceneNameOmikuji)
                {
                    BuildOmikuji();
                }
            };
        }

        public override void Dispose()
        {
            // The hook captures this instance's list, so it is cleared before the next test
            // installs its own.
            Application.levelLoaded = null;
            base.Dispose();
        }

        [Fact]
        public void TheDaysDrawAddsTheCharactersOmikujiPointsToBothAreasAndNextGoesToTheDoorList()
        {
            AppDataManager.SetIsCompleteTutorial(true);
            AppDataManager.AddHappyPoint(10, false);
            AppDataManager.AddHappyPoint2nd(20, false);
            AddManagers();

            // The request for the door list loads the omikuji scene first.
            AppManager.ChangeScene(AppConst.SceneNameFusumaList);
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameOmikuji, 3f));
            PlayerLoop.RunFrame();
            OmikujiScene scene = GameObject.Find("OmikujiScene").GetComponent<OmikujiScene>();
            // Both areas gain the drawn character's omikujiPoint p, giving 10 + p and 20 + p, and
            // the label shows p.
            int points = Param.ojisan[scene.ojisanID].omikujiPoint;
            Assert.Equal(10 + points, AppDataManager.GetHappyPoint());
            Assert.Equal(20 + points, AppDataManager.GetHappyPoint2nd());
            Assert.Equal(points.ToString(), scene.labelHappyPoint.text);
            Assert.Contains("/login/login_ojisan" + scene.ojisanID, AndroidBridge.PageViews);

            // The points are unchanged once Next enables, so the draw added them only once.
            Assert.True(PlayerLoop.RunUntil(() => scene.boxBtnNext.enabled, 5f));
            Assert.Equal(10 + points, AppDataManager.GetHappyPoint());
            Tap("PanelOmikuji/BtnNext");
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameFusumaList, 3f));
            // Omikuji loaded exactly once, so going on to the door list doesn't draw again.
            Assert.Single(loads.FindAll(name => name == AppConst.SceneNameOmikuji));
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void TheDrawIsAlwaysOneOfTheFirst48Characters()
        {
            // The objects are built directly, and GameTest's seed 1 makes the 3000 draws
            // repeatable.
            BuildOmikuji();
            OmikujiScene scene = GameObject.Find("OmikujiScene").GetComponent<OmikujiScene>();
            var drawn = new HashSet<int>();
            for (int i = 0; i < 3000; i++)
            {
                drawn.Add(scene.GetOmikujiOjisanID());
            }
            // 48 distinct IDs are drawn, with 1 and 48 among them.
            Assert.Equal(48, drawn.Count);
            Assert.Contains(1, drawn);
            Assert.Contains(48, drawn);
        }

        [Fact]
        public void InArea2NextGoesToTheSecondAreasDoorList()
        {
            AppDataManager.SetIsCompleteTutorial(true);
            AppDataManager.SetArea(2);
            AddManagers();
            // Loading omikuji directly skips the detour, so it is the first recorded load.
            Application.LoadLevel(AppConst.SceneNameOmikuji);
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("OmikujiScene").GetComponent<OmikujiScene>().boxBtnNext.enabled, 5f));

            Tap("PanelOmikuji/BtnNext");
            PlayerLoop.RunSeconds(3f);
            // In area 2, Next leads through SceneSpace to FusumaList2.
            Assert.Equal(new[] { AppConst.SceneNameOmikuji, AppConst.SceneNameSceneSpace, AppConst.SceneNameFusumaList2 }, loads);
            Assert.Empty(PlayerLoop.exceptions);
        }

        private static void AddManagers()
        {
            new GameObject("AppManager").AddComponent<AppManager>();
            AddAudioManager();
            AddScreenFader();
        }

        // The Omikuji scene: the objects OmikujiScene.Awake looks up and the Next button of OmikujiSceneGUI.
        private static void BuildOmikuji()
        {
            // The particle object and the panel tree are what OmikujiScene.Awake looks up, so
            // OmikujiScene is added last.
            new GameObject("ParticleKusudamaPoly").AddComponent<ParticleSystem>();
            Transform panel = new GameObject("PanelOmikuji").transform;
            GameObject gui = new GameObject("OmikujiSceneGUI");
            gui.AddComponent<OmikujiSceneGUI>();
            UIButtonMessage next = Add<UIButtonMessage>("BtnNext", panel);
            next.target = gui;
            next.functionName = "OnClickBtnNext";
            Add<BoxCollider>("BtnNext", panel);
            foreach (string sprite in new[] { "ImageOjisan", "ImageSmile", "ImageHappyPoint", "OjisanWindow/ImageWindowTouch" })
            {
                Add<UISprite>(sprite, panel);
            }
            foreach (string label in new[] { "LabelHappyPoint", "OjisanWindow/LabelOmikujiResult", "OjisanWindow/LabelOjisanName" })
            {
                Add<UILabel>(label, panel);
            }
            Add<MovieClipBehaviour>("MCBResultLight", panel);
            new GameObject("OmikujiScene").AddComponent<OmikujiScene>();
        }
    }
}
