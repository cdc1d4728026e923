#pragma warning disable 1591

namespace com.mivalin.android.welvitec
{
	public partial class Resource
	{
		
		public partial class Attribute
		{
			
			public const int backgroundColor = 2130903100;
			public const int borderColor = 2130903115;
			public const int borderWidth = 2130903116;
			public const int checkBoxColor = 2130903151;
			public const int radius = 2130903457;
			public const int textColor = 2130903566;
			public const int textColorChecked = 2130903568;
			public const int textOff = 2130903572;
			public const int textOn = 2130903573;
			public const int textSize = 2130903574;
			public const int toggleCheckedBackgroundColor = 2130903597;
			
			private Attribute()
			{
			}
		}
		
		public partial class Color
		{
			
			public const int GrayedOut = 2131034112;
			public const int MainItemsMinusAndPlusButtonsColor = 2131034113;
			public const int MultipleCartsRowHighlightColor = 2131034114;
			public const int MultipleCartsRowRegularColor = 2131034115;
			public const int OrderStatusNotReliableTextColor = 2131034116;
			public const int OverridePriceUnderlayButtonColor = 2131034117;
			public const int bluetoothChooserRowConnectingTextColor = 2131034118;
			public const int bluetoothChooserRowFailedTextColor = 2131034119;
			public const int bluetoothChooserRowIconColor = 2131034120;
			public const int deleteItemButtonGradientEnd = 2131034121;
			public const int dotsMenuEnableColor = 2131034122;
			public const int errorSubtitlesColor = 2131034123;
			public const int itemRowExtraInfoLabelTextColor = 2131034124;
			public const int mainColor = 2131034125;
			public const int manualBarcodeButtonColorDisabled = 2131034126;
			public const int manualBarcodeChosenCellColor = 2131034127;
			public const int rateBtnBackground = 2131034128;
			public const int rateButton = 2131034129;
			public const int samplingCartDoneButtonBackgound = 2131034130;
			public const int samplingItemBarcodeColor = 2131034131;
			public const int samplingItemCellInfoColor = 2131034132;
			public const int samplingItemCellTextColor = 2131034133;
			public const int samplingOutlierColor = 2131034134;
			public const int scanAnimationColor = 2131034135;
			public const int storeInstructionImageColor = 2131034136;
			public const int toggleBackgroundColor = 2131034137;
			public const int toggleBorderColor = 2131034138;
			public const int toggleCheckedBackgroundColor = 2131034139;
			public const int toggleCheckedTextColor = 2131034140;
			public const int toggleTextColor = 2131034141;
			public const int topnav = 2131034142;
			
			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			
			public const int dotsMenuItemIconSize = 2131099648;
			public const int dotsMenuItemMargin = 2131099649;
			public const int dotsMenuItemTextSize = 2131099650;
			public const int eulaBottomButtonsHeight = 2131099651;
			public const int eulaTitleTextSize = 2131099652;
			public const int eulaTopHeight = 2131099653;
			public const int navbarTotaltemsInCartText = 2131099654;
			public const int textToggleBorderWidth = 2131099655;
			public const int textToggleRadius = 2131099656;
			public const int toggleTextSize = 2131099657;
			public const int validationOverrideCellHeight = 2131099658;
			
			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			
			public const int Add_Product = 2131165184;
			public const int CustomUserDialogErrorButtonBackground = 2131165185;
			public const int CustomUserDialogInfoButtonBackground = 2131165186;
			public const int CustomUserDialogWarningButtonBackground = 2131165187;
			public const int EditOrderIcon = 2131165188;
			public const int OfflineMode = 2131165189;
			public const int SwapDeviceIcon = 2131165190;
			public const int TrashCanSmall = 2131165191;
			public const int autocomplete_textview_border = 2131165192;
			public const int barcode_scan_black = 2131165193;
			public const int button_multicart_cancel_background_RTL = 2131165194;
			public const int cancelXbutton = 2131165195;
			public const int cart_with_bags = 2131165196;
			public const int delete_background_layout = 2131165197;
			public const int dialog_error = 2131165198;
			public const int ic_basket = 2131165199;
			public const int ic_cart = 2131165200;
			public const int ic_post = 2131165201;
			public const int ic_reset_scale = 2131165202;
			public const int ic_unlock = 2131165203;
			public const int info = 2131165204;
			public const int intervention_overlay_background = 2131165205;
			public const int itemNotReliableBackground = 2131165206;
			public const int layout_rounded_manual_done = 2131165207;
			public const int layout_rounded_manual_done_disabled = 2131165208;
			public const int main_menu = 2131165209;
			public const int manual_barcode_background = 2131165210;
			public const int menudots = 2131165211;
			public const int ok_cancel = 2131165212;
			public const int overridePriceIcon = 2131165213;
			public const int paymentTowerInstructionImage = 2131165214;
			public const int push = 2131165215;
			public const int question_mark_ic = 2131165216;
			public const int scan_items_view_icon = 2131165217;
			public const int sortSubmenu = 2131165218;
			public const int splash = 2131165219;
			public const int square_black_background = 2131165220;
			public const int square_colored_background = 2131165221;
			public const int validation_override_background = 2131165222;
			public const int validation_override_clickable_next_btn = 2131165223;
			public const int validation_override_grey_next_btn = 2131165224;
			public const int validation_override_reason_selected_circle = 2131165225;
			public const int validation_override_reasons_blank_circle = 2131165226;
			public const int validation_override_selected_background = 2131165227;
			public const int warning = 2131165228;
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			public const int BagsDoneButton = 2131230720;
			public const int BagsListView = 2131230721;
			public const int CheckoutRelativeLayout = 2131230722;
			public const int OverrideReasonTextView = 2131230723;
			public const int RelativeVerifyingCartLayout = 2131230724;
			public const int TitleLayout = 2131230725;
			public const int ValidationOverrideReasonsTextView = 2131230726;
			public const int activeOrdersTextView = 2131230727;
			public const int addButton = 2131230728;
			public const int addRemoveButton = 2131230729;
			public const int addSampleButton = 2131230730;
			public const int addSampleEditText = 2131230731;
			public const int addSampleLayout = 2131230732;
			public const int adminInterventionBackground = 2131230733;
			public const int adminInterventionItemsRV = 2131230734;
			public const int adminLogOutButton = 2131230735;
			public const int adminOrderDarkView = 2131230736;
			public const int adminOrderIntverventionsRV = 2131230737;
			public const int appbar = 2131230738;
			public const int approveButton = 2131230739;
			public const int arrowIV = 2131230740;
			public const int autocompleteTextView = 2131230741;
			public const int avgWeightTextView = 2131230742;
			public const int avgWeightTitle = 2131230743;
			public const int avgWeightTv = 2131230744;
			public const int backLayout = 2131230745;
			public const int bagsLayout = 2131230746;
			public const int barcodeContainer = 2131230747;
			public const int barcodeLayout = 2131230748;
			public const int barcodeTextView = 2131230749;
			public const int basketTypeButton = 2131230750;
			public const int bottomLayout = 2131230751;
			public const int buttonOff = 2131230752;
			public const int buttonOn = 2131230753;
			public const int button_name = 2131230754;
			public const int buttonsLayout = 2131230755;
			public const int cacnelButton = 2131230756;
			public const int cancelButton = 2131230757;
			public const int cartTypeButton = 2131230758;
			public const int cartTypeLayout = 2131230759;
			public const int cartsRecyclerView = 2131230760;
			public const int cashierPaymentBarcodeImage = 2131230761;
			public const int cashierPaymentOrderIdTextView = 2131230762;
			public const int centerView = 2131230763;
			public const int changeButton = 2131230764;
			public const int changePAsswordNewPassInvalid = 2131230765;
			public const int changePasswordExistingET = 2131230766;
			public const int changePasswordExistingTV = 2131230767;
			public const int changePasswordNewPassET = 2131230768;
			public const int changePasswordNewPassTV = 2131230769;
			public const int changePasswordRepeatET = 2131230770;
			public const int changePasswordRepeatTV = 2131230771;
			public const int changePassword_invalidPassword = 2131230772;
			public const int changePassword_mismatch = 2131230773;
			public const int checkBox = 2131230774;
			public const int checkoutButton = 2131230775;
			public const int checkoutLayout = 2131230776;
			public const int checkoutSubtitleTextView = 2131230777;
			public const int checkoutTitleTextView = 2131230778;
			public const int chkState = 2131230779;
			public const int clearSearchButton = 2131230780;
			public const int closeButton = 2131230781;
			public const int confirmButton = 2131230782;
			public const int constraintLayout1 = 2131230783;
			public const int containerLayout = 2131230784;
			public const int contentLayout = 2131230785;
			public const int continueButton = 2131230786;
			public const int coordinatorLayout = 2131230787;
			public const int currentPriceTitleTextView = 2131230788;
			public const int currentPriceValueTextView = 2131230789;
			public const int currentWeightLayout = 2131230790;
			public const int currentWeightTextView = 2131230791;
			public const int currentWeightValueTextView = 2131230792;
			public const int deleteButton = 2131230793;
			public const int departmentLayout = 2131230794;
			public const int departmentTextView = 2131230795;
			public const int descriptionTextView = 2131230796;
			public const int deviceIcon = 2131230797;
			public const int dialogCancelButton = 2131230798;
			public const int dialogCnacelButton = 2131230799;
			public const int dialogErrorCodeTV = 2131230800;
			public const int dialogImageView = 2131230801;
			public const int dialogOkButton = 2131230802;
			public const int dialogOverrideButton = 2131230803;
			public const int doneButton = 2131230804;
			public const int doneTextView = 2131230805;
			public const int dotsMenuListView = 2131230806;
			public const int drawer_layout = 2131230807;
			public const int dropdownView = 2131230808;
			public const int editText1 = 2131230809;
			public const int errorItemDtoDescription = 2131230810;
			public const int errorItemDtoImage = 2131230811;
			public const int errorOfflineListView = 2131230812;
			public const int errorTextView = 2131230813;
			public const int eulaCloseBtn = 2131230814;
			public const int eulaReadOnlyWebView = 2131230815;
			public const int eulaTitle = 2131230816;
			public const int extraInfoTextView = 2131230817;
			public const int floatingActionButton = 2131230818;
			public const int floatingButtonSubmenu = 2131230819;
			public const int headerBackImage = 2131230820;
			public const int headerBackSeparator = 2131230821;
			public const int headerBackText = 2131230822;
			public const int headerLayout = 2131230823;
			public const int headerMenuImage = 2131230824;
			public const int headerMenuSeparator = 2131230825;
			public const int historicalTransactionAmount = 2131230826;
			public const int historicalTransactionDate = 2131230827;
			public const int historicalTransactionId = 2131230828;
			public const int iconImageView = 2131230829;
			public const int imageView1 = 2131230830;
			public const int instructionImage = 2131230831;
			public const int instructionTextView = 2131230832;
			public const int interventionIcon = 2131230833;
			public const int interventionSubTitle = 2131230834;
			public const int interventionTitle = 2131230835;
			public const int interventionTopButton = 2131230836;
			public const int interventionTopText = 2131230837;
			public const int interventionTopTitle = 2131230838;
			public const int intervention_age_buttons = 2131230839;
			public const int intervention_age_noBT = 2131230840;
			public const int intervention_age_yesBT = 2131230841;
			public const int intervention_overlay = 2131230842;
			public const int inteventionOverlayContent = 2131230843;
			public const int invalidIpTextView = 2131230844;
			public const int invalidPasswordTextView = 2131230845;
			public const int invoicepdfview = 2131230846;
			public const int ipEditText = 2131230847;
			public const int itemDecriptionTextView = 2131230848;
			public const int itemDescriptionTextView = 2131230849;
			public const int itemImage = 2131230850;
			public const int itemImageView = 2131230851;
			public const int itemNameTextView = 2131230852;
			public const int itemPrice = 2131230853;
			public const int itemQuantity = 2131230854;
			public const int itemRowConstraintLayout = 2131230855;
			public const int itemRowLayout = 2131230856;
			public const int itemsRecyclerView = 2131230857;
			public const int itemsRefreshLayout = 2131230858;
			public const int ivItemIcon = 2131230859;
			public const int ivItemImage2 = 2131230860;
			public const int iv_back_button = 2131230861;
			public const int linearLayout2 = 2131230862;
			public const int lvItemsList = 2131230863;
			public const int macAddress = 2131230864;
			public const int mainLayout = 2131230865;
			public const int mainPaymentOptionRelativeLayout = 2131230866;
			public const int manualBarcodeContainer = 2131230867;
			public const int manualBarcodeImageView = 2131230868;
			public const int manualBarcodeTextView = 2131230869;
			public const int manualButtonApproveBT = 2131230870;
			public const int manualButtonCancelBT = 2131230871;
			public const int manualDepartmentImageView = 2131230872;
			public const int manualDepartmentTextView = 2131230873;
			public const int menuLayout = 2131230874;
			public const int navBarLayout = 2131230875;
			public const int newPriceTitleTextView = 2131230876;
			public const int newPriceValueEditText = 2131230877;
			public const int newWeightLayout = 2131230878;
			public const int newWeightTextView = 2131230879;
			public const int newWeightValueTextView = 2131230880;
			public const int normalNavBarLayout = 2131230881;
			public const int notNowTv = 2131230882;
			public const int numberOfItemsTextView = 2131230883;
			public const int okButton = 2131230884;
			public const int orderIdTv = 2131230885;
			public const int outlierImageView = 2131230886;
			public const int overrideCancelBtn = 2131230887;
			public const int overrideNextBtn = 2131230888;
			public const int overrideOrderIdTextView = 2131230889;
			public const int overrideReasonItemLayout = 2131230890;
			public const int passwordEditText = 2131230891;
			public const int paymentImageView = 2131230892;
			public const int paymentOptionTitle = 2131230893;
			public const int paymentTowerBarcodeContainer = 2131230894;
			public const int paymentTowerFinishTextView = 2131230895;
			public const int paymentTowerInstructionsImageView = 2131230896;
			public const int paymentTowerInstructionsTextView = 2131230897;
			public const int paymentTowerLayout = 2131230898;
			public const int paymentTowerScanArea = 2131230899;
			public const int placeCartTextView = 2131230900;
			public const int popupBarcodeCloseBT = 2131230901;
			public const int popupBarcodeIV = 2131230902;
			public const int popupBarcodeTV = 2131230903;
			public const int priceEditText = 2131230904;
			public const int priceOverrideTitleTextView = 2131230905;
			public const int pricePerUnit = 2131230906;
			public const int priceViewBackground = 2131230907;
			public const int progressBar = 2131230908;
			public const int progress_animation_web_view = 2131230909;
			public const int proxyEditText = 2131230910;
			public const int pullToRefresh = 2131230911;
			public const int pushReasonRowBackground = 2131230912;
			public const int qrCodeIv = 2131230913;
			public const int qtylayout = 2131230914;
			public const int quantitySelector = 2131230915;
			public const int radioGroup1 = 2131230916;
			public const int rateBtn = 2131230917;
			public const int rateButton = 2131230918;
			public const int rating = 2131230919;
			public const int reacentSamples = 2131230920;
			public const int reasonsRecyclerView = 2131230921;
			public const int recentSamplesSeparator = 2131230922;
			public const int recommendedItemsRecyclerView = 2131230923;
			public const int recycler = 2131230924;
			public const int recyclerViewRelatvieLayout = 2131230925;
			public const int reliabilityScoreTextView = 2131230926;
			public const int removeAllCartsButton = 2131230927;
			public const int removeButton = 2131230928;
			public const int removeCartButton = 2131230929;
			public const int removeCartTextView = 2131230930;
			public const int rootLayout = 2131230931;
			public const int sampleTextView = 2131230932;
			public const int samplesNumberTextView = 2131230933;
			public const int samplesRecyclerView = 2131230934;
			public const int samplesTextView = 2131230935;
			public const int samplingItemsRecyclerView = 2131230936;
			public const int saveButton = 2131230937;
			public const int saveIpCheckbox = 2131230938;
			public const int scanAreaLinearLayout = 2131230939;
			public const int scanCartsTextView = 2131230940;
			public const int scanInstructionImage = 2131230941;
			public const int scanInstructionTitle = 2131230942;
			public const int scanItemsText = 2131230943;
			public const int scannedBarcodeTextView = 2131230944;
			public const int scannedItemView = 2131230945;
			public const int searchEditText = 2131230946;
			public const int searchImageView = 2131230947;
			public const int searchNavBarLayout = 2131230948;
			public const int searchTextEdit = 2131230949;
			public const int selectionCircle = 2131230950;
			public const int separatorBack = 2131230951;
			public const int separatorMenu = 2131230952;
			public const int separatorView = 2131230953;
			public const int serverDropdownView = 2131230954;
			public const int serverIpEditText = 2131230955;
			public const int shadowView = 2131230956;
			public const int shareLayout = 2131230957;
			public const int spinnerListView = 2131230958;
			public const int splashImageView = 2131230959;
			public const int status = 2131230960;
			public const int stdTextView = 2131230961;
			public const int stdTitle = 2131230962;
			public const int stdTv = 2131230963;
			public const int stickyLayout = 2131230964;
			public const int storeIconImageView = 2131230965;
			public const int storeNameTextView = 2131230966;
			public const int storeSelectionRecyclerView = 2131230967;
			public const int storesRecyclerView = 2131230968;
			public const int submenuAlphabeticallyTextView = 2131230969;
			public const int submenuReliabilityTextView = 2131230970;
			public const int submenuScanningOrderTextView = 2131230971;
			public const int submenuTotalPriceTextView = 2131230972;
			public const int subtitleTv = 2131230973;
			public const int swipe_text_view = 2131230974;
			public const int swipeable_view = 2131230975;
			public const int switchInvoice = 2131230976;
			public const int systemVerifyTextView = 2131230977;
			public const int tabIndicator = 2131230978;
			public const int tabIndicatorContainer = 2131230979;
			public const int tagIndicator = 2131230980;
			public const int tagsLayout = 2131230981;
			public const int textView2 = 2131230982;
			public const int titleCurrencyView = 2131230983;
			public const int titleTextView = 2131230984;
			public const int titleTv = 2131230985;
			public const int topHeader = 2131230986;
			public const int topLayout = 2131230987;
			public const int totalLayout = 2131230988;
			public const int totalPriceCurrencyTV = 2131230989;
			public const int totalPriceTitleTextView = 2131230990;
			public const int totalVatIncludedTextView = 2131230991;
			public const int transactionSuccess = 2131230992;
			public const int tvCartCounter = 2131230993;
			public const int tvDeposit = 2131230994;
			public const int tvDepositCurrency = 2131230995;
			public const int tvDeviceName = 2131230996;
			public const int tvItemName = 2131230997;
			public const int tvPromo = 2131230998;
			public const int tvQuantity = 2131230999;
			public const int tvVsc = 2131231000;
			public const int tvWeight = 2131231001;
			public const int tvWeightUnit = 2131231002;
			public const int unitPrice = 2131231003;
			public const int verifyImageView = 2131231004;
			public const int viewHistoricalTransactionBtn = 2131231005;
			public const int vscTv = 2131231006;
			public const int webViewContainer = 2131231007;
			public const int weight = 2131231008;
			public const int weightPerUnit = 2131231009;
			public const int weightTextView = 2131231010;
			public const int weightUnit = 2131231011;
			public const int starterTextView = 2131231012;
			public const int backgroundView = 2131231013;
			public const int cartIdContainer = 2131231014;
			public const int cartImage = 2131231015;
			public const int checkmarkImage = 2131231016;
			public const int rowNumber = 2131231017;
			// Screens for the view models that had no view (ids from 2131231100 on).
			public const int adminOrderTabContainer = 2131231100;
			public const int boxDescriptionTextView = 2131231101;
			public const int boxesLayout = 2131231102;
			public const int boxIdTextView = 2131231103;
			public const int boxOnlineTextView = 2131231104;
			public const int boxWeightTextView = 2131231105;
			public const int checkInterventionButton = 2131231106;
			public const int emptyListTextView = 2131231107;
			public const int guessedItemsRecyclerView = 2131231108;
			public const int historicalTransactionsRecyclerView = 2131231109;
			public const int interventionsTabButton = 2131231110;
			public const int itemsCountTextView = 2131231111;
			public const int liveWeightButton = 2131231112;
			public const int liveWeightTextView = 2131231113;
			public const int moreThanOneCartTextView = 2131231114;
			public const int moveToMainButton = 2131231115;
			public const int moveToSplitButton = 2131231116;
			public const int orderActionsLayout = 2131231117;
			public const int orderCountTextView = 2131231118;
			public const int orderIdTextView = 2131231119;
			public const int orderItemsTextView = 2131231120;
			public const int ordersLayout = 2131231121;
			public const int orderStatusTextView = 2131231122;
			public const int orderTotalTextView = 2131231123;
			public const int priceTextView = 2131231124;
			public const int productsTabButton = 2131231125;
			public const int rebootWaveButton = 2131231126;
			public const int refreshButton = 2131231127;
			public const int resetScaleButton = 2131231128;
			public const int retryButton = 2131231129;
			public const int scanCartButton = 2131231130;
			public const int scanInstructionTextView = 2131231131;
			public const int splitBillCheckBox = 2131231132;
			public const int splitBillDoneButton = 2131231133;
			public const int splitItemNameTextView = 2131231134;
			public const int splitItemQuantityTextView = 2131231135;
			public const int splitItemsLayout = 2131231136;
			public const int splitItemSplittedTextView = 2131231137;
			public const int totalDiscountTextView = 2131231138;
			public const int totalGrossPriceTextView = 2131231139;
			public const int totalItemsTextView = 2131231140;
			public const int verifyButton = 2131231141;
			public const int weightInterventionTextView = 2131231142;
			public const int liveImageView = 2131231199;
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			public const int ManualBarcodeButton = 2131427328;
			public const int add_bags_layout = 2131427329;
			public const int add_sample_view = 2131427330;
			public const int adminDotsMenuCell = 2131427331;
			public const int adminOrderInterventionRVCell = 2131427332;
			public const int admin_order_tab_products_row = 2131427333;
			public const int admin_store_selection_row = 2131427334;
			public const int autocomplete_dropdown_cell = 2131427335;
			public const int basketCalculationErrorRow = 2131427336;
			public const int customAlertDialogChangePassword = 2131427337;
			public const int customAlertDialogNew = 2131427338;
			public const int customUserDialogOkCancel = 2131427339;
			public const int customUserDialogPassword = 2131427340;
			public const int custom_alertdialog_barcode = 2131427341;
			public const int custom_alertdialog_item_info = 2131427342;
			public const int custom_dialog_override_price = 2131427343;
			public const int custom_spinner_view = 2131427344;
			public const int dialog_choose_ip_view = 2131427345;
			public const int errorItemList = 2131427346;
			public const int eula = 2131427347;
			public const int eula_read_only = 2131427348;
			public const int fragment_admin_order_interventions = 2131427349;
			public const int fragment_admin_order_tab_products = 2131427350;
			public const int header_layout = 2131427351;
			public const int historical_transaction_details = 2131427352;
			public const int interventionBaseCell = 2131427353;
			public const int items_list_view_admin = 2131427354;
			public const int items_list_view_footer = 2131427355;
			public const int manual_barcode_popup_view = 2131427356;
			public const int menuAdminHeaderCell = 2131427357;
			public const int menuCell = 2131427358;
			public const int menuDropdownCell = 2131427359;
			public const int menuItemsCell = 2131427360;
			public const int menuSeparator = 2131427361;
			public const int menuTransactionCell = 2131427362;
			public const int multiple_carts_instruction_row = 2131427363;
			public const int offline_list_error_row = 2131427364;
			public const int payment_options_row = 2131427365;
			public const int popup_bluetooth_devices = 2131427366;
			public const int popup_bluetooth_devices_row = 2131427367;
			public const int popup_linked_item = 2131427368;
			public const int popup_linked_item_row = 2131427369;
			public const int push_reason_item = 2131427370;
			public const int rate_view = 2131427371;
			public const int recommended_items_popup = 2131427372;
			public const int recommended_items_poup_row = 2131427373;
			public const int recycler_view_invisible_footer = 2131427374;
			public const int row_guessed_item = 2131427375;
			public const int row_header_guessed_item = 2131427376;
			public const int row_samping_store_selection = 2131427377;
			public const int sampling_item_samples_cell = 2131427378;
			public const int sampling_scan_cell = 2131427379;
			public const int scanned_item_row_collapsed = 2131427380;
			public const int scanned_item_row_department_item = 2131427381;
			public const int scanned_item_row_fixed_qty_item = 2131427382;
			public const int scanned_item_row_unit_item = 2131427383;
			public const int scanned_item_row_weighted_item = 2131427384;
			public const int spinner_text_view = 2131427385;
			public const int swipeable_button_view_layout = 2131427386;
			public const int validation_override_reasons = 2131427387;
			public const int validation_override_reasons_view = 2131427388;
			public const int view_admin_store_selection = 2131427389;
			public const int view_invoice = 2131427390;
			public const int view_known_items = 2131427391;
			public const int view_main_activity = 2131427392;
			public const int view_ok_status_loading = 2131427393;
			public const int view_payment_options = 2131427394;
			public const int view_payment_tower = 2131427395;
			public const int view_payment_tower_finish = 2131427396;
			public const int view_pos_payment = 2131427397;
			public const int view_remove_cart = 2131427398;
			public const int view_sampling_item_samples = 2131427399;
			public const int view_sampling_scan = 2131427400;
			public const int view_sampling_scan_wave = 2131427401;
			public const int view_sampling_store_selection = 2131427402;
			public const int view_scan_multiple_carts = 2131427403;
			public const int view_settings = 2131427404;
			public const int view_splash_screen = 2131427405;
			public const int view_verify_cart = 2131427406;
			public const int view_verify_multiple_carts = 2131427407;
			public const int sell_by_department_cell = 2131427408;
			// Layouts of those screens (from 2131427430 on).
			public const int admin_order_list_row = 2131427430;
			public const int operator_box_row = 2131427431;
			public const int split_bill_row = 2131427432;
			public const int view_admin_order_list = 2131427433;
			public const int view_admin_order_page = 2131427434;
			public const int view_admin_order_rescan = 2131427435;
			public const int view_admin_scan_cart = 2131427436;
			public const int view_ewps = 2131427437;
			public const int view_ewps_and_guess = 2131427438;
			public const int view_go_to_checkout = 2131427439;
			public const int view_historical_transactions = 2131427440;
			public const int view_operator_box = 2131427441;
			public const int view_operator_box_list = 2131427442;
			public const int view_scan_cart = 2131427443;
			public const int view_split_bill = 2131427444;
			public const int view_unapproved_interventions = 2131427445;
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			public const int eulaApproveBtn = 2131624690;
			public const int scaleDisconnected = 2131624691;
		}
		
		public partial class Styleable
		{
			
			public static int[] ActionBar;
			public static int[] ActionBarLayout;
			public static int[] ActionMenuItemView;
			public static int[] ActionMenuView;
			public static int[] ActionMode;
			public static int[] ActivityChooserView;
			public static int[] AlertDialog;
			public static int[] AnimatedStateListDrawableCompat;
			public static int[] AnimatedStateListDrawableItem;
			public static int[] AnimatedStateListDrawableTransition;
			public static int[] AppBarLayout;
			public static int[] AppBarLayoutStates;
			public static int[] AppBarLayout_Layout;
			public static int[] AppCompatImageView;
			public static int[] AppCompatSeekBar;
			public static int[] AppCompatTextHelper;
			public static int[] AppCompatTextView;
			public static int[] AppCompatTheme;
			public static int[] AutoCompleteDropdownView;
			public static int[] BottomAppBar;
			public static int[] BottomNavigationView;
			public static int[] BottomSheetBehavior_Layout;
			public static int[] ButtonBarLayout;
			public static int[] CardView;
			public static int[] Chip;
			public static int[] ChipGroup;
			public static int[] CollapsingToolbarLayout;
			public static int[] CollapsingToolbarLayout_Layout;
			public static int[] ColorStateListItem;
			public static int[] CompoundButton;
			public static int[] ConstraintLayout_Layout;
			public static int[] ConstraintLayout_placeholder;
			public static int[] ConstraintSet;
			public static int[] CoordinatorLayout;
			public static int[] CoordinatorLayout_Layout;
			public static int[] DesignTheme;
			public static int[] DrawerArrowToggle;
			public static int[] DropdownView;
			public static int[] FloatingActionButton;
			public static int[] FloatingActionButton_Behavior_Layout;
			public static int[] FlowLayout;
			public static int[] FontFamily;
			public static int[] FontFamilyFont;
			public static int[] ForegroundLinearLayout;
			public static int[] GradientColor;
			public static int[] GradientColorItem;
			public static int[] LinearConstraintLayout;
			public static int[] LinearLayoutCompat;
			public static int[] LinearLayoutCompat_Layout;
			public static int[] ListPopupWindow;
			public static int[] MaterialButton;
			public static int[] MaterialCardView;
			public static int[] MaterialComponentsTheme;
			public static int[] MenuGroup;
			public static int[] MenuItem;
			public static int[] MenuView;
			public static int[] MvxBinding;
			public static int[] MvxControl;
			public static int[] MvxExpandableListView;
			public static int[] MvxHttpImageView;
			public static int[] MvxListView;
			public static int[] NavigationView;
			public static int[] PopupWindow;
			public static int[] PopupWindowBackgroundState;
			public static int[] RecycleListView;
			public static int[] RecyclerView;
			public static int[] ScrimInsetsFrameLayout;
			public static int[] ScrollingViewBehavior_Layout;
			public static int[] SearchView;
			public static int[] SmartCheckBox;
			public static int[] SmartCurrencyTextView;
			public static int[] SmartDescriptionedTextView;
			public static int[] SmartDropdownView;
			public static int[] SmartScalableTextView;
			public static int[] SmartTextToggleButton;
			public static int[] Snackbar;
			public static int[] SnackbarLayout;
			public static int[] Spinner;
			public static int[] StateListDrawable;
			public static int[] StateListDrawableItem;
			public static int[] SwitchCompat;
			public static int[] TabItem;
			public static int[] TabLayout;
			public static int[] TextAppearance;
			public static int[] TextInputLayout;
			public static int[] ThemeEnforcement;
			public static int[] Toolbar;
			public static int[] View;
			public static int[] ViewBackgroundHelper;
			public static int[] ViewStubCompat;
			public const int SmartCheckBox_checkBoxColor = 0;
			public const int SmartTextToggleButton_backgroundColor = 0;
			public const int SmartTextToggleButton_borderColor = 1;
			public const int SmartTextToggleButton_borderWidth = 2;
			public const int SmartTextToggleButton_radius = 3;
			public const int SmartTextToggleButton_textColor = 4;
			public const int SmartTextToggleButton_textColorChecked = 5;
			public const int SmartTextToggleButton_textOff = 6;
			public const int SmartTextToggleButton_textOn = 7;
			public const int SmartTextToggleButton_textSize = 8;
			public const int SmartTextToggleButton_toggleCheckedBackgroundColor = 9;
		}
	}
}
#pragma warning restore 1591
