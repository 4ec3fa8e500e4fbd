/// <summary>
/// Gathers user-facing strings for purchase results, unlock and food-use dialogs, SNS posts and
/// unit labels. It also has two switch-based methods that map a tutorial step to its speech text.
/// Strings holding {0} or {1} are composite formats for string.Format, and callers must pass
/// arguments in the placeholder order. Line breaks are written into the text as \r\n, so each
/// dialog breaks exactly where the string says.
/// </summary>
public class TextConst
{
	/// <summary>
	/// The price label is a fixed literal and is not formatted from any value.
	/// </summary>
	public const string TextCostPayFood = "￥99";

	/// <summary>
	/// The embedded \r\n splits this message over two lines, while the other purchase messages stay
	/// on one line.
	/// </summary>
	public const string PurchaseErrorDefault = "アイテムの購入が\r\nできませんでした。";
	public const string PurchaseErrorDisable = "端末の設定のApp内での購入がオフになっています。";
	public const string PurchaseErrorConnect = "通信エラーです。";
	public const string PurchaseErrorProc = "購入処理が失敗しました。";
	public const string PurchaseErrorStop = "購入処理を中止しました。";

	public const string PurchaseErrorCancel = "購入処理がキャンセルされました。";

	public const string ThankPurchase = "ご購入ありがとうございました。";

	public const string VersionLabel = "Ver. {0}";


	/// <summary>
	/// The leading \n puts the tag on its own line when it is appended to a post body.
	/// </summary>
	public const string HashTag = "\n#妖精おじさん";


	// 捕獲数単位
	public const string UnitNameOjisan = "人";
	// ハッピーポイント単位
	public const string UnitNameHappyPoint = "pt";
	// 時間単位
	public const string UnitNameHour = "時間";
	// 分単位
	public const string UnitNameMin = "分";

	// ふすま開放条件ハッピーポイント
	public const string ConditionUnlockFusumaHappyPoint = "{0}ptと";
	// ふすま開放条件捕獲数
	public const string ConditionUnlockFusumaCatchPoint = "{0}人が必要です。";

	// 「次のページのふすまリスト」の開放条件ダイアログ
	public const string ConditionUnlockNextPageFusumaList = "このふすまを開放するには、\r\nハッピーポイント{0}ptと\r\nおじさん捕獲数{1}人が\r\n必要です。";
	// 「次のページのふすまリスト」の開放時の確認ダイアログ
	public const string PreConfirmUnlockNextPageFusumaList = "{0}ptでふすまを\r\n開放できます。";
	// 「次のページのふすまリスト」の開放時の確認ダイアログ
	public const string ConfirmUnlockNextPageFusumaList = "このふすまを開放するには、\r\nハッピーポイント{0}ptと\r\nおじさん捕獲数{1}人が\r\n必要です。\r\nふすまを開放しますか？";
	// 「次のページのふすまリスト」の開放結果ダイアログ
	public const string ResultUnlockNextPageFusumaList = "仕事のふすま\r\n健康・美容のふすま\r\n病のふすま\r\n安全のふすま\r\nが開放されました。";

	// 「次のページのふすまリスト」の開放条件ダイアログ
	public const string ConditionUnlockPremiumPageFusumaList = "このふすまを開放するには、\r\nハッピーポイント{0}ptと\r\nおじさん捕獲数{1}人が\r\n必要です。";
	// 「次のページのふすまリスト」の開放時の確認ダイアログ
	public const string PreConfirmUnlockPremiumPageFusumaList = "{0}ptでふすまを\r\n開放できます。";
	// 「次のページのふすまリスト」の開放時の確認ダイアログ
	public const string ConfirmUnlockPremiumPageFusumaList = "このふすまを開放するには、\r\nハッピーポイント{0}ptと\r\nおじさん捕獲数{1}人が\r\n必要です。\r\nふすまを開放しますか？";
	// 「次のページのふすまリスト」の開放結果ダイアログ
	public const string ResultUnlockPremiumPageFusumaList = "プレミアステージのふすま\r\nが開放されました。";

	/// <summary>
	/// {0} is the point cost. ConfirmUseFoodNoCost is the variant without a placeholder for when no
	/// points are needed, and ConfirmUseFoodPay asks about buying the premium can.
	/// </summary>
	public const string ConfirmUseFood = "ハッピーポイントが{0}必要です。\r\n使用しますか？";
	public const string ConfirmUseFoodNoCost = "ハッピーポイントは不要です。\r\n使用しますか？";
	public const string ConfirmUseFoodPay = "プレミアム缶詰を\r\n購入しますか？";

	public const string ConditionUseFood = "ハッピーポイントが足りません。";

	public const string ConfirmRemovePayFood = "有料缶詰の効果が\r\n残っていますが、\r\n新しい缶詰を置きますか？";

	/// <summary>
	/// {0} follows the plus sign on the second line, so 10 gives +10.
	/// </summary>
	public const string ResultBonusSNSPoint = "投稿ボーナス\r\nハッピーポイント +{0}";

	/// <summary>
	/// Both SNS messages write {0} and {1} back to back with no separator, and the _2 form adds ミニ
	/// right after {1}. The + joins literals, which the compiler folds into one constant.
	/// </summary>
	public const string SNSCommonMessage_1 = "{0}{1}を捕まえたよ！\r\n" + "みんなも幸せを運ぶ妖精おじさんを探しに行こう。";
	public const string SNSCommonMessage_2 = "{0}{1}ミニを捕まえたよ！\r\n" + "みんなも幸せを運ぶ妖精おじさんを探しに行こう。";

	/// <summary>
	/// The two leading line breaks leave a blank line between this and any text placed before it.
	/// {0} lands just before のふすまの.
	/// </summary>
	public const string ResultCompleteRoom = "\r\n\r\n{0}のふすまの\r\n妖精おじさんを\r\nすべて集めました。";
	public const string ResultCompleteRoom2nd = "\r\n\r\n{0}のふすまの\r\n妖精おじさんミニを\r\nすべて集めました。";


	/// <summary>
	/// Returns the speech line for a first-tutorial step. Each case assigns text and breaks. Any
	/// step not listed falls through the switch untouched and returns the initial empty string.
	/// None shares FusumaList1Start's opening line through stacked case labels, so a caller with no
	/// step set still gets text.
	/// </summary>
	public static string TextTutorial(TutorialManager.Tutorial tutorial)
	{
		// Starting from string.Empty keeps the result non-null for unlisted steps.
		string text = string.Empty;
		switch (tutorial)
		{
		case TutorialManager.Tutorial.None:
		case TutorialManager.Tutorial.FusumaList1Start:
			text = "釈由美子です♪\r\n" + 
					"妖精おじさんの捕まえ方を\r\n" + 
					"教えてあげるよ。";
			break;
		case TutorialManager.Tutorial.SelectRoomFusumaList1:
			text = "妖精おじさんは\r\n" + 
					"色々な幸せを運んでくれて、\r\n" + 
					"あなたを守ってくれるよ。";
			break;
		case TutorialManager.Tutorial.SelectRoomFusumaList2:
			text = "色々な妖精おじさんを\r\n" + 
					"捕まえて\r\n" + 
					"幸せゲットだね！";
			break;
		case TutorialManager.Tutorial.SelectRoomFusumaList3:
			text = "お部屋の選択よ。\r\n" + 
					"植物のふすまから\r\n" + 
					"進めてみよう！";
			break;
		case TutorialManager.Tutorial.Room1Start:
			text = "ふすまをスライドして\r\n" + 
					"開けてみてね。";
			break;
		case TutorialManager.Tutorial.SelectFoodRoom1:
			text = "妖精おじさんの好きな\r\n" + 
					"缶詰を置いて\r\n" + 
					"おびきよせよう。";
			break;
		case TutorialManager.Tutorial.SelectFoodRoom2:
			text = "中缶詰を置いてみよう。";
			break;
		case TutorialManager.Tutorial.SelectFoodRoom3:
			text = "妖精おじさんが\r\n" + 
					"早く集まってくる缶詰や、";
			break;
		case TutorialManager.Tutorial.SelectFoodRoom4:
			text = "缶詰がなくなるまでの\r\n" + 
					"時間が長い缶詰があるから\r\n" + 
					"使い分けてみてね。";
			break;
		case TutorialManager.Tutorial.SelectFoodRoom5:
			text = "缶詰がなくなるまでの\r\n" +
					"時間が長い缶詰があるから\r\n" +
					"使い分けてみてね。";
			break;
		case TutorialManager.Tutorial.CatchRoom1:
			text = "妖精おじさんがでてきたか、\r\n" +
					"こっそり覗いてみよう！";
			break;
		case TutorialManager.Tutorial.CatchRoom2:
			text = "妖精おじさんがでてきたよ。\r\n" +
					"おじさんをタップして\r\n" +
					"捕まえちゃお！";
			break;
		case TutorialManager.Tutorial.CatchRoom3:
			text = "おじさんは\r\n" +
					"色々な声を出すから、\r\n" +
					"音を出して楽しんでね♪";
			break;
		case TutorialManager.Tutorial.CatchRoom4:
			text = "おじさんを捕まえると\r\n" +
					"ハッピーポイントが\r\n" +
					"もらえるよ♪";
			break;
		case TutorialManager.Tutorial.CatchRoom5:
			text = "ハッピーポイントは\r\n" +
					"色々な缶詰に使うことが\r\n" +
					"できるよ。";
			break;
		case TutorialManager.Tutorial.CatchRoom6:
			text = "はじめて捕まえたおじさんは\r\n" +
					"図鑑に登録されるよ。";
			break;
		case TutorialManager.Tutorial.Book1Start:
			text = "おじさんが図鑑にいるよ。\r\n" +
					"タップしてみよう！";
			break;
		case TutorialManager.Tutorial.DetailBook1:
			text = "SNSにシェアすることが\r\n" +
					"できるわ。";
			break;
		case TutorialManager.Tutorial.DetailBook2:
			text = "1日1回、シェアすると、\r\n" +
					"ハッピーポイントがもらえる\r\n" +
					"から、あとで試してみてね。";
			break;
		case TutorialManager.Tutorial.FusumaList2Start:
			text = "もう一度部屋を覗いてみよう。\r\n" +
					"植物のふすまをタップしてね。";
			break;
		case TutorialManager.Tutorial.Room2Start:
			text = "ちょっと放置しすぎたかしら。\r\n" +
					"いやな予感がするわ。";
			break;
		case TutorialManager.Tutorial.AttackObasanRoom1:
			text = "たいへん！\r\n" +
					"おばさんがおじさんに\r\n" +
					"とりついているわ！";
			break;
		case TutorialManager.Tutorial.AttackObasanRoom2:
			text = "タップでおばさんをやっつけて、\r\n" +
					"おじさんを捕まえよう！";
			break;
		case TutorialManager.Tutorial.ReSettingFoodRoom1:
			text = "缶詰がなくなって、\r\n" +
					"そのままにしていると、\r\n" +
					"おばさんが発生しちゃうよ！";
			break;
		case TutorialManager.Tutorial.SpeechFoodRoom1:
			text = "スペシャルな缶詰なら、\r\n" +
					"レアおじさんが\r\n" +
					"見つけやすいよ。";
			break;
		case TutorialManager.Tutorial.SpeechFoodRoom2:
			text = "ちょっとお金はかかるけど、\r\n" +
					"いざというときは\r\n" +
					"使ってみてね。";
			break;
		case TutorialManager.Tutorial.TutorialLastRoom1:
			text = "説明はこれで終わり！\r\n" +
					"色々なおじさんを\r\n" +
					"探してみよう！";
			break;
		}
		return text;
	}


	/// <summary>
	/// Follows the same pattern for the second tutorial. None and Title1 share the first line, and
	/// any value outside None and Title1 to Title4 returns an empty string.
	/// </summary>
	public static string TextTutorial2nd(TutorialManager.Tutorial2nd tutorial)
	{
		string text = string.Empty;
		switch (tutorial)
		{
		case TutorialManager.Tutorial2nd.None:
		case TutorialManager.Tutorial2nd.Title1:
			text = "小さい妖精おじさんが\r\n" +
					"もっと小さくなっちゃった!!";
			break;
		case TutorialManager.Tutorial2nd.Title2:
			text = "ステージ選択画面の\r\n" +
					"右隅のおじさんを\r\n" +
					"タップしてみよう！";
			break;
		case TutorialManager.Tutorial2nd.Title3:
			text = "妖精おじさんミニの\r\n" +
					"ステージに行けるよ！";
			break;
		case TutorialManager.Tutorial2nd.Title4:
			text = "あと、ハッピーポイントと\r\n" +
					"捕獲数は、今までのふすまと\r\n" +
					"別々になるから気を付けて。";
			break;
		}
		return text;
	}
}
