/*
 * Exercises the Room scene end to end by seeding AppDataManager with room state (the last can and
 * its timestamp, characters waiting in the room, book counts and points), loading the scene
 * through BuildRoom and driving it with PlayerLoop frames, screen touches and named button taps.
 * Each test then checks the saved data, the scene's ojisanDatas and obasanDatas maps, the loaded
 * level and the page views AndroidBridge recorded. Now and At turn the clock into TimeManager
 * timestamps, Draws samples a lottery a thousand times to collect every result it can give, and
 * OpenDoors drags the right door open. BuildRoom creates the app-wide objects only while
 * AppManager.Instance is null, so a second BuildRoom in one test reuses them. Most tests finish by
 * asserting that PlayerLoop caught no exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Room = RoomData.RoomID;
using Food = FoodData.FoodID;

namespace Game.Tests
{
    public class RoomTests : GameTest
    {
        /// <summary>
        /// xUnit constructs the class anew for every test, so each test starts with the tutorial
        /// marked complete.
        /// </summary>
        public RoomTests()
        {
            AppDataManager.SetIsCompleteTutorial(true);
        }

        [Fact]
        public void TouchesCatchTheCharactersWithTheComboMultiplierAndACaughtRoomGoesToComplete()
        {
            // Plant's 3-6 are already in the book; eleven of its 1 and 2 wait in the room, where a
            // can just set out keeps the rivals away.
            AppDataManager.SetLastFood(Room.Plant, Food.FreeS);
            AppDataManager.SetLastFoodTimestamp(Room.Plant, Now());
            for (int id = 3; id <= 6; id++)
            {
                // Counts ids 3 to 6 into the book, so after this only ids 1 and 2 are still
                // missing from the room's set.
                AppDataManager.CountUpOjisan(id);
            }
            for (int i = 0; i < 11; i++)
            {
                // 1 + i % 2 alternates the kind: i = 0, 2, … 10 give kind 1 (six of them) and i =
                // 1, 3, … 9 give kind 2 (five), for eleven in all.
                AppDataManager.AddRoomOjisan(Room.Plant, AppDataManager.GetRoomOjisanID(Room.Plant), 1 + i % 2);
            }
            RoomScene scene = BuildRoom();
            Assert.Equal(11, scene.CountOjisan());

            for (int i = 0; i < 11; i++)
            {
                // Each tap hits the first character still in ojisanDatas and removes it, so after
                // the i-th tap (counting from 0) 10 - i remain.
                Tap(scene.ojisanDatas.Values.First().transform.position);
                Assert.Equal(10 - i, scene.ojisanDatas.Count);
                // Only the first catch is checked here, because it is the one that adds a new kind
                // to the book while the room's set is still incomplete.
                if (i == 0)
                {
                    // One of the two is still missing from the book: NEW shows, the room stays.
                    PlayerLoop.RunSeconds(1.1f);
                    Assert.True(InstallationHeader.imageNew.enabled);
                    Assert.Equal(AppConst.SceneNameRoom, Application.loadedLevelName);
                }
            }
            // Each gives 1 happy point: catches 1-5 count once, 6-10 twice, the 11th three times.
            Assert.Equal(5 * 1 + 5 * 2 + 1 * 3, AppDataManager.GetHappyPoint());
            // The catch point counts catches, not points, so it equals the eleven taps.
            Assert.Equal(11, AppDataManager.GetCatchPoint());
            // Kinds 1 and 2 started at zero in the book, so their two counts together must equal
            // the eleven caught.
            Assert.Equal(11, AppDataManager.GetOjisanCount(1) + AppDataManager.GetOjisanCount(2));
            Assert.Equal(0, AppDataManager.GetRoomOjisanCount(Room.Plant));
            // RunUntil gives the change to the Complete scene up to 5 seconds, enough for any fade
            // and load.
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == AppConst.SceneNameComplete, 5f));
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void RoomStartAddsTheCharactersThatCameWhileAwayUpToTheCansMaximum()
        {
            // FreeS in Plant: the first comes 60 s after the can, the second 60 s later.
            AppDataManager.AddRoomOjisan(Room.Plant, 1, 1);
            // Worked numbers: with the can 130 s old, arrivals fall at 60 s and 120 s, both before
            // 130 s, so two join the one already there for 3.
            AppDataManager.SetLastFood(Room.Plant, Food.FreeS);
            AppDataManager.SetLastFoodTimestamp(Room.Plant, Now() - 130);
            RoomScene scene = BuildRoom();
            Assert.Equal(3, scene.CountOjisan());
            Assert.Equal(3, AppDataManager.GetRoomOjisanCount(Room.Plant));

            // A can set out two hours ago brought many in its 15 minutes, but the room holds 16.
            for (int i = 0; i < 11; i++)
            {
                // Eleven more of kind 2 bring the room to 14 before the next start.
                AppDataManager.AddRoomOjisan(Room.Plant, AppDataManager.GetRoomOjisanID(Room.Plant), 2);
            }
            // 7200 s is long past the can's end, so the can could bring up to 15 more, 14 + 15 =
            // 29, and the count is clipped to 16.
            AppDataManager.SetLastFoodTimestamp(Room.Plant, Now() - 7200);
            // Clears the last-arrival time the first BuildRoom stored, so this start works from
            // the can's timestamp.
            AppDataManager.ClearLastOjisanTimestamp(Room.Plant);
            scene = BuildRoom();
            Assert.Equal(16, scene.CountOjisan());
            Assert.Equal(16, AppDataManager.GetRoomOjisanCount(Room.Plant));
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void ARivalComesOnlyOnceTheCanIsOverWithTheDoorsClosedAndLeavesAfterThreeTaps()
        {
            AppDataManager.AddRoomOjisan(Room.Plant, AppDataManager.GetRoomOjisanID(Room.Plant), 1);
            AppDataManager.SetLastFood(Room.Plant, Food.FreeS);
            // A can placed just now is still running, so for the next 2 s no rival may appear.
            AppDataManager.SetLastFoodTimestamp(Room.Plant, Now());
            RoomScene scene = BuildRoom();
            PlayerLoop.RunSeconds(2f);
            Assert.Empty(scene.obasanDatas);

            // The can ran out yesterday afternoon, after its characters came; the doors are open.
            OpenDoors();
            // At(-12) is noon yesterday, and At(-12) + 900 marks the last arrival 15 minutes
            // later, so the can and its arrivals are both well over.
            AppDataManager.SetLastFoodTimestamp(Room.Plant, At(-12));
            AppDataManager.SetLastOjisanTimestamp(Room.Plant, At(-12) + 900);
            // With the doors open no rival appears even though one is due.
            PlayerLoop.RunSeconds(2f);
            Assert.Empty(scene.obasanDatas);

            // Coming back closes the doors: the rival is due and sits on the character.
            scene = BuildRoom();
            // Assert.Single both checks that exactly one rival exists and hands back its behaviour
            // for the taps below.
            ObasanBehaviour rival = Assert.Single(scene.obasanDatas).Value;
            // The rival is placed on the room character with key 1, the only one added in this
            // test.
            Assert.True(scene.ojisanDatas[1].isObasan);
            Assert.Equal(1, AppDataManager.GetRoomObasanCount(Room.Plant));

            Tap(rival.transform.position);
            Tap(rival.transform.position);
            // Two taps are not enough; the third one catches the rival.
            Assert.False(rival.isCaught);
            Tap(rival.transform.position);
            Assert.True(rival.isCaught);
            Assert.Equal(0, AppDataManager.GetRoomObasanCount(Room.Plant));
            // The removal time is stored as the moment of the third tap, allowing 2 s for the
            // frames in between.
            Assert.InRange(AppDataManager.GetLastRemoveObasanTimestamp(Room.Plant), Now() - 2, Now());
            Assert.Contains("/obasan/get/get_obasan_fusuma1", AndroidBridge.PageViews);

            // The character is free again and the next rival waits for the can's interval.
            PlayerLoop.RunSeconds(2f);
            // Two more seconds let the character drop its rival flag, and none comes back at once
            // because the next is scheduled by the can's interval.
            Assert.False(scene.ojisanDatas[1].isObasan);
            Assert.Empty(scene.obasanDatas);
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void NoRivalIsDueBetweenMidnightAndEightLocalTimeAndOpenDoorTimePushesItLater()
        {
            // The scene is built only to get a RoomScene to call CalcNextObasanGenerateTimestamp
            // on; the calls below need no saved state.
            RoomScene scene = BuildRoom();
            // After a rival chased off at 03:00 the next one waits until 08:00 plus the interval.
            Assert.Equal(At(8) + 60, scene.CalcNextObasanGenerateTimestamp(1, 0, 0, At(2), At(3), 60, 0));
            // One due at 00:04 tomorrow is moved past tomorrow's 08:00.
            Assert.Equal(At(23.9) + 600 + (At(32) - At(24)), scene.CalcNextObasanGenerateTimestamp(1, 0, 0, At(23.9), 0, 600, 0));
            // In the day only the 30 s the doors stood open are added.
            Assert.Equal(At(12) + 30 + 60, scene.CalcNextObasanGenerateTimestamp(1, 0, 0, At(12), 0, 60, 30));
            // The first after a can: a can's duration after it ran out.
            Assert.Equal(At(12) + 1800, scene.CalcNextObasanGenerateTimestamp(0, At(12), 900, 0, 0, 60, 0));
        }

        [Fact]
        public void AFreeCanSpendsItsCostIsSavedAndBringsCharacters()
        {
            // 100 points are enough to buy a FreeS can, which costs 30.
            AppDataManager.AddHappyPoint(100, false);
            RoomScene scene = BuildRoom();
            OpenDoors();
            Tap("BtnFood");
            // Choosing a can opens a confirmation dialog, and the can is placed only after Yes.
            Tap("BtnFoodFreeS");
            Assert.True(DialogManager.IsOpen());
            Tap("BtnDialogYes");
            // Read right after Yes, so the saved can timestamp must fall in the second just before
            // it.
            long placed = Now();
            Assert.False(DialogManager.IsOpen());
            // 100 - 30 leaves 70.
            Assert.Equal(70, AppDataManager.GetHappyPoint());
            Assert.Contains("/fusuma/can_use/use_can_s_fusuma1", AndroidBridge.PageViews);

            // Restart reloads from the saved data, so the checks below prove the cost and the can
            // were saved, not just held in memory.
            Restart();
            Assert.Equal(70, AppDataManager.GetHappyPoint());
            Assert.Equal(Food.FreeS, AppDataManager.GetLastFood(Room.Plant));
            Assert.InRange(AppDataManager.GetLastFoodTimestamp(Room.Plant), placed - 1, placed);

            // As if the first interval (60 s) had passed.
            PlayerLoop.RunSeconds(1f);
            // One second in, still inside the 60 s first interval, no character has arrived.
            Assert.Equal(0, scene.CountOjisan());
            // Sets the next arrival time to now, which skips the 60 s wait without touching the
            // clock.
            scene.nextOjisanTimestamp = Now();
            PlayerLoop.RunSeconds(1.5f);
            Assert.Equal(1, scene.CountOjisan());
            Assert.Equal(1, AppDataManager.GetRoomOjisanCount(Room.Plant));
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void FreeCansAreCheckedAgainstAndPaidFromTheAreasOwnPoints()
        {
            // Area 2 uses its own room, Plant2, and its own point balance, HappyPoint2nd.
            AppDataManager.SetArea(2);
            AppDataManager.SetLastRoomID(Room.Plant2);
            AppDataManager.AddHappyPoint(1000, false);
            // 20 second-area points are below the FreeS cost of 30, even though the first area
            // holds 1000.
            AppDataManager.AddHappyPoint2nd(20, false);
            BuildRoom();
            OpenDoors();
            Tap("BtnFood");
            Tap("BtnFoodFreeS");
            // The shortage dialog shows the not-enough-points text and only an OK button, so no
            // can can be confirmed.
            Assert.Equal("ハッピーポイントが足りません。", GameObject.Find("LabelDialog").GetComponent<UILabel>().text);
            Assert.Null(GameObject.Find("BtnDialogYes"));
            Tap("BtnDialogOK");
            Assert.False(DialogManager.IsOpen());
            Assert.Equal(Food.None, AppDataManager.GetLastFood(Room.Plant2));

            // The second area now holds 100, enough for the can; after it 70 remain and the first
            // area's 1000 is untouched.
            AppDataManager.AddHappyPoint2nd(80, false);
            Tap("BtnFoodFreeS");
            Tap("BtnDialogYes");
            Assert.Equal(Food.FreeS, AppDataManager.GetLastFood(Room.Plant2));
            Assert.Equal(70, AppDataManager.GetHappyPoint2nd());
            Assert.Equal(1000, AppDataManager.GetHappyPoint());
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void APaidCanTheStoreDoesNotSellShowsThePurchaseErrorAndPlacesNoCan()
        {
            BuildRoom();
            OpenDoors();
            Tap("BtnFood");
            Tap("BtnFoodPay");
            Tap("BtnDialogYes");
            // Half a second lets the purchase attempt fail and the error dialog open.
            PlayerLoop.RunSeconds(0.5f);
            Assert.True(DialogManager.IsOpen());
            Assert.Equal("アイテムの購入が\r\nできませんでした。", GameObject.Find("LabelDialog").GetComponent<UILabel>().text);
            Assert.Equal(Food.None, AppDataManager.GetLastFood(Room.Plant));
            // GameObject.Find returns only active objects, so null means the DisableAll object is
            // off after the failed purchase.
            Assert.Null(GameObject.Find("DisableAll"));
            Assert.Contains("/fusuma/can_buy/buy_premium_fusuma1", AndroidBridge.PageViews);
            // The error is reported once: after OK the dialog stays closed.
            Tap("BtnDialogOK");
            PlayerLoop.RunSeconds(2f);
            Assert.False(DialogManager.IsOpen());
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void APurchaseLeftPendingIsUsedAsAPaidCanOnTheNextRoomStart()
        {
            // Leaves a completed purchase pending, as if the last session ended before it was
            // used.
            AndroidBridge.SetPurchasedForTest(true);
            long before = Now();
            // The first frame of the room picks up the pending purchase and places a paid can at
            // once.
            BuildRoom();
            Assert.Equal(Food.Pay, AppDataManager.GetLastFood(Room.Plant));
            Assert.InRange(AppDataManager.GetLastFoodTimestamp(Room.Plant), before, Now());
            Assert.Contains("/fusuma/can_use/use_can_p_fusuma1", AndroidBridge.PageViews);

            // Used once: the flag is saved cleared and the store's record is gone.
            Restart();
            Assert.Equal(Food.Pay, AppDataManager.GetLastFood(Room.Plant));
            Assert.False(AppDataManager.IsStackPayCan());
            Assert.Equal("NONE", AppStorePurchase.PurchaseState());
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void LotOjisanDrawsUnlockedCharactersWithoutFoodEveryoneWithFoodAndOnlyRaresInARareDraw()
        {
            RoomScene scene = BuildRoom();
            var day = OjisanData.TimeType.Daytime;
            // With no food and no catches only ids 1 and 2 can be drawn.
            Assert.Equal(new[] { 1, 2 }, Draws(() => scene.LotOjisan(Room.Plant, true, day, Food.None, 0)));
            // 18 catch points unlock id 3.
            AppDataManager.AddCatchPoint(18, false);
            Assert.Equal(new[] { 1, 2, 3 }, Draws(() => scene.LotOjisan(Room.Plant, true, day, Food.None, 0)));
            // A paid can opens the draw to all six ids of the room.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Draws(() => scene.LotOjisan(Room.Plant, true, day, Food.Pay, 0)));
            // The trailing true asks for a rare draw, which gives only ids 5 and 6.
            Assert.Equal(new[] { 5, 6 }, Draws(() => scene.LotOjisan(Room.Plant, true, day, Food.FreeS, 0, true)));
        }

        [Fact]
        public void OddsDependOnTheDoorsAndAddUpToTheDrawsTotal()
        {
            RoomScene scene = BuildRoom();
            var night = OjisanData.TimeType.Night;
            // The same character under the same conditions gets different odds with the doors
            // closed and open.
            Assert.NotEqual(OjisanData.GetOjisanOdds(1, true, night, Room.Plant, Food.None, 0, false),
                OjisanData.GetOjisanOdds(1, false, night, Room.Plant, Food.None, 0, false));

            // 600 catches in the room and a paid can add 10 and 50 to each rare's weight.
            AppDataManager.AddCatchPoint(18, false);
            // The four common weights add to 1095, and the two rares' base weights 30 and 10 each
            // gain 10 + 50 = 60, for 1255 in all.
            Assert.Equal(750 + 150 + 120 + 75 + (30 + 60) + (10 + 60),
                OjisanData.GetOjisanTotalOddsByRoomID(Room.Plant, true, night, Food.Pay, 600, 18));
            foreach (Food food in new[] { Food.None, Food.Pay })
            {
                foreach (bool closed in new[] { true, false })
                {
                    // Each combination of food and doors is sampled with 600 catches.
                    int[] drawn = Draws(() => scene.LotOjisan(Room.Plant, closed, night, food, 600));
                    // If every id with weight in the draw turns up in 1000 samples, the sum of
                    // their odds must match the total the draw uses.
                    Assert.Equal(OjisanData.GetOjisanTotalOddsByRoomID(Room.Plant, closed, night, food, 600, 18),
                        drawn.Sum(id => OjisanData.GetOjisanOdds(id, closed, night, Room.Plant, food, 600, false)));
                }
            }
        }

        private static long Now()
        {
            // Timestamps come from TimeManager so they match the ones the game stores.
            return TimeManager.GetTimestamp();
        }

        /// <summary>The timestamp of today's local midnight plus hours.</summary>
        private static long At(double hours)
        {
            // Fractional and out-of-day hours work: 23.9 is 23:54, -12 is noon yesterday and 32 is
            // 08:00 tomorrow.
            return TimeManager.GetTimestamp(DateTime.Today.AddHours(hours));
        }

        private static int[] Draws(Func<int> lot)
        {
            // The set drops repeats and keeps ids in ascending order, so the result can be
            // compared with a sorted array.
            var drawn = new SortedSet<int>();
            for (int i = 0; i < 1000; i++)
            {
                // 1000 calls to the lottery; any id that can come up is expected to appear at
                // least once.
                drawn.Add(lot());
            }
            return drawn.ToArray();
        }

        /// <summary>One touch on the screen point over a world position, for one frame.</summary>
        private static void Tap(Vector3 world)
        {
            // Camera.main is the camera BuildRoom tags MainCamera, so the touch lands over the
            // world position.
            Vector3 screen = Camera.main.WorldToScreenPoint(world);
            // A single touch in the Began phase, which is what the scene reacts to.
            Input.touches = new[] { new Touch(TouchPhase.Began, new Vector2(screen.x, screen.y)) };
            PlayerLoop.RunFrame();
            // The touch is cleared after the frame, so later frames see no touch and nothing is
            // tapped twice.
            Input.touches = new Touch[0];
        }

        /// <summary>Drags the right door past 90% of its width; FusumaGUI opens both.</summary>
        private static void OpenDoors()
        {
            // The panel is moved out first, so the drag message finds the door already past the
            // point that opens both doors.
            GameObject.Find("PanelFusumaRight").transform.localPosition = new Vector3(5.7f, 0f, 0f);
            // DontRequireReceiver keeps SendMessage from failing if no component handles OnDrag.
            GameObject.Find("FusumaRight").SendMessage("OnDrag", new Vector2(1f, 0f), SendMessageOptions.DontRequireReceiver);
            // Half a second lets both doors finish opening.
            PlayerLoop.RunSeconds(0.5f);
        }

        /// <summary>
        /// Loads the Room scene with the objects its scripts look up (and the app's kept objects the
        /// first time), then runs the first frame.
        /// </summary>
        private static RoomScene BuildRoom()
        {
            Application.LoadLevel(AppConst.SceneNameRoom);
            // The app-wide objects are made only while AppManager.Instance is null; later calls
            // reuse those already made.
            if (AppManager.Instance == null)
            {
                Make("AppManager").AddComponent<AppManager>();

                AddAudioManager();

                AddScreenFader();

                Transform dialog = Make("DialogManager").transform;
                Transform window = Make("Dialog/DialogWindow", dialog).transform;
                Add<UILabel>("LabelDialog", window);
                foreach (string answer in new[] { "OK", "Yes", "No" })
                {
                    // Each dialog button sends OnClickBtnDialogOK, Yes or No to the DialogManager
                    // object.
                    Button("BtnDialog" + answer, window, dialog.gameObject, "OnClickBtnDialog" + answer);
                }
                Transform info = Make("InfoFood", window).transform;
                foreach (string label in new[] { "InfoIntervalCaption/LabelIntervalCaption", "InfoDuration/LabelDuration", "InfoCost/LabelCost" })
                {
                    Add<UILabel>(label, info);
                }
                foreach (string sprite in new[] { "InfoCost/ImageCoin", "InfoCost/ImageSmile", "ImageCanMessage", "ImageCan" })
                {
                    Add<UISprite>(sprite, info);
                }
                // ImageCanPay gets an atlas, taken from a UIAtlas component added on the dialog
                // object.
                Add<UISprite>("ImageCanPay", info).atlas = dialog.gameObject.AddComponent<UIAtlas>();
                // DialogManager is added after its window, labels and buttons, so the objects it
                // looks up exist when it starts.
                dialog.gameObject.AddComponent<DialogManager>();
            }

            RoomScene scene = Make("RoomScene").AddComponent<RoomScene>();
            Transform room = Make("Room").transform;
            GameObject gui = Make("RoomSceneGUI", room);

            // Templates, kept off screen: the scene clones them.
            GameObject ojisan = Make("OjisanRoot/Ojisan", room);
            // The parent OjisanRoot is moved to x 100, away from the touches the tests make.
            ojisan.transform.parent.position = new Vector3(100f, 0f, 0f);
            ojisan.tag = "Ojisan";
            ojisan.AddComponent<MovieClipBehaviour>();
            ojisan.AddComponent<BoxCollider>();
            // The template's behaviour is disabled so the template itself does not act as a
            // character.
            ojisan.AddComponent<OjisanBehaviour>().enabled = false;
            Add<MovieClipBehaviour>("OjisanRoot/OjisanEffect", room);
            GameObject obasan = Make("Obasan", room);
            obasan.transform.position = new Vector3(100f, 0f, 0f);
            obasan.tag = "Obasan";
            obasan.AddComponent<MovieClipBehaviour>();
            obasan.AddComponent<BoxCollider>();
            obasan.AddComponent<ObasanBehaviour>().enabled = false;
            Add<MovieClipBehaviour>("OjisanLight", room);
            Make("Ojisans", room);
            Make("CatchExit", room);

            Transform panelRoom = Make("PanelRoom").transform;
            foreach (string side in new[] { "Left", "Right" })
            {
                Add<UIPanel>("PanelFusuma" + side, panelRoom);
                string door = "PanelFusuma" + side + "/Grid" + side + "/Fusuma" + side;
                // Each door's background is scaled 9 wide.
                Add<UISprite>(door + "/Fusuma" + side + "BG", panelRoom).transform.localScale = new Vector3(9f, 1f, 1f);
            }
            // FusumaGUI sits only on the right door; OpenDoors drags that one.
            Add<FusumaGUI>("PanelFusumaRight/GridRight/FusumaRight", panelRoom);
            Add<UISprite>("RoomBG", panelRoom);
            for (int i = 1; i <= 4; i++)
            {
                Add<MovieClipBehaviour>("RoomItem/RoomItem" + i + "/Item", panelRoom);
            }

            Transform foodWindow = Make("PanelFood/FoodWindow").transform;
            foreach (string can in new[] { "FreeS", "FreeM", "FreeL", "Pay" })
            {
                // Every can button sends its own OnClickBtnFood… message to the room GUI and
                // carries the cost, duration and background parts.
                Transform button = Button("BtnFood" + can, foodWindow, gui, "OnClickBtnFood" + can).transform;
                Add<UILabel>("LabelFoodHappyPoint", button);
                Add<UILabel>("LabelFoodDuration", button);
                Add<UISprite>("CanBG", button);
            }
            Transform btnFood = Button("BtnFood", null, gui, "OnClickBtnFood").transform;
            // BtnFood is placed at y -300 with a collider of its own.
            btnFood.position = new Vector3(0f, -300f, 0f);
            btnFood.gameObject.AddComponent<BoxCollider>();
            Make("BtnFoodImage", btnFood);
            Add<MovieClipBehaviour>("MCBFood", btnFood);
            Add<UISlider>("ProgressFood");
            Add<TicketPurchase>("TicketPurchase");
            Make("DisableAll");

            Camera camera = Add<Camera>("MainCamera");
            // The MainCamera tag is what Camera.main looks for, which Tap relies on.
            camera.gameObject.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);

            Transform header = Make("UIPermanent/Header").transform;
            foreach (string part in new[] { "LabelHappyPoint", "LabelCatchPoint" })
            {
                Add<UILabel>(part, header);
            }
            foreach (string part in new[] { "ImageOjisanIcon", "ImageWhiteOjisanIcon", "ImageNew" })
            {
                Add<UISprite>(part, header);
            }
            foreach (string part in new[] { "BtnStage", "BtnBook", "BtnHelp" })
            {
                Make(part, header);
            }
            // InstallationHeader is added on Header's parent, UIPermanent, once the header parts
            // exist.
            header.parent.gameObject.AddComponent<InstallationHeader>();

            // RoomSceneGUI is added last, after every object it looks up, and one frame then runs
            // the scene's start.
            gui.AddComponent<RoomSceneGUI>();
            PlayerLoop.RunFrame();
            return scene;
        }
    }
}
