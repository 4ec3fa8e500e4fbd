/*
 * Drives a paged, sideways-scrolling list of sliding-door buttons for a second set of rooms. On
 * start it finds its scene objects and gives each door either a lock animation or a food-progress
 * bar with occupancy artwork. It then jumps to the last page viewed. The current page comes from
 * the scroll panel's x offset measured against its starting x and the grid cell width. A polling
 * coroutine and the spring-finish callback both call RedisplayPageInfo, which saves page changes
 * and shows or hides the arrow buttons. Clicking a centred door opens either the unlock dialog or
 * a zoom and scene change, and isZoomFusuma blocks further input once zooming starts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FusumaList2SceneGUI : MonoBehaviour
{
    /// <summary>
    /// Which dialog variant is showing; OnClickBtnDialogYes acts only when it is
    /// ConfirmUnlockFusuma, and any other value just closes the dialog.
    /// </summary>
    public enum DialogType {
        None,
        ConditionUnlockFusuma,
        ConfirmUnlockFusuma
    }

    /// <summary>
    /// Frame labels in the unlock movie clip: locked doors are stopped on "lock", and "unlock" is
    /// played once a room is unlocked.
    /// </summary>
    public const string MovieLabelUnlockLock = "lock";
    public const string MovieLabelUnlockUnLock = "unlock";
    public const string MovieLabelUnlockEnd = "end";

    /// <summary>
    /// Local x distance each door half slides outward once a room's count reaches level 1; the same
    /// amount is trimmed from the halves' fill so they do not overhang.
    /// </summary>
    public const float OpenFusumaX = 15;
    /// <summary>
    /// Target size in local units for a zoomed door button; ZoomFusuma divides it by the button's
    /// collider size to get a scale factor.
    /// </summary>
    public const float ZoomFusumaScaleX = 1013;
    public const float ZoomFusumaScaleY = 1136;
    public const float ZoomFusumaPosiX = 0;
    public const float ZoomFusumaPosiY = 0;
    /// <summary>
    /// Local z given to the zoomed button, and the depth given to its sprites, so it draws in front
    /// of the rest of the list.
    /// </summary>
    public const float ZoomFusumaPosiZ = -3000;
    public const int ZoomFusumaDepth = 200;

    public Transform scroll;
    public Transform scrollPage;
    public Transform grid;
    public Transform gridDummy;
    public Transform page0; // プレミアムじゃない最初のページ
    public Transform page1; // プレミアムじゃない2ページ目
    public Transform page2; // プレミアム専用ページ
    public UIDraggablePanel draggablePanel;
    /// <summary>
    /// Local x of scrollPage when page 1 is showing; page k sits at this value minus (k - 1) cell
    /// widths.
    /// </summary>
    public float scrollPageDefaultX;
    public UIGrid uiGrid;
    public float gridCellWidth;
    public float scrollSpringStrength;
    /// <summary>
    /// Spring strength so high that TurnPage without animation snaps the panel almost at once.
    /// </summary>
    public float scrollSpringNonAnimation;
    public UICenterOnChild centerOnChild;
    public SpringPanel.OnFinished onFinished;
    /// <summary>
    /// Polling interval in seconds, last x at which the page was refreshed, and the movement needed
    /// before CheckLoopScrollPage refreshes again.
    /// </summary>
    public float waitCheckXScrollPage;
    public float lastCheckXScrollPage;
    public float magnitudeCheckXScrollPage;
    /// <summary>
    /// Last page number reported; RedisplayPageInfo compares it with GetDisplayPage to detect a
    /// page change.
    /// </summary>
    public int displayPageNum;
    /// <summary>
    /// One-shot request for Update to reposition the grid on the next frame.
    /// </summary>
    public bool isRepositionNow;
    /// <summary>
    /// Largest distance from a page's exact x at which door clicks are still accepted.
    /// </summary>
    public float allowedCenterPageX;
    public Transform btnPreviousPage;
    public Transform btnNextPage;
    /// <summary>
    /// Number of pages the list can scroll through: AppConst.MaxFusumaList2PageNum while the
    /// premium page is enabled, 2 otherwise.
    /// </summary>
    public int fusumaListPageNum;

    /// <summary>
    /// Door transforms keyed by room ID; only rooms whose "Fusuma&lt;number&gt;" object was found
    /// at start get an entry.
    /// </summary>
    Dictionary<RoomData.RoomID, Transform> dictRoomFusuma;
    /// <summary>
    /// The progress bar and unlock clip are templates that are cloned onto each door and then
    /// destroyed at the end of InitializeRoomProgress.
    /// </summary>
    public Transform progressFood;
    public float progressFoodPosiX;
    public float progressFoodPosiY;
    public Transform tMcbUnlock;
    public float mcbUnlockPosiX;
    public float mcbUnlockPosiY;

    /// <summary>
    /// Dialog kind and room are remembered between OpenDialogUnlock and the button handlers.
    /// </summary>
    public DialogType nowDialogType;
    public RoomData.RoomID nowDialogRoomID;

    Transform dialog;
    Transform dialogWindow;
    Transform btnDialogOK;
    Transform btnDialogYes;
    Transform btnDialogNo;
    Transform infoUnlock;
    UILabel labelUnlock1;
    UILabel labelUnlock2;
    UILabel labelUnlockHappyPoint;
    UILabel labelUnlockCatchPoint;
    UILabel labelUnlockHappyPoint2nd;
    UILabel labelUnlockCatchPoint2nd;

    /// <summary>
    /// Set when a zoom begins; it blocks door clicks, page turns and further zooms, and this class
    /// never clears it.
    /// </summary>
    public bool isZoomFusuma;
    TweenScale _twScaleFusuma;
    TweenPosition _twPosiFusuma;

    /// <summary>
    /// Awake runs before Start and overwrites these public tuning fields, so inspector values for
    /// them have no effect.
    /// </summary>
    void Awake()
    {
        this.scrollSpringStrength = 8f;
        this.scrollSpringNonAnimation = 1000;
        this.waitCheckXScrollPage = 0.1f;
        this.magnitudeCheckXScrollPage = 50f;
        this.displayPageNum = 1;
        this.fusumaListPageNum = AppConst.MaxFusumaList2PageNum;
        this.progressFoodPosiX = -50f;
        this.progressFoodPosiY = -124f;
        this.mcbUnlockPosiX = -4;
        this.mcbUnlockPosiY = 9;
        this.isZoomFusuma = false;
        this.allowedCenterPageX = 10f;
    }

    void Start()
    {
        // Objects are looked up by name; if one is missing, the following .transform or Find call
        // throws.
        this.scroll = GameObject.Find ("Scroll").transform;
        this.scrollPage = this.scroll.Find ("ScrollPage").transform;
        this.grid = this.scrollPage.Find ("Grid").transform;
        this.gridDummy = this.scrollPage.Find ("GridDummy").transform;
        this.page0 = this.grid.Find ("Page0").transform;
        this.page1 = this.grid.Find ("Page1").transform;
        this.page2 = this.grid.Find ("Page2").transform;
        // Both the polling baseline and the page-1 x come from the panel's position at start.
        this.lastCheckXScrollPage = this.scrollPage.localPosition.x;
        this.draggablePanel = this.scrollPage.gameObject.GetComponent<UIDraggablePanel> ();
        this.scrollPageDefaultX = this.scrollPage.localPosition.x;
        this.uiGrid = this.scrollPage.Find ("Grid").GetComponent<UIGrid> ();
        this.gridCellWidth = this.uiGrid.cellWidth;
        // TurnPage reuses this one delegate for its springs, and centerOnChild uses it too, so any
        // snap that settles refreshes the page info.
        this.onFinished = new SpringPanel.OnFinished (RedisplayPageInfo);
        this.centerOnChild = scrollPage.Find("Grid").GetComponent<UICenterOnChild>();
        this.centerOnChild.onFinished = this.onFinished;
        this.btnPreviousPage = this.scroll.Find ("BtnPreviousPage").transform;
        this.btnNextPage = this.scroll.Find ("BtnNextPage").transform;
        this.progressFood = this.scrollPage.Find ("ProgressFood").transform;
        this.tMcbUnlock = this.scrollPage.Find ("MCBUnlock").transform;

        // The premium page is enabled first so its doors are active and GameObject.Find can reach
        // them during InitializeRoomProgress; it is disabled again afterwards if the next page is
        // not yet unlocked.
        this.SetPremiumPageEnabled(true);
        this.InitializeRoomProgress();
        if (!RoomData.IsUnlockNextPageFusumaList2nd()) {
            this.SetPremiumPageEnabled(false);
        }

        // Sets the arrow buttons for the starting position before the saved page is restored.
        this.RedisplayPageInfo();

        this.dialog = GameObject.Find ("FusumaOpenDialog").transform;
        this.dialogWindow = this.dialog.Find ("DialogWindow").transform;
        this.btnDialogOK = this.dialogWindow.Find ("BtnDialogOK").transform;
        this.btnDialogYes = this.dialogWindow.Find ("BtnDialogYes").transform;
        this.btnDialogNo = this.dialogWindow.Find ("BtnDialogNo").transform;
        this.infoUnlock = this.dialogWindow.Find ("InfoUnlock").transform;
        this.labelUnlock1 = this.infoUnlock.Find ("LabelUnlock1").GetComponent<UILabel> ();
        this.labelUnlock2 = this.infoUnlock.Find ("LabelUnlock2").GetComponent<UILabel> ();
        this.labelUnlockHappyPoint = this.infoUnlock.Find ("UnlockHappyPoint/LabelUnlockHappyPoint").GetComponent<UILabel> ();
        this.labelUnlockCatchPoint = this.infoUnlock.Find ("UnlockCatchPoint/LabelUnlockCatchPoint").GetComponent<UILabel> ();

        // Starts the dialog hidden: it shrinks the window, then deactivates the dialog in the
        // callback.
        this.InitializeDialog ();
        {
            // displayPageNum is set to the saved page first, so when the snap finishes there,
            // RedisplayPageInfo sees no change and neither plays a sound nor saves again.
            int lastPageFusumaList2nd = AppDataManager.GetLastPageFusumaList2nd();
            this.displayPageNum = lastPageFusumaList2nd;
            this.TurnPage(lastPageFusumaList2nd, false);
        }

        // Polls for page changes made by dragging, since a plain drag may not end with the spring
        // callback.
        StartCoroutine (CheckLoopScrollPage());
    }

    void Update()
    {
        // Clears the flag before repositioning so the grid is laid out only once per request.
        if (this.isRepositionNow) {
            this.isRepositionNow = false;
            this.uiGrid.repositionNow = true;
            this.uiGrid.Reposition ();
        }
    }

    public void InitializeDialog()
    {
        this.CloseDialog();
    }

    /// <summary>
    /// Deactivation happens in the callback, after the shrink animation, so the window stays
    /// visible while it scales down.
    /// </summary>
    public void CloseDialog()
    {
        this.CloseScaleWindow(() => {
            dialog.gameObject.SetActiveRecursively(false);
        });
    }

    /// <summary>
    /// The dialog is activated before scaling so the window tween runs on an active object.
    /// </summary>
    public void OpenDialog()
    {
        this.dialog.gameObject.SetActiveRecursively(true);
        this.OpenScaleWindow();
    }

    public void DisableBtnDialog()
    {
        this.btnDialogOK.gameObject.SetActiveRecursively(false);
        this.btnDialogYes.gameObject.SetActiveRecursively(false);
        this.btnDialogNo.gameObject.SetActiveRecursively(false);
    }

    public void EnableBtnDialogOK()
    {
        this.btnDialogOK.gameObject.SetActiveRecursively(true);
        this.btnDialogYes.gameObject.SetActiveRecursively(false);
        this.btnDialogNo.gameObject.SetActiveRecursively(false);
    }

    public void EnableBtnDialogYesNo()
    {
        this.btnDialogOK.gameObject.SetActiveRecursively(false);
        this.btnDialogYes.gameObject.SetActiveRecursively(true);
        this.btnDialogNo.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Every 0.1 s this compares the panel x with the x at the last refresh; for example, a move
    /// from 0 to -60 exceeds 50 and triggers RedisplayPageInfo, while a move to -40 does not.
    /// </summary>
    public IEnumerator CheckLoopScrollPage()
    {
        while (true) {
            yield return new WaitForSeconds (this.waitCheckXScrollPage);
            if (Mathf.Abs (this.lastCheckXScrollPage - scrollPage.localPosition.x) > this.magnitudeCheckXScrollPage) {
                this.lastCheckXScrollPage = scrollPage.localPosition.x;
                this.RedisplayPageInfo ();
            }
        }
    }

    /// <summary>
    /// Rebuilds the door dictionary and decorates each door in this list according to whether its
    /// room is unlocked.
    /// </summary>
    public void InitializeRoomProgress() 
    {
        this.dictRoomFusuma = new Dictionary<RoomData.RoomID, Transform> ();
        // Rooms of the first list and None are skipped; each remaining ID is matched to a door
        // object through its numeric value.
        foreach (RoomData.RoomID rID in Enum.GetValues(typeof(RoomData.RoomID))) {
            if (rID == RoomData.RoomID.None) {
                continue;
            }
            if (rID == RoomData.RoomID.Plant) {
                continue;
            }
            if (rID == RoomData.RoomID.Health) {
                continue;
            }
            if (rID == RoomData.RoomID.Love) {
                continue;
            }
            if (rID == RoomData.RoomID.Learning) {
                continue;
            }
            if (rID == RoomData.RoomID.Work) {
                continue;
            }
            if (rID == RoomData.RoomID.Animal) {
                continue;
            }
            if (rID == RoomData.RoomID.Sickness) {
                continue;
            }
            if (rID == RoomData.RoomID.Safety) {
                continue;
            }
            if (rID == RoomData.RoomID.Premiere) {
                continue;
            }
            string fusumaNum = ((int)rID).ToString();
            GameObject goFusuma = GameObject.Find ("Fusuma" + fusumaNum);
            if (goFusuma == null) {
                continue;
            }
            dictRoomFusuma [rID] = goFusuma.transform;

            // A locked room gets a clone of the unlock clip held on the "lock" frame; Awake is
            // called by hand so the clone applies loop and label straight away.
            if (!AppDataManager.IsUnlock (rID)) {
                var cloneMcbUnlock = (Transform)Transform.Instantiate (this.tMcbUnlock);
                CSTransform.SetParentStay (cloneMcbUnlock, this.dictRoomFusuma [rID]);
                CSTransform.SetLocalX (cloneMcbUnlock, this.mcbUnlockPosiX);
                CSTransform.SetLocalY (cloneMcbUnlock, this.mcbUnlockPosiY);
                cloneMcbUnlock.name = "MCBUnlock" + fusumaNum;
                var mcbUnlock = cloneMcbUnlock.gameObject.GetComponent<MovieClipBehaviour>();
                mcbUnlock.loop = false;
                mcbUnlock.gotoAndStopLabel = FusumaList2SceneGUI.MovieLabelUnlockLock;
                mcbUnlock.Awake();
            }
            else {

                // An unlocked room gets a progress bar whose slider value is the room's food
                // amount.
                float foodValue = RoomScene.GetProgressFood (rID);
                var cloneProgressFood = (Transform)Transform.Instantiate (this.progressFood);
                CSTransform.SetParentStay (cloneProgressFood, this.dictRoomFusuma [rID]);
                CSTransform.SetLocalX (cloneProgressFood, this.progressFoodPosiX);
                CSTransform.SetLocalY (cloneProgressFood, this.progressFoodPosiY);
                cloneProgressFood.name = "ProgressFood" + fusumaNum;
                cloneProgressFood.GetComponent<UISlider> ().sliderValue = foodValue;
                var pfEmpty = cloneProgressFood.Find ("ImageEmpty").GetComponent<UISprite> ();
                // The empty marker shows only when the food value is zero or below.
                if (foodValue <= 0f) {
                    pfEmpty.enabled = true;
                }
                else {
                    pfEmpty.enabled = false;
                }

                int roomOjisan = RoomScene.GetTotalRoomOjisan (rID);
                UISprite spriteBGOjisan = this.dictRoomFusuma [rID].Find ("Button/BGOjisan").GetComponent<UISprite> ();
                UIFilledSprite spriteBGLeft = this.dictRoomFusuma [rID].Find ("Button/BGLeft").GetComponent<UIFilledSprite> ();
                UIFilledSprite spriteBGRight = this.dictRoomFusuma [rID].Find ("Button/BGRight").GetComponent<UIFilledSprite> ();
                // Below level 1 the door halves stay closed at full fill; otherwise each slides
                // OpenFusumaX outward.
                if (roomOjisan < AppConst.StatusRoomOjisanCountLevel1) {
                    CSTransform.SetLocalX(spriteBGLeft.transform, 0f);
                    CSTransform.SetLocalX(spriteBGRight.transform, 0f);
                    spriteBGLeft.fillAmount = 1f;
                    spriteBGRight.fillAmount = 1f;
                }
                else {
                    CSTransform.SetLocalX(spriteBGLeft.transform, -OpenFusumaX);
                    CSTransform.SetLocalX(spriteBGRight.transform, OpenFusumaX);
                    // The fill shrinks by the slid distance relative to the sprite width; for
                    // example, an outer width of 150 gives 1 - 15/150 = 0.9.
                    float fill = 1f - (OpenFusumaX / CSUISprite.GetOuterWidth(spriteBGLeft));
                    spriteBGLeft.fillAmount = fill;
                    spriteBGRight.fillAmount = fill;
                }

                // Occupancy art by count: below level 1 is the level-1 sprite tinted black, below
                // level 2 is the level-1 sprite, below level 3 is level 2, and anything higher is
                // level 3.
                if (roomOjisan < AppConst.StatusRoomOjisanCountLevel1) {
                    spriteBGOjisan.spriteName = ResourcesConst.SpriteFusumaListOjisanLv1;
                    spriteBGOjisan.color = Color.black;
                }
                else if (roomOjisan < AppConst.StatusRoomOjisanCountLevel2) {
                    spriteBGOjisan.spriteName = ResourcesConst.SpriteFusumaListOjisanLv1;
                }
                else if (roomOjisan < AppConst.StatusRoomOjisanCountLevel3) {
                    spriteBGOjisan.spriteName = ResourcesConst.SpriteFusumaListOjisanLv2;
                }
                else {
                    spriteBGOjisan.spriteName = ResourcesConst.SpriteFusumaListOjisanLv3;
                }
            }
        }

        // The templates are destroyed once every door has its clone, so only the per-door copies
        // remain.
        Transform.Destroy (this.progressFood.gameObject);
        Transform.Destroy (this.tMcbUnlock.gameObject);
    }

    /// <summary>
    /// Coroutine that animates a door button toward a fixed position and size over 0.4 s, ahead of
    /// the room scene change.
    /// </summary>
    public IEnumerator ZoomFusuma(RoomData.RoomID targetRoomID)
    {
        // The flag is set before the remaining checks, so only the first call in a scene gets past
        // this point.
        if (this.isZoomFusuma) {
            yield break;
        }
        this.isZoomFusuma = true;

        if (this.dictRoomFusuma [targetRoomID] == null) {
            yield break;
        }

        Transform fusumaButton = this.dictRoomFusuma [targetRoomID].Find("Button").transform;
        // Subtracting the door's local position from the target moves the button, which is a child
        // of the door, back toward its parent's origin.
        float posiX = ZoomFusumaPosiX - this.dictRoomFusuma[targetRoomID].localPosition.x;
        float posiY = ZoomFusumaPosiY - this.dictRoomFusuma[targetRoomID].localPosition.y;
        BoxCollider box = fusumaButton.GetComponent<BoxCollider>();
        float buttonWidth = box.size.x;
        float buttonHeight = box.size.y;
        // The scale factor stretches the collider size to the zoom size; for example, a collider
        // 200 wide at scale 1 gives 1013 / 200 = 5.065.
        float scaleWidth = fusumaButton.localScale.x * (ZoomFusumaScaleX / buttonWidth);
        float scaleHeight = fusumaButton.localScale.y * (ZoomFusumaScaleY / buttonHeight);

        // The hover offset and panel dragging are turned off so neither moves the button while it
        // is being tweened.
        UIButtonOffset uob = fusumaButton.GetComponent<UIButtonOffset>();
        uob.enabled = false;

        this.draggablePanel.enabled = false;

        CSTransform.SetLocalZ(fusumaButton, ZoomFusumaPosiZ);
        var sprites = fusumaButton.GetComponentsInChildren<UISprite>();
        foreach (var s in sprites) {
            // BGOjisan is placed one depth below the other sprites so it stays behind the door
            // halves when zoomed.
            if (s.gameObject.name == "BGOjisan") {
                s.depth = FusumaList2SceneGUI.ZoomFusumaDepth - 1;
            }
            else {
                s.depth = FusumaList2SceneGUI.ZoomFusumaDepth;
            }
        }

        var fromPosi = fusumaButton.localPosition;
        var fromScale = fusumaButton.localScale;
        var zoomPosi = new Vector3(posiX, posiY, fusumaButton.localPosition.z);
        var zoomScale = new Vector3(scaleWidth, scaleHeight, fusumaButton.localScale.z);

        // Lerp rate is elapsed time over duration; 0.1 s after the start it is (0.4 - 0.3) / 0.4 =
        // 0.25. The loop exits once stopTime is reached, so the last applied step can fall just
        // short of 1.
        float waitOpen = 0.01f;
        float duration = 0.4f;
        float stopTime = Time.time + duration;

        while (true) {
            if (Time.time >= stopTime) {
                break;
            }
            if (fusumaButton == null) {
                break;
            }

            var lerpRate = (duration - (stopTime - Time.time)) / duration;
            var posi = Vector3.Lerp(fromPosi, zoomPosi, lerpRate);
            fusumaButton.localPosition = posi;
            var scale = Vector3.Lerp(fromScale, zoomScale, lerpRate);
            fusumaButton.localScale = scale;

            yield return new WaitForSeconds(waitOpen);
        }

        yield return null;
    }

    /// <summary>
    /// If the room scene cannot be entered now, nothing happens. Otherwise it stores the room,
    /// starts the zoom and requests the scene change in the same call, so the zoom plays while the
    /// change proceeds.
    /// </summary>
    public void ChangeSceneRoom(RoomData.RoomID targetRoomID)
    {
        if (!AppManager.IsEnableChangeScene (AppConst.SceneNameRoom)) {
            return;
        }

        AppDataManager.SetLastRoomID (targetRoomID);
        StartCoroutine(this.ZoomFusuma(targetRoomID));
        AppManager.ChangeScene (AppConst.SceneNameRoom);
    }

    /// <summary>
    /// Given a default x of 0 and a cell width of 640, page 2 sits at -640; a panel at -645 is 5
    /// away and counts as centred, while -660 is 20 away and does not.
    /// </summary>
    public bool IsOnCenterPage()
    {
        int page = GetDisplayPage ();
        float standardX = this.scrollPageDefaultX - ((page - 1) * this.gridCellWidth);
        float gapX = Mathf.Abs (this.scrollPage.localPosition.x - standardX);
        if (gapX > this.allowedCenterPageX) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// This door has no unlock check, so it always leads to its room once the panel is centred.
    /// </summary>
    public void OnClickFusuma1()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        RoomData.RoomID targetRoomID = RoomData.RoomID.Plant2;
        AudioManager.PlaySe (AudioManager.SE.SelectRoomClappers);
        this.ChangeSceneRoom (targetRoomID);
        // The tracked path ends in the room's numeric ID.
        GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
    }

    public void OnClickFusuma2()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        RoomData.RoomID targetRoomID = RoomData.RoomID.Health2;
        if (!AppDataManager.IsUnlock(targetRoomID)) {
            this.OpenDialogUnlock(targetRoomID);
            return;
        }
        AudioManager.PlaySe (AudioManager.SE.SelectRoomClappers);
        this.ChangeSceneRoom (targetRoomID);
        GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
    }

    public void OnClickFusuma3()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        RoomData.RoomID targetRoomID = RoomData.RoomID.Love2;
        if (!AppDataManager.IsUnlock(targetRoomID)) {
            this.OpenDialogUnlock(targetRoomID);
            return;
        }
        AudioManager.PlaySe (AudioManager.SE.SelectRoomBell);
        this.ChangeSceneRoom (targetRoomID);
        GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
    }

    public void OnClickFusuma4()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        RoomData.RoomID targetRoomID = RoomData.RoomID.Learning2;
        if (!AppDataManager.IsUnlock(targetRoomID)) {
            this.OpenDialogUnlock(targetRoomID);
            return;
        }
        AudioManager.PlaySe (AudioManager.SE.SelectRoomBell);
        this.ChangeSceneRoom (targetRoomID);
        GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
    }

    public void OnClickFusuma5()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        RoomData.RoomID targetRoomID = RoomData.RoomID.Work2;
        if (!AppDataManager.IsUnlock(targetRoomID)) {
            this.OpenDialogUnlock(targetRoomID);
            return;
        }
        AudioManager.PlaySe (AudioManager.SE.SelectRoomClappers);
        this.ChangeSceneRoom (targetRoomID);
        GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
    }

    public void OnClickFusuma6()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        RoomData.RoomID targetRoomID = RoomData.RoomID.Animal2;
        if (!AppDataManager.IsUnlock(targetRoomID)) {
            this.OpenDialogUnlock(targetRoomID);
            return;
        }
        AudioManager.PlaySe (AudioManager.SE.SelectRoomClappers);
        this.ChangeSceneRoom (targetRoomID);
        GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
    }

    public void OnClickFusuma7()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        RoomData.RoomID targetRoomID = RoomData.RoomID.Sickness2;
        if (!AppDataManager.IsUnlock(targetRoomID)) {
            this.OpenDialogUnlock(targetRoomID);
            return;
        }
        AudioManager.PlaySe (AudioManager.SE.SelectRoomBell);
        this.ChangeSceneRoom (targetRoomID);
        GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
    }

    public void OnClickFusuma8()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        RoomData.RoomID targetRoomID = RoomData.RoomID.Safety2;
        if (!AppDataManager.IsUnlock(targetRoomID)) {
            this.OpenDialogUnlock(targetRoomID);
            return;
        }
        AudioManager.PlaySe (AudioManager.SE.SelectRoomBell);
        this.ChangeSceneRoom (targetRoomID);
        GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
    }

    public void OnClickFusuma9()
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (!this.IsOnCenterPage()) {
            return;
        }

        // This room also requires the next page to be unlocked; if it is not, the click does
        // nothing after passing the unlock check.
        RoomData.RoomID targetRoomID = RoomData.RoomID.Premiere2;
        if (!AppDataManager.IsUnlock(targetRoomID)) {
            this.OpenDialogUnlock(targetRoomID);
            return;
        }

        if (RoomData.IsUnlockNextPageFusumaList2nd()) {
            AudioManager.PlaySe (AudioManager.SE.SelectRoomClappers);
            this.ChangeSceneRoom (targetRoomID);
            GoogleAnalytics.TrackPageView ("/fusuma/open/open_fusuma" + (int)targetRoomID, false);
        }
    }

    /// <summary>
    /// A panel at or right of its start is page 1. Otherwise the distance is divided by the cell
    /// width and rounded half away from zero: with a default of 0 and a width of 640, x = -320
    /// gives 0.5, rounded to 1, so page 2, and x = -1000 gives 1.5625, rounded to 2, so page 3. The
    /// result is then clamped to the page count.
    /// </summary>
    public int GetDisplayPage()
    {
        int page = 1;
        if (this.scrollPage.localPosition.x >= this.scrollPageDefaultX) {
            return page;
        }

        float distanceX = (this.scrollPage.localPosition.x - this.scrollPageDefaultX);
        page = (int)(System.Math.Round(Mathf.Abs (distanceX) / this.gridCellWidth, MidpointRounding.AwayFromZero) + 1);
        if (page < 1) {
            page = 1;
        }
        else if (page > this.fusumaListPageNum) {
            page = this.fusumaListPageNum;
        }

        return page;
    }

    /// <summary>
    /// Out-of-range targets are clamped to 1 to fusumaListPageNum; the call is ignored while
    /// zooming.
    /// </summary>
    public void TurnPage(int targetPage, bool isAnimation = true)
    {
        if (this.isZoomFusuma) {
            return;
        }
        if (targetPage < 1) {
            targetPage = 1;
        }
        if (targetPage > this.fusumaListPageNum) {
            targetPage = this.fusumaListPageNum;
        }

        // Page k lies at the default x minus (k - 1) cell widths; y and z are kept unchanged.
        float posiX = this.scrollPageDefaultX - (this.gridCellWidth * (targetPage - 1));
        Vector3 calcPagePosi = new Vector3 (posiX, this.scrollPage.localPosition.y, this.scrollPage.localPosition.z);
        float springStrength;
        if (isAnimation) {
            springStrength = this.scrollSpringStrength;
        } else {
            springStrength = this.scrollSpringNonAnimation;
        }
        // The spring moves the panel object to the page position and then runs RedisplayPageInfo
        // through the shared callback.
        SpringPanel.Begin (this.draggablePanel.gameObject, calcPagePosi, springStrength).onFinished = this.onFinished;
    }

    /// <summary>
    /// Plays the page sound and saves the page only when the computed page differs from the last
    /// one. Arrow buttons are toggled only when their active state must change: previous is hidden
    /// on page 1 and next on the last page.
    /// </summary>
    public void RedisplayPageInfo(){
        int changedPage = this.GetDisplayPage();
        if (this.displayPageNum != changedPage) {
            this.displayPageNum = changedPage;
            AudioManager.PlaySeOnce (AudioManager.SE.BackRoom);
            AppDataManager.SetLastPageFusumaList2nd(changedPage);
        }

        if (this.btnPreviousPage.gameObject.active && changedPage <= 1) {
            this.btnPreviousPage.gameObject.SetActiveRecursively(false);
        }
        else if (!this.btnPreviousPage.gameObject.active && changedPage > 1) {
            this.btnPreviousPage.gameObject.SetActiveRecursively(true);
        }

        if (this.btnNextPage.gameObject.active && changedPage >= this.fusumaListPageNum) {
            this.btnNextPage.gameObject.SetActiveRecursively(false);
        }
        else if (!this.btnNextPage.gameObject.active && changedPage < this.fusumaListPageNum) {
            this.btnNextPage.gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// The page info is refreshed first, then the turn is measured from the page computed from the
    /// current x rather than from the stored number.
    /// </summary>
    public void OnClickBtnPreviousPage()
    {
        this.RedisplayPageInfo();
        this.TurnPage(this.GetDisplayPage() - 1);
    }

    public void OnClickBtnNextPage()
    {
        this.RedisplayPageInfo();
        this.TurnPage(this.GetDisplayPage() + 1);
    }

    /// <summary>
    /// Returns early only when a zoom is running and the room is already unlocked. The confirm
    /// variant is chosen when both point totals meet the room's thresholds; otherwise the condition
    /// variant is used.
    /// </summary>
    public void OpenDialogUnlock(RoomData.RoomID rID)
    {
        if (this.isZoomFusuma && AppDataManager.IsUnlock(rID)) {
            return;
        }

        AudioManager.PlaySe (AudioManager.SE.Decide);
        DialogType type;
        if (AppDataManager.GetHappyPoint2nd() >= Param.room[rID].unlockHappyPoint2nd && AppDataManager.GetCatchPoint2nd () >= Param.room [rID].unlockCatchPoint2nd) {
            type = DialogType.ConfirmUnlockFusuma;
        } else {
            type = DialogType.ConditionUnlockFusuma;
        }

        this.nowDialogType = type;
        this.nowDialogRoomID = rID;
        this.OpenDialog ();
        // Both thresholds are shown for either variant; the second label and the Yes/No buttons
        // appear only in the confirm variant.
        this.labelUnlockHappyPoint.text = string.Format("{0}ptと", Param.room[rID].unlockHappyPoint2nd);
        this.labelUnlockCatchPoint.text = string.Format("{0}人が必要です。", Param.room [rID].unlockCatchPoint2nd);
        this.labelUnlock1.gameObject.SetActiveRecursively(true);

        switch (type) {
        case DialogType.ConditionUnlockFusuma:
            this.EnableBtnDialogOK();
            this.labelUnlock2.gameObject.SetActiveRecursively(false);
            break;

        case DialogType.ConfirmUnlockFusuma:
            this.EnableBtnDialogYesNo();
            this.labelUnlock2.gameObject.SetActiveRecursively(true);
            break;
        }
    }

    public void OnClickBtnDialogOK()
    {
        AudioManager.PlaySe(AudioManager.SE.OK);
        this.CloseDialog();
    }

    public void OnClickBtnDialogNo()
    {
        AudioManager.PlaySe(AudioManager.SE.Cancel);
        this.CloseDialog();
    }

    /// <summary>
    /// The thresholds are checked again because points may have changed since the dialog opened; if
    /// they fail or no room is stored, it returns and the dialog stays open. Only happy points are
    /// spent, and the catch-point total is compared but not reduced. The unlock event is tracked
    /// only if the room was still locked. The state is saved, and the premium page is enabled as
    /// soon as this unlock opens the next page.
    /// </summary>
    public void OnClickBtnDialogYes()
    {
        switch (this.nowDialogType) {
        case DialogType.ConfirmUnlockFusuma:
            {
                if (this.nowDialogRoomID == RoomData.RoomID.None) {
                    return;
                }
                if (AppDataManager.GetHappyPoint2nd() < Param.room[this.nowDialogRoomID].unlockHappyPoint2nd || AppDataManager.GetCatchPoint2nd() < Param.room[this.nowDialogRoomID].unlockCatchPoint2nd) {
                    return;
                }

                AppDataManager.ExpendHappyPoint2nd(Param.room[this.nowDialogRoomID].unlockHappyPoint2nd);
                if (!AppDataManager.IsUnlock(this.nowDialogRoomID)) {
                    GoogleAnalytics.TrackPageView("/event/unlock_fusuma" + (int)this.nowDialogRoomID, false);
                }
                AppDataManager.SetIsUnlock(this.nowDialogRoomID, true);
                AppDataManager.Save();
                if (RoomData.IsUnlockNextPageFusumaList2nd()) {
                    this.SetPremiumPageEnabled(true);
                }

                this.StartCoroutine(this.UnlockFusumaLoop(this.nowDialogRoomID));
            }
            break;

        }

        // Every path that gets past the checks closes the dialog and refreshes the page info,
        // whatever the dialog type.
        this.CloseDialog();
        this.RedisplayPageInfo();
    }

    /// <summary>
    /// Uses the first movie clip under the door, which is the lock clone; a room that was already
    /// unlocked at load has none, and the coroutine ends.
    /// </summary>
    public IEnumerator UnlockFusumaLoop(RoomData.RoomID rID)
    {
        var mcbUnlock = this.dictRoomFusuma[rID].GetComponentInChildren<MovieClipBehaviour>();
        if (mcbUnlock == null) {
            yield break;
        }

        // The stop label is cleared so the clip is no longer held, and the "unlock" label plays
        // once. The clip object is destroyed after 5 s.
        mcbUnlock.gotoAndStopLabel = String.Empty;
        mcbUnlock.movieClip.gotoAndPlay(FusumaList2SceneGUI.MovieLabelUnlockUnLock);
        mcbUnlock.loop = false;
        mcbUnlock.Awake();
        AudioManager.PlaySe(AudioManager.SE.TouchTitle);

        float timeWaitMCBUnlockDestroy = 5f;
        yield return new WaitForSeconds(timeWaitMCBUnlockDestroy);
        GameObject.Destroy(mcbUnlock.gameObject);

        yield return null;
    }

    /// <summary>
    /// Each setting is changed only when it differs from the requested state. A disabled page is
    /// moved under the dummy parent so the grid no longer lays it out, and the page count drops to
    /// 2.
    /// </summary>
    public void SetPremiumPageEnabled(bool isEnabled)
    {
        if (this.page2.gameObject.active != isEnabled) {
            this.page2.gameObject.SetActiveRecursively(isEnabled);
        }

        if (this.page2.GetComponent<UIDragPanelContents>().enabled != isEnabled) {
            this.page2.GetComponent<UIDragPanelContents>().enabled = isEnabled;
        }

        if (this.page2.GetComponent<BoxCollider>().enabled != isEnabled) {
            this.page2.GetComponent<BoxCollider>().enabled = isEnabled;
        }

        if (isEnabled) {
            if (this.page2.parent != this.grid) {
                this.page2.parent = this.grid;
            }
            this.fusumaListPageNum = AppConst.MaxFusumaList2PageNum;
        }
        else {
            if (this.page2.parent != this.gridDummy) {
                this.page2.parent = this.gridDummy;
            }
            this.fusumaListPageNum = 2;
        }
    }

    /// <summary>
    /// The window grows from 0.01 to full scale over 0.15 s; the closing version runs the reverse
    /// and calls the given action when done.
    /// </summary>
    public void OpenScaleWindow()
    {
        var from = new Vector3(0.01f, 0.01f, 1f);
        var to = new Vector3(1f, 1f, 1f);
        var time = 0.15f;
        StartCoroutine(LoopUtil.ScaleWindowLoop(this.dialogWindow, from, to, time, null));
    }

    public void CloseScaleWindow(Action action)
    {
        var from = new Vector3(1f, 1f, 1f);
        var to = new Vector3(0.01f, 0.01f, 1f);
        var time = 0.15f;
        StartCoroutine(LoopUtil.ScaleWindowLoop(this.dialogWindow, from, to, time, action));
    }

    /// <summary>
    /// Area 1 is stored and saved before switching to the first list scene, so the choice persists
    /// across the change.
    /// </summary>
    public void OnClickBtn2nd()
    {
        AudioManager.PlaySePitch(AudioManager.SE.vc240, 1f);
        AppDataManager.SetArea(1);
        AppDataManager.Save();
        AppManager.ChangeScene(AppConst.SceneNameFusumaList);    
    }
}
