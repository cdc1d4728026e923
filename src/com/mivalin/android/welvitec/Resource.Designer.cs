#pragma warning disable 1591

namespace com.mivalin.android.welvitec
{
	public partial class Resource
	{
		
		public partial class String
		{
			
			public const int abc_action_bar_home_description = 2131624178;
			
			public const int abc_action_bar_up_description = 2131624179;
			
			public const int abc_action_menu_overflow_description = 2131624180;
			
			public const int abc_action_mode_done = 2131624181;
			
			public const int abc_activitychooserview_choose_application = 2131624183;
			
			public const int abc_activity_chooser_view_see_all = 2131624182;
			
			public const int abc_capital_off = 2131624184;
			
			public const int abc_capital_on = 2131624185;
			
			public const int abc_font_family_body_1_material = 2131624186;
			
			public const int abc_font_family_body_2_material = 2131624187;
			
			public const int abc_font_family_button_material = 2131624188;
			
			public const int abc_font_family_caption_material = 2131624189;
			
			public const int abc_font_family_display_1_material = 2131624190;
			
			public const int abc_font_family_display_2_material = 2131624191;
			
			public const int abc_font_family_display_3_material = 2131624192;
			
			public const int abc_font_family_display_4_material = 2131624193;
			
			public const int abc_font_family_headline_material = 2131624194;
			
			public const int abc_font_family_menu_material = 2131624195;
			
			public const int abc_font_family_subhead_material = 2131624196;
			
			public const int abc_font_family_title_material = 2131624197;
			
			public const int abc_menu_alt_shortcut_label = 2131624198;
			
			public const int abc_menu_ctrl_shortcut_label = 2131624199;
			
			public const int abc_menu_delete_shortcut_label = 2131624200;
			
			public const int abc_menu_enter_shortcut_label = 2131624201;
			
			public const int abc_menu_function_shortcut_label = 2131624202;
			
			public const int abc_menu_meta_shortcut_label = 2131624203;
			
			public const int abc_menu_shift_shortcut_label = 2131624204;
			
			public const int abc_menu_space_shortcut_label = 2131624205;
			
			public const int abc_menu_sym_shortcut_label = 2131624206;
			
			public const int abc_prepend_shortcut_label = 2131624207;
			
			public const int abc_search_hint = 2131624208;
			
			public const int abc_searchview_description_clear = 2131624209;
			
			public const int abc_searchview_description_query = 2131624210;
			
			public const int abc_searchview_description_search = 2131624211;
			
			public const int abc_searchview_description_submit = 2131624212;
			
			public const int abc_searchview_description_voice = 2131624213;
			
			public const int abc_shareactionprovider_share_with = 2131624214;
			
			public const int abc_shareactionprovider_share_with_application = 2131624215;
			
			public const int abc_toolbar_collapse_description = 2131624216;
			
			public const int activeOrdersNumber = 2131624217;
			
			public const int admin = 2131624218;
			
			public const int adminLogin = 2131624219;
			
			public const int adminModeIndicator = 2131624220;
			
			public const int adminOrderStatusTabCustomerTrustLevel = 2131624221;
			
			public const int adminOrderStatusTabOrderRiskScore = 2131624222;
			
			public const int adminOrderStatusTabOrderScore = 2131624223;
			
			public const int adminProductsPerPackage = 2131624224;
			
			public const int adminProductsPerUnit = 2131624225;
			
			public const int adminStatusTrustLabel_average = 2131624226;
			
			public const int adminStatusTrustLabel_excellent = 2131624227;
			
			public const int adminStatusTrustLabel_good = 2131624228;
			
			public const int adminStatusTrustLabel_newuser = 2131624229;
			
			public const int adminStatusTrustLabel_poor = 2131624230;
			
			public const int adminStatusTrustLabel_tracked = 2131624231;
			
			public const int adminStatusUnreliableSubTitle = 2131624232;
			
			public const int adminStatusUnreliableTitle = 2131624233;
			
			public const int adminStoreSelection = 2131624234;
			
			public const int admin_list_transaction = 2131624235;
			
			public const int ageRestriction = 2131624236;
			
			public const int ageRestrictionTag = 2131624237;
			
			public const int ageRestriction_Text = 2131624238;
			
			public const int ageRestriction_Text2 = 2131624239;
			
			public const int ageRestriction_Title = 2131624240;
			
			public const int ageRestriction_Title2 = 2131624241;
			
			public const int apkLink = 2131624242;
			
			public const int appbar_scrolling_view_behavior = 2131624244;
			
			public const int approvalGranted = 2131624245;
			
			public const int approvalOrderId = 2131624246;
			
			public const int approvalRequired = 2131624247;
			
			public const int approve = 2131624248;
			
			public const int approved = 2131624249;
			
			public const int app_name = 2131624243;
			
			public const int attention = 2131624250;
			
			public const int awaiting = 2131624251;
			
			public const int back = 2131624252;
			
			public const int bagsDone = 2131624253;
			
			public const int BagsTitle = 2131623936;
			
			public const int barcode = 2131624254;
			
			public const int baseLangApprove = 2131624255;
			
			public const int baseLangClose = 2131624256;
			
			public const int baseLangEula = 2131624257;
			
			public const int baseLangExit = 2131624258;
			
			public const int basket = 2131624259;
			
			public const int bluetoothChooserInstructionDisabled = 2131624260;
			
			public const int bluetoothChooserInstructionNoItems = 2131624261;
			
			public const int bluetoothChooserInstructionNoItemsScan = 2131624262;
			
			public const int bluetoothChooserRescan = 2131624263;
			
			public const int bluetoothChooserSubtitle = 2131624264;
			
			public const int bluetoothChooserSubtitleNoItems = 2131624265;
			
			public const int bluetoothChooserSubtitleScanning = 2131624266;
			
			public const int bluetoothChooserTitle = 2131624267;
			
			public const int bluetoothOff = 2131624268;
			
			public const int bottom_sheet_behavior = 2131624269;
			
			public const int build = 2131624270;
			
			public const int c00001 = 2131624271;
			
			public const int c00003 = 2131624272;
			
			public const int c00004 = 2131624273;
			
			public const int c00006 = 2131624274;
			
			public const int c00008 = 2131624275;
			
			public const int c00009 = 2131624276;
			
			public const int c00016 = 2131624277;
			
			public const int c00021 = 2131624278;
			
			public const int c00022 = 2131624279;
			
			public const int c00040 = 2131624280;
			
			public const int c00105 = 2131624281;
			
			public const int c00113 = 2131624282;
			
			public const int c00114 = 2131624283;
			
			public const int c00155 = 2131624284;
			
			public const int c00156 = 2131624285;
			
			public const int c00157 = 2131624286;
			
			public const int c00160 = 2131624287;
			
			public const int c5100 = 2131624288;
			
			public const int c99999 = 2131624289;
			
			public const int cameraScanner = 2131624290;
			
			public const int cancel = 2131624291;
			
			public const int cancelBtn = 2131624292;
			
			public const int cancelBtn_90002 = 2131624293;
			
			public const int cancelBtn_99401 = 2131624294;
			
			public const int cancelBtn_99904 = 2131624295;
			
			public const int cart = 2131624296;
			
			public const int cartTypeId = 2131624297;
			
			public const int changePass = 2131624298;
			
			public const int changeServer = 2131624299;
			
			public const int character_counter_content_description = 2131624300;
			
			public const int character_counter_pattern = 2131624301;
			
			public const int checkingApproval = 2131624302;
			
			public const int checkoutSuccessful = 2131624303;
			
			public const int close = 2131624304;
			
			public const int closeApp = 2131624305;
			
			public const int com_crashlytics_android_build_id = 2131624306;
			
			public const int confirm = 2131624307;
			
			public const int continueButton = 2131624308;
			
			public const int cradleNum = 2131624309;
			
			public const int cradleNumHint = 2131624310;
			
			public const int cradleRegistrationInvalidStoreError = 2131624311;
			
			public const int cradleRegistrationNoStoreError = 2131624312;
			
			public const int cradleRegistrationNoWallsError = 2131624313;
			
			public const int cradleRegistrationTitle = 2131624314;
			
			public const int currency = 2131624315;
			
			public const int customerNotFoundRestriction_Text = 2131624316;
			
			public const int customerNotFoundRestriction_Title = 2131624317;
			
			public const int cvvHint = 2131624318;
			
			public const int decline = 2131624319;
			
			public const int delete = 2131624320;
			
			public const int departmentSaleLineTitle = 2131624321;
			
			public const int Description_10002 = 2131623937;
			
			public const int Description_10003 = 2131623938;
			
			public const int Description_10004 = 2131623939;
			
			public const int Description_101 = 2131623940;
			
			public const int Description_1011 = 2131623941;
			
			public const int Description_102 = 2131623942;
			
			public const int Description_105 = 2131623943;
			
			public const int Description_107 = 2131623944;
			
			public const int Description_108 = 2131623945;
			
			public const int Description_109 = 2131623946;
			
			public const int Description_110 = 2131623947;
			
			public const int Description_111 = 2131623948;
			
			public const int Description_113 = 2131623949;
			
			public const int Description_114 = 2131623950;
			
			public const int Description_115 = 2131623951;
			
			public const int Description_116 = 2131623952;
			
			public const int Description_118 = 2131623953;
			
			public const int Description_120 = 2131623954;
			
			public const int Description_203 = 2131623955;
			
			public const int Description_204 = 2131623956;
			
			public const int Description_205 = 2131623957;
			
			public const int Description_206 = 2131623958;
			
			public const int Description_207 = 2131623959;
			
			public const int Description_208 = 2131623960;
			
			public const int Description_209 = 2131623961;
			
			public const int Description_210 = 2131623962;
			
			public const int Description_211 = 2131623963;
			
			public const int Description_214 = 2131623964;
			
			public const int Description_219 = 2131623965;
			
			public const int Description_220 = 2131623966;
			
			public const int Description_221 = 2131623967;
			
			public const int Description_226 = 2131623968;
			
			public const int Description_227 = 2131623969;
			
			public const int Description_30002 = 2131623970;
			
			public const int Description_30003 = 2131623971;
			
			public const int Description_30004 = 2131623972;
			
			public const int Description_30005 = 2131623973;
			
			public const int Description_30006 = 2131623974;
			
			public const int Description_30007 = 2131623975;
			
			public const int Description_30008 = 2131623976;
			
			public const int Description_30009 = 2131623977;
			
			public const int Description_30010 = 2131623978;
			
			public const int Description_30011 = 2131623979;
			
			public const int Description_30012 = 2131623980;
			
			public const int Description_301 = 2131623981;
			
			public const int Description_304 = 2131623982;
			
			public const int Description_305 = 2131623983;
			
			public const int Description_307 = 2131623984;
			
			public const int Description_308 = 2131623985;
			
			public const int Description_309 = 2131623986;
			
			public const int Description_310 = 2131623987;
			
			public const int Description_311 = 2131623988;
			
			public const int Description_312 = 2131623989;
			
			public const int Description_314 = 2131623990;
			
			public const int Description_315 = 2131623991;
			
			public const int Description_316 = 2131623992;
			
			public const int Description_317 = 2131623993;
			
			public const int Description_318 = 2131623994;
			
			public const int Description_320 = 2131623995;
			
			public const int Description_321 = 2131623996;
			
			public const int Description_322 = 2131623997;
			
			public const int Description_40002 = 2131623998;
			
			public const int Description_40007 = 2131623999;
			
			public const int Description_40008 = 2131624000;
			
			public const int Description_40010 = 2131624001;
			
			public const int Description_40011 = 2131624002;
			
			public const int Description_40014 = 2131624003;
			
			public const int Description_402 = 2131624004;
			
			public const int Description_403 = 2131624005;
			
			public const int Description_408 = 2131624006;
			
			public const int Description_413 = 2131624007;
			
			public const int Description_414 = 2131624008;
			
			public const int Description_415 = 2131624009;
			
			public const int Description_416 = 2131624010;
			
			public const int Description_50004 = 2131624011;
			
			public const int Description_50007 = 2131624012;
			
			public const int Description_50008 = 2131624013;
			
			public const int Description_60001 = 2131624014;
			
			public const int Description_60002 = 2131624015;
			
			public const int Description_60003 = 2131624016;
			
			public const int Description_601 = 2131624017;
			
			public const int Description_603 = 2131624018;
			
			public const int Description_606 = 2131624019;
			
			public const int Description_70001 = 2131624020;
			
			public const int Description_701 = 2131624021;
			
			public const int Description_80001 = 2131624022;
			
			public const int Description_90000 = 2131624023;
			
			public const int Description_90001 = 2131624024;
			
			public const int Description_90002 = 2131624025;
			
			public const int Description_901 = 2131624026;
			
			public const int Description_902 = 2131624027;
			
			public const int Description_904 = 2131624028;
			
			public const int Description_905 = 2131624029;
			
			public const int Description_906 = 2131624030;
			
			public const int Description_907 = 2131624031;
			
			public const int Description_909 = 2131624032;
			
			public const int Description_91001 = 2131624033;
			
			public const int Description_999 = 2131624034;
			
			public const int Description_99901 = 2131624035;
			
			public const int Description_99902 = 2131624036;
			
			public const int Description_99903 = 2131624037;
			
			public const int Description_99904 = 2131624038;
			
			public const int digitalInvoiceBackToMainButton = 2131624322;
			
			public const int digitalInvoiceCustomerDetails = 2131624323;
			
			public const int digitalInvoiceEmailError = 2131624324;
			
			public const int digitalInvoiceEmailPlaceholder = 2131624325;
			
			public const int digitalInvoiceFullNamePlaceholder = 2131624326;
			
			public const int digitalInvoiceSocialSecPlaceholder = 2131624327;
			
			public const int digitalInvoiceSocialSecurityError = 2131624328;
			
			public const int digitalWalletHeader = 2131624329;
			
			public const int digitalWalletPayNow = 2131624330;
			
			public const int digitalWalletPendingPayment = 2131624331;
			
			public const int digitalWalletSubtitle = 2131624332;
			
			public const int discountText = 2131624333;
			
			public const int done = 2131624334;
			
			public const int doneOverlay = 2131624335;
			
			public const int dotsMenuEditList = 2131624336;
			
			public const int editOrder = 2131624337;
			
			public const int editOwnedBags = 2131624338;
			
			public const int emailAddressPattern = 2131624339;
			
			public const int enterEmailDescription = 2131624340;
			
			public const int enterMemberCard = 2131624341;
			
			public const int enterPassword = 2131624342;
			
			public const int errorCode = 2131624343;
			
			public const int errorItemListCloseText = 2131624344;
			
			public const int errorOfflineListBarcodeText = 2131624345;
			
			public const int errorOfflineListErrorText = 2131624346;
			
			public const int errorOfflineListSubtitleText = 2131624347;
			
			public const int errorOfflineListTitleText = 2131624348;
			
			public const int eula = 2131624349;
			
			public const int ewps = 2131624350;
			
			public const int ewpsAndGuessMissingCategory = 2131624351;
			
			public const int ewpsAndGuessText1 = 2131624352;
			
			public const int ewpsAndGuessText2 = 2131624353;
			
			public const int ewpsText1 = 2131624354;
			
			public const int ewpsText2 = 2131624355;
			
			public const int ewpsTextApproachAttendant = 2131624356;
			
			public const int existingPass = 2131624357;
			
			public const int exit = 2131624358;
			
			public const int exitEditMode = 2131624359;
			
			public const int expiryHint = 2131624360;
			
			public const int fab_transformation_scrim_behavior = 2131624361;
			
			public const int fab_transformation_sheet_behavior = 2131624362;
			
			public const int feedback = 2131624363;
			
			public const int fifth = 2131624364;
			
			public const int filterAll = 2131624365;
			
			public const int filterCancelled = 2131624366;
			
			public const int filteredOrdersNumber = 2131624374;
			
			public const int filterFailedValidation = 2131624367;
			
			public const int filterInProgress = 2131624368;
			
			public const int filterLocked = 2131624369;
			
			public const int filterPaid = 2131624370;
			
			public const int filterPendingApproval = 2131624371;
			
			public const int filterPendingPayment = 2131624372;
			
			public const int filterValidated = 2131624373;
			
			public const int finish = 2131624375;
			
			public const int finishBtn = 2131624376;
			
			public const int first = 2131624377;
			
			public const int formattableWeight = 2131624378;
			
			public const int fourth = 2131624380;
			
			public const int goToIntervention = 2131624381;
			
			public const int gotopos = 2131624383;
			
			public const int goToSettings = 2131624382;
			
			public const int guessedItemAlreadyScanned = 2131624384;
			
			public const int hello = 2131624385;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131624386;
			
			public const int historicalTransactionAmount = 2131624387;
			
			public const int historicalTransactionDate = 2131624388;
			
			public const int historicalTransactionId = 2131624389;
			
			public const int history = 2131624390;
			
			public const int id = 2131624391;
			
			public const int initializing = 2131624392;
			
			public const int internalError = 2131624393;
			
			public const int interventionDoneButton = 2131624394;
			
			public const int interventions = 2131624395;
			
			public const int invoice = 2131624396;
			
			public const int invoiceShareExtraText = 2131624397;
			
			public const int ipAddressHint = 2131624398;
			
			public const int isLtr = 2131624399;
			
			public const int itemExpiredRestriction_Text = 2131624400;
			
			public const int itemExpiredRestriction_Title = 2131624401;
			
			public const int itemInfoAvgWeight = 2131624402;
			
			public const int itemInfoNumberOfSamples = 2131624403;
			
			public const int itemInfoReliabilityScore = 2131624404;
			
			public const int itemInfoScannedBarcode = 2131624406;
			
			public const int itemInfoSTD = 2131624405;
			
			public const int itemLimitRestriction = 2131624407;
			
			public const int itemNotFoundRestriction_Text = 2131624408;
			
			public const int itemNotFoundRestriction_Title = 2131624409;
			
			public const int itemUnknownErrorRestriction_Text = 2131624410;
			
			public const int itemUnknownErrorRestriction_Title = 2131624411;
			
			public const int ItemWeightMissing = 2131624039;
			
			public const int ItemWeightMissingValidationOverWeight = 2131624040;
			
			public const int ItemWeightMissingValidationUnderWeight = 2131624041;
			
			public const int itemWeightMissing_Text = 2131624412;
			
			public const int itemWeightMissing_Title = 2131624413;
			
			public const int language = 2131624414;
			
			public const int laserScanner = 2131624415;
			
			public const int lastCard = 2131624416;
			
			public const int macCountry = 2131624417;
			
			public const int manageBaskets = 2131624418;
			
			public const int manageCarts = 2131624419;
			
			public const int manualBarcodeEnterPlaceHolder = 2131624420;
			
			public const int manualBarcodeTitle = 2131624421;
			
			public const int manualDepartmentChange = 2131624422;
			
			public const int manualDepartmentPricePlaceHolder = 2131624423;
			
			public const int manualDepartmentSearchPlaceHolder = 2131624424;
			
			public const int manualDepartmentTitle = 2131624425;
			
			public const int marketingOfferDescription = 2131624426;
			
			public const int memberCard = 2131624427;
			
			public const int metroBoxRestriction = 2131624428;
			
			public const int mobilePayment = 2131624429;
			
			public const int more_than_one_code = 2131624430;
			
			public const int mtrl_chip_close_icon_content_description = 2131624431;
			
			public const int multiItems = 2131624432;
			
			public const int multipleCartsContinue = 2131624434;
			
			public const int multiUnits = 2131624433;
			
			public const int myOrders = 2131624435;
			
			public const int newOrder = 2131624436;
			
			public const int newPass = 2131624437;
			
			public const int newPassMandatory = 2131624438;
			
			public const int next = 2131624439;
			
			public const int no = 2131624440;
			
			public const int NoCartWeight = 2131624042;
			
			public const int noInterventions = 2131624441;
			
			public const int noOrdersFound = 2131624442;
			
			public const int notReliable = 2131624443;
			
			public const int numberHint = 2131624444;
			
			public const int numberOfItems = 2131624445;
			
			public const int offline = 2131624446;
			
			public const int offlineInternalError = 2131624447;
			
			public const int offlineModeDetectionText = 2131624448;
			
			public const int Okay = 2131624043;
			
			public const int okBtn = 2131624449;
			
			public const int okBtnReload = 2131624450;
			
			public const int okBtnUserRecovery = 2131624451;
			
			public const int okBtn_99401 = 2131624452;
			
			public const int okBtn_99904 = 2131624453;
			
			public const int online = 2131624454;
			
			public const int order = 2131624456;
			
			public const int orderId = 2131624457;
			
			public const int orderingInactive = 2131624459;
			
			public const int orderListSearchHint = 2131624458;
			
			public const int orders = 2131624460;
			
			public const int orUsePreviousCard = 2131624455;
			
			public const int @override = 2131624461;
			
			public const int overrideValidation = 2131624462;
			
			public const int ownedBagsInstructionText = 2131624463;
			
			public const int ownedBagsInstructionTextAdmin = 2131624464;
			
			public const int packageItemMultiPackages = 2131624465;
			
			public const int packageItemSinglePackage = 2131624466;
			
			public const int packageItemUnits = 2131624467;
			
			public const int packageRestriction_Text = 2131624468;
			
			public const int packageRestriction_Title = 2131624469;
			
			public const int paid = 2131624470;
			
			public const int paidViewBackToMainMenu = 2131624471;
			
			public const int PassChangedSuccess = 2131624044;
			
			public const int PassExistingIncorrect = 2131624045;
			
			public const int PassExistingMandatory = 2131624046;
			
			public const int PassMismatch = 2131624047;
			
			public const int PassNewMandatory = 2131624048;
			
			public const int PassRepeatMandatory = 2131624049;
			
			public const int password_toggle_content_description = 2131624472;
			
			public const int path_password_eye = 2131624473;
			
			public const int path_password_eye_mask_strike_through = 2131624474;
			
			public const int path_password_eye_mask_visible = 2131624475;
			
			public const int path_password_strike_through = 2131624476;
			
			public const int pay = 2131624477;
			
			public const int paymentBrand = 2131624479;
			
			public const int paymentOptionAlipay = 2131624480;
			
			public const int paymentOptionCashier = 2131624481;
			
			public const int paymentOptionCreditCard = 2131624482;
			
			public const int paymentOptionICBC = 2131624483;
			
			public const int paymentOptionOTH = 2131624484;
			
			public const int PaymentOptionsChooseOptionText = 2131624050;
			
			public const int PaymentOptionsTitle = 2131624051;
			
			public const int paymentOptionWeChat = 2131624485;
			
			public const int paymentTotal = 2131624486;
			
			public const int paymentTowerFinishTitle = 2131624487;
			
			public const int paymentTowerFinishTitleHHD = 2131624488;
			
			public const int paymentTowerTitle = 2131624489;
			
			public const int paymentVerificationBackToMainScreen = 2131624490;
			
			public const int paymentVerificationSuccess = 2131624491;
			
			public const int paymentVerificationVerifying = 2131624492;
			
			public const int payStatus = 2131624478;
			
			public const int perUnit = 2131624493;
			
			public const int perWeightUnit = 2131624494;
			
			public const int pleaseCallAttendent = 2131624495;
			
			public const int posPaymentInstructionStep1Summary = 2131624496;
			
			public const int posPaymentInstructionStep1Title = 2131624497;
			
			public const int posPaymentInstructionStep2Summary = 2131624498;
			
			public const int posPaymentInstructionStep2Title = 2131624499;
			
			public const int posPaymentInstructionStep3Summary = 2131624500;
			
			public const int posPaymentInstructionStep3Title = 2131624501;
			
			public const int post = 2131624502;
			
			public const int pressAgain = 2131624503;
			
			public const int priceOverrideCurrentPriceTitle = 2131624504;
			
			public const int priceOverrideNewPriceTitle = 2131624505;
			
			public const int priceOverrideTitle = 2131624506;
			
			public const int privacyPolicy = 2131624507;
			
			public const int problematicItemsRestriction_Text = 2131624508;
			
			public const int problematicItemsRestriction_Title = 2131624509;
			
			public const int processing = 2131624510;
			
			public const int products = 2131624511;
			
			public const int productsRequireApproval = 2131624512;
			
			public const int productsTabSubmenuAlphabetically = 2131624513;
			
			public const int productsTabSubmenuReliability = 2131624514;
			
			public const int productsTabSubmenuScanOrder = 2131624515;
			
			public const int productsTabSubmenuTotalPrice = 2131624516;
			
			public const int promo = 2131624517;
			
			public const int proxyAddressHint = 2131624518;
			
			public const int rateAddComment = 2131624519;
			
			public const int rateBtn = 2131624520;
			
			public const int rateExperience = 2131624521;
			
			public const int rateNeverAskAgain = 2131624522;
			
			public const int rateNotNow = 2131624523;
			
			public const int rateTitle = 2131624524;
			
			public const int recalculating_prompt_text = 2131624525;
			
			public const int recommendedItems = 2131624526;
			
			public const int register = 2131624527;
			
			public const int registerMemberTitle = 2131624528;
			
			public const int releasing = 2131624529;
			
			public const int reliable = 2131624530;
			
			public const int removeCartCancel = 2131624531;
			
			public const int remove_cart_view_code = 2131624532;
			
			public const int repeatPass = 2131624533;
			
			public const int rescan = 2131624534;
			
			public const int resetOrder = 2131624535;
			
			public const int resetScale = 2131624536;
			
			public const int resetWave = 2131624537;
			
			public const int retailerDeepLink = 2131624538;
			
			public const int returnHandheldInstruction = 2131624539;
			
			public const int reward = 2131624540;
			
			public const int riskyItem_Text = 2131624541;
			
			public const int riskyItem_Title = 2131624542;
			
			public const int sampling = 2131624543;
			
			public const int samplingCartScanWeightTitle = 2131624544;
			
			public const int samplingChooserConnecting = 2131624545;
			
			public const int samplingChooserConnectionFailed = 2131624546;
			
			public const int samplingChosenItemAvg = 2131624547;
			
			public const int samplingChosenItemManualAddButton = 2131624548;
			
			public const int samplingChosenItemManualAddHint = 2131624549;
			
			public const int samplingChosenItemSamples = 2131624551;
			
			public const int samplingChosenItemSTD = 2131624550;
			
			public const int samplingItemAddSample = 2131624552;
			
			public const int samplingItemInstructionsTitle = 2131624553;
			
			public const int samplingItemNoSamples = 2131624554;
			
			public const int samplingItemScanAvgWeightTitle = 2131624555;
			
			public const int samplingItemScanSamplesTitle = 2131624556;
			
			public const int samplingItemScanUnknownCart = 2131624557;
			
			public const int samplingItemScanUnknownProduct = 2131624558;
			
			public const int samplingMainScanListHeaderTitle = 2131624559;
			
			public const int samplingMobileScaleEnterIp = 2131624560;
			
			public const int samplingOptionManual = 2131624561;
			
			public const int samplingOptionScale = 2131624562;
			
			public const int samplingOptionsChooseOptionText = 2131624563;
			
			public const int samplingOptionsHeaderTitle = 2131624564;
			
			public const int samplingSaveIpInfo = 2131624565;
			
			public const int samplingScaleConnecting = 2131624566;
			
			public const int samplingScaleConnectionError = 2131624567;
			
			public const int samplingScaleDisconnected = 2131624568;
			
			public const int samplingScaleResettingWeight = 2131624570;
			
			public const int samplingScaleResetWeight = 2131624569;
			
			public const int samplingScaleUnsupportedWeight = 2131624571;
			
			public const int samplingStoreSelectionEditTextHint = 2131624572;
			
			public const int samplingStoreSelectionTitle = 2131624573;
			
			public const int samplingWaveCurrentWeight = 2131624574;
			
			public const int samplingWaveDoneButton = 2131624575;
			
			public const int samplingWaveInstructions = 2131624576;
			
			public const int samplingWaveNewWeight = 2131624577;
			
			public const int save = 2131624578;
			
			public const int saveCardDetails = 2131624579;
			
			public const int scaleErrorOverWeight = 2131624580;
			
			public const int scaleErrorUnreachable = 2131624581;
			
			public const int scaleErrorZeroWeight = 2131624582;
			
			public const int ScaleNoWeight = 2131624052;
			
			public const int ScaleOverWeight = 2131624053;
			
			public const int ScaleUnderWeight = 2131624054;
			
			public const int ScaleZeroWeight = 2131624055;
			
			public const int scanBasket = 2131624583;
			
			public const int scanBoxCode = 2131624584;
			
			public const int scanCart = 2131624585;
			
			public const int scanCode = 2131624586;
			
			public const int scanMemberCard = 2131624587;
			
			public const int scanMultipleCartDone = 2131624588;
			
			public const int scanMultipleCartEditModeTitle = 2131624589;
			
			public const int scanningErrorsRestriction_Text = 2131624596;
			
			public const int scanningErrorsRestriction_Title = 2131624597;
			
			public const int scanYourMemberCard = 2131624590;
			
			public const int scan_cart_view_code = 2131624591;
			
			public const int scan_items_view_code = 2131624592;
			
			public const int scan_multiple_view_code = 2131624593;
			
			public const int scan_multiple_view_remove_all_carts = 2131624594;
			
			public const int scan_multiple_view_remove_code = 2131624595;
			
			public const int sclaeErrorUnstable = 2131624598;
			
			public const int search_menu_title = 2131624599;
			
			public const int second = 2131624600;
			
			public const int securityTag = 2131624601;
			
			public const int securityTagRestriction = 2131624602;
			
			public const int securityTagRestriction_Title = 2131624603;
			
			public const int selectProxy = 2131624604;
			
			public const int selectServer = 2131624605;
			
			public const int serverDev = 2131624606;
			
			public const int serverLocal = 2131624607;
			
			public const int serverProduction = 2131624608;
			
			public const int serverQa = 2131624609;
			
			public const int serverUat = 2131624610;
			
			public const int serviceInactive = 2131624611;
			
			public const int share = 2131624612;
			
			public const int shouldChangeEulaLanguage = 2131624613;
			
			public const int singleItem = 2131624614;
			
			public const int singleUnit = 2131624615;
			
			public const int sixth = 2131624616;
			
			public const int skip = 2131624617;
			
			public const int splitBill = 2131624619;
			
			public const int splitBilLDescription = 2131624618;
			
			public const int splitBillDoneButton = 2131624620;
			
			public const int splitBillEnabledText = 2131624621;
			
			public const int splitBillOrderHeaderCellTitle = 2131624622;
			
			public const int splitBillTitle = 2131624623;
			
			public const int starterSymbol = 2131624626;
			
			public const int startNewOrder = 2131624624;
			
			public const int startNewOrderText = 2131624625;
			
			public const int status = 2131624627;
			
			public const int status_bar_notification_info_overflow = 2131624628;
			
			public const int store = 2131624629;
			
			public const int storeName = 2131624630;
			
			public const int storeNameHint = 2131624631;
			
			public const int storeSelectionSearchHint = 2131624632;
			
			public const int storeUrl = 2131624633;
			
			public const int mivalin = 2131624634;
			
			public const int swapDevice = 2131624635;
			
			public const int switchScanner = 2131624636;
			
			public const int switchTo = 2131624637;
			
			public const int systemverify = 2131624638;
			
			public const int tasks = 2131624639;
			
			public const int taxExcludedText = 2131624640;
			
			public const int taxIncludedText = 2131624641;
			
			public const int termsAndConditions = 2131624642;
			
			public const int third = 2131624643;
			
			public const int Title_10002 = 2131624056;
			
			public const int Title_10003 = 2131624057;
			
			public const int Title_10004 = 2131624058;
			
			public const int Title_101 = 2131624059;
			
			public const int Title_1011 = 2131624060;
			
			public const int Title_102 = 2131624061;
			
			public const int Title_105 = 2131624062;
			
			public const int Title_106 = 2131624063;
			
			public const int Title_107 = 2131624064;
			
			public const int Title_108 = 2131624065;
			
			public const int Title_109 = 2131624066;
			
			public const int Title_110 = 2131624067;
			
			public const int Title_111 = 2131624068;
			
			public const int Title_113 = 2131624069;
			
			public const int Title_114 = 2131624070;
			
			public const int Title_115 = 2131624071;
			
			public const int Title_116 = 2131624072;
			
			public const int Title_118 = 2131624073;
			
			public const int Title_120 = 2131624074;
			
			public const int Title_20002 = 2131624075;
			
			public const int Title_20003 = 2131624076;
			
			public const int Title_202 = 2131624077;
			
			public const int Title_203 = 2131624078;
			
			public const int Title_204 = 2131624079;
			
			public const int Title_205 = 2131624080;
			
			public const int Title_206 = 2131624081;
			
			public const int Title_207 = 2131624082;
			
			public const int Title_208 = 2131624083;
			
			public const int Title_209 = 2131624084;
			
			public const int Title_210 = 2131624085;
			
			public const int Title_211 = 2131624086;
			
			public const int Title_214 = 2131624087;
			
			public const int Title_217 = 2131624088;
			
			public const int Title_219 = 2131624089;
			
			public const int Title_220 = 2131624090;
			
			public const int Title_221 = 2131624091;
			
			public const int Title_226 = 2131624092;
			
			public const int Title_227 = 2131624093;
			
			public const int Title_30001 = 2131624094;
			
			public const int Title_30003 = 2131624095;
			
			public const int Title_30004 = 2131624096;
			
			public const int Title_30005 = 2131624097;
			
			public const int Title_30006 = 2131624098;
			
			public const int Title_30007 = 2131624099;
			
			public const int Title_30008 = 2131624100;
			
			public const int Title_30009 = 2131624101;
			
			public const int Title_30010 = 2131624102;
			
			public const int Title_30011 = 2131624103;
			
			public const int Title_30012 = 2131624104;
			
			public const int Title_301 = 2131624105;
			
			public const int Title_304 = 2131624106;
			
			public const int Title_305 = 2131624107;
			
			public const int Title_307 = 2131624108;
			
			public const int Title_308 = 2131624109;
			
			public const int Title_309 = 2131624110;
			
			public const int Title_310 = 2131624111;
			
			public const int Title_311 = 2131624112;
			
			public const int Title_312 = 2131624113;
			
			public const int Title_314 = 2131624114;
			
			public const int Title_315 = 2131624115;
			
			public const int Title_316 = 2131624116;
			
			public const int Title_317 = 2131624117;
			
			public const int Title_318 = 2131624118;
			
			public const int Title_320 = 2131624119;
			
			public const int Title_321 = 2131624120;
			
			public const int Title_322 = 2131624121;
			
			public const int Title_40001 = 2131624122;
			
			public const int Title_40002 = 2131624123;
			
			public const int Title_40006 = 2131624124;
			
			public const int Title_40007 = 2131624125;
			
			public const int Title_40008 = 2131624126;
			
			public const int Title_40009 = 2131624127;
			
			public const int Title_40010 = 2131624128;
			
			public const int Title_40011 = 2131624129;
			
			public const int Title_40012 = 2131624130;
			
			public const int Title_40013 = 2131624131;
			
			public const int Title_40014 = 2131624132;
			
			public const int Title_401 = 2131624133;
			
			public const int Title_402 = 2131624134;
			
			public const int Title_403 = 2131624135;
			
			public const int Title_408 = 2131624136;
			
			public const int Title_413 = 2131624137;
			
			public const int Title_50001 = 2131624138;
			
			public const int Title_50002 = 2131624139;
			
			public const int Title_50003 = 2131624140;
			
			public const int Title_50004 = 2131624141;
			
			public const int Title_50005 = 2131624142;
			
			public const int Title_50006 = 2131624143;
			
			public const int Title_50007 = 2131624144;
			
			public const int Title_50008 = 2131624145;
			
			public const int Title_60001 = 2131624146;
			
			public const int Title_60002 = 2131624147;
			
			public const int Title_60003 = 2131624148;
			
			public const int Title_601 = 2131624149;
			
			public const int Title_603 = 2131624150;
			
			public const int Title_606 = 2131624151;
			
			public const int Title_70001 = 2131624152;
			
			public const int Title_701 = 2131624153;
			
			public const int Title_80001 = 2131624154;
			
			public const int Title_90000 = 2131624155;
			
			public const int Title_90001 = 2131624156;
			
			public const int Title_90002 = 2131624157;
			
			public const int Title_901 = 2131624158;
			
			public const int Title_902 = 2131624159;
			
			public const int Title_903 = 2131624160;
			
			public const int Title_904 = 2131624161;
			
			public const int Title_905 = 2131624162;
			
			public const int Title_906 = 2131624163;
			
			public const int Title_907 = 2131624164;
			
			public const int Title_909 = 2131624165;
			
			public const int Title_91001 = 2131624166;
			
			public const int Title_93001 = 2131624167;
			
			public const int Title_99401 = 2131624168;
			
			public const int Title_99801 = 2131624169;
			
			public const int Title_999 = 2131624170;
			
			public const int Title_99901 = 2131624171;
			
			public const int Title_99902 = 2131624172;
			
			public const int Title_99903 = 2131624173;
			
			public const int Title_99904 = 2131624174;
			
			public const int totalDeposit = 2131624644;
			
			public const int totalItems = 2131624645;
			
			public const int totalPriceTitle = 2131624646;
			
			public const int totalSum = 2131624647;
			
			public const int trackedShopper_Text = 2131624648;
			
			public const int trackedShopper_Title = 2131624649;
			
			public const int transactionCancelled = 2131624650;
			
			public const int transactionFailed = 2131624651;
			
			public const int transactionInProgress = 2131624652;
			
			public const int transactionLocked = 2131624653;
			
			public const int transactionNumber = 2131624654;
			
			public const int transactionPaid = 2131624655;
			
			public const int transactionPendingApproval = 2131624656;
			
			public const int transactionPendingPayment = 2131624657;
			
			public const int transactions = 2131624664;
			
			public const int transactionSuccess = 2131624658;
			
			public const int transactionValidated = 2131624659;
			
			public const int transactionValidationFailed = 2131624660;
			
			public const int transactionValidationOverweight = 2131624661;
			
			public const int transactionValidationUnderweight = 2131624662;
			
			public const int transaction_validation = 2131624663;
			
			public const int tryAgain = 2131624665;
			
			public const int underlayButtonOverridePrice = 2131624666;
			
			public const int underlayButtonRemove = 2131624667;
			
			public const int unit = 2131624668;
			
			public const int units = 2131624669;
			
			public const int Unknown = 2131624175;
			
			public const int unlock = 2131624670;
			
			public const int uom_gr = 2131624671;
			
			public const int uom_kg = 2131624672;
			
			public const int uom_lb = 2131624673;
			
			public const int updatingTotals = 2131624674;
			
			public const int useDifferentCardBtn = 2131624675;
			
			public const int usePrevCard = 2131624676;
			
			public const int validationOverrideReasonsSubTitle = 2131624677;
			
			public const int validationOverrideReasonsTitle = 2131624678;
			
			public const int ValidationOverWeight = 2131624176;
			
			public const int ValidationUnderWeight = 2131624177;
			
			public const int verification = 2131624679;
			
			public const int verifoneConnectionError = 2131624680;
			
			public const int verifoneRedirectUrl = 2131624681;
			
			public const int verify_multiple_view_code = 2131624682;
			
			public const int viewHistoricalTransactionText = 2131624683;
			
			public const int wallName = 2131624684;
			
			public const int wallNameHint = 2131624685;
			
			public const int waves = 2131624686;
			
			public const int weight = 2131624687;
			
			public const int yes = 2131624688;
			
			public const int zeroQuantityError = 2131624689;
		}
	}
}
#pragma warning restore 1591
