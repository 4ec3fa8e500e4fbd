/// <summary>
/// Holds resource names the UI looks up: paths to prefabs and atlases, and sprite names inside
/// those atlases. Entries containing {0} are composite formats that callers fill with an index or
/// id through string.Format. The rest are used as they stand. All members are const, so their
/// values are compiled into every place that reads them.
/// </summary>
public class ResourcesConst
{
	public const string PrefabMarkerNameUIPermanent = "_PrefabMarkerUIPermanent";
	/// <summary>
	/// PrefabNameUIPermanent repeats the last segment of this path, so changing one without the
	/// other makes them disagree.
	/// </summary>
	public const string PrefabUIPermanent = "Prefabs/GUI/Common/UIPermanent";
	public const string PrefabNameUIPermanent = "UIPermanent";

	// ヘッダーバー
	public const string SpriteHeaderStageOn = "stage_btn_on";
	public const string SpriteHeaderStageOff = "stage_btn_off";
	public const string SpriteHeaderBookOn = "book_btn_on";
	public const string SpriteHeaderBookOff = "book_btn_off";
	public const string SpriteHeaderHelpOn = "help_btn_on";
	public const string SpriteHeaderHelpOff = "help_btn_off";

	public const string SpriteConfigOn = "config_on";
	public const string SpriteConfigOff = "config_off";

	// 炎ぱちぱち
	public const string SpriteLoading = "loading{0}";

	// いすまリストの妖精おじさん
	public const string SpriteFusumaListOjisanLv1 = "1024_lv1";
	public const string SpriteFusumaListOjisanLv2 = "1024_lv2";
	public const string SpriteFusumaListOjisanLv3 = "1024_lv3";


	// ルーム
	public const string PathAtlasRoom = "Atlases/Room/Room/_Room{0}Atlas";
	/// <summary>
	/// The four room atlas paths each put {0} inside the file name. For example, formatting
	/// PathAtlasRoom with 2 gives Atlases/Room/Room/_Room2Atlas.
	/// </summary>
	public const string PathAtlasRoomFusuma = "Atlases/Room/Fusuma/_Fusuma{0}Atlas";
	public const string PathAtlasRoomBG = "Atlases/Room/BG/_RoomBG{0}Atlas";
	public const string PathAtlasRoomItem = "Atlases/Room/Item/_RoomItem{0}Atlas";
	public const string PrefabMCBOjisanLight = "Prefabs/UniSWF/OjisanLight";

	/// <summary>
	/// Left and right halves take the same {0}, so one id yields a matching pair. For example, 3
	/// gives fusuma3_L_1024 and fusuma3_R_1024.
	/// </summary>
	public const string SpriteFusumaBGLeft = "fusuma{0}_L_1024";
	public const string SpriteFusumaBGRight = "fusuma{0}_R_1024";

	public const string SpriteCanMessageUse = "can_use";
	public const string SpriteCanMessageBuy = "can_buy";
	public const string SpriteCanFreeS = "can_s";
	public const string SpriteCanFreeM = "can_m";
	public const string SpriteCanFreeL = "can_l";
	public const string SpriteCanPay = "can_g";

	// 図鑑
	public const string PathAtlasBook1 = "Atlases/Book/Book/_Book1Atlas";
	/// <summary>
	/// Unlike the room atlases, the three book atlases are fixed paths with no placeholder.
	/// </summary>
	public const string PathAtlasBook2 = "Atlases/Book/Book/_Book2Atlas";
	public const string PathAtlasBook3 = "Atlases/Book/Book/_Book3Atlas";
	/// <summary>
	/// SpriteBookPageBG and SpriteBookCharacter take the same {0}, and the character name only adds
	/// _def. For example, 5 gives book_5 and book_5_def.
	/// </summary>
	public const string SpriteBookPageBG = "book_{0}";
	public const string SpriteBookCharacter = "book_{0}_def";
	public const string SpriteBookPageOn = "slider_on";
	public const string SpriteBookPageOff = "slider_off";
	public const string SpriteBookRoomName = "book_stage{0}";

	// 遊び方
	public const string PathAtlasHowTo = "Atlases/Help/HowTo/_HowTo{0}Atlas";
	public const string SpriteHowTo = "howto_{0}";
	/// <summary>
	/// {0} sits before btn, so 2 gives step2btn_on and step2btn_off.
	/// </summary>
	public const string SpriteHowToStepOn = "step{0}btn_on";
	public const string SpriteHowToStepOff = "step{0}btn_off";
}
