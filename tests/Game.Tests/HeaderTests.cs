/*
 * Builds the UIPermanent header, with its labels, icons and the Book, Stage and Help buttons, on
 * top of a loaded scene and taps through it. While GUIHeaderManager.SetClickableUI(false) is set,
 * the taps change nothing and log no page views. Once clickable, Book saves before leaving the
 * Room, and each button loads its scene and logs a header page view. The second test checks that
 * the point labels follow the current area and that the NEW mark follows unviewed catches, and
 * Arrives waits past each load's fade-in before the next tap.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HeaderTests : GameTest
    {
        // Job 14: Book, Help and Stage change the scene; while the UI is locked they are ignored.
        [Fact]
        public void BookStageAndHelpButtonsChangeTheSceneAndAreIgnoredWhileTheUiIsLocked()
        {
            AppDataManager.SetIsCompleteTutorial(true);
            // Today's omikuji is marked done and saved, so leaving the Room doesn't take the
            // omikuji detour that OmikujiTests shows.
            AppDataManager.SetLastOmikujiDay(TimeManager.GetDefinedTodayString());
            AppDataManager.Save();
            MakeHeader(AppConst.SceneNameRoom);
            PlayerLoop.RunFrame();

            GUIHeaderManager.SetClickableUI(false);
            foreach (var button in new[] { "BtnBook", "BtnStage", "BtnHelp" })
            {
                Tap(GameObject.Find(button));
            }
            // Two seconds of frames after the locked taps must still leave the Room loaded.
            PlayerLoop.RunSeconds(2f);
            Assert.Equal(AppConst.SceneNameRoom, Application.loadedLevelName);
            Assert.DoesNotContain(AndroidBridge.PageViews, v => v.StartsWith("/button/header/"));

            // Leaving the Room through the header saves.
            GUIHeaderManager.SetClickableUI(true);
            // Restart discards in-memory data, so reading 30 back shows that the Book tap saved
            // the 30 added here.
            AppDataManager.AddHappyPoint(30, false);
            Tap(GameObject.Find("BtnBook"));
            Assert.True(Arrives(AppConst.SceneNameBook));
            Restart();
            Assert.Equal(30, AppDataManager.GetHappyPoint());

            Tap(GameObject.Find("BtnHelp"));
            Assert.True(Arrives(AppConst.SceneNameHelp));
            // On the Help scene the Help button shows its "on" sprite.
            Assert.Equal("help_btn_on", GameObject.Find("BtnHelp").GetComponent<UIImageButton>().normalSprite);
            Tap(GameObject.Find("BtnStage"));
            Assert.True(Arrives(AppConst.SceneNameFusumaList));
            // Exactly three header views appear, in tap order, because the locked taps logged
            // none.
            Assert.Equal(new[] { "/button/header/book", "/button/header/help", "/button/header/stage" },
                AndroidBridge.PageViews.FindAll(v => v.StartsWith("/button/header/")).ToArray());
            Assert.Empty(PlayerLoop.exceptions);
        }

        // The labels show the points of the area being played; NEW shows while a caught character is unviewed.
        [Fact]
        public void PointLabelsFollowTheAreaAndTheNewMarkFollowsUnviewedCatches()
        {
            AppDataManager.AddHappyPoint(120, false);
            AppDataManager.AddCatchPoint(7, false);
            AppDataManager.AddHappyPoint2nd(45, false);
            AppDataManager.AddCatchPoint2nd(3, false);
            // The two areas hold different points so the labels show which area is read, and
            // character 60 is caught but not yet viewed.
            AppDataManager.CountUpOjisan(60);
            var header = MakeHeader(AppConst.SceneNameBook);
            PlayerLoop.RunFrame();
            Assert.Equal("120", GameObject.Find("LabelHappyPoint").GetComponent<UILabel>().text);
            Assert.Equal("7", GameObject.Find("LabelCatchPoint").GetComponent<UILabel>().text);
            Assert.True(InstallationHeader.imageNew.enabled);

            // After switching to area 2, viewing character 60 and rerunning InitializeHeaderGUI,
            // the labels show area 2's points and NEW hides.
            AppDataManager.SetArea(2);
            AppDataManager.SetIsOjisanViewed(60, true);
            header.InitializeHeaderGUI();
            Assert.Equal("45", GameObject.Find("LabelHappyPoint").GetComponent<UILabel>().text);
            Assert.Equal("3", GameObject.Find("LabelCatchPoint").GetComponent<UILabel>().text);
            Assert.False(InstallationHeader.imageNew.enabled);
            Assert.Empty(PlayerLoop.exceptions);
        }

        // Runs until the scene is loaded, then past its fade-in, after which the header takes taps again.
        private static bool Arrives(string scene)
        {
            // The extra second runs even when the load doesn't come within 5 s, and the result
            // still reports whether it came.
            bool arrived = PlayerLoop.RunUntil(() => Application.loadedLevelName == scene, 5f);
            PlayerLoop.RunSeconds(1f);
            return arrived;
        }

        // The header of UIPermanent, which outlives scene loads, with the buttons NGUI taps.
        private static InstallationHeader MakeHeader(string scene)
        {
            // The scene is loaded before the header is built, and DontDestroyOnLoad keeps the
            // header through the loads its buttons start.
            Application.LoadLevel(scene);
            CompleteTests.AddAppObjects();
            var root = Make("UIPermanent");
            Object.DontDestroyOnLoad(root);
            var t = root.transform;
            foreach (var label in new[] { "LabelHappyPoint", "LabelCatchPoint" })
            {
                Add<UILabel>("Header/" + label, t);
            }
            foreach (var sprite in new[] { "ImageOjisanIcon", "ImageWhiteOjisanIcon", "ImageNew" })
            {
                Add<UISprite>("Header/" + sprite, t);
            }
            foreach (var button in new[] { "Stage", "Book", "Help" })
            {
                Add<BoxCollider>("Header/Btn" + button, t);
                Add<UIImageButton>("Header/Btn" + button, t);
                Add<UISprite>("Header/Btn" + button + "/Background", t);
                // Each button's UIButtonMessage calls OnClickBtn plus the button name on the root,
                // which also carries GUIHeaderManager and InstallationHeader.
                Button(Make("Header/Btn" + button, t), root, "OnClickBtn" + button);
            }
            root.AddComponent<GUIHeaderManager>();
            return root.AddComponent<InstallationHeader>();
        }
    }
}
