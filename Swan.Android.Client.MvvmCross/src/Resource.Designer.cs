#pragma warning disable 1591

namespace Swan.Android.Client.MvvmCross {
	
	
	/// <summary>
	///  Helper classes that expose any resources in the application package
	///     which are compiled into the assembly. Used by the various .NET ResourceManager
	///     classes for resource loading
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues() {
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int MvxBind = 2130771968;
			
			// aapt resource value: 0x7f010004
			public const int MvxDropDownItemTemplate = 2130771972;
			
			// aapt resource value: 0x7f010003
			public const int MvxItemTemplate = 2130771971;
			
			// aapt resource value: 0x7f010001
			public const int MvxLang = 2130771969;
			
			// aapt resource value: 0x7f010005
			public const int MvxSource = 2130771973;
			
			// aapt resource value: 0x7f010002
			public const int MvxTemplate = 2130771970;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f040009
			public const int account_resources_background = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int account_resources_border = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int account_resources_foreground = 2130968587;
			
			// aapt resource value: 0x7f04000d
			public const int account_resources_negative = 2130968589;
			
			// aapt resource value: 0x7f04000c
			public const int account_resources_positive = 2130968588;
			
			// aapt resource value: 0x7f04000e
			public const int account_resources_shadow = 2130968590;
			
			// aapt resource value: 0x7f040018
			public const int buy_button_dark = 2130968600;
			
			// aapt resource value: 0x7f040017
			public const int buy_button_light = 2130968599;
			
			// aapt resource value: 0x7f040019
			public const int buy_button_shadow = 2130968601;
			
			// aapt resource value: 0x7f040016
			public const int buy_button_text = 2130968598;
			
			// aapt resource value: 0x7f040011
			public const int buy_sell_background = 2130968593;
			
			// aapt resource value: 0x7f04001c
			public const int grey_button_dark = 2130968604;
			
			// aapt resource value: 0x7f04001b
			public const int grey_button_light = 2130968603;
			
			// aapt resource value: 0x7f04001d
			public const int grey_button_shadow = 2130968605;
			
			// aapt resource value: 0x7f04001a
			public const int grey_button_text = 2130968602;
			
			// aapt resource value: 0x7f040026
			public const int grid_background1 = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int grid_background2 = 2130968615;
			
			// aapt resource value: 0x7f040000
			public const int hr_colour = 2130968576;
			
			// aapt resource value: 0x7f040008
			public const int light_price_down = 2130968584;
			
			// aapt resource value: 0x7f040007
			public const int light_price_up = 2130968583;
			
			// aapt resource value: 0x7f040006
			public const int light_text = 2130968582;
			
			// aapt resource value: 0x7f04000f
			public const int list_header_background = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int list_header_foreground = 2130968592;
			
			// aapt resource value: 0x7f040002
			public const int negative = 2130968578;
			
			// aapt resource value: 0x7f040024
			public const int order_button_dark = 2130968612;
			
			// aapt resource value: 0x7f040023
			public const int order_button_light = 2130968611;
			
			// aapt resource value: 0x7f040025
			public const int order_button_shadow = 2130968613;
			
			// aapt resource value: 0x7f040022
			public const int order_button_text = 2130968610;
			
			// aapt resource value: 0x7f040001
			public const int positive = 2130968577;
			
			// aapt resource value: 0x7f040005
			public const int price_background = 2130968581;
			
			// aapt resource value: 0x7f040004
			public const int price_down = 2130968580;
			
			// aapt resource value: 0x7f040003
			public const int price_up = 2130968579;
			
			// aapt resource value: 0x7f040014
			public const int sell_button_dark = 2130968596;
			
			// aapt resource value: 0x7f040013
			public const int sell_button_light = 2130968595;
			
			// aapt resource value: 0x7f040015
			public const int sell_button_shadow = 2130968597;
			
			// aapt resource value: 0x7f040012
			public const int sell_button_text = 2130968594;
			
			// aapt resource value: 0x7f040020
			public const int trade_button_dark = 2130968608;
			
			// aapt resource value: 0x7f04001f
			public const int trade_button_light = 2130968607;
			
			// aapt resource value: 0x7f040021
			public const int trade_button_shadow = 2130968609;
			
			// aapt resource value: 0x7f04001e
			public const int trade_button_text = 2130968606;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f050008
			public const int below_hr_margin = 2131034120;
			
			// aapt resource value: 0x7f050005
			public const int between_text_margin = 2131034117;
			
			// aapt resource value: 0x7f050004
			public const int default_horizontal_margin = 2131034116;
			
			// aapt resource value: 0x7f050000
			public const int default_vertical_margin = 2131034112;
			
			// aapt resource value: 0x7f050006
			public const int hr_height = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int hr_margin = 2131034119;
			
			// aapt resource value: 0x7f050002
			public const int large_vertical_margin = 2131034114;
			
			// aapt resource value: 0x7f050009
			public const int list_item_height = 2131034121;
			
			// aapt resource value: 0x7f050003
			public const int small_horizontal_margin = 2131034115;
			
			// aapt resource value: 0x7f050001
			public const int small_vertical_margin = 2131034113;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int action_search = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int alerts_and_states_error = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int alerts_and_states_error_red = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int alerts_and_states_warning = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int blank = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int BuyButton = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int collections_cloud = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int collections_go_to_today = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int collections_labels = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int collections_sort_by_size = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int collections_view_as_list = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int content_backspace = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int content_copy = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int content_new = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int content_remove = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int content_undo = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int demo = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int demo_repeat = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int device_access_accounts = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int device_access_alarms = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int device_access_call = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int device_access_end_call = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int device_access_secure = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int device_access_storage = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int GreyButton = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int Icon = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int location_directions = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int location_web_site = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int LoginLogo = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int navigation_accept = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int navigation_accept_green = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int navigation_refresh = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int PriceDownTransition = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int PriceUpTransition = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int rating_favorite = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int rating_important = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int SellButton = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int social_cc_bcc = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int social_person = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int status_ok_dark = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int status_maintenancewarning_dark = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int status_ExclusionOverlay_dark = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int status_alert_dark = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int buys_dark = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int account_data_dark = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int share_dark = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int edit_dark = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int delete_dark = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int time_series_dark = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int newspaper_dark = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int new_info_dark = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int alert_dark = 2130837555;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f060003
			public const int CashBalance = 2131099651;
			
			// aapt resource value: 0x7f060006
			public const int Margin = 2131099654;
			
			// aapt resource value: 0x7f06001e
			public const int MenuItemImage = 2131099678;
			
			// aapt resource value: 0x7f06001f
			public const int MenuItemName = 2131099679;
			
			// aapt resource value: 0x7f060000
			public const int MvxBindingTagUnique = 2131099648;
			
			// aapt resource value: 0x7f060004
			public const int OpenPnl = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int TotalBalance = 2131099653;
			
			// aapt resource value: 0x7f060037
			public const int accountResources = 2131099703;
			
			// aapt resource value: 0x7f06002f
			public const int buyButton = 2131099695;
			
			// aapt resource value: 0x7f060032
			public const int buySellChange = 2131099698;
			
			// aapt resource value: 0x7f060031
			public const int buySellHigh = 2131099697;
			
			// aapt resource value: 0x7f060030
			public const int buySellLow = 2131099696;
			
			// aapt resource value: 0x7f060011
			public const int cancelButton = 2131099665;
			
			// aapt resource value: 0x7f060033
			public const int chartWebView = 2131099699;
			
			// aapt resource value: 0x7f06004f
			public const int closedTradeHeader = 2131099727;
			
			// aapt resource value: 0x7f06004e
			public const int closedTradesHr = 2131099726;
			
			// aapt resource value: 0x7f060050
			public const int closedTradesList = 2131099728;
			
			// aapt resource value: 0x7f060041
			public const int confirmationMessage = 2131099713;
			
			// aapt resource value: 0x7f060009
			public const int contactEmail = 2131099657;
			
			// aapt resource value: 0x7f060007
			public const int contactName = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int contactPhone = 2131099656;
			
			// aapt resource value: 0x7f06000d
			public const int contingentGuaranteedCheckBox = 2131099661;
			
			// aapt resource value: 0x7f060017
			public const int contingentLimitEditText = 2131099671;
			
			// aapt resource value: 0x7f06003d
			public const int contingentLimitTextView = 2131099709;
			
			// aapt resource value: 0x7f060015
			public const int contingentSectionTextView = 2131099669;
			
			// aapt resource value: 0x7f060016
			public const int contingentStopEditText = 2131099670;
			
			// aapt resource value: 0x7f06003c
			public const int contingentStopTextView = 2131099708;
			
			// aapt resource value: 0x7f06000c
			public const int currencySpinner = 2131099660;
			
			// aapt resource value: 0x7f06003a
			public const int currencyTextView = 2131099706;
			
			// aapt resource value: 0x7f06002c
			public const int demoLoginButton = 2131099692;
			
			// aapt resource value: 0x7f060046
			public const int editedContingentOrder = 2131099718;
			
			// aapt resource value: 0x7f060045
			public const int editedOrder = 2131099717;
			
			// aapt resource value: 0x7f060035
			public const int emptyElement = 2131099701;
			
			// aapt resource value: 0x7f060014
			public const int expiryButton = 2131099668;
			
			// aapt resource value: 0x7f060013
			public const int expiryTextView = 2131099667;
			
			// aapt resource value: 0x7f060002
			public const int filter50Items = 2131099650;
			
			// aapt resource value: 0x7f060001
			public const int filter7Days = 2131099649;
			
			// aapt resource value: 0x7f060049
			public const int forceOpenCheckBox = 2131099721;
			
			// aapt resource value: 0x7f060025
			public const int guaranteedCheckBox = 2131099685;
			
			// aapt resource value: 0x7f06000a
			public const int levelEditText = 2131099658;
			
			// aapt resource value: 0x7f060039
			public const int levelTextView = 2131099705;
			
			// aapt resource value: 0x7f060048
			public const int limitDistanceEditText = 2131099720;
			
			// aapt resource value: 0x7f06004d
			public const int limitOrder = 2131099725;
			
			// aapt resource value: 0x7f060034
			public const int listView = 2131099700;
			
			// aapt resource value: 0x7f06002d
			public const int loginButton = 2131099693;
			
			// aapt resource value: 0x7f06002a
			public const int loginPassword = 2131099690;
			
			// aapt resource value: 0x7f06002b
			public const int loginRememberUsername = 2131099691;
			
			// aapt resource value: 0x7f060028
			public const int loginUsername = 2131099688;
			
			// aapt resource value: 0x7f060026
			public const int logo = 2131099686;
			
			// aapt resource value: 0x7f060038
			public const int marketBuySell = 2131099704;
			
			// aapt resource value: 0x7f06001d
			public const int marketName = 2131099677;
			
			// aapt resource value: 0x7f060036
			public const int marketsAutoComplete = 2131099702;
			
			// aapt resource value: 0x7f060051
			public const int menuHome = 2131099729;
			
			// aapt resource value: 0x7f060056
			public const int menuMarketInfo = 2131099734;
			
			// aapt resource value: 0x7f060052
			public const int menuMarkets = 2131099730;
			
			// aapt resource value: 0x7f060055
			public const int menuOrders = 2131099733;
			
			// aapt resource value: 0x7f060054
			public const int menuPositions = 2131099732;
			
			// aapt resource value: 0x7f060053
			public const int menuWatchlists = 2131099731;
			
			// aapt resource value: 0x7f060043
			public const int okButton = 2131099715;
			
			// aapt resource value: 0x7f06004b
			public const int openedTrade = 2131099723;
			
			// aapt resource value: 0x7f060012
			public const int orderButton = 2131099666;
			
			// aapt resource value: 0x7f060044
			public const int orderEditingRejection = 2131099716;
			
			// aapt resource value: 0x7f060022
			public const int orderLevel = 2131099682;
			
			// aapt resource value: 0x7f06003e
			public const int orderPlacedRejection = 2131099710;
			
			// aapt resource value: 0x7f060021
			public const int orderStake = 2131099681;
			
			// aapt resource value: 0x7f060020
			public const int orderStatusIcon = 2131099680;
			
			// aapt resource value: 0x7f060023
			public const int orderType = 2131099683;
			
			// aapt resource value: 0x7f060040
			public const int placedContingentOrder = 2131099712;
			
			// aapt resource value: 0x7f06003f
			public const int placedOrder = 2131099711;
			
			// aapt resource value: 0x7f06000b
			public const int quantityEditText = 2131099659;
			
			// aapt resource value: 0x7f06003b
			public const int quantityTextView = 2131099707;
			
			// aapt resource value: 0x7f060042
			public const int rejectionMessage = 2131099714;
			
			// aapt resource value: 0x7f06002e
			public const int sellButton = 2131099694;
			
			// aapt resource value: 0x7f06001c
			public const int statusIcon = 2131099676;
			
			// aapt resource value: 0x7f060047
			public const int stopDistanceEditText = 2131099719;
			
			// aapt resource value: 0x7f06004c
			public const int stopOrder = 2131099724;
			
			// aapt resource value: 0x7f060029
			public const int textViewPassword = 2131099689;
			
			// aapt resource value: 0x7f060027
			public const int textViewUserName = 2131099687;
			
			// aapt resource value: 0x7f060018
			public const int tradeButton = 2131099672;
			
			// aapt resource value: 0x7f06001a
			public const int tradeConfirmationField = 2131099674;
			
			// aapt resource value: 0x7f06001b
			public const int tradeConfirmationValue = 2131099675;
			
			// aapt resource value: 0x7f06004a
			public const int tradeRejection = 2131099722;
			
			// aapt resource value: 0x7f060024
			public const int tradeStatusIcon = 2131099684;
			
			// aapt resource value: 0x7f060019
			public const int tradingStateIcon = 2131099673;
			
			// aapt resource value: 0x7f06000e
			public const int trailingCheckBox = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int trailingStep = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int trailingStepEditText = 2131099664;
			
			// aapt resource value: 0x7f060057
			public const int newDeal = 2131099735;
			
			// aapt resource value: 0x7f060058
			public const int newWorkingOrder = 2131099736;
			
			// aapt resource value: 0x7f060059
			public const int history = 2131099737;
			
			// aapt resource value: 0x7f06005a
			public const int share = 2131099738;
			
			// aapt resource value: 0x7f06005b
			public const int favoriteMarket = 2131099739;
			
			// aapt resource value: 0x7f06005c
			public const int newsHeadline = 2131099740;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f070000
			public const int Price_Update_Frequency_Millis = 2131165184;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int AccountHistoryView = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int AccountResources = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int AccountSelectView = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int AccountView = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int ContactDetailsView = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int EditedContingentOrder = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int EditedOrder = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int EditLinkedOrderView = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int EditOrderView = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int EditTradeView = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int item_AccountHistory = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int item_ClosedTrade = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int item_Confirmation = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int item_Currency = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int item_FinancialProfileBand = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int item_Market = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int item_MarketSearchResult = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int item_MenuItem = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int item_Order = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int item_Trade = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int item_TradeDetails = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int LimitOrder = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int LinkedOrderBookingRequestView = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int LoginView = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int MainMenuView = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int MarketBuySell = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int MarketChartView = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int MarketInfoView = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int MarketListsView = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int MarketListView = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int MarketSearchView = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int OpenedTrade = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int OrderBookingRequestView = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int OrderBookingResponseView = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int OrderCancellingResponseView = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int OrderEditingResponseView = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int OrdersView = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int PlacedContingentOrder = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int PlacedOrder = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int spinner_Currency = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int SplashScreen = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int StopOrder = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int TradeBookingRequestView = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int TradeBookingResponseView = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int TradesView = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int TradingView = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int DropDownItem_SimpleDropDownItem1Line = 2130903086;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f0a0000
			public const int MainMenu = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int TradingMenu = 2131361793;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f08003f
			public const int Account_History = 2131230783;
			
			// aapt resource value: 0x7f08003e
			public const int Account_Switch = 2131230782;
			
			// aapt resource value: 0x7f08003d
			public const int Account_Title = 2131230781;
			
			// aapt resource value: 0x7f08001c
			public const int AccountResources_Cash = 2131230748;
			
			// aapt resource value: 0x7f08001f
			public const int AccountResources_Margin = 2131230751;
			
			// aapt resource value: 0x7f08001e
			public const int AccountResources_PnL = 2131230750;
			
			// aapt resource value: 0x7f08001d
			public const int AccountResources_Total = 2131230749;
			
			// aapt resource value: 0x7f08000d
			public const int AccountSelect_CFD = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int AccountSelect_Spreadbet = 2131230734;
			
			// aapt resource value: 0x7f08000c
			public const int AccountSelect_Title = 2131230732;
			
			// aapt resource value: 0x7f080079
			public const int BuySell_Buy = 2131230841;
			
			// aapt resource value: 0x7f08007b
			public const int BuySell_Change = 2131230843;
			
			// aapt resource value: 0x7f08007c
			public const int BuySell_High = 2131230844;
			
			// aapt resource value: 0x7f08007d
			public const int BuySell_Low = 2131230845;
			
			// aapt resource value: 0x7f08007a
			public const int BuySell_Sell = 2131230842;
			
			// aapt resource value: 0x7f080088
			public const int Confirmation_Buy = 2131230856;
			
			// aapt resource value: 0x7f080096
			public const int Confirmation_Closed = 2131230870;
			
			// aapt resource value: 0x7f080094
			public const int Confirmation_ClosedTrade = 2131230868;
			
			// aapt resource value: 0x7f080093
			public const int Confirmation_ContingentGuaranteed = 2131230867;
			
			// aapt resource value: 0x7f080092
			public const int Confirmation_ContingentLimit = 2131230866;
			
			// aapt resource value: 0x7f080091
			public const int Confirmation_ContingentStop = 2131230865;
			
			// aapt resource value: 0x7f080090
			public const int Confirmation_Expiry = 2131230864;
			
			// aapt resource value: 0x7f080084
			public const int Confirmation_Guaranteed = 2131230852;
			
			// aapt resource value: 0x7f08008f
			public const int Confirmation_Level = 2131230863;
			
			// aapt resource value: 0x7f08008b
			public const int Confirmation_Limit = 2131230859;
			
			// aapt resource value: 0x7f080083
			public const int Confirmation_Market = 2131230851;
			
			// aapt resource value: 0x7f08008e
			public const int Confirmation_No = 2131230862;
			
			// aapt resource value: 0x7f080082
			public const int Confirmation_Ok = 2131230850;
			
			// aapt resource value: 0x7f08009e
			public const int Confirmation_OrderCancelFailure = 2131230878;
			
			// aapt resource value: 0x7f08009d
			public const int Confirmation_OrderCancelSuccess = 2131230877;
			
			// aapt resource value: 0x7f08009c
			public const int Confirmation_OrderEditFailure = 2131230876;
			
			// aapt resource value: 0x7f08009b
			public const int Confirmation_OrderEditSuccess = 2131230875;
			
			// aapt resource value: 0x7f08009a
			public const int Confirmation_OrderFailure = 2131230874;
			
			// aapt resource value: 0x7f080099
			public const int Confirmation_OrderSuccess = 2131230873;
			
			// aapt resource value: 0x7f08007f
			public const int Confirmation_OrderTitle = 2131230847;
			
			// aapt resource value: 0x7f080095
			public const int Confirmation_PnL = 2131230869;
			
			// aapt resource value: 0x7f080086
			public const int Confirmation_Reference = 2131230854;
			
			// aapt resource value: 0x7f080097
			public const int Confirmation_Remaining = 2131230871;
			
			// aapt resource value: 0x7f080087
			public const int Confirmation_Sell = 2131230855;
			
			// aapt resource value: 0x7f080089
			public const int Confirmation_Stake = 2131230857;
			
			// aapt resource value: 0x7f08008a
			public const int Confirmation_Stop = 2131230858;
			
			// aapt resource value: 0x7f080081
			public const int Confirmation_TradeFailure = 2131230849;
			
			// aapt resource value: 0x7f080085
			public const int Confirmation_TradePrice = 2131230853;
			
			// aapt resource value: 0x7f080080
			public const int Confirmation_TradeSuccess = 2131230848;
			
			// aapt resource value: 0x7f08007e
			public const int Confirmation_TradeTitle = 2131230846;
			
			// aapt resource value: 0x7f08008c
			public const int Confirmation_Trailing = 2131230860;
			
			// aapt resource value: 0x7f080098
			public const int Confirmation_Type = 2131230872;
			
			// aapt resource value: 0x7f08008d
			public const int Confirmation_Yes = 2131230861;
			
			// aapt resource value: 0x7f0800ae
			public const int ContactDetails_ContactName = 2131230894;
			
			// aapt resource value: 0x7f0800af
			public const int ContactDetails_ContactPhone = 2131230895;
			
			// aapt resource value: 0x7f0800ad
			public const int ContactDetails_Title = 2131230893;
			
			// aapt resource value: 0x7f080007
			public const int Login_Button = 2131230727;
			
			// aapt resource value: 0x7f08000b
			public const int Login_Failed = 2131230731;
			
			// aapt resource value: 0x7f080009
			public const int Login_MissingPassword = 2131230729;
			
			// aapt resource value: 0x7f080008
			public const int Login_MissingUsername = 2131230728;
			
			// aapt resource value: 0x7f080005
			public const int Login_Password = 2131230725;
			
			// aapt resource value: 0x7f08000a
			public const int Login_Progress = 2131230730;
			
			// aapt resource value: 0x7f080006
			public const int Login_Remember = 2131230726;
			
			// aapt resource value: 0x7f080003
			public const int Login_Title = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int Login_Username = 2131230724;
			
			// aapt resource value: 0x7f080015
			public const int Main_Account = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int Main_ContactDetails = 2131230742;
			
			// aapt resource value: 0x7f080010
			public const int Main_Home = 2131230736;
			
			// aapt resource value: 0x7f080017
			public const int Main_Logout = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int Main_MarketInfo = 2131230744;
			
			// aapt resource value: 0x7f080011
			public const int Main_Markets = 2131230737;
			
			// aapt resource value: 0x7f080014
			public const int Main_Orders = 2131230740;
			
			// aapt resource value: 0x7f080013
			public const int Main_Positions = 2131230739;
			
			// aapt resource value: 0x7f08000f
			public const int Main_Title = 2131230735;
			
			// aapt resource value: 0x7f080012
			public const int Main_Watchlists = 2131230738;
			
			// aapt resource value: 0x7f080036
			public const int Market_AddToWatchlist = 2131230774;
			
			// aapt resource value: 0x7f080033
			public const int Market_Buy_Default = 2131230771;
			
			// aapt resource value: 0x7f080039
			public const int Market_CannotBookTrade = 2131230777;
			
			// aapt resource value: 0x7f08003b
			public const int Market_CannotBookTradeOrPlaceOrder = 2131230779;
			
			// aapt resource value: 0x7f08003a
			public const int Market_CannotPlaceOrder = 2131230778;
			
			// aapt resource value: 0x7f08003c
			public const int Market_CannotTradeViaApi = 2131230780;
			
			// aapt resource value: 0x7f080037
			public const int Market_Chart = 2131230775;
			
			// aapt resource value: 0x7f080035
			public const int Market_OrderTicket = 2131230773;
			
			// aapt resource value: 0x7f080038
			public const int Market_Removed = 2131230776;
			
			// aapt resource value: 0x7f080032
			public const int Market_Sell_Default = 2131230770;
			
			// aapt resource value: 0x7f080034
			public const int Market_TradeTicket = 2131230772;
			
			// aapt resource value: 0x7f0800a6
			public const int MarketInfo_BetPer = 2131230886;
			
			// aapt resource value: 0x7f0800a2
			public const int MarketInfo_ClosingTime = 2131230882;
			
			// aapt resource value: 0x7f0800a8
			public const int MarketInfo_GtdCharge = 2131230888;
			
			// aapt resource value: 0x7f0800a9
			public const int MarketInfo_GtdMinDistance = 2131230889;
			
			// aapt resource value: 0x7f0800a7
			public const int MarketInfo_GtdStops = 2131230887;
			
			// aapt resource value: 0x7f0800a0
			public const int MarketInfo_Hours = 2131230880;
			
			// aapt resource value: 0x7f0800aa
			public const int MarketInfo_MarginFactor = 2131230890;
			
			// aapt resource value: 0x7f0800ab
			public const int MarketInfo_MarginRequired = 2131230891;
			
			// aapt resource value: 0x7f0800a5
			public const int MarketInfo_MaximumStake = 2131230885;
			
			// aapt resource value: 0x7f0800a4
			public const int MarketInfo_MinimumStake = 2131230884;
			
			// aapt resource value: 0x7f0800a1
			public const int MarketInfo_OpeningTime = 2131230881;
			
			// aapt resource value: 0x7f0800ac
			public const int MarketInfo_Spread = 2131230892;
			
			// aapt resource value: 0x7f08009f
			public const int MarketInfo_Title = 2131230879;
			
			// aapt resource value: 0x7f0800a3
			public const int MarketInfo_Trading = 2131230883;
			
			// aapt resource value: 0x7f080019
			public const int MarketList_Bid = 2131230745;
			
			// aapt resource value: 0x7f08001b
			public const int MarketList_Change = 2131230747;
			
			// aapt resource value: 0x7f08001a
			public const int MarketList_Offer = 2131230746;
			
			// aapt resource value: 0x7f080066
			public const int Order_AddLinkedTitle = 2131230822;
			
			// aapt resource value: 0x7f080074
			public const int Order_AddOrder = 2131230836;
			
			// aapt resource value: 0x7f080064
			public const int Order_AddStandaloneTitle = 2131230820;
			
			// aapt resource value: 0x7f080073
			public const int Order_BuyOrder = 2131230835;
			
			// aapt resource value: 0x7f08006d
			public const int Order_CancelOrder = 2131230829;
			
			// aapt resource value: 0x7f080078
			public const int Order_Cancelled = 2131230840;
			
			// aapt resource value: 0x7f080070
			public const int Order_ContingentGuaranteed = 2131230832;
			
			// aapt resource value: 0x7f08006f
			public const int Order_ContingentLimit = 2131230831;
			
			// aapt resource value: 0x7f08006e
			public const int Order_ContingentStop = 2131230830;
			
			// aapt resource value: 0x7f080067
			public const int Order_EditLinkedTitle = 2131230823;
			
			// aapt resource value: 0x7f080075
			public const int Order_EditOrder = 2131230837;
			
			// aapt resource value: 0x7f080065
			public const int Order_EditStandaloneTitle = 2131230821;
			
			// aapt resource value: 0x7f080069
			public const int Order_Expiry = 2131230825;
			
			// aapt resource value: 0x7f080068
			public const int Order_InvalidLevel = 2131230824;
			
			// aapt resource value: 0x7f08006a
			public const int Order_Level = 2131230826;
			
			// aapt resource value: 0x7f08006c
			public const int Order_PlaceOrder = 2131230828;
			
			// aapt resource value: 0x7f080071
			public const int Order_Progress = 2131230833;
			
			// aapt resource value: 0x7f08006b
			public const int Order_Quantity = 2131230827;
			
			// aapt resource value: 0x7f080072
			public const int Order_SellOrder = 2131230834;
			
			// aapt resource value: 0x7f080076
			public const int Order_Type = 2131230838;
			
			// aapt resource value: 0x7f080077
			public const int Order_UntilCancelled = 2131230839;
			
			// aapt resource value: 0x7f080030
			public const int Orders_Buy = 2131230768;
			
			// aapt resource value: 0x7f08002e
			public const int Orders_Level = 2131230766;
			
			// aapt resource value: 0x7f080031
			public const int Orders_Sell = 2131230769;
			
			// aapt resource value: 0x7f08002d
			public const int Orders_Stake = 2131230765;
			
			// aapt resource value: 0x7f08002b
			public const int Orders_TitleLinked = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int Orders_TitleStandalone = 2131230764;
			
			// aapt resource value: 0x7f08002f
			public const int Orders_Type = 2131230767;
			
			// aapt resource value: 0x7f080028
			public const int Position_AddOrder = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int Position_Chart = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public const int Position_Closed = 2131230762;
			
			// aapt resource value: 0x7f080027
			public const int Position_Orders = 2131230759;
			
			// aapt resource value: 0x7f080026
			public const int Position_Title = 2131230758;
			
			// aapt resource value: 0x7f080024
			public const int Positions_Buy = 2131230756;
			
			// aapt resource value: 0x7f080023
			public const int Positions_PnL = 2131230755;
			
			// aapt resource value: 0x7f080021
			public const int Positions_Price = 2131230753;
			
			// aapt resource value: 0x7f080025
			public const int Positions_Sell = 2131230757;
			
			// aapt resource value: 0x7f080022
			public const int Positions_Stake = 2131230754;
			
			// aapt resource value: 0x7f080020
			public const int Positions_Title = 2131230752;
			
			// aapt resource value: 0x7f080000
			public const int Server_Address = 2131230720;
			
			// aapt resource value: 0x7f080002
			public const int Server_DefaultPassword = 2131230722;
			
			// aapt resource value: 0x7f080001
			public const int Server_DefaultUser = 2131230721;
			
			// aapt resource value: 0x7f080046
			public const int Trade_AddOrder = 2131230790;
			
			// aapt resource value: 0x7f080043
			public const int Trade_BuyTrade = 2131230787;
			
			// aapt resource value: 0x7f080041
			public const int Trade_CloseTitle = 2131230785;
			
			// aapt resource value: 0x7f080045
			public const int Trade_CloseTrade = 2131230789;
			
			// aapt resource value: 0x7f08004a
			public const int Trade_ClosingQuantity = 2131230794;
			
			// aapt resource value: 0x7f08004b
			public const int Trade_Currency = 2131230795;
			
			// aapt resource value: 0x7f080047
			public const int Trade_EditOrder = 2131230791;
			
			// aapt resource value: 0x7f08004c
			public const int Trade_Force = 2131230796;
			
			// aapt resource value: 0x7f08004e
			public const int Trade_Funds = 2131230798;
			
			// aapt resource value: 0x7f08004d
			public const int Trade_Guaranteed = 2131230797;
			
			// aapt resource value: 0x7f080056
			public const int Trade_InvalidQuantity = 2131230806;
			
			// aapt resource value: 0x7f080052
			public const int Trade_Limit = 2131230802;
			
			// aapt resource value: 0x7f080050
			public const int Trade_LimitDistance = 2131230800;
			
			// aapt resource value: 0x7f080048
			public const int Trade_Orders = 2131230792;
			
			// aapt resource value: 0x7f080044
			public const int Trade_PlaceTrade = 2131230788;
			
			// aapt resource value: 0x7f080055
			public const int Trade_Progress = 2131230805;
			
			// aapt resource value: 0x7f080049
			public const int Trade_Quantity = 2131230793;
			
			// aapt resource value: 0x7f080057
			public const int Trade_SelectBuySell = 2131230807;
			
			// aapt resource value: 0x7f080042
			public const int Trade_SellTrade = 2131230786;
			
			// aapt resource value: 0x7f080054
			public const int Trade_Step = 2131230804;
			
			// aapt resource value: 0x7f080051
			public const int Trade_Stop = 2131230801;
			
			// aapt resource value: 0x7f08004f
			public const int Trade_StopDistance = 2131230799;
			
			// aapt resource value: 0x7f080040
			public const int Trade_Title = 2131230784;
			
			// aapt resource value: 0x7f080053
			public const int Trade_Trailing = 2131230803;
			
			// aapt resource value: 0x7f080063
			public const int Validation_ExpiryMustBeInFuture = 2131230819;
			
			// aapt resource value: 0x7f080062
			public const int Validation_LevelCannotBeBetweenSpread = 2131230818;
			
			// aapt resource value: 0x7f080061
			public const int Validation_LevelMissing = 2131230817;
			
			// aapt resource value: 0x7f08005c
			public const int Validation_LimitDistanceTooSmall = 2131230812;
			
			// aapt resource value: 0x7f080059
			public const int Validation_QuantityLessThan = 2131230809;
			
			// aapt resource value: 0x7f080058
			public const int Validation_QuantityMissing = 2131230808;
			
			// aapt resource value: 0x7f08005a
			public const int Validation_QuantityMoreThan = 2131230810;
			
			// aapt resource value: 0x7f08005d
			public const int Validation_StopDistanceMissing = 2131230813;
			
			// aapt resource value: 0x7f08005e
			public const int Validation_StopDistanceMissingForTrailingStep = 2131230814;
			
			// aapt resource value: 0x7f08005b
			public const int Validation_StopDistanceTooSmall = 2131230811;
			
			// aapt resource value: 0x7f08005f
			public const int Validation_TrailingStepMustBeSmallerThanStop = 2131230815;
			
			// aapt resource value: 0x7f080060
			public const int Validation_TrailingStepTooSmall = 2131230816;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f090020
			public const int AccountSummaryElement = 2131296288;
			
			// aapt resource value: 0x7f090021
			public const int AccountSummaryLabel = 2131296289;
			
			// aapt resource value: 0x7f090022
			public const int AccountSummaryValue = 2131296290;
			
			// aapt resource value: 0x7f090014
			public const int BorderHR = 2131296276;
			
			// aapt resource value: 0x7f09000c
			public const int ConfirmationColumn = 2131296268;
			
			// aapt resource value: 0x7f09000f
			public const int ConfirmationElement = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int ConfirmationHeader = 2131296272;
			
			// aapt resource value: 0x7f09000d
			public const int ConfirmationHeaderColumn = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int ConfirmationValueColumn = 2131296270;
			
			// aapt resource value: 0x7f090025
			public const int DropDownElement = 2131296293;
			
			// aapt resource value: 0x7f090026
			public const int DropDownSelectedElement = 2131296294;
			
			// aapt resource value: 0x7f090024
			public const int EmptyListElement = 2131296292;
			
			// aapt resource value: 0x7f090008
			public const int FormElement = 2131296264;
			
			// aapt resource value: 0x7f09000b
			public const int FormHeader = 2131296267;
			
			// aapt resource value: 0x7f090009
			public const int FormLabel = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int FormLabelFirst = 2131296266;
			
			// aapt resource value: 0x7f090012
			public const int HR = 2131296274;
			
			// aapt resource value: 0x7f090007
			public const int HeaderElement = 2131296263;
			
			// aapt resource value: 0x7f090013
			public const int ListLikeHR = 2131296275;
			
			// aapt resource value: 0x7f090028
			public const int Logo = 2131296296;
			
			// aapt resource value: 0x7f090027
			public const int MarketStateIcon = 2131296295;
			
			// aapt resource value: 0x7f09001f
			public const int MenuIcon = 2131296287;
			
			// aapt resource value: 0x7f09001e
			public const int MenuIconSmall = 2131296286;
			
			// aapt resource value: 0x7f090017
			public const int MenuSubtitle = 2131296279;
			
			// aapt resource value: 0x7f090019
			public const int MenuSubtitleField = 2131296281;
			
			// aapt resource value: 0x7f09001b
			public const int MenuSubtitleFieldset = 2131296283;
			
			// aapt resource value: 0x7f09001c
			public const int MenuSubtitleFieldsetFirst = 2131296284;
			
			// aapt resource value: 0x7f09001d
			public const int MenuSubtitleFieldsetLast = 2131296285;
			
			// aapt resource value: 0x7f09001a
			public const int MenuSubtitleIcon = 2131296282;
			
			// aapt resource value: 0x7f090018
			public const int MenuSubtitleLabel = 2131296280;
			
			// aapt resource value: 0x7f090015
			public const int MenuTextElement = 2131296277;
			
			// aapt resource value: 0x7f090006
			public const int PropertyElement = 2131296262;
			
			// aapt resource value: 0x7f090011
			public const int RejectionHeader = 2131296273;
			
			// aapt resource value: 0x7f090023
			public const int RightButton = 2131296291;
			
			// aapt resource value: 0x7f090016
			public const int SmallMenuTextElement = 2131296278;
			
			// aapt resource value: 0x7f090001
			public const int SwanDefaultBaseTheme = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int SwanDefaultTheme = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int SwanDemoTheme = 2131296259;
			
			// aapt resource value: 0x7f090005
			public const int TextElement = 2131296261;
			
			// aapt resource value: 0x7f090000
			public const int Theme_Splash = 2131296256;
			
			// aapt resource value: 0x7f090004
			public const int TicketColumn = 2131296260;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] MvxBinding = new int[] {
					2130771968,
					2130771969};
			
			// aapt resource value: 0
			public const int MvxBinding_MvxBind = 0;
			
			// aapt resource value: 1
			public const int MvxBinding_MvxLang = 1;
			
			public static int[] MvxControl = new int[] {
					2130771970};
			
			// aapt resource value: 0
			public const int MvxControl_MvxTemplate = 0;
			
			public static int[] MvxImageView = new int[] {
					2130771973};
			
			// aapt resource value: 0
			public const int MvxImageView_MvxSource = 0;
			
			public static int[] MvxListView = new int[] {
					2130771971,
					2130771972};
			
			// aapt resource value: 1
			public const int MvxListView_MvxDropDownItemTemplate = 1;
			
			// aapt resource value: 0
			public const int MvxListView_MvxItemTemplate = 0;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
