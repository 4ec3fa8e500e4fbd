/*
 * Drives the door-list scenes of both areas and the house banner through built object trees and
 * simulated taps. DoorListScene lays out the scroll pages, paging arrows, doors and unlock dialog
 * that the scene GUIs look up. OpenDoorList and OpenDoorList2 add the GUI component and run half a
 * second before any tap. The tests then check points, saved unlocks, dialog type, paging and where
 * the premium page sits. The banner test serves files from a temp folder through a proxy and runs
 * frames at real pace, and a last test checks WorkerManager's waiting.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FusumaListTests : GameTest
    {
        [Fact]
        public void UnlockingADoorSpendsItsHappyPointsSavesItAndThenTheDoorOpensItsRoom()
        {
            // Health's unlock costs come from Param, and 30 happy points are given over the cost
            // so exactly 30 should remain after the spend.
            int cost = Param.room[RoomData.RoomID.Health].unlockHappyPoint;
            int catches = Param.room[RoomData.RoomID.Health].unlockCatchPoint;
            AppDataManager.AddHappyPoint(cost + 30, false);
            AppDataManager.AddCatchPoint(catches, false);
            // Doors 1 and 2 are Plant and Health. After Start, Plant has a food bar with its empty
            // image on and no lock movie, while Health has a lock movie on its "lock" label and no
            // food bar.
            FusumaListSceneGUI gui = OpenDoorList(1, 2);

            Transform plant = GameObject.Find("Fusuma1").transform;
            Transform health = GameObject.Find("Fusuma2").transform;
            Assert.True(plant.Find("ProgressFood1").Find("ImageEmpty").GetComponent<UISprite>().enabled);
            Assert.Null(plant.Find("MCBUnlock1"));
            MovieClipBehaviour lockMovie = health.Find("MCBUnlock2").GetComponent<MovieClipBehaviour>();
            Assert.Equal("lock", lockMovie.movieClip.currentLabel);
            Assert.Null(health.Find("ProgressFood2"));

            // With both points met, tapping the locked door opens the confirm dialog, showing Yes
            // and hiding OK.
            Tap("Fusuma2/Button");
            Transform window = GameObject.Find("FusumaOpenDialog/DialogWindow").transform;
            Assert.True(window.Find("BtnDialogYes").gameObject.active);
            Assert.False(window.Find("BtnDialogOK").gameObject.active);
            Assert.Equal(FusumaListSceneGUI.DialogType.ConfirmUnlockFusuma, gui.nowDialogType);

            // Yes spends only the happy points, leaving 30, and keeps every catch point. It also
            // saves the unlock, moves the lock movie off its lock label and logs the unlock page
            // view.
            Tap("DialogWindow/BtnDialogYes");
            Assert.Equal(30, AppDataManager.GetHappyPoint());
            Assert.Equal(catches, AppDataManager.GetCatchPoint());
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Health));
            Assert.NotEqual("lock", lockMovie.movieClip.currentLabel);
            Assert.Contains("/event/unlock_fusuma2", AndroidBridge.PageViews);
            // After 5.5 s the lock movie's object is destroyed, which Unity's overloaded ==
            // reports as null, and the dialog is closed.
            PlayerLoop.RunSeconds(5.5f);
            Assert.True(lockMovie == null);
            Assert.False(window.parent.gameObject.active);

            // Restart drops the in-memory data, so the unlock and the spent points below are read
            // back from saved prefs.
            Restart();
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Health));
            Assert.Equal(30, AppDataManager.GetHappyPoint());

            // Now that it is unlocked, the same door loads the Room scene within 3 s and records
            // Health as the last room.
            Tap("Fusuma2/Button");
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == "Room", 3f));
            Assert.Equal(RoomData.RoomID.Health, AppDataManager.GetLastRoomID());
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void ADoorStaysLockedWithoutBothPointsOrWhenThePointsDropBeforeYes()
        {
            RoomParameters health = Param.room[RoomData.RoomID.Health];
            AppDataManager.AddHappyPoint(health.unlockHappyPoint, false);
            AppDataManager.AddCatchPoint(health.unlockCatchPoint - 1, false);
            // Only door 2 is built, and catch points are one short of Health's requirement.
            FusumaListSceneGUI gui = OpenDoorList(2);

            // One catch short: only the condition dialog with its OK button.
            Tap("Fusuma2/Button");
            Transform window = GameObject.Find("FusumaOpenDialog/DialogWindow").transform;
            Assert.Equal(FusumaListSceneGUI.DialogType.ConditionUnlockFusuma, gui.nowDialogType);
            Assert.True(window.Find("BtnDialogOK").gameObject.active);
            Assert.False(window.Find("BtnDialogYes").gameObject.active);
            Tap("DialogWindow/BtnDialogOK");
            // Half a second lets the dialog close before the next tap.
            PlayerLoop.RunSeconds(0.5f);
            Assert.False(window.parent.gameObject.active);

            // Enough catches but one happy point short.
            AppDataManager.AddCatchPoint(1, false);
            // Taking one happy point back makes happy points one short while catches are now
            // enough.
            AppDataManager.ExpendHappyPoint(1);
            Tap("Fusuma2/Button");
            Assert.Equal(FusumaListSceneGUI.DialogType.ConditionUnlockFusuma, gui.nowDialogType);
            Tap("DialogWindow/BtnDialogOK");
            PlayerLoop.RunSeconds(0.5f);

            // Both met when the dialog opens, but a point is gone when Yes is tapped.
            AppDataManager.AddHappyPoint(1, false);
            Tap("Fusuma2/Button");
            Assert.Equal(FusumaListSceneGUI.DialogType.ConfirmUnlockFusuma, gui.nowDialogType);
            // A point is spent between the confirm dialog opening and Yes, so Yes must check the
            // points again rather than trust the dialog type.
            AppDataManager.ExpendHappyPoint(1);
            Tap("DialogWindow/BtnDialogYes");

            // Nothing is unlocked or spent, the lock movie keeps its label, and no level has been
            // loaded a second later.
            Assert.False(AppDataManager.IsUnlock(RoomData.RoomID.Health));
            Assert.Equal(health.unlockHappyPoint - 1, AppDataManager.GetHappyPoint());
            Assert.Equal("lock", GameObject.Find("MCBUnlock2").GetComponent<MovieClipBehaviour>().movieClip.currentLabel);
            PlayerLoop.RunSeconds(1f);
            Assert.Equal("", Application.loadedLevelName);
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void ThePremiumPageJoinsThePagingOnlyOnceTheLastDoorBeforeItIsUnlocked()
        {
            // Every room from Health up to but not including Safety is unlocked, so Safety is the
            // last locked door, and exactly its costs are given.
            for (RoomData.RoomID room = RoomData.RoomID.Health; room < RoomData.RoomID.Safety; room++)
            {
                AppDataManager.SetIsUnlock(room, true);
            }
            AppDataManager.AddHappyPoint(Param.room[RoomData.RoomID.Safety].unlockHappyPoint, false);
            AppDataManager.AddCatchPoint(Param.room[RoomData.RoomID.Safety].unlockCatchPoint, false);
            // With first door 0, door 8 sits on Page1 ((8-0-1)/4 = 1). Page2 was built in the
            // Grid, but the GUI leaves it inactive while Safety is locked.
            FusumaListSceneGUI gui = OpenDoorList(8);
            Transform page2 = GameObject.Find("Scroll/ScrollPage/GridDummy").transform.Find("Page2");
            Assert.NotNull(page2);
            Assert.False(page2.gameObject.active);

            // Without the premium page the list has two pages: on page 2 the Next arrow hides.
            Tap("Scroll/BtnNextPage");
            // 1.2 s covers the page scroll, and the saved last page becomes 2 as well.
            PlayerLoop.RunSeconds(1.2f);
            Assert.Equal(2, gui.GetDisplayPage());
            Assert.Equal(2, AppDataManager.GetLastPageFusumaList());
            Assert.False(GameObject.Find("Scroll").transform.Find("BtnNextPage").gameObject.active);
            Assert.True(GameObject.Find("Scroll/BtnPreviousPage").active);

            // Unlocking Safety brings Page2 into the Grid, turns it and its collider on, and shows
            // the Next arrow again.
            Tap("Fusuma8/Button");
            Tap("DialogWindow/BtnDialogYes");
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Safety));
            Assert.True(page2.gameObject.active);
            Assert.Equal("Grid", page2.parent.name);
            Assert.True(page2.GetComponent<BoxCollider>().enabled);
            Assert.True(GameObject.Find("Scroll").transform.Find("BtnNextPage").gameObject.active);

            // The third page is now reachable and is saved as the last page.
            Tap("Scroll/BtnNextPage");
            PlayerLoop.RunSeconds(1.2f);
            Assert.Equal(3, gui.GetDisplayPage());
            Assert.Equal(3, AppDataManager.GetLastPageFusumaList());
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void InTheSecondAreaThePremiumPageWaitsForEverySecondRoundDoorNotTheFirstRoundOnes()
        {
            // Every first-round door is open, so the first-round check would already pass.
            for (RoomData.RoomID room = RoomData.RoomID.Plant; room <= RoomData.RoomID.Safety; room++)
            {
                // The range of the second loop leaves Health2 and Love2 locked, and the dialog
                // taps below unlock them.
                AppDataManager.SetIsUnlock(room, true);
            }
            for (RoomData.RoomID room = RoomData.RoomID.Learning2; room <= RoomData.RoomID.Safety2; room++)
            {
                AppDataManager.SetIsUnlock(room, true);
            }
            // Premiere2 itself is marked unlocked, yet its page still waits on the second-round
            // doors.
            AppDataManager.SetIsUnlock(RoomData.RoomID.Premiere2, true);
            RoomParameters health = Param.room[RoomData.RoomID.Health2];
            RoomParameters love = Param.room[RoomData.RoomID.Love2];
            // Happy points cover both doors together because each unlock spends its share. Catch
            // points only cover the larger requirement, which the second unlock still meets only
            // if catches are not spent.
            AppDataManager.AddHappyPoint2nd(health.unlockHappyPoint2nd + love.unlockHappyPoint2nd, false);
            AppDataManager.AddCatchPoint2nd(Math.Max(health.unlockCatchPoint2nd, love.unlockCatchPoint2nd), false);
            // OpenDoorList2 uses first door 9, so door n calls OnClickFusuma(n - 9), and Fusuma11
            // and Fusuma12 are the doors tapped below.
            FusumaList2SceneGUI gui = OpenDoorList2(RoomData.RoomID.Health2, RoomData.RoomID.Love2);
            Transform page2 = GameObject.Find("Scroll/ScrollPage/GridDummy").transform.Find("Page2");
            Assert.NotNull(page2);
            // The list counts two pages while the premium page is out of the grid.
            Assert.Equal(2, gui.fusumaListPageNum);

            // Health2 unlocked through the dialog while Love2 is still locked: the page stays out.
            Tap("Fusuma11/Button");
            Assert.Equal(FusumaList2SceneGUI.DialogType.ConfirmUnlockFusuma, gui.nowDialogType);
            Tap("DialogWindow/BtnDialogYes");
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Health2));
            Assert.False(page2.gameObject.active);
            Assert.Equal("GridDummy", page2.parent.name);
            Assert.Equal(2, gui.fusumaListPageNum);

            // Nor does the premium door open its room while the page is closed.
            gui.SendMessage("OnClickFusuma9", SendMessageOptions.RequireReceiver);
            Assert.NotEqual(RoomData.RoomID.Premiere2, AppDataManager.GetLastRoomID());
            Assert.DoesNotContain("/fusuma/open/open_fusuma18", AndroidBridge.PageViews);
            PlayerLoop.RunSeconds(0.5f);

            // The last missing second-round door brings it into the grid.
            Tap("Fusuma12/Button");
            // Unlocking Love2 completes the second round: Page2 joins the Grid with its collider
            // on, and the page count rises to three.
            Tap("DialogWindow/BtnDialogYes");
            Assert.True(AppDataManager.IsUnlock(RoomData.RoomID.Love2));
            Assert.True(page2.gameObject.active);
            Assert.Equal("Grid", page2.parent.name);
            Assert.True(page2.GetComponent<BoxCollider>().enabled);
            Assert.Equal(3, gui.fusumaListPageNum);
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void TheHouseBannerShowsThePictureAndOpensTheLinkFromTheServerAndStaysOffWithoutALink()
        {
            // A per-process temp folder holds copies of the served files, so config.txt can be
            // rewritten without touching BannerServer.DefaultFolder.
            string folder = Path.Combine(Path.GetTempPath(), "banner-server-" + Environment.ProcessId);
            Directory.CreateDirectory(folder);
            foreach (string file in new[] { "config.txt", "banner_button.png" })
            {
                File.Copy(Path.Combine(BannerServer.DefaultFolder, file), Path.Combine(folder, file), true);
            }
            using (var server = new BannerServer(folder))
            {
                // The game's requests reach the stand-in as a proxy; set before the first request.
                HttpClient.DefaultProxy = new WebProxy(server.Address);
                // A blank texture is the default picture, and once the download lands the
                // UITexture shows a different texture.
                var picture = new Texture2D();
                BannerButton banner = OpenBanner(picture);
                // The banner turns on only after the server's answer arrives, which takes real
                // time, hence RunRealTimeUntil.
                Assert.True(RunRealTimeUntil(() => banner.IsEnable, 10f));
                Assert.True(banner.GetComponent<BoxCollider>().enabled);
                Assert.NotSame(picture, GameObject.Find("BtnBanner/Texture").GetComponent<UITexture>().mainTexture);
                Tap("BtnBanner");
                // The tap opens the link read from config.txt and logs the banner page view.
                Assert.Equal(new[] { "http://www.example.com/ojisan/" }, Application.openedURLs);
                Assert.Contains("/button/husuma_select/banner", AndroidBridge.PageViews);

                // A config.txt without its bannerlink= line: the default picture stays and the button stays off.
                File.WriteAllText(Path.Combine(folder, "config.txt"), "# no link\n");
                PlayerLoop.Reset();
                banner = OpenBanner(picture);
                // This waits on AppServerManager.IsFinish because IsEnable stays false here, and
                // the two extra frames let the banner react to the finished request.
                Assert.True(RunRealTimeUntil(() => AppServerManager.IsFinish, 10f));
                PlayerLoop.RunFrames(2);
                Assert.False(banner.IsEnable);
                Assert.False(banner.GetComponent<BoxCollider>().enabled);
                Assert.Same(picture, GameObject.Find("BtnBanner/Texture").GetComponent<UITexture>().mainTexture);
                Tap("BtnBanner");
                Assert.Empty(Application.openedURLs);
                Assert.Empty(PlayerLoop.exceptions);
            }
            // The folder is deleted once the using block has disposed the server.
            Directory.Delete(folder, true);
        }

        // The banner's workers: one started at once still waits on the wait its first step yields.
        [Fact]
        public void AWorkerStartedAtOnceWaitsOnTheWaitItsFirstStepYields()
        {
            bool go = false, done = false;
            var workers = new WorkerManager();
            // The worker waits on go and then sets done, and the second argument starts it at
            // once, yet the first Update still leaves done false.
            workers.AddWorker(Steps(() => go, () => done = true), true);
            workers.Update();
            Assert.False(done);
            go = true;
            workers.Update();
            Assert.True(done);
            // Once its enumerator ends, the manager holds no workers.
            Assert.True(workers.isEmpty);
        }

        /// <summary>
        /// A two-step worker that waits until the condition holds and then runs the action.
        /// </summary>
        private static System.Collections.IEnumerator Steps(Func<bool> wait, Action then)
        {
            yield return Worker.WaitForTrue(wait);
            then();
        }

        // The door list's house banner (tutorial done): the server's manager and the button with its texture.
        private static BannerButton OpenBanner(Texture2D defaultPicture)
        {
            AppDataManager.SetIsCompleteTutorial(true);
            Application.LoadLevel("FusumaList");
            CompleteTests.AddAppObjects();
            Add<AppServerManager>("AppServerManager");
            GameObject button = Make("BtnBanner");
            // The button stays inactive while components and private fields are set, so
            // BannerButton's Awake waits until activation, when the default picture and texture
            // are in place.
            button.active = false;
            button.AddComponent<BoxCollider>();
            Button(button, button, "OnClickBtnBanner");
            BannerButton banner = button.AddComponent<BannerButton>();
            // Reflection fills the private inspector fields with the default picture and a
            // UITexture child named Texture.
            typeof(BannerButton).GetField("_defaultTex2D", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(banner, defaultPicture);
            typeof(BannerButton).GetField("_texture", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(banner, Add<UITexture>("Texture", button.transform));
            button.active = true;
            // One frame runs the new components' Start.
            PlayerLoop.RunFrame();
            return banner;
        }

        // Runs frames at the engine's real pace, so the server's answer comes within the game's time-out.
        private static bool RunRealTimeUntil(Func<bool> condition, float seconds)
        {
            return PlayerLoop.RunUntil(() =>
            {
                // Sleeping one frame time per frame keeps simulated time close to wall time, so a
                // real HTTP answer can arrive before the simulated time-out ends.
                Thread.Sleep((int)(PlayerLoop.FrameTime * 1000));
                return condition();
            }, seconds);
        }

        // The door list scene: the objects FusumaListSceneGUI.Start looks up, with a door for each given room.
        private static FusumaListSceneGUI OpenDoorList(params int[] doors)
        {
            // With first door 0, door n goes on Page((n-1)/4) and calls OnClickFusuma n.
            FusumaListSceneGUI sceneGUI = DoorListScene(0, doors).AddComponent<FusumaListSceneGUI>();
            // Half a second of frames runs the GUI's Start before the test taps.
            PlayerLoop.RunSeconds(0.5f);
            return sceneGUI;
        }

        // The second area's list (FusumaList2SceneGUI.Start looks up the same objects): door objects are
        // named by room ID (Fusuma10..18), their buttons call OnClickFusuma1..9.
        private static FusumaList2SceneGUI OpenDoorList2(params RoomData.RoomID[] rooms)
        {
            // Area 2 and its tutorial are set done before the GUI starts.
            AppDataManager.SetArea(2);
            AppDataManager.SetIsCompleteTutorial2nd(true);
            // Room IDs serve as door numbers, and first door 9 makes each handler index the ID
            // minus 9.
            int[] doors = Array.ConvertAll(rooms, room => (int)room);
            FusumaList2SceneGUI sceneGUI = DoorListScene(9, doors).AddComponent<FusumaList2SceneGUI>();
            PlayerLoop.RunSeconds(0.5f);
            return sceneGUI;
        }

        /// <summary>
        /// Builds the shared door-list tree and returns the empty GUI object that the caller adds
        /// its scene GUI to.
        /// </summary>
        private static GameObject DoorListScene(int firstDoor, int[] doors)
        {
            // The GUI needs tutorial done, an AppManager, the AudioManager and the ScreenFader in
            // place.
            AppDataManager.SetIsCompleteTutorial(true);
            new GameObject("AppManager").AddComponent<AppManager>();
            AddAudioManager();
            AddScreenFader();

            GameObject gui = new GameObject("FusumaListSceneGUI");
            Transform scroll = new GameObject("Scroll").transform;
            // A draggable panel holds a centred Grid with Page0, Page1 and Page2, plus a GridDummy
            // outside the Grid. The premium-page tests then see where the GUI itself moves Page2.
            Add<UIDraggablePanel>("ScrollPage", scroll);
            Add<UIGrid>("ScrollPage/Grid", scroll);
            Add<UICenterOnChild>("ScrollPage/Grid", scroll);
            Make("ScrollPage/GridDummy", scroll);
            Make("ScrollPage/Grid/Page0", scroll);
            Make("ScrollPage/Grid/Page1", scroll);
            Add<UIDragPanelContents>("ScrollPage/Grid/Page2", scroll);
            Add<BoxCollider>("ScrollPage/Grid/Page2", scroll);
            Button("BtnPreviousPage", scroll, gui, "OnClickBtnPreviousPage");
            Button("BtnNextPage", scroll, gui, "OnClickBtnNextPage");
            // One ProgressFood with its empty image and one MCBUnlock movie sit under ScrollPage,
            // and the first test finds numbered ones under the doors after Start.
            Add<UISlider>("ScrollPage/ProgressFood", scroll);
            Add<UISprite>("ScrollPage/ProgressFood/ImageEmpty", scroll);
            Add<MovieClipBehaviour>("ScrollPage/MCBUnlock", scroll);
            Make("Background", Add<UIButtonMessage>("area2nd").transform);
            foreach (int door in doors)
            {
                // Four doors go on each page. With first door 0, door 8 gives (8-0-1)/4 = 1, so
                // Page1 and OnClickFusuma8. With first door 9, door 12 gives (12-9-1)/4 = 0, so
                // Page0 and OnClickFusuma3.
                string button = "ScrollPage/Grid/Page" + ((door - firstDoor - 1) / 4) + "/Fusuma" + door + "/Button";
                Button(button, scroll, gui, "OnClickFusuma" + (door - firstDoor));
                // Each door button gets a collider, an offset, and the ojisan and left/right fill
                // sprites.
                Add<BoxCollider>(button, scroll);
                Add<UIButtonOffset>(button, scroll);
                Add<UISprite>(button + "/BGOjisan", scroll);
                Add<UIFilledSprite>(button + "/BGLeft", scroll);
                Add<UIFilledSprite>(button + "/BGRight", scroll);
            }
            // The unlock dialog holds OK, Yes and No, all wired to the GUI, plus the four labels
            // showing the unlock conditions and costs.
            Transform window = Make("FusumaOpenDialog/DialogWindow").transform;
            Button("BtnDialogOK", window, gui, "OnClickBtnDialogOK");
            Button("BtnDialogYes", window, gui, "OnClickBtnDialogYes");
            Button("BtnDialogNo", window, gui, "OnClickBtnDialogNo");
            Add<UILabel>("InfoUnlock/LabelUnlock1", window);
            Add<UILabel>("InfoUnlock/LabelUnlock2", window);
            Add<UILabel>("InfoUnlock/UnlockHappyPoint/LabelUnlockHappyPoint", window);
            Add<UILabel>("InfoUnlock/UnlockCatchPoint/LabelUnlockCatchPoint", window);
            return gui;
        }
    }
}
