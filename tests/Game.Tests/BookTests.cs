/*
 * Tests the book scene by building its object tree by hand in OpenBook, letting the player loop
 * run, and then checking the book, the shared header and the saved data. Each test sets the save
 * data through AppDataManager before OpenBook builds and starts the scene. One test checks that
 * viewing a caught character clears its new marks. Another checks that an uncaught character shows
 * as unknown and that viewing a mini entry marks two entries viewed. The last checks that sharing
 * gives happy points at most once a day. Each test ends by asserting that PlayerLoop caught no
 * exceptions.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BookTests : GameTest
    {
        [Fact]
        public void ViewingACaughtCharacterClearsItsNewMarkInTheBookAndTheHeader()
        {
            // Catching character 1 before the book opens puts it at page 0, button 0, with its own
            // new mark and the header's new icon both on.
            AppDataManager.CountUpOjisan(1);
            BookSceneGUI gui = OpenBook();
            // The mark is looked up once, before the tap, so the same component is checked on both
            // sides of it.
            UISprite newMark = Button(0, 0).Find("ImageNewOjisan").GetComponent<UISprite>();
            Assert.True(newMark.enabled);
            Assert.True(InstallationHeader.imageNew.enabled);

            Tap(Button(0, 0).gameObject);
            Assert.False(newMark.enabled);
            Assert.True(AppDataManager.IsOjisanViewed(1));
            Assert.False(OjisanData.IsNewOjisan(1));
            Assert.False(InstallationHeader.imageNew.enabled);
            Assert.True(gui.ojisanDetail.gameObject.active);
            Assert.Equal(Param.ojisan[1].name, gui.labelName.text);
            // The logged page-view path ends in the number of the entry that was viewed, here 1.
            Assert.Contains("/button/book/ojisan/book_ojisan1", AndroidBridge.PageViews);
            // Another second of frames lets work started by the tap run, so an exception thrown
            // later still lands in PlayerLoop.exceptions.
            PlayerLoop.RunSeconds(1f);
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void TheBookShowsUncaughtAsUnknownAndAViewedMiniMarksBothEntriesViewed()
        {
            // Entry 56 (2 + 54) is the one shown at button 1 with the mini image and character 2's
            // name; character 1 stays uncaught.
            AppDataManager.CountUpOjisan(2);
            AppDataManager.CountUpOjisan(2 + 54);
            BookSceneGUI gui = OpenBook();
            // Pages are looked up as Page0, Page1 and so on, so with eight pages the last one is
            // Page7 and no Page8 exists.
            Assert.Equal(8, gui.bookPageNum);
            Assert.Null(GameObject.Find("Page8"));

            Transform uncaught = Button(0, 0);
            Assert.Equal("???", uncaught.Find("LabelName").GetComponent<UILabel>().text);
            // An uncaught entry hides its name behind "???" and shows its picture in black, with
            // no new mark.
            Assert.Equal(Color.black, uncaught.Find("SpriteImage").GetComponent<UISlicedSprite>().color);
            Assert.False(uncaught.Find("ImageNewOjisan").GetComponent<UISprite>().enabled);
            Tap(uncaught.gameObject);
            // Tapping an unknown entry opens no detail window.
            Assert.False(gui.ojisanDetail.gameObject.active);

            Transform mini = Button(0, 1);
            Assert.Equal(Param.ojisan[2].nameText, mini.Find("LabelName").GetComponent<UILabel>().text);
            Assert.True(mini.Find("ImageMini").GetComponent<UISprite>().enabled);
            Assert.True(mini.Find("ImageNewOjisan").GetComponent<UISprite>().enabled);
            Tap(mini.gameObject);
            Assert.False(mini.Find("ImageNewOjisan").GetComponent<UISprite>().enabled);
            Assert.True(AppDataManager.IsOjisanViewed(2));
            // Viewing the mini entry also marks character 2 as viewed, even though only 56 was
            // caught.
            Assert.True(AppDataManager.IsOjisanViewed(2 + 54));
            Assert.False(InstallationHeader.imageNew.enabled);
            // The page view uses the mini number 56, not 2.
            Assert.Contains("/button/book/ojisan/book_ojisan56", AndroidBridge.PageViews);
            Assert.Empty(PlayerLoop.exceptions);
        }

        [Fact]
        public void SharingGivesFiftyHappyPointsOnceADayAndAlwaysOpensTheSharePage()
        {
            AppDataManager.CountUpOjisan(1);
            BookSceneGUI gui = OpenBook();
            Tap(Button(0, 0).gameObject);

            // SendMessage calls the handler by name, as a share button would. DontRequireReceiver
            // means a missing handler raises no error, so the assertions that follow are what
            // catch one.
            gui.SendMessage("OnClickButtonSNSTwitter", SendMessageOptions.DontRequireReceiver);
            // The first share of the day adds 50 to the first counter only. The second counter
            // stays at 0 while the ending is unfinished; compare the last step.
            Assert.Equal(50, AppDataManager.GetHappyPoint());
            Assert.Equal(0, AppDataManager.GetHappyPoint2nd());
            // Storing today's day string as the last point day is what blocks a second bonus on
            // the same day.
            Assert.Equal(TimeManager.GetDefinedTodayString(), AppDataManager.GetLastSNSPointDay());
            // A dialog appears only along with the bonus; its OK button, wired to DialogManager in
            // OpenBook, closes it.
            Assert.True(DialogManager.IsOpen());
            Assert.Single(Application.openedURLs);
            Assert.StartsWith(SocialLinkUtil.TwitterUrl, Application.openedURLs[0]);
            // Character 1's share link must appear percent-escaped in the URL. The comparison
            // ignores case because escape digits may be written in either case.
            Assert.Contains(Uri.EscapeDataString(Param.ojisan[1].snsLink), Application.openedURLs[0], StringComparison.OrdinalIgnoreCase);
            Tap("Dialog/DialogWindow/BtnDialogOK");
            Assert.False(DialogManager.IsOpen());

            // The same day: the page opens again, with no points and no dialog.
            gui.SendMessage("OnClickButtonSNSLine", SendMessageOptions.DontRequireReceiver);
            Assert.Equal(50, AppDataManager.GetHappyPoint());
            Assert.False(DialogManager.IsOpen());
            Assert.Equal(2, Application.openedURLs.Count);
            Assert.StartsWith(SocialLinkUtil.LINEUrl, Application.openedURLs[1]);
            // LINE's message has no line breaks.
            Assert.DoesNotContain("%0D", Application.openedURLs[1], StringComparison.OrdinalIgnoreCase);
            Assert.DoesNotContain("%0A", Application.openedURLs[1], StringComparison.OrdinalIgnoreCase);

            // Another day after the ending: both areas get the bonus.
            AppDataManager.SetLastSNSPointDay("20000101");
            AppDataManager.SetIsFinishedEnding(true);
            // With the ending finished, both counters get 50: the first goes from 50 to 100, the
            // second from 0 to 50.
            gui.SendMessage("OnClickButtonSNSFacebook", SendMessageOptions.DontRequireReceiver);
            Assert.Equal(100, AppDataManager.GetHappyPoint());
            Assert.Equal(50, AppDataManager.GetHappyPoint2nd());
            Assert.Empty(PlayerLoop.exceptions);
        }

        /// <summary>
        /// page and button are zero-based indexes into the names PageN and ButtonN.
        /// </summary>
        private static Transform Button(int page, int button)
        {
            return GameObject.Find("Page" + page).transform.Find("Button" + button);
        }

        // The book scene with the objects BookScene, BookSceneGUI, the shared dialog and the header look up.
        private static BookSceneGUI OpenBook()
        {
            // The tutorial is marked complete before anything in the scene is made.
            AppDataManager.SetIsCompleteTutorial(true);
            AddAudioManager();

            Transform dialogManager = new GameObject("DialogManager").transform;
            Transform window = Make("Dialog/DialogWindow", dialogManager).transform;
            Add<UILabel>("LabelDialog", window);
            Add<UIButtonMessage>("BtnDialogOK", window).functionName = "OnClickBtnDialogOK";
            Add<UIButtonMessage>("BtnDialogYes", window).functionName = "OnClickBtnDialogYes";
            Add<UIButtonMessage>("BtnDialogNo", window).functionName = "OnClickBtnDialogNo";
            // Every dialog button sends its message to the DialogManager object, so tapping
            // BtnDialogOK calls OnClickBtnDialogOK there.
            foreach (UIButtonMessage b in window.GetComponentsInChildren<UIButtonMessage>())
            {
                b.target = dialogManager.gameObject;
            }
            Add<UILabel>("InfoFood/InfoIntervalCaption/LabelIntervalCaption", window);
            Add<UILabel>("InfoFood/InfoDuration/LabelDuration", window);
            Add<UILabel>("InfoFood/InfoCost/LabelCost", window);
            foreach (string sprite in new[] { "InfoCost/ImageCoin", "InfoCost/ImageSmile", "ImageCanMessage", "ImageCan", "ImageCanPay" })
            {
                Add<UISprite>("InfoFood/" + sprite, window);
            }
            // DialogManager is added only after its whole window exists.
            dialogManager.gameObject.AddComponent<DialogManager>();

            Transform header = Make("UIPermanent/Header").transform;
            Add<UILabel>("LabelHappyPoint", header);
            Add<UILabel>("LabelCatchPoint", header);
            foreach (string sprite in new[] { "ImageOjisanIcon", "ImageWhiteOjisanIcon", "ImageNew", "BtnStage", "BtnBook", "BtnHelp" })
            {
                Add<UISprite>(sprite, header);
            }
            foreach (string button in new[] { "BtnStage", "BtnBook", "BtnHelp" })
            {
                Add<UIImageButton>(button, header);
                Add<BoxCollider>(button, header);
            }
            // InstallationHeader goes on UIPermanent, the parent of Header, after every header
            // child is in place.
            header.parent.gameObject.AddComponent<InstallationHeader>();

            GameObject gui = new GameObject("BookSceneGUI");
            Transform detail = Make("OjisanDetail/DetailWindow").transform;
            // DisableBG sits beside DetailWindow, under OjisanDetail.
            Make("DisableBG", detail.parent);
            Add<UISprite>("ButtonOjisan/ImageOjisan", detail);
            Add<UISprite>("ButtonOjisan2nd/ImageOjisan2nd", detail);
            Add<UILabel>("LabelName", detail);
            Add<UILabel>("LabelCaption", detail);
            Add<UILabel>("LabelReport", detail);
            Add<UISprite>("LabelMini", detail);

            Transform scroll = new GameObject("Scroll").transform;
            Add<UIDraggablePanel>("ScrollPage", scroll);
            Add<UIGrid>("ScrollPage/Grid", scroll);
            Add<UICenterOnChild>("ScrollPage/Grid", scroll);
            Add<UILabel>("LabelNumberOfPages", scroll);
            Add<UISprite>("ImageRoomName", scroll);
            Make("BtnPreviousPage", scroll);
            Make("BtnNextPage", scroll);
            Add<SelectPage>("SelectPage/BtnSelectPage", scroll);
            Add<UISlicedSprite>("SelectPage/BtnSelectPage/BG", scroll);

            // PageTemp and ButtonTemp are templates. The tests later find pages and buttons named
            // PageN and ButtonN, not these.
            Transform page = Make("ScrollPage/Grid/PageTemp", scroll).transform;
            Add<UISprite>("ImagePageBG", page);
            Transform buttonTemp = Make("ButtonTemp", page).transform;
            // Each ojisan button is given the BookSceneGUI object, and its UIButtonMessage names
            // OnClickOjisanButton as the handler.
            Add<OjisanButtonBehaviour>("ButtonTemp", page).ObjbookSceneGUI = gui;
            Add<UIButtonMessage>("ButtonTemp", page).functionName = "OnClickOjisanButton";
            Add<UISprite>("ImageNewOjisan", buttonTemp);
            Add<UISprite>("ImageMini", buttonTemp);
            Add<UISlicedSprite>("SpriteImage", buttonTemp);
            Add<UILabel>("LabelName", buttonTemp);

            // BookSceneGUI is added only once every object it looks up exists, and BookScene is
            // made last.
            BookSceneGUI bookSceneGUI = gui.AddComponent<BookSceneGUI>();
            new GameObject("BookScene").AddComponent<BookScene>();
            // 1.2 seconds of frames lets the scene start and fill its pages before any test looks
            // them up.
            PlayerLoop.RunSeconds(1.2f);
            return bookSceneGUI;
        }
    }
}
