using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CompleteTests : GameTest
    {
        // Job 12: the last room of area 1 -> result dialog -> OK -> big hand -> room finished, all complete, ending.
        [Fact]
        public void TappingTheBigHandOnTheLastRoomMarksItFinishedAndStartsTheEnding()
        {
            FinishRooms(RoomData.RoomID.Health, RoomData.RoomID.Premiere);
            AppDataManager.SetLastRoomID(RoomData.RoomID.Plant);
            var scene = MakeCompleteScene();

            PlayerLoop.RunFrame();
            Assert.True(DialogManager.IsOpen());
            Assert.Contains(RoomData.GetName(RoomData.RoomID.Plant), GameObject.Find("LabelDialog").GetComponent<UILabel>().text);

            TapOKThenTheBigHand(scene);

            Assert.True(PlayerLoop.RunUntil(() => scene.ending.gameObject.active, 5f));
            Assert.True(AppDataManager.IsFinishedComplete(RoomData.RoomID.Plant));
            Assert.True(AppDataManager.IsAllComplete());
            Assert.Equal(CompleteScene.CompleteType.Ending, scene.completeType);
            Assert.False(scene.completeRoom.gameObject.active);
            Assert.Contains("/complete/book_comp1", AndroidBridge.PageViews);
            Assert.Empty(PlayerLoop.exceptions);
        }

        // Every room finished and the ending unseen: the scene plays EndingLoop at once; its touch
        // marks the ending seen, starts the second tutorial at Title1 and goes to the Title.
        [Fact]
        public void TheEndingPlaysToItsTouchButtonWhichFinishesItAndGoesToTitle()
        {
            FinishRooms(RoomData.RoomID.Plant, RoomData.RoomID.Premiere);
            AppDataManager.SetIsAllComplete(true);
            AppDataManager.SetTutorialProgress2nd(TutorialManager.Tutorial2nd.None);
            AppDataManager.SetLastRoomID(RoomData.RoomID.Premiere);
            var scene = MakeCompleteScene();

            Assert.True(PlayerLoop.RunUntil(() => EndingLoopEnded(scene), 20f));
            Assert.True(scene.ending.gameObject.active);
            Assert.False(DialogManager.IsOpen());
            Assert.True(scene.imageEndingTouch.gameObject.active);
            Assert.Equal(CompleteScene.MovieLabelOpenEnd, scene.mcbOjisan.movieClip.currentLabel);
            Assert.Equal(CompleteScene.EndYEndingOjisan, scene.mcbOjisan.transform.localPosition.y);

            Tap(scene.btnEndingTouch.gameObject);
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameTitle, 5f));
            Assert.True(AppDataManager.IsFinishedEnding());
            Assert.Equal(TutorialManager.Tutorial2nd.Title1, AppDataManager.GetTutorialProgress2nd());
            Assert.True(AppDataManager.IsAppStarted2nd());
            Assert.Contains("/complete/book_all_comp", AndroidBridge.PageViews);
            Assert.Empty(PlayerLoop.exceptions);
        }

        // A room finished while another area 1 room is not: no all-complete, no ending, back to the Room.
        [Fact]
        public void FinishingARoomWhileAnotherRemainsGoesBackToTheRoom()
        {
            FinishRooms(RoomData.RoomID.Health, RoomData.RoomID.Safety);
            AppDataManager.SetLastRoomID(RoomData.RoomID.Plant);
            var scene = MakeCompleteScene();
            PlayerLoop.RunFrame();
            TapOKThenTheBigHand(scene);
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameRoom, 5f));
            Assert.True(AppDataManager.IsFinishedComplete(RoomData.RoomID.Plant));
            Assert.False(AppDataManager.IsAllComplete());
            Assert.Equal(CompleteScene.CompleteType.CompleteRoom, scene.completeType);
            Assert.Empty(PlayerLoop.exceptions);
        }

        // Area 2 checks only its own rooms and flags: the last area 2 room plays the area 2 ending,
        // whose touch marks only the area 2 ending seen and leaves the second tutorial as it was.
        [Fact]
        public void InArea2TheLastArea2RoomCompletesOnlyArea2AndItsEndingReturnsToTitle()
        {
            AppDataManager.SetArea(2);
            AppDataManager.SetIsFinishedEnding(true);
            AppDataManager.SetIsCompleteTutorial2nd(true);
            AppDataManager.SetTutorialProgress2nd(TutorialManager.Tutorial2nd.Title4);
            FinishRooms(RoomData.RoomID.Health2, RoomData.RoomID.Premiere2);
            AppDataManager.SetLastRoomID(RoomData.RoomID.Plant2);
            var scene = MakeCompleteScene();
            PlayerLoop.RunFrame();
            TapOKThenTheBigHand(scene);
            Assert.True(PlayerLoop.RunUntil(() => EndingLoopEnded(scene), 20f));
            Assert.True(AppDataManager.IsAllComplete2nd());
            Assert.False(AppDataManager.IsAllComplete());

            Tap(scene.btnEndingTouch.gameObject);
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameTitle, 5f));
            Assert.True(AppDataManager.IsFinishedEnding2nd());
            Assert.Equal(TutorialManager.Tutorial2nd.Title4, AppDataManager.GetTutorialProgress2nd());
            Assert.Contains("/complete/book_all_comp_2nd", AndroidBridge.PageViews);
            Assert.DoesNotContain("/complete/book_all_comp", AndroidBridge.PageViews);
            Assert.Empty(PlayerLoop.exceptions);
        }

        // After the area 2 ending was seen, a further area 2 room is still marked finished and goes back to the Room.
        [Fact]
        public void InArea2ARoomFinishedAfterTheEndingWasSeenIsMarkedAndGoesBackToTheRoom()
        {
            AppDataManager.SetArea(2);
            AppDataManager.SetIsCompleteTutorial(true);
            AppDataManager.SetIsFinishedEnding(true);
            AppDataManager.SetIsCompleteTutorial2nd(true);
            AppDataManager.SetTutorialProgress2nd(TutorialManager.Tutorial2nd.Title4);
            AppDataManager.SetIsFinishedEnding2nd(true);
            AppDataManager.SetLastRoomID(RoomData.RoomID.Love2);
            var scene = MakeCompleteScene();
            PlayerLoop.RunFrame();
            TapOKThenTheBigHand(scene);
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameRoom, 5f));
            Assert.True(AppDataManager.IsFinishedComplete(RoomData.RoomID.Love2));
            Assert.Empty(PlayerLoop.exceptions);
        }

        // The result dialog's OK, then the big hand once its grow animation has unlocked it.
        private static void TapOKThenTheBigHand(CompleteScene scene)
        {
            Tap(GameObject.Find("BtnDialogOK"));
            Assert.True(PlayerLoop.RunUntil(() => scene.boxBtnBigHand.enabled, 5f));
            Tap(scene.btnBigHand.gameObject);
        }

        // EndingLoop shows the panel and locks the touch button at its start, and unlocks it last.
        private static bool EndingLoopEnded(CompleteScene scene)
        {
            return scene.ending.gameObject.active && scene.boxBtnEndingTouch.enabled;
        }

        private static void FinishRooms(RoomData.RoomID first, RoomData.RoomID last)
        {
            AppDataManager.SetIsCompleteTutorial(true);
            for (var room = first; room <= last; room++)
            {
                AppDataManager.SetIsFinishedComplete(room, true);
            }
        }

        // The Complete scene: the app's lasting objects, the dialog and the objects CompleteScene and
        // CompleteSceneGUI look up. They look each other up in Awake, so all are made under an inactive
        // root and woken together, as a scene load does.
        private static CompleteScene MakeCompleteScene()
        {
            Application.LoadLevel(AppConst.SceneNameComplete);
            AddAppObjects();
            AddDialog();
            var root = Make("Complete");
            root.active = false;
            var t = root.transform;
            var scene = Add<CompleteScene>("CompleteScene", t);
            var gui = Add<CompleteSceneGUI>("CompleteSceneGUI", t);
            Add<UISprite>("BG", t);
            for (int i = 0; i < CompleteScene.MaxRoomOjisan; i++)
            {
                Add<UISprite>("RoomOjisans/ImageRoomOjisan" + i, t);
            }
            Add<BoxCollider>("CompleteRoom/BtnBigHand", t);
            Add<UISprite>("CompleteRoom/BtnBigHand/ImageBigHand", t);
            Add<UISprite>("CompleteRoom/ImageCompleteOjisan", t);
            Add<UISprite>("CompleteRoom/ImageTouch", t);
            Button(Make("CompleteRoom/BtnBigHand", t), gui.gameObject, "OnClickBtnBigHand");
            Add<UISprite>("Ending/ImageOjisanTemp", t);
            Add<BoxCollider>("Ending/BtnEndingTouch", t);
            Add<UISprite>("Ending/BtnEndingTouch/ImageEndingTouch", t);
            Add<MovieClipBehaviour>("Ending/MCBEndingOjisan", t);
            Button(Make("Ending/BtnEndingTouch", t), gui.gameObject, "OnClickBtnEndingTouch");
            root.active = true;
            return scene;
        }

        private static void AddDialog()
        {
            var dialog = Make("DialogManager");
            var t = dialog.transform;
            Add<UILabel>("Dialog/DialogWindow/LabelDialog", t);
            Button(Make("Dialog/DialogWindow/BtnDialogOK", t), dialog, "OnClickBtnDialogOK");
            Button(Make("Dialog/DialogWindow/BtnDialogYes", t), dialog, "OnClickBtnDialogYes");
            Button(Make("Dialog/DialogWindow/BtnDialogNo", t), dialog, "OnClickBtnDialogNo");
            Add<UILabel>("Dialog/DialogWindow/InfoFood/InfoIntervalCaption/LabelIntervalCaption", t);
            Add<UILabel>("Dialog/DialogWindow/InfoFood/InfoDuration/LabelDuration", t);
            Add<UILabel>("Dialog/DialogWindow/InfoFood/InfoCost/LabelCost", t);
            foreach (var sprite in new[] { "InfoCost/ImageCoin", "InfoCost/ImageSmile", "ImageCanMessage", "ImageCan", "ImageCanPay" })
            {
                Add<UISprite>("Dialog/DialogWindow/InfoFood/" + sprite, t);
            }
            dialog.AddComponent<DialogManager>();
        }

        // The objects of the first scene that outlive every load: AppManager, AudioManager (its clip
        // array, one per sound, is set as the inspector does), ScreenFader and AdBannerObserver.
        internal static void AddAppObjects()
        {
            Add<AppManager>("AppManager");

            AddAudioManager();

            AddScreenFader();

            Add<AdBannerObserver>("AdBannerObserver");
        }
    }
}
