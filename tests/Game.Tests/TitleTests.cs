/*
 * Drives the Title scene and AppManager's scene changes: BuildTitle assembles the kept managers
 * and the title buttons and can log every level load, Go changes scene and waits out the fades and
 * loads, and SetLocalHour moves the local time zone. The tests check the title's one-second tap
 * lock, the fortune scene before 05:00, the redirects while the tutorial is unfinished or a room's
 * set has just been completed, and when the ad banner shows. Dispose undoes the level hook and the
 * time zone so other tests see neither.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : GameTest
    {
        /// <summary>
        /// Read when the instance is created, so Dispose can put back the zone SetLocalHour
        /// replaces.
        /// </summary>
        private readonly string savedTZ = Environment.GetEnvironmentVariable("TZ");

        public override void Dispose()
        {
            Application.levelLoaded = null;
            Environment.SetEnvironmentVariable("TZ", savedTZ);
            // Clears the cached local zone so the restored TZ takes effect for later DateTime.Now
            // calls.
            TimeZoneInfo.ClearCachedData();
            base.Dispose();
        }

        [Fact]
        public void TitleIgnoresTapsInItsFirstSecondThenStartsANewPlayerOnTheDoorList()
        {
            var levels = new List<string>();
            BuildTitle(levels);

            // 0.5 + 0.4 = 0.9 s, still inside the first second, so the tap starts nothing and logs
            // no page view.
            PlayerLoop.RunSeconds(0.5f);
            Tap("BtnStart");
            PlayerLoop.RunSeconds(0.4f);
            Assert.Empty(levels);
            Assert.DoesNotContain("/button/title/start", AndroidBridge.PageViews);

            PlayerLoop.RunSeconds(0.2f);
            // At 1.1 s the tap counts; the second tap in a row must not start a second load.
            Tap("BtnStart");
            Tap("BtnStart");
            PlayerLoop.RunSeconds(1.5f);

            // A new player goes through SceneSpace to the door list.
            Assert.Equal(new[] { "SceneSpace", "FusumaList" }, levels);
            Assert.True(AppManager.IsDoneLoad());
            Assert.Equal(1, AndroidBridge.Sessions);
            // first_time_starting appears only because the app had never been started.
            Assert.Equal(new[] { "/event/first_time_starting", "/event/starting", "/button/title/start" }, AndroidBridge.PageViews);
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void BeforeFiveOClockAReturningPlayerGetsThePreviousDaysOmikujiOnce()
        {
            // 03:00 local is before 05:00, when the game day changes.
            SetLocalHour(3);
            AppDataManager.SetIsAppStarted(true);
            AppDataManager.SetIsCompleteTutorial(true);
            // The fortune was last drawn two days ago, so yesterday's (the current game day's) is
            // still due.
            AppDataManager.SetLastOmikujiDay(DateTime.Now.AddDays(-2).ToString("yyyyMMdd"));
            var levels = new List<string>();
            BuildTitle(levels);

            PlayerLoop.RunSeconds(1.1f);
            Tap("BtnStart");
            PlayerLoop.RunSeconds(1.5f);

            Assert.Equal(new[] { "SceneSpace", "Omikuji" }, levels);
            // The day saved is yesterday's, the game day at 03:00.
            Assert.Equal(DateTime.Now.AddDays(-1).ToString("yyyyMMdd"), AppDataManager.GetLastOmikujiDay());
            Assert.Equal(new[] { "/event/starting", "/button/title/start" }, AndroidBridge.PageViews);

            // At 03:00 the game day is still yesterday's: the door list after the fortune stays the door list.
            Assert.Equal("FusumaList", Go("FusumaList"));
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void TheFanSiteOpensOnlyAfterTheFirstSecondAndNotOnceTheStartBegan()
        {
            BuildTitle();

            PlayerLoop.RunSeconds(0.5f);
            // 0.5 s is inside the first second, so no page is opened.
            Tap("BtnOjisanSite");
            Assert.Empty(Application.openedURLs);

            // 0.5 + 0.6 = 1.1 s, past the lock.
            PlayerLoop.RunSeconds(0.6f);
            Tap("BtnOjisanSite");
            Assert.Equal(new[] { "http://m.facebook.com/youseiojisan" }, Application.openedURLs);
            Assert.Contains("/button/title/fan_title", AndroidBridge.PageViews);

            Tap("BtnStart");
            // Once the start has begun, a tap on the site button opens nothing more.
            Tap("BtnOjisanSite");
            Assert.Single(Application.openedURLs);
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void BeforeTheTutorialIsDoneEveryTargetButTheTitleBecomesTheTutorialsScene()
        {
            BuildTitle();
            AppDataManager.SetLastRoomID(RoomData.RoomID.Health);

            // No omikuji before the tutorial is done, though none was drawn today.
            Assert.Equal("FusumaList", Go("Room"));

            AppDataManager.SetTutorialProgress(TutorialManager.Tutorial.Room1Start);
            // At Room1Start a change to Book lands on Room and resets the last room to Plant.
            Assert.Equal("Room", Go("Book"));
            Assert.Equal(RoomData.RoomID.Plant, AppDataManager.GetLastRoomID());

            AppDataManager.SetTutorialProgress(TutorialManager.Tutorial.Book1Start);
            Assert.Equal("Book", Go("FusumaList"));
            // Title is the one target left as it is.
            Assert.Equal("Title", Go("Title"));
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void TheRoomBecomesCompleteForAnUnacknowledgedRoomAndForAnUnseenEndingOfTheArea()
        {
            BuildTitle();
            AppDataManager.SetIsCompleteTutorial(true);
            AppDataManager.SetLastRoomID(RoomData.RoomID.Plant);
            var ojisanIDs = OjisanData.GetOjisanByRoomID(RoomData.RoomID.Plant);
            // Counts every character of the room but the first, so the set is still one short.
            for (int i = 1; i < ojisanIDs.Count; i++)
            {
                AppDataManager.CountUpOjisan(ojisanIDs[i]);
            }
            Assert.Equal("Room", Go("Room"));

            // The first one completes the room's set, and the next change to Room lands on
            // Complete.
            AppDataManager.CountUpOjisan(ojisanIDs[0]);
            Go("Book");
            Assert.Equal("Complete", Go("Room"));

            AppDataManager.SetIsFinishedComplete(RoomData.RoomID.Plant, true);
            // Once the room's completion is marked finished the change goes to Room again.
            Assert.Equal("Room", Go("Room"));

            AppDataManager.SetIsAllComplete(true);
            Go("Book");
            // The set of the whole area with its ending not yet seen also leads to Complete.
            Assert.Equal("Complete", Go("Room"));

            AppDataManager.SetIsFinishedEnding(true);
            Assert.Equal("Room", Go("Room"));

            // Area 2 reads its own flags: the first ending is seen, the second is not.
            AppDataManager.SetArea(2);
            AppDataManager.SetIsAllComplete2nd(true);
            Go("Book");
            Assert.Equal("Complete", Go("Room"));
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void TheBannerShowsOnceATutorialIsDoneAndHidesDuringTheSecondTutorial()
        {
            BuildTitle();
            BuildUIPermanent();
            // Each later scene holds the UIPermanent marker and its own AppManager, which re-initialises UIPermanent.
            Application.levelLoaded = name =>
            {
                if (name != "SceneSpace")
                {
                    Make("_PrefabMarkerUIPermanent").tag = AppConst.TagPrefabMarker;
                    Add<AppManager>("AppManager");
                }
            };

            // Six seconds before the tutorial is done show no banner.
            PlayerLoop.RunSeconds(6f);
            Assert.False(AndroidBridge.BannerShown);

            AppDataManager.SetIsCompleteTutorial(true);
            Go("FusumaList");
            // Up to 61 s is given for the banner to appear.
            Assert.True(PlayerLoop.RunUntil(() => AndroidBridge.BannerShown, 61f));

            // With the ending seen and the second tutorial not done, the banner stays hidden even
            // after a full minute.
            AppDataManager.SetIsFinishedEnding(true);
            Go("Title");
            Assert.False(AndroidBridge.BannerShown);
            PlayerLoop.RunSeconds(61f);
            Assert.False(AndroidBridge.BannerShown);

            AppDataManager.SetIsCompleteTutorial2nd(true);
            Go("FusumaList");
            Assert.True(PlayerLoop.RunUntil(() => AndroidBridge.BannerShown, 61f));
            Assert.Empty(PlayerLoop.exceptions);
        }

        // The Title scene: the kept managers, the fader, the banner observer and the title screen with its two buttons.
        private static void BuildTitle(List<string> levels = null)
        {
            Application.LoadLevel("Title");
            // Given a list, every later load adds its level name to it; without one the hook is
            // cleared.
            Application.levelLoaded = levels == null ? null : (Action<string>)levels.Add;
            Add<AppManager>("AppManager");

            AddAudioManager();

            AddScreenFader();
            Add<AdBannerObserver>("AdBannerObserver");

            var gui = Add<TitleSceneGUI>("TitleSceneGUI");
            foreach (var button in new[] { "BtnStart", "BtnOjisanSite" })
            {
                // Each button sends OnClickBtnStart or OnClickBtnOjisanSite to the title GUI.
                var message = Add<UIButtonMessage>(button, gui.transform);
                message.target = gui.gameObject;
                message.functionName = "OnClick" + button;
            }
        }

        // UIPermanent's prefab: header, footer and the shared dialog, as their Awake and Initialize look them up.
        internal static void BuildUIPermanent()
        {
            var root = Make("UIPermanent").transform;
            Add<UILabel>("Head/Header/LabelHappyPoint", root);
            Add<UILabel>("Head/Header/LabelCatchPoint", root);
            foreach (var name in new[] { "BtnStage", "BtnBook", "BtnHelp" })
            {
                Add<BoxCollider>("Head/Header/" + name, root);
                Add<UIImageButton>("Head/Header/" + name, root).target = Add<UISprite>("Head/Header/" + name, root);
            }
            foreach (var name in new[] { "ImageOjisanIcon", "ImageWhiteOjisanIcon", "ImageNew" })
            {
                Add<UISprite>("Head/Header/" + name, root);
            }
            foreach (var name in new[] { "AdsBG", "AdsBGMaskL", "AdsBGMaskR" })
            {
                Make("Foot/Footer/" + name, root);
            }
            var window = Make("Dialog/Dialog/DialogWindow", root).transform;
            Add<UILabel>("LabelDialog", window);
            Make("BtnDialogOK", window);
            Make("BtnDialogYes", window);
            Make("BtnDialogNo", window);
            foreach (var label in new[] { "InfoIntervalCaption/LabelIntervalCaption", "InfoDuration/LabelDuration", "InfoCost/LabelCost" })
            {
                Add<UILabel>("InfoFood/" + label, window);
            }
            foreach (var sprite in new[] { "InfoCost/ImageCoin", "InfoCost/ImageSmile", "ImageCanMessage", "ImageCan", "ImageCanPay" })
            {
                Add<UISprite>("InfoFood/" + sprite, window);
            }
            // The header, footer and dialog components and UIPermanent itself are added only after
            // every child they look up exists.
            Add<InstallationHeader>("Head", root);
            Add<InstallationFooter>("Foot", root);
            Add<DialogManager>("Dialog", root);
            root.gameObject.AddComponent<UIPermanent>();
        }

        // Changes scene through AppManager and waits out the fades and loads; returns the scene landed on.
        private static string Go(string scene)
        {
            AppManager.ChangeScene(scene);
            // 1.5 s covers the fade out, the load and the fade in.
            PlayerLoop.RunSeconds(1.5f);
            return Application.loadedLevelName;
        }

        // Picks a fixed-offset local time zone in which the local hour is the one given.
        private static void SetLocalHour(int hour)
        {
            // Worked numbers: at 20:00 UTC, asking for 3 gives (3 - 20 + 24) % 24 = 7 hours ahead.
            int offset = (hour - DateTime.UtcNow.Hour + 24) % 24;
            if (offset > 14)
            {
                // Offsets above 14 are taken the other way: 18 ahead becomes 6 behind.
                offset -= 24;
            }
            // Etc zones carry the opposite sign, so Etc/GMT-7 is seven hours ahead of UTC.
            Environment.SetEnvironmentVariable("TZ", offset >= 0 ? "Etc/GMT-" + offset : "Etc/GMT+" + (-offset));
            TimeZoneInfo.ClearCachedData();
            // Confirms the new zone is in effect before the test relies on it.
            Assert.Equal(hour, DateTime.Now.Hour);
        }
    }
}
