/*
 * Builds analytics event paths as compile-time constant strings in nested structs. Each level has
 * a private Path, and each event is that Path plus a name. For example,
 * Button.Book.OjisanSNS.TwitterOjisan is "/button/book/ojisan_sns/twitter_ojisan". Only the public
 * constants are reachable from outside. No methods or state exist, so the strings themselves are
 * the whole contract with whatever receives them.
 */
using UnityEngine;

public class GAEvent {
	public struct Button {
		#region Path
		/// <summary>
		/// Inside each nested struct an unqualified Path means that struct's own constant, which
		/// hides this outer one.
		/// </summary>
		private const string Path = "/button/";
		#endregion
		// ----------
		public struct Book {
			#region Path
			/// <summary>
			/// Written as a full literal instead of being built from the parent, so editing
			/// "/button/" above does not change the paths beneath it.
			/// </summary>
			private const string Path = "/button/book/";
			#endregion
			// ----------
			public struct Ojisan {
				#region Path
				private const string Path = "/button/book/ojisan/";
				#endregion
				#region Event
				/// <summary>
				/// Gives "/button/book/ojisan/book_ojisan".
				/// </summary>
				public const string BookOjisan = Path + "book_ojisan";
				#endregion
			}
			// ----------
			public struct OjisanSNS {
				#region Path
				private const string Path = "/button/book/ojisan_sns/";
				#endregion
				#region Event
				public const string FaceBookOjisan = Path + "facebook_ojisan";
				public const string TwitterOjisan = Path + "twitter_ojisan";
				public const string MixiOjisan = Path + "mixi_ojisan";
				public const string LineOjisan = Path + "line_ojisan";			
				#endregion
			}
		}
		// ----------
		public struct FusumaSelect {
			#region Path
			/// <summary>
			/// The path text differs in spelling from the struct name, and only the string is sent.
			/// Changing it changes the recorded event.
			/// </summary>
			private const string Path = "/button/husuma_select/";
			#endregion
			#region Event
			public const string Banner = Path + "banner";
			/// <summary>
			/// Gives "/button/husuma_select/banner_2nd".
			/// </summary>
			public const string Banner2nd = Path + "banner_2nd";
			#endregion
		}
		// ----------
		public struct Header {
			#region Path
			private const string Path = "/button/header/";
			#endregion
			#region Event
			public const string Stage = Path + "stage";
			public const string Book = Path + "book";
			public const string Help = Path + "help";
			#endregion
		}
		// ----------
		public struct Help {
			#region Path
			private const string Path = "/button/help/";
			#endregion
			#region Event
			public const string HowTo = Path + "howto";
			public const string Config = Path + "config";
			public const string SettingsBGM = Path + "settings_bgm";
			public const string SettingsSE = Path + "settings_se";
			public const string FanHelp = Path + "fan_help";
			/// <summary>
			/// Gives "/button/help/terms".
			/// </summary>
			public const string Terms = Path + "terms";
			#endregion
		}
		// ----------
		public struct Title {
			#region Path
			private const string Path = "/button/title/";
			#endregion
			#region Event
			public const string Start = Path + "start";
			public const string FanTitle = Path + "fan_title";
			#endregion
		}
	}
	// ----------
	public struct Complete {
		#region Path
		private const string Path = "/complete/";
		#endregion
		#region Event
		public const string BookComp = Path + "book_comp";
		public const string BookAllComp = Path + "book_all_comp";
		/// <summary>
		/// Gives "/complete/book_all_comp_2nd".
		/// </summary>
		public const string BookAllComp2nd = Path + "book_all_comp_2nd";
		#endregion
	}
	// ----------
	public struct Event {
		#region Path
		private const string Path = "/event/";
		#endregion
		#region Event
		/// <summary>
		/// Each event here is "/event/" plus its name, for example "/event/first_time_starting".
		/// </summary>
		public const string FirstTimeStarting = Path + "first_time_starting";
		public const string Starting = Path + "starting";
		public const string TutorialEnd = Path + "tutorial_end";
		public const string TutorialEnd2nd = Path + "tutorial_end_2nd";
		public const string UnlockFusuma = Path + "unlock_fusuma";
		public const string UnlockPremium = Path + "unlock_premium";
		#endregion
	}
	// ----------
	public struct Fusuma {
		#region Path
		private const string Path = "/fusuma/";
		#endregion
		// ----------
		public struct CanBuy {
			#region Path
			/// <summary>
			/// Qualifying with Fusuma reaches the enclosing private constant, giving
			/// "/fusuma/can_buy/". PremiumFusuma is then "/fusuma/can_buy/buy_premium_fusuma".
			/// </summary>
			private const string Path = Fusuma.Path + "can_buy/";
			#endregion
			#region Event
			public const string PremiumFusuma = Path + "buy_premium_fusuma";
			#endregion
		}
		// ----------
		public struct CanUse {
			#region Path
			private const string Path = Fusuma.Path + "can_use/";
			#endregion
			#region Event
			/// <summary>
			/// Gives "/fusuma/can_use/use_can_s_fusuma". The other three differ only in the letter.
			/// </summary>
			public const string SFusuma = Path + "use_can_s_fusuma";
			public const string MFusuma = Path + "use_can_m_fusuma";
			public const string LFusuma = Path + "use_can_l_fusuma";
			public const string PFusuma = Path + "use_can_p_fusuma";
			
			#endregion
		}
		// ----------
		public struct Open {
			#region Path
			private const string Path = Fusuma.Path + "open/";
			#endregion
			#region Event
			public const string OpenFusuma = Path + "open_fusuma";
			#endregion
		}
	}
	// ----------
	public struct LoginCount {
		#region Path
		/// <summary>
		/// The path does not follow the struct name, so renaming the struct leaves the sent strings
		/// unchanged.
		/// </summary>
		private const string Path = "/login/";
		#endregion
		#region Event
		public const string Ojisan = Path + "login_ojisan";
		#endregion
	}
	// ----------
	public struct ObasanCount {
		#region Path
		private const string Path = "/obasan/";
		#endregion
		// ----------
		public struct Get {
			#region Path
			/// <summary>
			/// Built from the outer constant, so this becomes "/obasan/get/" and the event becomes
			/// "/obasan/get/get_obasan_fusuma".
			/// </summary>
			private const string Path = ObasanCount.Path + "get/";
			#endregion
			#region Event
			public const string ObasanFusuma = Path + "get_obasan_fusuma";
			#endregion		
		}
	}
	// ----------
	public struct OjisanCount {
		#region Path
		private const string Path = "/ojisan/";
		#endregion
		// ----------
		public struct Get {
			#region Path
			private const string Path = OjisanCount.Path + "get/";
			#endregion
			#region Event
			/// <summary>
			/// Gives "/ojisan/get/get_ojisan". Const values are inlined into code that uses them,
			/// so changing one means rebuilding those users too.
			/// </summary>
			public const string Ojisan = Path + "get_ojisan";		
			#endregion
		}
	}
}
