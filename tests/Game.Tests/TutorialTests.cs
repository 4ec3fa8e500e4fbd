/*
 * Drives the two tutorials through whole scene loads on a built-up object tree and checks saved
 * progress, message text and scene changes. StartApp adds the lasting objects and hooks LoadScene
 * to the static Application.levelLoaded, so every later LoadLevel calls LoadScene, whether a test
 * or the game's own code asks for it. LoadScene builds that scene's objects, builds the
 * UIPermanent tree when none is left, and adds a prefab marker and a fresh AppManager. Tests then
 * tap the built buttons or send tutorial events, and run PlayerLoop until the expected scene is
 * loaded.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Step = TutorialManager.Tutorial;
using Step2nd = TutorialManager.Tutorial2nd;

namespace Game.Tests
{
    public class TutorialTests : GameTest
    {
        public override void Dispose()
        {
            // Application.levelLoaded is static, so clearing it keeps this test's LoadScene from
            // building scenes for the next test.
            Application.levelLoaded = null;
            base.Dispose();
        }

        // Job 3: from the door list's last tutorial step the door tap leads to the Room, whose steps
        // move on by their events and message taps; the last tap completes the tutorial and leaves
        // for the door list, which is the day's fortune first (the last fortune day is cleared).
        [Fact]
        public void TheTutorialsStepsAdvanceByEventsAndTapsAndTheLastOneCompletesIt()
        {
            // Saved progress starts at the door list's last step of the first tutorial, so the
            // first frame shows that step's message.
            AppDataManager.SetTutorialProgress(Step.FusumaList2Start);
            StartApp(AppConst.SceneNameFusumaList);
            PlayerLoop.RunFrame();
            Assert.Equal(TextConst.TextTutorial(Step.FusumaList2Start), MessageText());

            // The door tap moves progress to Room2Start at once, before the Room scene loads; the
            // wait below gives the load and AppManager up to 5 s.
            Tap(GameObject.Find("Fusuma1/Button"));
            Assert.Equal(Step.Room2Start, AppDataManager.GetTutorialProgress());
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameRoom && AppManager.IsDoneLoad(), 5f));
            Assert.Equal(TextConst.TextTutorial(Step.Room2Start), MessageText());

            TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.OpenFusuma);
            Assert.Equal(Step.AttackObasanRoom1, AppDataManager.GetTutorialProgress());
            // AttackObasanRoom2 waits for a catch; with no character left in the room it moves on.
            TapMessage();
            Assert.Equal(Step.ReSettingFoodRoom1, AppDataManager.GetTutorialProgress());
            // BtnFood moves past ReSettingFoodRoom1, and two message taps then reach
            // TutorialLastRoom1 with the tutorial still not complete.
            TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnFood);
            TapMessage();
            TapMessage();
            Assert.Equal(Step.TutorialLastRoom1, AppDataManager.GetTutorialProgress());
            Assert.False(AppDataManager.IsCompleteTutorial());

            TapMessage();
            Assert.True(AppDataManager.IsCompleteTutorial());
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameOmikuji, 5f));
            // Once the fortune scene is loaded, the saved last fortune day reads as today.
            Assert.Equal(TimeManager.GetDefinedTodayString(), AppDataManager.GetLastOmikujiDay());
            Assert.False(TutorialManager.IsEnable());
            // The tutorial's end is reported as a page view through AndroidBridge.
            Assert.Contains("/event/tutorial_end", AndroidBridge.PageViews);
            // Any exception thrown in the frames run above would be listed here.
            Assert.Empty(PlayerLoop.exceptions);
        }

        // Job 4: the first ending's touch -> Title, which rebuilds the lasting UI so the second
        // tutorial starts -> its title pages -> start -> door list -> the area 2 button.
        [Fact]
        public void AfterTheFirstEndingTheSecondTutorialLeadsToArea2WhichIsSaved()
        {
            // The state after the first tutorial: complete, at its last step, with today's fortune
            // already drawn.
            AppDataManager.SetIsCompleteTutorial(true);
            AppDataManager.SetTutorialProgress(Step.TutorialLastRoom1);
            AppDataManager.SetLastOmikujiDay(TimeManager.GetDefinedTodayString());
            StartApp(AppConst.SceneNameComplete);
            PlayerLoop.RunFrame();
            Assert.False(TutorialManager.IsEnable());

            Tap(GameObject.Find("BtnEndingTouch"));
            // Waiting on IsEnable covers the whole Title load and UI rebuild; the scene name is
            // checked only afterwards.
            Assert.True(PlayerLoop.RunUntil(() => TutorialManager.IsEnable(), 5f));
            Assert.Equal(AppConst.SceneNameTitle, Application.loadedLevelName);
            Assert.Equal(TextConst.TextTutorial2nd(Step2nd.Title1), MessageText());
            // Three message taps go from Title1 to Title4.
            TapMessage();
            TapMessage();
            TapMessage();
            Assert.Equal(Step2nd.Title4, AppDataManager.GetTutorialProgress2nd());

            // The background tap is sent only after TitleSceneGUI.TimeWaitClickable plus half a
            // second of frames have run.
            PlayerLoop.RunSeconds(TitleSceneGUI.TimeWaitClickable + 0.5f);
            Tap(GameObject.Find("BtnBG"));
            Assert.Equal(Step2nd.FusumaList1Start, AppDataManager.GetTutorialProgress2nd());
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameFusumaList && AppManager.IsDoneLoad(), 5f));
            // Still area 1 before the area 2 button is tapped.
            Assert.Equal(1, AppDataManager.GetArea());

            Tap(GameObject.Find("area2nd"));
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameFusumaList2, 5f));
            Assert.False(TutorialManager.IsEnable());
            Assert.Empty(PlayerLoop.exceptions);

            // Restart reads the saved data again, so area 2 and the second tutorial's completion
            // must have been stored, not only held in memory.
            Restart();
            Assert.Equal(2, AppDataManager.GetArea());
            Assert.True(AppDataManager.IsCompleteTutorial2nd());
        }

        [Fact]
        public void EachTutorialStepIsPlayedInTheSceneOfItsStage()
        {
            // Setting progress alone decides GetTutorialSceneName, so no scene is loaded while
            // each step is paired with its scene.
            var steps = new[] { Step.None, Step.SelectRoomFusumaList3, Step.Room1Start, Step.CatchRoom6, Step.Book1Start,
                Step.DetailBook2, Step.FusumaList2Start, Step.Room2Start, Step.TutorialLastRoom1 };
            var scenes = Array.ConvertAll(steps, step =>
            {
                AppDataManager.SetTutorialProgress(step);
                return TutorialManager.GetTutorialSceneName();
            });
            // For example, CatchRoom6 maps to Room, DetailBook2 to Book, and None to the door
            // list.
            Assert.Equal(new[] { "FusumaList", "FusumaList", "Room", "Room", "Book", "Book", "FusumaList", "Room", "Room" }, scenes);

            AppDataManager.SetTutorialProgress2nd(Step2nd.Title4);
            Assert.Equal("Title", TutorialManager.GetTutorialSceneName2nd());
            AppDataManager.SetTutorialProgress2nd(Step2nd.FusumaList1Start);
            Assert.Equal("FusumaList", TutorialManager.GetTutorialSceneName2nd());
        }

        // A restart resumes at the start of the stage; a step then moves on only on its own event,
        // not on a message tap or another event, and only in its stage's scene.
        [Fact]
        public void AStepMovesOnOnlyOnItsOwnEventInItsScene()
        {
            // A mid-stage Room step saved before the load is put back to Room1Start, the start of
            // its stage.
            AppDataManager.SetTutorialProgress(Step.CatchRoom4);
            StartApp(AppConst.SceneNameRoom);
            PlayerLoop.RunFrame();
            Assert.Equal(Step.Room1Start, AppDataManager.GetTutorialProgress());

            // A message tap, BtnFood and BtnBook are all ignored at Room1Start; only OpenFusuma
            // moves it on.
            TapMessage();
            TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnFood);
            TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnBook);
            Assert.Equal(Step.Room1Start, AppDataManager.GetTutorialProgress());
            TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.OpenFusuma);
            Assert.Equal(Step.SelectFoodRoom1, AppDataManager.GetTutorialProgress());

            // With Book as the current scene, the Room stage's BtnFood event leaves
            // SelectFoodRoom1 as it is.
            Application.LoadLevel(AppConst.SceneNameBook);
            TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnFood);
            Assert.Equal(Step.SelectFoodRoom1, AppDataManager.GetTutorialProgress());
            Assert.Empty(PlayerLoop.exceptions);
        }

        // The second tutorial resumes at its first title page, where the title's start event (sent by
        // every title tap) does not move it on: only its last page does.
        [Fact]
        public void TheSecondTutorialResumesAtItsFirstPageWhereTheStartEventIsIgnored()
        {
            // Both completion flags are set, so Title runs the second tutorial; progress saved at
            // Title3 resumes at Title1.
            AppDataManager.SetIsCompleteTutorial(true);
            AppDataManager.SetIsFinishedEnding(true);
            AppDataManager.SetTutorialProgress2nd(Step2nd.Title3);
            StartApp(AppConst.SceneNameTitle);
            PlayerLoop.RunFrame();
            Assert.Equal(Step2nd.Title1, AppDataManager.GetTutorialProgress2nd());

            TutorialManager.NextStepTutorialByEvent2nd(TutorialManager.Event2nd.BtnStart);
            Assert.Equal(Step2nd.Title1, AppDataManager.GetTutorialProgress2nd());
            Assert.Empty(PlayerLoop.exceptions);
        }

        private static string MessageText()
        {
            // Reads the tutorial message label that MakeUIPermanent builds under
            // Tutorial/MessageWindow/ButtonMessage.
            return GameObject.Find("ButtonMessage/LabelMessage").GetComponent<UILabel>().text;
        }

        private static void TapMessage()
        {
            // The tap sends OnClickButtonMessage to the UITutorial object, which holds the
            // TutorialManager.
            Tap(GameObject.Find("MessageWindow/ButtonMessage"));
        }

        // The app's lasting objects of the first scene, then that scene. Each scene load builds the
        // scene's objects and its AppManager copy, whose prefab marker re-initializes UIPermanent (made
        // here, as its prefab, when the scene has none left).
        private static void StartApp(string scene)
        {
            AddAudioManager();
            AddScreenFader();
            Add<AdBannerObserver>("AdBannerObserver");

            // The hook is set before the first LoadLevel, so that scene and every later one are
            // built by LoadScene.
            Application.levelLoaded = LoadScene;
            Application.LoadLevel(scene);
        }

        private static void LoadScene(string scene)
        {
            // The spacer scene gets nothing built; returning early also leaves out the marker and
            // AppManager for it.
            if (scene == AppConst.SceneNameSceneSpace)
            {
                return;
            }
            // UIPermanent lasts across loads, so it is built only on the first load or after it is
            // gone.
            if (UIPermanent.Instance == null)
            {
                MakeUIPermanent();
            }
            var root = Make(scene);
            // The root stays inactive while its tree is assembled, so its components start only
            // once every object they look up exists.
            root.active = false;
            var t = root.transform;
            if (scene == AppConst.SceneNameFusumaList)
            {
                MakeFusumaList(t);
            }
            else if (scene == AppConst.SceneNameRoom)
            {
                // The tutorial reads the room's character root, which RoomScene.Start finds among the
                // room's many objects; Start is left out, so the doors' colliders never come and
                // Room2Start's loop keeps waiting for them (20 s) instead of spawning.
                var room = Add<RoomScene>("RoomScene", t);
                room.enabled = false;
                // The character root the tutorial reads is left empty, so the room has no
                // character to catch.
                room.ojisans = Make("Room/Ojisans", t).transform;
            }
            else if (scene == AppConst.SceneNameTitle)
            {
                var title = Add<TitleSceneGUI>("TitleSceneGUI", t);
                // A tap on BtnBG calls OnClickBtnBG on the TitleSceneGUI object.
                Button("TitleSceneGUI/BtnBG", t, title.gameObject, "OnClickBtnBG");
            }
            else if (scene == AppConst.SceneNameComplete)
            {
                Make("CompleteScene", t);
                var gui = Add<CompleteSceneGUI>("CompleteSceneGUI", t);
                // The ending touch button sends OnClickBtnEndingTouch to CompleteSceneGUI, which
                // leads to Title.
                Button("Ending/BtnEndingTouch", t, gui.gameObject, "OnClickBtnEndingTouch");
            }
            // The marker is made after the scene's objects and before AppManager, whose copy looks
            // it up.
            Make("_PrefabMarkerUIPermanent", t).tag = AppConst.TagPrefabMarker;
            root.active = true;
            // AppManager is added last, outside the scene root and after the root is active.
            Add<AppManager>("AppManager");
        }

        // UIPermanent: header, footer, common dialog and the tutorial.
        private static void MakeUIPermanent()
        {
            var root = Make("UIPermanent");
            // As in LoadScene, the root stays inactive until UIPermanent is added at the end.
            root.active = false;
            var t = root.transform;
            var header = Make("UIHeader", t);
            var h = header.transform;
            Add<UILabel>("Header/LabelHappyPoint", h);
            Add<UILabel>("Header/LabelCatchPoint", h);
            foreach (var name in new[] { "ImageOjisanIcon", "ImageWhiteOjisanIcon", "ImageNew" })
            {
                Add<UISprite>("Header/" + name, h);
            }
            foreach (var name in new[] { "BtnStage", "BtnBook", "BtnHelp" })
            {
                Add<BoxCollider>("Header/" + name, h);
                // Each header button gets a collider, an image button whose target is its
                // Background sprite, and a click routed to OnClick plus its name on the header.
                Add<UIImageButton>("Header/" + name, h).target = Add<UISprite>("Header/" + name + "/Background", h);
                Button("Header/" + name, h, header, "OnClick" + name);
            }
            // The header components are added only after all the labels, sprites and buttons under
            // the header exist.
            header.AddComponent<InstallationHeader>();
            header.AddComponent<GUIHeaderManager>();

            var footer = Make("UIFooter", t);
            foreach (var name in new[] { "AdsBG", "AdsBGMaskL", "AdsBGMaskR" })
            {
                Make("Footer/" + name, footer.transform);
            }
            footer.AddComponent<InstallationFooter>();

            var dialog = Make("DialogManager", t);
            var d = dialog.transform;
            Add<UILabel>("Dialog/DialogWindow/LabelDialog", d);
            foreach (var name in new[] { "BtnDialogOK", "BtnDialogYes", "BtnDialogNo" })
            {
                Add<BoxCollider>("Dialog/DialogWindow/" + name, d);
                // Each dialog button's click goes to OnClick plus its name on the DialogManager
                // object.
                Button("Dialog/DialogWindow/" + name, d, dialog, "OnClick" + name);
            }
            foreach (var name in new[] { "InfoIntervalCaption/LabelIntervalCaption", "InfoDuration/LabelDuration", "InfoCost/LabelCost" })
            {
                Add<UILabel>("Dialog/DialogWindow/InfoFood/" + name, d);
            }
            foreach (var name in new[] { "InfoCost/ImageCoin", "InfoCost/ImageSmile", "ImageCanMessage", "ImageCan", "ImageCanPay" })
            {
                Add<UISprite>("Dialog/DialogWindow/InfoFood/" + name, d);
            }
            dialog.AddComponent<DialogManager>();

            var tutorial = Make("UITutorial", t);
            var u = tutorial.transform;
            tutorial.AddComponent<UIAnchor>();
            Add<MovieClipBehaviour>("Tutorial/MCBShaku", u);
            Add<BoxCollider>("Tutorial/MCBShaku", u);
            Add<BoxCollider>("Tutorial/ArrowBase/ButtonTutorial", u);
            foreach (var name in new[] { "Arrow1", "Arrow2", "Arrow3", "Finger1", "Finger2" })
            {
                Add<UISprite>("Tutorial/ArrowBase/" + name + "/Image" + name, u);
            }
            Add<BoxCollider>("Tutorial/MessageWindow/ButtonMessage", u);
            Add<UILabel>("Tutorial/MessageWindow/ButtonMessage/LabelMessage", u);
            Add<UISprite>("Tutorial/MessageWindow/ButtonMessage/ImageTextIcon", u);
            // The message button is wired to the tutorial object before TutorialManager is added,
            // so the manager finds the whole window.
            Button("Tutorial/MessageWindow/ButtonMessage", u, tutorial, "OnClickButtonMessage");
            tutorial.AddComponent<TutorialManager>();

            // UIPermanent is added only after the header, footer, dialog and tutorial are all
            // built.
            root.AddComponent<UIPermanent>();
            root.active = true;
        }

        // The door list: what FusumaListSceneGUI.Start looks up, the first room's door and the way
        // into area 2.
        private static void MakeFusumaList(Transform t)
        {
            // The door list's click handlers all go to the FusumaListSceneGUI object.
            var gui = Add<FusumaListSceneGUI>("FusumaListSceneGUI", t).gameObject;
            Add<UIDraggablePanel>("Scroll/ScrollPage", t);
            Add<UIGrid>("Scroll/ScrollPage/Grid", t);
            Add<UICenterOnChild>("Scroll/ScrollPage/Grid", t);
            Make("Scroll/ScrollPage/GridDummy", t);
            Make("Scroll/ScrollPage/Grid/Page1", t);
            Add<UIDragPanelContents>("Scroll/ScrollPage/Grid/Page2", t);
            Add<BoxCollider>("Scroll/ScrollPage/Grid/Page2", t);
            Add<UISlider>("Scroll/ScrollPage/ProgressFood", t);
            Add<UISprite>("Scroll/ScrollPage/ProgressFood/ImageEmpty", t);
            Add<MovieClipBehaviour>("Scroll/ScrollPage/MCBUnlock", t);
            Make("Scroll/BtnPreviousPage", t);
            Make("Scroll/BtnNextPage", t);
            // The first room's door, which the first test finds as Fusuma1/Button; its tap calls
            // OnClickFusuma1.
            var door = "Scroll/ScrollPage/Grid/Page0/Fusuma1/Button";
            Add<BoxCollider>(door, t);
            Add<UIButtonOffset>(door, t);
            Add<UISprite>(door + "/BGOjisan", t);
            Add<UIFilledSprite>(door + "/BGLeft", t);
            Add<UIFilledSprite>(door + "/BGRight", t);
            Button(door, t, gui, "OnClickFusuma1");
            Add<UISprite>("area2nd/Background", t);
            // The area 2 button calls OnClickBtn2nd, which the second test follows into
            // FusumaList2.
            Button("area2nd", t, gui, "OnClickBtn2nd");
            foreach (var name in new[] { "BtnDialogOK", "BtnDialogYes", "BtnDialogNo" })
            {
                // The door-opening dialog's buttons are bare objects with no click wiring.
                Make("FusumaOpenDialog/DialogWindow/" + name, t);
            }
            foreach (var name in new[] { "LabelUnlock1", "LabelUnlock2", "UnlockHappyPoint/LabelUnlockHappyPoint", "UnlockCatchPoint/LabelUnlockCatchPoint" })
            {
                Add<UILabel>("FusumaOpenDialog/DialogWindow/InfoUnlock/" + name, t);
            }
        }
    }
}
