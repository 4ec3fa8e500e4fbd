/*
 * Drives one wandering character in a room: Initialize sets its size, health, speed, candidate
 * actions and effect lists from Param.ojisan, and Start launches OjisanActionLoop, which sets new
 * targets and actions on per-action cooldowns. FixedUpdate steers ojisanRoot toward targetVec and
 * pushes it off the food button and hidden items. Attack lowers health; at zero CatchOjisan marks
 * it caught and reports to RoomScene, then ExitLoop tweens it to CatchExit before OnCatch destroys
 * the root. A running character sends CaughtOtherNotice to nearby ones, whose
 * CaughtNoticeOtherLoop makes them flee. Once isCaught is set, action and effect changes and
 * movement stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pumpkin.swf;
using pumpkin.display;

/// <summary>
/// Expects to sit on a child of its root transform (the parent is used when ojisanRoot is unset)
/// and to find scene objects named RoomScene, BtnFood, CatchExit, Ojisans and Room by name.
/// </summary>
public class OjisanBehaviour : MonoBehaviour
{
    #region 列挙型
    /// <summary>
    /// The current action selects the motion rule in FixedUpdate, the wait in OjisanActionLoop and
    /// the body clip in ChangeAction; Wait, Damage and Shock stand still, and every other listed
    /// action except None moves toward targetVec.
    /// </summary>
    public enum OjisanAction
    {
        None,
        Wait,
        Damage,
        Shock,
        Walk,
        Run,
        Hungry,
        Hidden,
        HiddenMore,
        Follow,
        Peep,
        Born,
    }
    /// <summary>
    /// Shown through mcbEff by ChangeEffect; None hides that clip.
    /// </summary>
    public enum OjisanEffect
    {
        None,
        Shock,
        Angry,
        Heart,
        Sweat,
        Joy,
    }
    #endregion

    #region 定数

    #region それぞれのSpeed
    /// <summary>
    /// World units per second used in FixedUpdate; Initialize picks one from the speed type, and
    /// the Run and RePeep rates multiply it, so a Fast runner moves at 1.6 × 2 = 3.2.
    /// </summary>
    public const float MoveSpeedSlow = 0.4f;
    public const float MoveSpeedNormal = 0.8f;
    public const float MoveSpeedFast = 1.6f;
    public const float MoveSpeedVeryFast = 2.0f;
    public const float MoveSpeedMaxSpeed = 2.4f;
    public const float MoveSpeedRateRun = 2.0f;
    public const float MoveSpeedRateRePeep = 2.0f;
    #endregion
    #region それぞれのクールダウンタイム
    /// <summary>
    /// Seconds OjisanActionLoop waits in each action before drawing the next one; CooldownCaught is
    /// also the Run wait and the base flee time in GetCooldownCaughtTime.
    /// </summary>
    public const float CooldownWait = 3.0f;
    public const float CooldownDamage = 0.5f;
    public const float CooldownShock = 0.3f;
    public const float CooldownWalk = 3.0f;
    public const float CooldownHungry = 7.0f;
    public const float CooldownCaught = 5.0f;
    public const float CooldownHidden = 7.0f;
    public const float CooldownFollow = 6.0f;
    public const float CooldownPeep = 8.0f;
    public const float CooldownBorn = 7.0f;
    #endregion
    #region それぞれの停止しているタイム
    /// <summary>
    /// A peeper that has reached its panel later stands still for TimeStopPeep seconds and shows
    /// Shock for the first TimeStopShockPeep of them, each shifted by a per-instance random offset
    /// of up to ±0.1.
    /// </summary>
    public const float TimeStopPeep = 0.5f;
    public const float TimeStopShockPeep = 0.3f;
    #endregion

    #region 次の物に追いかけるコルーチン名
    /// <summary>
    /// Coroutines are started by name so that StopCoroutine with the same string can cancel a
    /// running copy before a restart; Unity only allows this for coroutines started by string.
    /// </summary>
    public const string CoroutineOjisanActionLoop = "OjisanActionLoop";
    public const string CoroutineCaughtNoticeOtherLoop = "CaughtNoticeOtherLoop";
    public const string CoroutineShakeLoop = "ShakeLoop";
    #endregion

    #region その他
    public const float PosiXFood = 0.0f;
    public const float PosiYFood = -1.0f;
    /// <summary>
    /// Length in seconds of the catch tween in ExitLoop; also the delay before the catch sound and
    /// the base for LightLoop's duration and rise.
    /// </summary>
    public const float WaitOjisanCatchTween = 1.0f;
    /// <summary>
    /// Added to tween progress for position only, so the body reaches CatchExit when progress is
    /// 0.9 rather than 1.
    /// </summary>
    public const float WaitOjisanCatchTweenAddSpeed = 0.1f;
    /// <summary>
    /// Minimum distance AwayFromFoodByDistance keeps between the root and the food image after each
    /// movement step.
    /// </summary>
    public const float AwayFoodDistance = 0.7f;
    /// <summary>
    /// ExitLoop spaces light spawns 1/6 of the tween's progress apart, so about six lights appear
    /// over one catch.
    /// </summary>
    public const int MaxLight = 6;
    public const float VoicePitch = 1.0f;
    public const float VoicePitchCatch2nd = 1.7f;
    /// <summary>
    /// Body scale for most characters; OjisanSize2nd is used for IDs 55 to 108, as the final scale
    /// of the exit tween, and as the vertical reach in AwayFromHiddenItemsByDistance.
    /// </summary>
    public const float OjisanSize = 0.7f;
    public const float OjisanSize2nd = 0.2f;
    #endregion

    #endregion

    #region 他社参照

    /// <summary>
    /// Candidates SetNextAction draws from with equal odds; Initialize adds each action at most
    /// once.
    /// </summary>
    public List<OjisanAction> actions = new List<OjisanAction>();
    /// <summary>
    /// Effect pools ChangeEffectByCase draws from: effectsCaught on a non-fatal hit in Attack,
    /// effectsRun when fleeing in CaughtNoticeOtherLoop. An empty pool leaves the effect unchanged.
    /// </summary>
    public List<OjisanEffect> effectsCaught = new List<OjisanEffect>();
    public List<OjisanEffect> effectsRun = new List<OjisanEffect>();
    #endregion

    #region 自社パラメータ
    /// <summary>
    /// Changed through ChangeAction, which refuses once caught and turns Peep into Walk while the
    /// panels are open.
    /// </summary>
    public OjisanAction ojisanAction;
    public OjisanEffect ojisanEffect;
    /// <summary>
    /// Key of this instance in roomScene.ojisanDatas; ojisanID below indexes Param.ojisan and the
    /// clip symbols.
    /// </summary>
    public int roomOjisanID;
    public int ojisanID;
    public bool isCaught;
    /// <summary>
    /// While true, Attack and CatchOjisan return false without any effect; toggled by OnObasan and
    /// OffObasan.
    /// </summary>
    public bool isObasan;
    public int health;
    /// <summary>
    /// Destination FixedUpdate steers toward; GetNextPosi reads every instance's value to mark grid
    /// cells as taken.
    /// </summary>
    public Vector3 targetVec;
    public float moveSpeed;
    /// <summary>
    /// Arrival tolerance, checked on x and y separately; both modes use 0.035 units.
    /// </summary>
    public float moveFixRangeBase;
    public float moveFixRangePeep;

    #region その他参照
    public RoomScene roomScene;
    public Transform ojisanRoot;
    public MovieClipBehaviour mcb;
    public MovieClipBehaviour mcbEff;
    public MovieClipBehaviour mcbDust;
    public Transform btnFood;
    public Transform btnFoodImage;
    public BoxCollider foodBoxCollider;
    public BoxCollider ojisanBoxCollider;
    /// <summary>
    /// Last food the rectangle was computed for; AwayFromFood recomputes the rectangle only when
    /// the placed food differs from this.
    /// </summary>
    public FoodData.FoodID awayLastFoodID;
    /// <summary>
    /// Divisor that turns the button's local position and collider size into world units (100 local
    /// units per world unit).
    /// </summary>
    public float awayFoodZoomRate;
    /// <summary>
    /// Margins added around the food rectangle, derived from this character's collider in Start.
    /// </summary>
    public float awayOjisanX;
    public float awayOjisanYMin;
    public float awayOjisanYMax;
    /// <summary>
    /// Rectangle around the food button that AwayFromFood pushes the root out of.
    /// </summary>
    public float awayFoodXMin;
    public float awayFoodXMax;
    public float awayFoodYMin;
    public float awayFoodYMax;
    public Transform catchExit;
    /// <summary>
    /// Step delay, in seconds, of the exit and light tweens.
    /// </summary>
    public float waitExit;
    /// <summary>
    /// Sideways sway of the exit tween: sine frequency in radians per second and amplitude in world
    /// units.
    /// </summary>
    public float shakeFrequencyRate;
    public float addXRate;
    /// <summary>
    /// Progress of the exit tween from 0 to 1; LightLoop reads it to scale its lights in step with
    /// the body.
    /// </summary>
    public float exitLerpRate;
    public bool isLight;
    public float cooldownCaughtTimeRandom;
    /// <summary>
    /// Key of the instance being followed; 0 means none and is set while the action is not Follow.
    /// </summary>
    public int followRoomOjisanID;
    /// <summary>
    /// Gap kept behind the followed instance, fixed per instance in Awake to a value between 0.4
    /// and 0.6.
    /// </summary>
    public float followDistance;
    public float followDistanceRandom;
    public float peepDistanceRandom;
    public float peepStopTime;
    public float peepStopTimeRandom;
    public float peepStopShockTime;
    public float peepStopShockTimeRandom;
    #endregion

    #endregion

    /// <summary>
    /// Gives every field a usable default before Initialize runs; each random offset is drawn once
    /// and kept for the life of the instance.
    /// </summary>
    private void Awake()
    {
        isCaught = false;
        isObasan = false;
        health = AppConst.OjisanHealth;
        moveSpeed = MoveSpeedNormal;
        moveFixRangeBase = 0.035f;
        moveFixRangePeep = 0.035f;
        awayLastFoodID = FoodData.FoodID.None;
        awayFoodZoomRate = 100.0f;
        waitExit = 0.01f;
        shakeFrequencyRate = 5.0f;
        addXRate = 0.25f;
        exitLerpRate = 0.0f;
        isLight = false;
        cooldownCaughtTimeRandom = 0.0f;
        followRoomOjisanID = 0;
        followDistance = 0.5f;
        followDistanceRandom = UnityEngine.Random.Range(-0.1f, 0.1f);
        followDistance += followDistanceRandom;
        peepDistanceRandom = UnityEngine.Random.Range(-0.1f, 0.1f);
        peepStopTime = 0.0f;
        peepStopTimeRandom = UnityEngine.Random.Range(-0.1f, 0.1f);
        peepStopShockTime = 0.0f;
        peepStopShockTimeRandom = UnityEngine.Random.Range(-0.1f, 0.1f);
    }

    // Use this for initialization
    private void Start()
	{
        // Falls back to scene lookups when Initialize has not already set these references.
        if (roomScene == null)
        {
            roomScene = GameObject.Find("RoomScene").GetComponent<RoomScene>();
        }
        if (ojisanRoot == null)
        {
            ojisanRoot = transform.parent;
        }

        // Looked up by name; GameObject.Find returns null when nothing matches, and the member
        // access that follows then throws.
        btnFood = GameObject.Find("BtnFood").transform;
        foodBoxCollider = btnFood.gameObject.GetComponent<BoxCollider>();
        ojisanBoxCollider = this.gameObject.GetComponent<BoxCollider>();
        btnFoodImage = btnFood.Find("BtnFoodImage").transform;
        catchExit = GameObject.Find("CatchExit").transform;

        // Margins: half the collider width on each side, a third of its height below and a sixth
        // above; a collider 1.2 tall gives 0.4 below and 0.2 above.
        awayOjisanX = ojisanBoxCollider.size.x / 2.0f;
        awayOjisanYMin = ojisanBoxCollider.size.y / 3.0f;
        awayOjisanYMax = ojisanBoxCollider.size.y / 6.0f;

		// With no food placed, bounds are computed for FreeM so AwayFromFood has a rectangle; with
		// food placed, AwayFromFood computes it for that food.
		if(AppDataManager.GetLastFood(this.roomScene.roomID) == FoodData.FoodID.None)
		{
			CalcAwayFromFoodPosi(FoodData.FoodID.FreeM);
		}
		
        AwayFromFood();

        // Runs for the life of the object and sets new targets and actions.
        StartCoroutine(CoroutineOjisanActionLoop);
    }

    /// <summary>
    /// Runs after movement and coroutines each frame and puts this transform's world position back
    /// onto the root's.
    /// </summary>
    private void LateUpdate()
    {
        if (ojisanRoot != null)
        {
            // 全み様と暫定、位置を合わせておく
            transform.position = ojisanRoot.position;
        }
    }

    /// <summary>
    /// Sets up the instance for a character ID, which must be a valid index into Param.ojisan;
    /// isBorn true starts in Born, which heads for a food cell, and false draws a random action.
    /// </summary>
    public void Initialize(int roomOjisanID, int ojisanID, bool isBorn = true)
    {
        if (roomScene == null)
        {
            roomScene = GameObject.Find("RoomScene").GetComponent<RoomScene>();
        }
        if (ojisanRoot == null)
        {
            ojisanRoot = transform.parent;
        }

        // IDs 55 to 108 use 0.2 instead of 0.7.
        float ojisanSize = OjisanSize;
        // おじさんの派閥が2になったら、サイズを小さくする
        if (55 <= ojisanID && ojisanID <= 108)
        {
            ojisanSize = OjisanSize2nd;
        }

        // おじさんをクローン生成する前に、おじさんの大きさを決める
        GameObject goOjisans = GameObject.Find("Ojisans");
        // Re-enables the Ojisans object and its children, then applies the size to every clip
        // under Room, so all characters there take the newest one's scale.
        goOjisans.SetActiveRecursively(true);
        MovieClipBehaviour[] roomClips = GameObject.Find("Room").GetComponentsInChildren<MovieClipBehaviour>();
        foreach (MovieClipBehaviour roomClip in roomClips)
        {
            CSTransform.SetLocalScaleX(roomClip.transform, ojisanSize);
            CSTransform.SetLocalScaleY(roomClip.transform, ojisanSize);
        }
        // Setting Shock and then None makes each instance reload its effect symbol and end with
        // the clip hidden; the detour through Shock is needed because ChangeEffect ignores a
        // request equal to the current effect.
        foreach (OjisanBehaviour roomOjisan in GameObject.Find("Room").GetComponentsInChildren<OjisanBehaviour>())
        {
            roomOjisan.ChangeEffect(OjisanEffect.Shock);
            roomOjisan.ChangeEffect(OjisanEffect.None);
        }

        // The effect clip is a child of the root named OjisanEffect and starts hidden.
        mcbEff = ojisanRoot.Find("OjisanEffect").GetComponent<MovieClipBehaviour>();
		mcbEff.setUri(MovieClipBehaviourUtil.GetUri(this.roomScene.roomID, ""));
        MovieClipBehaviourUtil.ChangeActive(ref mcbEff, false);

        ChangeEffect(OjisanEffect.None);
        this.roomOjisanID = roomOjisanID;
        this.ojisanID = ojisanID;
        // パラメータによって、レアかどうか決める
        if (Param.ojisan[ojisanID].isRare)
        {
            this.health = AppConst.OjisanRareHealth;
        }
        else
        {
            this.health = AppConst.OjisanHealth;
        }
        // パラメータによって、移動速度を決める
        switch (Param.ojisan[ojisanID].speedType)
        {
            case OjisanParameters.SpeedType.Slow:
                moveSpeed = MoveSpeedSlow;
                break;
            case OjisanParameters.SpeedType.Normal:
                moveSpeed = MoveSpeedNormal;
                break;
            case OjisanParameters.SpeedType.Fast:
                moveSpeed = MoveSpeedFast;
                break;
            case OjisanParameters.SpeedType.VeryFast:
                moveSpeed = MoveSpeedVeryFast;
                break;
            case OjisanParameters.SpeedType.MaxSpeed:
                moveSpeed = MoveSpeedMaxSpeed;
                break;
        }
        // パラメータによって、移動や何か起こす確率を変化　の候補数を決める
        this.actions.Clear();
        this.actions.Add(OjisanAction.Wait);
        this.actions.Add(OjisanAction.Walk);
        this.actions.Add(OjisanAction.Hidden);
        if (Param.ojisan[ojisanID].isCharacterHidden) { this.actions.Add(OjisanAction.HiddenMore); }
        if (Param.ojisan[ojisanID].isCharacterHungry) { this.actions.Add(OjisanAction.Hungry); }
        if (Param.ojisan[ojisanID].isCharacterFollow) { this.actions.Add(OjisanAction.Follow); }
        if (Param.ojisan[ojisanID].isCharacterPeep) { this.actions.Add(OjisanAction.Peep); }

        // パラメータによって、表示を変える
        mcb = GetComponent<MovieClipBehaviour>();
		mcb.setUri(MovieClipBehaviourUtil.GetUri(this.roomScene.roomID, MovieClipBehaviourUtil.GetSymbolNameOjisan(ojisanID)));
        mcb.loop = true;
        mcb.Awake();

        // Runs before the effect pools are filled, so any effect choice made in between sees the
        // previous pools.
        if (isBorn)
        {
            ChangeAction(OjisanAction.Born);
        }
        else
        {
            SetNextAction();
        }

        effectsCaught.Clear();
        if (Param.ojisan[ojisanID].isEffectShock) { effectsCaught.Add(OjisanEffect.Shock); }
        if (Param.ojisan[ojisanID].isEffectAngry) { effectsCaught.Add(OjisanEffect.Angry); }
        effectsRun.Clear();
        if (Param.ojisan[ojisanID].isEffectHeart) { effectsRun.Add(OjisanEffect.Heart); }
        if (Param.ojisan[ojisanID].isEffectSweat) { effectsRun.Add(OjisanEffect.Sweat); }

        // Places the root on a free grid cell that is neither food, hidden nor taken, then derives
        // z from y through roomScene so depth follows height.
        ojisanRoot.position = GetNextPosi();
        CSTransform.SetZ(ojisanRoot, roomScene.GetZFromY(ojisanRoot.position.y));

    }

    // Update is called once per frame
    private void Update()
	{
        // Once caught, destroys the root as soon as the body clip is missing or no longer playing.
        if (isCaught)
        {
            if (mcb == null || mcb.movieClip.isPlaying == false)
            {
                OnCatch();
            }
        }
	}

    /// <summary>
    /// Each physics step, moving actions steer the root toward targetVec after Follow and Peep
    /// adjust it; the root is then pushed out of the food and hidden-item zones and held back at
    /// the left edge.
    /// </summary>
    private void FixedUpdate()
    {
        // 動いている処理
        if (isCaught)
        {
            return;
        }

        switch (ojisanAction)
        {
            case OjisanAction.Wait:
            case OjisanAction.Damage:
            case OjisanAction.Shock:
                break;
            case OjisanAction.Walk:
            case OjisanAction.Run:
            case OjisanAction.Hungry:
            case OjisanAction.Hidden:
            case OjisanAction.HiddenMore:
            case OjisanAction.Follow:
            case OjisanAction.Peep:
            case OjisanAction.Born:
                // Follow re-aims at the followed instance every step; once that key has left
                // ojisanDatas, the last target is kept.
                if (ojisanAction == OjisanAction.Follow)
                {
                    if (roomScene.ojisanDatas.ContainsKey(followRoomOjisanID))
                    {
                        this.targetVec = GetFollowPosi();
                    }
                }
                // While the panels are closed, a peeper aims at the x of the panel on its own side
                // (right when root x ≥ 0), offset outward by its random distance and keeping the
                // target's y; once they open it abandons Peep unless Shock is showing.
                if (ojisanAction == OjisanAction.Peep)
                {
                    if (roomScene.IsFusumaOpen() == false)
                    {
                        bool isRight = ojisanRoot.position.x >= 0.0f;
                        if (isRight)
                        {
                            targetVec = new Vector3(roomScene.panelFusumaRight.transform.position.x + peepDistanceRandom, targetVec.y, targetVec.z);
                        }
                        else
                        {
                            targetVec = new Vector3(roomScene.panelFusumaLeft.transform.position.x - peepDistanceRandom, targetVec.y, targetVec.z);
                        }
                    }
                    else if (ojisanEffect != OjisanEffect.Shock)
                    {
                        // A new action and target are set and this step skips movement.
                        SetNextAction();
                        SetTargetPosiNext();
                        return;
                    }
                }
                // Arrival needs both x and y within tolerance; z is ignored.
                float moveFixRange = (ojisanAction == OjisanAction.Peep) ? moveFixRangePeep : moveFixRangeBase;
                if(Mathf.Abs(this.targetVec.x - ojisanRoot.position.x) < moveFixRange
                    && Mathf.Abs(this.targetVec.y - ojisanRoot.position.y) < moveFixRange)
                {
                    // On arrival, Run takes a fresh target and keeps moving, Follow holds still,
                    // Peep arms its pause timers, and any other action switches to Wait, which
                    // still takes this step's movement.
                    switch (ojisanAction)
                    {
                        case OjisanAction.Run:
                            SetTargetPosiNext();
                            break;
                        case OjisanAction.Follow:
                            return;
                        case OjisanAction.Peep:
                            // Both deadlines are pushed forward on every step the peeper spends
                            // within range of its target and it does not move, so the pause only
                            // counts down once the target moves away, for example when
                            // OjisanActionLoop sets a new y.
                            this.peepStopTime = Time.time + TimeStopPeep + this.peepStopTimeRandom;
                            this.peepStopShockTime = Time.time + TimeStopShockPeep + this.peepStopShockTimeRandom;
                            if (Time.time > this.peepStopShockTime
                                && this.ojisanEffect != OjisanEffect.None)
                            {
                                ChangeEffect(OjisanEffect.None);
                            }
                            return;
                        default:
                            ChangeAction(OjisanAction.Wait);
                            break;
                    }
                }
                else
                {
            	    // Off target with a pause pending, a peeper holds still until peepStopTime,
            	    // showing Shock until peepStopShockTime and clearing it after; with zero
            	    // offsets it freezes 0.5 s, the first 0.3 s with Shock.
            	    switch (ojisanAction)
            	    {
                        case OjisanAction.Peep:
                            if (0.0f < this.peepStopTime)
                            {
                                if (Time.time <= this.peepStopTime)
                                {
                                    if (Time.time <= this.peepStopShockTime)
                                    {
                                        if (this.ojisanEffect != OjisanEffect.Shock)
                                        {
                                            ChangeEffect(OjisanEffect.Shock);
                                        }
                                    }
                                    else if(this.ojisanEffect == OjisanEffect.Shock)
                                    {
                                        ChangeEffect(OjisanEffect.None);
                                    }
                                    return;
                                }
                            }
                            break;
            	    }
                }
                // Run moves at double speed, and so does a peeper that has paused once, because
                // only ChangeAction resets peepStopTime to 0.
                float moveSpeedRate = 1.0f;
                switch (ojisanAction)
                {
                    case OjisanAction.Run:
                        moveSpeedRate = MoveSpeedRateRun;
                        break;
                    case OjisanAction.Peep:
                        if (0.0f < this.peepStopTime)
                        {
                            moveSpeedRate = MoveSpeedRateRePeep;
                        }
                        break;
                }

                // The rotation is saved because LookAt turns the root so it can move along its
                // forward axis; restoring it below keeps movement from leaving a lasting turn.
                // With a 0.02 s physics step, a Normal walker advances 0.016 units per step and a
                // Fast runner 0.064.
                Vector3 posiSave = ojisanRoot.position;
                Quaternion rotSave = ojisanRoot.rotation;

                // 対象の座標を向く
                ojisanRoot.LookAt(this.targetVec);
                // 対象の座標に向かって動かす
                ojisanRoot.position += ojisanRoot.forward * Time.deltaTime * this.moveSpeed * moveSpeedRate;
                // The pushes come after the move and before the edge check, so the edge check
                // compares the fully pushed position with the saved one.
                AwayFromFoodByDistance();
                bool isTop = true;
                AwayFromHiddenItemsByDistance(out isTop);

                // A step that carries the root further left past x = -3 is undone, and the target
                // is nudged 0.1 up or down toward the side isTop reports, so the character slides
                // along that edge instead of sticking.
                if ((ojisanRoot.position.x < -3.0f && ojisanRoot.position.x < posiSave.x)
                    || (3.0f < ojisanRoot.position.x && ojisanRoot.position.x > posiSave.x))
                {
                    if (ojisanRoot.position.x < posiSave.x)
                    {
                        ojisanRoot.position = posiSave;
                        if (isTop)
                        {
                            this.targetVec = new Vector3(this.targetVec.x, this.targetVec.y + 0.1f, this.targetVec.z);
                        }
                        else
                        {
                            this.targetVec = new Vector3(this.targetVec.x, this.targetVec.y - 0.1f, this.targetVec.z);
                        }
                    }
                }

                CSTransform.SetZ(ojisanRoot, roomScene.GetZFromY(ojisanRoot.position.y));
                ojisanRoot.rotation = rotSave;
                break;
        }
	}

    // 自分以外のおじさんのIDを取得する
    public int GetOtherRoomOjisanID()
    {
        // Returns 0 when this is the only instance. Otherwise it draws a random key and, if the
        // key is this instance's own, takes the next key in copy order and wraps to the first;
        // with keys {3, 7, 9}, self 9 drawn at index 2 gives 3.
        int otherRoomOjisanID = 0;

        if (roomScene.ojisanDatas.Count <= 1)
        {
            // おじさんが一匹しかいなければ
            return otherRoomOjisanID;
        }

        // 全おじさんから自分を除いた候補から取得する
        int[] roomOjisanIDs = new int[roomScene.ojisanDatas.Count];
        roomScene.ojisanDatas.Keys.CopyTo(roomOjisanIDs, 0);
        int randomIndex = UnityEngine.Random.Range(0, roomOjisanIDs.Length);
        if (this.roomOjisanID == roomOjisanIDs[randomIndex])
        {
            randomIndex++;
            if (randomIndex >= roomOjisanIDs.Length)
            {
                randomIndex = 0;
            }
        }
        otherRoomOjisanID = roomOjisanIDs[randomIndex];

        return otherRoomOjisanID;
    }

    /// <summary>
    /// Ignored once caught. Sets the action, runs setup for Run, Follow and Peep, clears the follow
    /// key for every other action, and swaps the body clip between run, move and idle symbols.
    /// </summary>
    public void ChangeAction(OjisanAction nextAction)
    {
        if (isCaught)
        {
            return;
        }
        if (nextAction == OjisanAction.Peep)
        {
            if (roomScene.IsFusumaOpen() == true)
            {
                nextAction = OjisanAction.Walk;
            }
        }
        ojisanAction = nextAction;
        switch (ojisanAction)
        {
            case OjisanAction.Run:
                // Each time Run is entered another OjisanRunLoop starts; a copy ends at its next
                // check once the action is no longer Run.
                StartCoroutine(OjisanRunLoop());
            	break;
			case OjisanAction.Follow:
				// The followed instance is fixed when Follow is entered; if this is the only
				// instance the key is 0.
				followRoomOjisanID = GetOtherRoomOjisanID();
				break;
			case OjisanAction.Peep:
                // Resetting the timers makes the next peep pause at its panel before RePeep speed
                // applies.
                peepStopTime = 0.0f;
                peepStopShockTime = 0.0f;
				break;
            default:
                break;
        }
        if (ojisanAction != OjisanAction.Follow)
        {
            followRoomOjisanID = 0;
        }
        // When roomScene.isEnableAttackNotice accepts this instance, any shown effect is cleared
        // on every action change.
        if (roomScene.isEnableAttackNotice(this))
        {
            ChangeEffect(OjisanEffect.None);
        }
        // 移動動作の切り替え
        if (mcb != null)
        {
            switch (ojisanAction)
            {
                case OjisanAction.Run:
                    mcb.symbolName = MovieClipBehaviourUtil.GetSymbolNameOjisanRun(ojisanID);
                    mcb.Awake();
                    break;
                case OjisanAction.Walk:
                case OjisanAction.Hungry:
                case OjisanAction.Hidden:
                case OjisanAction.HiddenMore:
                case OjisanAction.Follow:
                case OjisanAction.Peep:
                case OjisanAction.Born:
                    mcb.symbolName = MovieClipBehaviourUtil.GetSymbolNameOjisanMove(ojisanID);
                    mcb.Awake();
                    break;
                case OjisanAction.Wait:
                case OjisanAction.Damage:
                case OjisanAction.Shock:
                default:
                    mcb.symbolName = MovieClipBehaviourUtil.GetSymbolNameOjisan(ojisanID);
                    mcb.Awake();
                break;
            }
        }
    }
    /// <summary>
    /// An empty list, as before Initialize, leaves the action unchanged.
    /// </summary>
    public void SetNextAction()
    {
        if (actions.Count <= 0)
        {
            return;
        }
        int randomIndex = UnityEngine.Random.Range(0, actions.Count);
        ChangeAction(actions[randomIndex]);
    }

    /// <summary>
    /// Endless scheduler: most moving actions take a fresh target, then it waits that action's
    /// cooldown and draws the next action. Follow takes no target here because FixedUpdate re-aims
    /// it. A wait is not cut short when the action changes meanwhile, so a wait begun in Walk lasts
    /// its full 3 s.
    /// </summary>
    public IEnumerator OjisanActionLoop()
    {
        while (true)
        {
            switch (ojisanAction)
            {
                case OjisanAction.Walk:
                    SetTargetPosiNext();
                    yield return new WaitForSeconds(CooldownWalk);
                    break;
                case OjisanAction.Run:
                    SetTargetPosiNext();
                    yield return new WaitForSeconds(CooldownCaught);
                    break;
                case OjisanAction.Hungry:
                    SetTargetPosiNext();
                    yield return new WaitForSeconds(CooldownHungry);
                    break;
                case OjisanAction.Hidden:
                case OjisanAction.HiddenMore:
                    SetTargetPosiNext();
                    yield return new WaitForSeconds(CooldownHidden);
                    break;
                case OjisanAction.Follow:
                    yield return new WaitForSeconds(CooldownFollow);
                    break;
                case OjisanAction.Peep:
                    SetTargetPosiNext();
                    yield return new WaitForSeconds(CooldownPeep);
                    break;
                case OjisanAction.Born:
                    SetTargetPosiNext();
                    yield return new WaitForSeconds(CooldownBorn);
                    break;
                case OjisanAction.Damage:
                    yield return new WaitForSeconds(CooldownDamage);
                    break;
                case OjisanAction.Shock:
                    yield return new WaitForSeconds(CooldownShock);
                    break;
                case OjisanAction.Wait:
                default:
                    yield return new WaitForSeconds(CooldownWait);
                    break;
            }
            // Run is ended by CaughtNoticeOtherLoop, so while running the loop only takes a new
            // target every 5 s.
            if (ojisanAction != OjisanAction.Run)
            {
                SetNextAction();
            }
        }
    }

    /// <summary>
    /// While Run lasts, every 0.1 s it finds colliders within 0.3 units of this transform and sends
    /// CaughtOtherNotice to each other tagged character roomScene accepts, so fleeing spreads by
    /// contact.
    /// </summary>
    public IEnumerator OjisanRunLoop()
    {
        // おじさんを攻撃する時間
        float waitRun = 0.1f;
        float runAttackNoticeRadius = 0.3f;
        while (true)
        {
            if (ojisanAction != OjisanAction.Run)
            {
                break;
            }

            Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, runAttackNoticeRadius);
            foreach (Collider hitCollider in hitColliders)
            {
                // 何かおかしいものがある場合は処理しない
                if(hitCollider == null || hitCollider.gameObject == null)
                {
                    continue;
                }

                // おじさんタグ以外の物は処理しない
                if (hitCollider.tag != AppConst.TagOjisan)
                {
                    continue;
                }

                // おじさん自身だったら処理しない
                if (hitCollider.gameObject.GetInstanceID() == this.gameObject.GetInstanceID())
                {
                    continue;
                }

                OjisanBehaviour ojisan = hitCollider.gameObject.GetComponent<OjisanBehaviour>();

                // 通知対象ではなかったら処理しない
                if (roomScene.isEnableAttackNotice(ojisan) == false)
                {
                    continue;
                }

                ojisan.CaughtOtherNotice();
            }

            yield return new WaitForSeconds(waitRun);
        }
        yield return null;
    }

    // クールダウン時間を調事する
    public float GetCooldownCaughtTime()
    {
        float cooldownCaughtTime = roomScene.lastAttackOjisanTime + CooldownCaught + cooldownCaughtTimeRandom - Time.time;
        if (cooldownCaughtTime > 6.0f)
        {
            // 何かあってクールダウンの時間がおかしくなってたら、通常時間に戻しておく
            cooldownCaughtTime = CooldownCaught;
        }
        else if(cooldownCaughtTime < 0.0f)
        {
            // もしかしたらマイナスもあるかもしれない
            cooldownCaughtTime = 0.0f;
        }
        return cooldownCaughtTime;
    }

    /// <summary>
    /// Restarted by name from CaughtOtherNotice, so each notice recomputes the time. With time left
    /// it shows Shock for 0.3 s, then runs with a random run effect for the rest; 3 s left gives
    /// 0.3 s of shock plus 3 s of running. It then draws a new action.
    /// </summary>
    public IEnumerator CaughtNoticeOtherLoop()
    {
        float cooldownCaughtTime = GetCooldownCaughtTime();

        if (cooldownCaughtTime <= 0.0f)
        {
            // やらなくていいならやらない
            yield break;
        }

        // The new target is chosen while the old action still applies, so its grid type decides
        // the cell.
        if (ojisanAction != OjisanAction.Run && ojisanAction != OjisanAction.Damage && ojisanAction != OjisanAction.Shock)
        {
            SetTargetPosiNext();
        }
        // おじさんがびっくりする
        ChangeAction(OjisanAction.Shock);
        ChangeEffect(OjisanEffect.Shock);
        yield return new WaitForSeconds(CooldownShock);

        if (cooldownCaughtTime > 0.0f)
        {
            ChangeAction(OjisanAction.Run);
            ChangeEffectByCase(effectsRun);
            yield return new WaitForSeconds(cooldownCaughtTime);
        }

        SetNextAction();
        // Yielding here only waits a frame; ChangeEffect on the next line ignores the call once
        // caught.
        if (isCaught)
        {
            // 捕獲されていたら中断
            yield return null;
        }
        ChangeEffect(OjisanEffect.None);

        yield return null;
    }

    // ヒットしているおじさんを調査して、座標を決める
    // 全調査して見つからなかったら、とりあえず、ランダムにする
    public Vector3 GetNextPosi(RoomScene.GridType gridType = RoomScene.GridType.None)
    {
        bool[] isGridUsed = new bool[roomScene.maxGrid];
        foreach (OjisanBehaviour ojisanRef in roomScene.ojisanDatas.Values)
        {
            if (ojisanRef == null)
            {
                // nullの場合はそのままにしておく
                continue;
            }

            // Negative cell numbers mean the target lies outside the grid and mark nothing.
            int gridNum = roomScene.GetGridNum(ojisanRef.targetVec);
            if (gridNum < 0)
            {
                continue;
            }
            isGridUsed[gridNum] = true;
        }

        List<int> nextGridNums = new List<int>();
        for (int i = 0; i < isGridUsed.Length; i++)
        {
            // 使われているインデックスは省く
            if (isGridUsed[i])
            {
                continue;
            }

            // 餌があるところにおじさんはいかないようにしておく
            if (roomScene.IsFoodInsideGridNum(i))
            {
                // おじさんがいなかったら、餌の位置と被ってしまっているので追加しない
                continue;
            }

            switch (gridType)
            {
                case RoomScene.GridType.None:
                    // 隠れ場所ならいかないようにしておく
                    if (roomScene.IsHiddenGridNum(i))
                    {
                        continue;
                    }
                    break;
                case RoomScene.GridType.Hidden:
                    // 隠れ場所じゃないとき
                    if (roomScene.IsHiddenGridNum(i) == false)
                    {
                        continue;
                    }
                    break;
                case RoomScene.GridType.Food:
                    // ごはんの場所じゃないとき
                    if (roomScene.IsFoodGridNum(i) == false)
                    {
                        continue;
                    }
                    break;
                default:
                    break;
            }

            nextGridNums.Add(i);
        }
        return GetRandomPosiByGridNums(nextGridNums);
    }

    /// <summary>
    /// Uniform point with x from -3 to 3 and y from -3.35 to 1.7, keeping the root's z; no grid,
    /// food or hidden check is applied.
    /// </summary>
    public Vector3 GetRandomPosi()
    {
        return new Vector3(UnityEngine.Random.Range(-3.0f, 3.0f),
                           UnityEngine.Random.Range(-3.35f, 1.7f),
                           ojisanRoot.position.z);
    }

    /// <summary>
    /// Picks one listed cell with equal odds and a random point within it at the root's z.
    /// </summary>
    public Vector3 GetRandomPosiByGridNums(List<int> gridNums)
    {
        if (gridNums.Count <= 0)
        {
            return GetRandomPosi();
        }

        int randomIndex = UnityEngine.Random.Range(0, gridNums.Count);
        int gridNum = gridNums[randomIndex];

        return roomScene.GetGridRandomPosi(gridNum, ojisanRoot.position.z);
    }

    /// <summary>
    /// Hidden actions aim for hiding cells, Hungry and Born for food cells, and all others for
    /// ordinary free cells.
    /// </summary>
    public void SetTargetPosiNext()
    {
        RoomScene.GridType gridType = RoomScene.GridType.None;
        switch (ojisanAction)
        {
            case OjisanAction.Hidden:
            case OjisanAction.HiddenMore:
                gridType = RoomScene.GridType.Hidden;
                break;
            case OjisanAction.Hungry:
            case OjisanAction.Born:
                gridType = RoomScene.GridType.Food;
                break;
            default:
                break;
        }
        targetVec = GetNextPosi(gridType);
    }

    public Vector3 GetFoodPosi()
    {
        return new Vector3(btnFoodImage.position.x,
                        btnFoodImage.position.y,
                        ojisanRoot.position.z);
    }

    public void SetTargetPosiFood()
    {
        targetVec = GetFoodPosi();
    }

    /// <summary>
    /// Point followDistance short of the followed instance on the line from this root; a leader 2
    /// units to the right with a distance of 0.5 gives a point 1.5 units right. It returns the
    /// current target when the leader is gone.
    /// </summary>
    public Vector3 GetFollowPosi()
    {
        if (roomScene.ojisanDatas.ContainsKey(followRoomOjisanID) == false
            || roomScene.ojisanDatas[followRoomOjisanID] == null)
        {
            return targetVec;
        }

        Vector3 posiTarget = roomScene.ojisanDatas[followRoomOjisanID].transform.position;
        // LookAt is only used to get the direction, so the rotation is restored before returning.
        Quaternion rotSave = ojisanRoot.rotation;
        // 対象の座標を向く
        ojisanRoot.LookAt(posiTarget);
        posiTarget -= ojisanRoot.forward * followDistance;
        ojisanRoot.rotation = rotSave;

        return posiTarget;
    }

	/// <summary>
	/// Returns true only when this hit catches. Health is clamped at 0; starting at 3, hits take it
	/// to 2 and 1 and the third catches.
	/// </summary>
	public bool Attack(int damage = 1)
    {
        if (isObasan)
        {
            // 邪魔者状態の場合は、何もしない
            return false;
        }
        if (isCaught)
        {
            // おじさんは捕獲している場合は処理しない
            return false;
        }
        // 攻撃力だけ、デクリメントしておく
        this.health -= damage;
        if (this.health < 0)
        {
            this.health = 0;
        }

        if (this.health <= 0)
        {
            return CatchOjisan();
        }
        else
        {
            float voicePitch = VoicePitch;
            if (AppDataManager.GetArea() == AppDataManager.Area.After)
            {
                voicePitch = VoicePitchCatch2nd;
            }
            // The voice name from the parameters is parsed into the SE enum; Enum.Parse throws if
            // the name is not a member.
            AudioManager.PlaySePitch((AudioManager.SE)System.Enum.Parse(typeof(AudioManager.SE), Param.ojisan[ojisanID].vcExit), voicePitch);
            roomScene.AttackNotice(ojisanID, ojisanRoot.position);
			ChangeAction(OjisanAction.Damage);
            ChangeEffectByCase(effectsCaught);
            // Restarting by name cancels a shake still running from an earlier hit.
            StopCoroutine(CoroutineShakeLoop);
            StartCoroutine(CoroutineShakeLoop);
        }
        return false;
	}

	// おじさん捕獲
    /// <summary>
    /// Catchs the ojisan.
    /// </summary>
    /// <returns></returns>
    public bool CatchOjisan()
    {
        if (isObasan)
        {
            // 邪魔者状態の場合は、何もしない
            return false;
        }
        if (isCaught)
        {
            // おじさんは捕獲している場合は処理しない
            return false;
        }
        // Must come before isCaught is set, because ChangeEffect ignores every call once caught.
        ChangeEffect(OjisanEffect.None);
        this.isCaught = true;
        AppDataManager.CountUpOjisan(ojisanID);
		GoogleAnalytics.TrackPageView("/ojisan/get/get_ojisan" + ojisanID, false);
        roomScene.DeleteRoomOjisan(this.roomOjisanID);
        roomScene.CaughtNotice(ojisanID, ojisanRoot.position);
        this.GetComponent<BoxCollider>().enabled = false;
        // Catch sound is delayed to play when the one-second tween ends.
        StartCoroutine(LoopUtil.DelayLoop(WaitOjisanCatchTween, ()=> { AudioManager.PlaySe(AudioManager.SE.TouchTitle); }));

        AudioManager.SE se;
        // Only the exact combo counts listed get a combo voice; any other count uses the
        // character's own exit voice.
        switch (roomScene.comboCounter)
        {
            case AppConst.ComboVCCountLevel1:
                se = AudioManager.SE.vc242;
                break;
            case AppConst.ComboVCCountLevel2:
                se = AudioManager.SE.vc243;
                break;
            case AppConst.ComboVCCountLevel3:
                se = AudioManager.SE.vc244;
                break;
            case AppConst.ComboVCCountLevel4:
                if (roomScene.roomID != RoomData.RoomID.Premiere)
                {
                    se = AudioManager.SE.vc245;
                }
                else
                {
                    se = AudioManager.SE.vc246;
                }
                break;
            default:
                se = (AudioManager.SE)System.Enum.Parse(typeof(AudioManager.SE), Param.ojisan[ojisanID].vcExit);
                break;
        }
        float voicePitch = VoicePitch;
        if (AppDataManager.GetArea() == AppDataManager.Area.After)
        {
            voicePitch = VoicePitchCatch2nd;
        }
        AudioManager.PlaySePitch(se, voicePitch);
        StopCoroutine(CoroutineShakeLoop);
        // Lights are spawned during the exit only once the combo reaches the first light level.
        if (roomScene.comboCounter >= AppConst.LightComboCountLevel1)
        {
            isLight = true;
        }

        StartCoroutine(ExitLoop());
        return true;
    }

    /// <summary>
    /// Clones the room's light template under the root at its origin and picks its colour from the
    /// combo: below level 2 blue, below level 3 yellow, otherwise white.
    /// </summary>
    public MovieClipBehaviour GetLight()
    {
        Transform tClone = Instantiate(roomScene.ojisanLight) as Transform;
        CSTransform.SetParentStayScale(tClone, this.ojisanRoot);
        tClone.localPosition = Vector3.zero;
        MovieClipBehaviour mcbLightClone = tClone.GetComponent<MovieClipBehaviour>();
        mcbLightClone.name = "OjisanLight";
        MovieClipBehaviourUtil.Light light = MovieClipBehaviourUtil.Light.Blue;
        if (this.roomScene.comboCounter < AppConst.LightComboCountLevel2)
        {
            light = MovieClipBehaviourUtil.Light.Blue;
        }
        else if (this.roomScene.comboCounter < AppConst.LightComboCountLevel3)
        {
            light = MovieClipBehaviourUtil.Light.Yellow;
        }
        else
        {
            light = MovieClipBehaviourUtil.Light.White;
        }
        mcbLightClone.movieClip.visible = true;
        mcbLightClone.symbolName = MovieClipBehaviourUtil.GetSymbolNameLight(light);
        mcbLightClone.loop = true;
        mcbLightClone.Awake();

        return mcbLightClone;
    }

    /// <summary>
    /// One-second catch tween stepped every waitExit: moves the root to CatchExit, sways it with a
    /// fading sine, tilts the body toward its motion, shrinks it to 0.2, fades it and spawns
    /// lights, then destroys the root through OnCatch.
    /// </summary>
    public IEnumerator ExitLoop()
    {
        Vector3 posiFromMove = this.ojisanRoot.position;
        Vector3 posiToMove = new Vector3(
            catchExit.position.x,
            catchExit.position.y,
            posiFromMove.z);
        Vector3 scaleFrom = base.transform.localScale;
        Vector3 scaleTo = new Vector3(OjisanSize2nd, OjisanSize2nd, base.transform.localScale.z);
        float addMoveRate = WaitOjisanCatchTweenAddSpeed;
        float addAlpha = 0.2f;
        float toAlpha = 0.2f;
        // Puts a new child under the root raised by 0.6 and drops the body's local y by the same
        // amount as it is reparented under that child.
        Transform ojisanR = new GameObject().transform;
        ojisanR.name = "ojisanR";
        ojisanR.parent = ojisanRoot;
        ojisanR.localPosition = Vector3.zero;
        CSTransform.SetParentStay(base.transform, ojisanR);
        float exitOjisanAddY = 0.6f;
        CSTransform.SetLocalY(base.transform, base.transform.localPosition.y - exitOjisanAddY);
        CSTransform.SetLocalY(ojisanR, ojisanR.localPosition.y + exitOjisanAddY);

        Vector3 prePosi = posiFromMove;
        float zAngle = 0.0f;
        float zAngleMin = -25.0f;
        float zAngleMax = 25.0f;
        float angleRateMax = 0.7f;
        float zAnglePre = zAngle;
        float angleMaxChange = 1.0f;

        int countLight = 0;
        float makeLightRate = 1.0f / MaxLight;
        float randomMakeRate = makeLightRate * 0.5f;
        float nextMakeRate = 0.0f;

        float stopTime = Time.time + WaitOjisanCatchTween;
		while (true)
		{
            if (Time.time >= stopTime)
            {
                break;
            }
			// With a one-second tween this is the elapsed fraction; 0.25 s in gives 0.25.
			exitLerpRate = (1.0f - (stopTime - Time.time)) / WaitOjisanCatchTween;
            float moveRate = exitLerpRate + addMoveRate;
            if (moveRate > 1.0f)
            {
                moveRate = 1.0f;
            }
            Vector3 movePosi = Vector3.Lerp(posiFromMove, posiToMove, moveRate);

            // Sway of up to 0.25 units at 5 radians per second, scaled down by progress; halfway
            // it peaks at 0.125.
            float addX = Mathf.Sin(Time.time * shakeFrequencyRate) * addXRate;
            addX *= 1.0f - exitLerpRate;
            movePosi = new Vector3(movePosi.x + addX, movePosi.y, movePosi.z);
            this.ojisanRoot.position = movePosi;

            // Tilt follows the direction of motion plus 90°, clamped to ±25°, scaled by progress
            // capped at 0.7, and limited to 1° of change per step; moving straight up gives -90° +
            // 90° = 0, so no tilt.
            if (prePosi != movePosi)
            {
                float angleRate = exitLerpRate;
                if (angleRate > angleRateMax)
                {
                    angleRate = angleRateMax;
                }
                zAngle = (Mathf.Atan2(prePosi.y - movePosi.y, prePosi.x - movePosi.x) * Mathf.Rad2Deg) + 90.0f;
                if (zAngle > zAngleMax)
                {
                    zAngle = zAngleMax;
                }
                else if (zAngle < zAngleMin)
                {
                    zAngle = zAngleMin;
                }
                zAngle *= angleRate;
                if (Mathf.Abs(zAngle - zAnglePre) > angleMaxChange)
                {
                    if (zAngle > zAnglePre)
                    {
                        zAngle = zAnglePre + angleMaxChange;
                    }
                    else
                    {
                        zAngle = zAnglePre - angleMaxChange;
                    }
                }
                CSTransform.SetLocalRotationZ(base.transform, zAngle);
            }
            prePosi = movePosi;
            zAnglePre = zAngle;

            Vector3 scale = Vector3.Lerp(scaleFrom, scaleTo, exitLerpRate);
            base.transform.localScale = scale;

            // Alpha stays 1 until progress 0.2, then falls linearly to a floor of 0.2; progress
            // 0.6 gives 0.6.
            float alpha = (1.0f - exitLerpRate) + addAlpha;
            if (alpha > 1.0f)
            {
                alpha = 1.0f;
            }
            if (alpha < toAlpha)
            {
                alpha = toAlpha;
            }
            this.mcb.movieClip.alpha = alpha;

            // First light spawns at progress 0; each later threshold is count/6 shifted randomly
            // by up to 1/12.
            if (isLight)
            {
                if (exitLerpRate >= nextMakeRate)
                {
                    countLight++;
                    nextMakeRate = countLight * makeLightRate;
                    nextMakeRate += UnityEngine.Random.Range(-randomMakeRate, randomMakeRate);
                    StartCoroutine(LightLoop());
                }
            }

            yield return new WaitForSeconds(waitExit);
        }
        OnCatch();

        yield return null;
    }

    /// <summary>
    /// Each light lives 0.75 s, rising 0.75 units at a fixed x while shrinking with the shared exit
    /// progress, then is destroyed; the null check ends the loop if the clone has already been
    /// destroyed.
    /// </summary>
    public IEnumerator LightLoop()
    {
        float timeLight = WaitOjisanCatchTween * 0.75f;
        MovieClipBehaviour mcbLightClone = GetLight();
        Transform tLight = mcbLightClone.transform;
        Vector3 scaleLightFrom = tLight.localScale;
        Vector3 scaleLightTo = new Vector3(OjisanSize2nd, OjisanSize2nd, tLight.localScale.z);
        float posiLightYFrom = tLight.position.y;
        float posiLightXFrom = tLight.position.x;
        float posiLightMoveY = timeLight * WaitOjisanCatchTween;

        float stopTime = Time.time + timeLight;
		while (true)
		{
            if (Time.time >= stopTime)
            {
                break;
            }
            if(mcbLightClone == null)
            {
                // 何かあって上書きされてしまったらnullになってるのでバグ回避しておく
                break;
            }
            float lerpRate = (timeLight - (stopTime - Time.time)) / timeLight;

            Vector3 scaleLight = Vector3.Lerp(scaleLightFrom, scaleLightTo, exitLerpRate);
            tLight.localScale = scaleLight;
            float moveLightY = posiLightMoveY * lerpRate;
            CSTransform.SetY(tLight, posiLightYFrom + moveLightY);
            CSTransform.SetX(tLight, posiLightXFrom);

            yield return new WaitForSeconds(waitExit);
        }
        if(mcbLightClone != null && mcbLightClone.gameObject != null)
        {
            Destroy(mcbLightClone.gameObject);
        }
        yield return null;
    }

    /// <summary>
    /// For 0.4 s, every 0.03 s it sets the root's local x to its starting value plus sin(t × 77.5)
    /// / 37.5, a swing of about 0.027 units, then puts the starting x back.
    /// </summary>
    public IEnumerator ShakeLoop()
    {
        Transform tRoot = ojisanRoot.transform;
        float defLocalX = tRoot.localPosition.x;
        float timeShake = 0.4f;
		float shakeXRate = 37.5f;
		float shakeXMoveRate = 77.5f;
		float waitShake = 0.03f;

        float stopTime = Time.time + timeShake;
		while (true)
		{
            if (Time.time >= stopTime)
            {
                break;
            }
            float x = Mathf.Sin(Time.time * shakeXMoveRate) / shakeXRate;
            x += defLocalX;
            CSTransform.SetLocalX(tRoot, x);

            yield return new WaitForSeconds(waitShake);
        }
        CSTransform.SetLocalX(tRoot, defLocalX);
        yield return null;
    }

    /// <summary>
    /// Ignored once caught; otherwise restarts the flee sequence so its timing is recomputed from
    /// the latest attack time.
    /// </summary>
    public void CaughtOtherNotice()
    {
        if(isCaught)
        {
            return;
        }
        StopCoroutine(CoroutineCaughtNoticeOtherLoop);
        StartCoroutine(CoroutineCaughtNoticeOtherLoop);
    }

    // お縄になったおじさんをデリートして終了
    public void OnCatch()
    {
        if (ojisanRoot != null)
        {
            Destroy(ojisanRoot.gameObject);
        }
    }

    public void OnObasan()
    {
        if (this.gameObject != null)
        {
            isObasan = true;
        }
    }

    public void OffObasan()
    {
        if (this.gameObject != null)
        {
            isObasan = false;
        }
    }

    /// <summary>
    /// Only records foodID; the bounds come from the current button position and collider size
    /// divided by 100, plus the margins. A button at local x 0 with a collider 200 wide gives x
    /// from -1 - awayOjisanX to 1 + awayOjisanX.
    /// </summary>
    public void CalcAwayFromFoodPosi(FoodData.FoodID foodID)
    {
        awayLastFoodID = foodID;
        this.awayFoodXMin = ((this.btnFood.localPosition.x - (this.foodBoxCollider.size.x / 2.0f)) / awayFoodZoomRate) - awayOjisanX;
        this.awayFoodXMax = ((this.btnFood.localPosition.x + (this.foodBoxCollider.size.x / 2.0f)) / awayFoodZoomRate) + awayOjisanX;
        this.awayFoodYMin = ((this.btnFood.localPosition.y - (this.foodBoxCollider.size.y / 2.0f)) / awayFoodZoomRate) - awayOjisanYMin;
        this.awayFoodYMax = ((this.btnFood.localPosition.y + (this.foodBoxCollider.size.y / 2.0f)) / awayFoodZoomRate) + awayOjisanYMax;
    }

    /// <summary>
    /// If the root is closer than 0.7 to the food image, it moves straight back by the shortfall
    /// and ends exactly 0.7 away; at 0.5 it is pushed 0.2. The distance includes z, and FixedUpdate
    /// restores the rotation LookAt changes.
    /// </summary>
    public void AwayFromFoodByDistance()
    {
        float distanceAway = Vector3.Distance(btnFoodImage.position, ojisanRoot.position);
        if (distanceAway < AwayFoodDistance)
        {
            float away = AwayFoodDistance - distanceAway;
            ojisanRoot.LookAt(btnFoodImage.position);
            ojisanRoot.position -= ojisanRoot.forward * away;
        }
    }

    /// <summary>
    /// For each hidden item, required clearance shrinks from the item's world width toward 0.2 as
    /// the vertical gap grows; width 1.0 and gap 0.1 give rate 0.5 and clearance 1.0 - 0.8 × 0.5 =
    /// 0.6. Only the first item that pushes counts, and isTop tells which side the root ended on
    /// (true when no push).
    /// </summary>
    public void AwayFromHiddenItemsByDistance(out bool isTop)
    {
        isTop = true;
        foreach (MovieClipBehaviour mcbHiddenItem in roomScene.mcbHiddenItems)
        {
            Transform tTarget = mcbHiddenItem.transform;
            float sizeOut = mcbHiddenItem.movieClip.width * tTarget.lossyScale.x / 100.0f;
            float sizeIn = OjisanSize2nd;
            float rateMin = 0.5f;
            Vector3 itemPosi = tTarget.position;
            float distance = Vector3.Distance(itemPosi, ojisanRoot.position);
            float subSize = sizeOut - sizeIn;
            float away = 0.0f;
            float distX = ojisanRoot.position.x - itemPosi.x;
            float distY = ojisanRoot.position.y - itemPosi.y;
            distY = Mathf.Abs(distY);
            // Items are skipped when the vertical gap exceeds 0.2 or the root lies more than the
            // item's width to its right.
            if (distY > sizeIn || distX > sizeOut)
            {
                continue;
            }
            float rate = distY / sizeIn;
            if (rate < rateMin)
            {
                rate = rateMin;
            }
            away = sizeOut - (subSize * rate);
            if (distance < away)
            {
                away -= distance;
                ojisanRoot.LookAt(itemPosi);
                ojisanRoot.position -= ojisanRoot.forward * away;
                if (ojisanRoot.position.y >= itemPosi.y)
                {
                    isTop = true;
                }
                else
                {
                    isTop = false;
                }
                break;
            }
        }
    }

    // 餌から離す処理状態変化時に毎回処理するのは効率悪い気がするので、やめとく
    public void AwayFromFood()
    {
		if(AppDataManager.GetLastFood(roomScene.roomID) != FoodData.FoodID.None)
		{
			if(AppDataManager.GetLastFood(roomScene.roomID) != awayLastFoodID)
			{
				CalcAwayFromFoodPosi(AppDataManager.GetLastFood(roomScene.roomID));
			}
		}
        // 置いた食べ物が違っていたら、再計算しておく

        if (ojisanRoot.position.y < awayFoodYMax)
        {
            if (ojisanRoot.position.y > awayFoodYMin)
            {
                if (ojisanRoot.position.x < awayFoodXMax)
                {
                    if (ojisanRoot.position.x > awayFoodXMin)
                    {
                        float distXMin = Mathf.Abs(ojisanRoot.position.x - awayFoodXMin);
                        float distXMax = Mathf.Abs(ojisanRoot.position.x - awayFoodXMax);
                        float distYMin = Mathf.Abs(ojisanRoot.position.y - awayFoodYMin);
                        float distYMax = Mathf.Abs(ojisanRoot.position.y - awayFoodYMax);
                        float distXNearest = distXMin < distXMax ? distXMin : distXMax;
                        float distYNearest = distYMin < distYMax ? distYMin : distYMax;
                        if (distYNearest < distXNearest)
                        {
                            if (distYMin < distYMax)
                            {
                                CSTransform.SetY(ojisanRoot, awayFoodYMin);
                            }
                            else
                            {
                                CSTransform.SetY(ojisanRoot, awayFoodYMax);
                            }
                        }
                        else if (distXMin < distXMax)

                        {
                            CSTransform.SetX(ojisanRoot, awayFoodXMin);
                        }
                        else
                        {
                            CSTransform.SetX(ojisanRoot, awayFoodXMax);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Ignored once caught or when unchanged. The field is updated even when no clip exists yet,
    /// then the symbol is swapped and the clip shown for every effect but None.
    /// </summary>
    public void ChangeEffect(OjisanEffect effect)
    {
        if (isCaught)
        {
            return;
        }
        if (ojisanEffect == effect)
        {
            return;
        }
        ojisanEffect = effect;
        if (mcbEff == null)
        {
            return;
        }
        mcbEff.symbolName = MovieClipBehaviourUtil.GetSymbolNameEffect(ojisanEffect);
        mcbEff.Awake();
        if (ojisanEffect == OjisanEffect.None)
        {
            if (MovieClipBehaviourUtil.IsActive(mcbEff))
            {
                MovieClipBehaviourUtil.ChangeActive(ref mcbEff, false);
            }
        }
        else
        {
            if (MovieClipBehaviourUtil.IsActive(mcbEff) == false)
            {
                MovieClipBehaviourUtil.ChangeActive(ref mcbEff, true);
            }
        }
    }
    /// <summary>
    /// Picks one effect from the pool with equal odds.
    /// </summary>
    public void ChangeEffectByCase(List<OjisanEffect> effects)
    {
        int effectsCount = effects.Count;
        if (effectsCount <= 0)
        {
            return;
        }
        int randomIndex = UnityEngine.Random.Range(0, effectsCount);
        ChangeEffect(effects[randomIndex]);
    }


}
