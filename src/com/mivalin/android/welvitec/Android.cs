/*
 * Sets up the Android application: it fills the styleable attribute tables, registers the services
 * and views the app resolves at run time, and customizes a few UI pieces. MainApplication passes
 * Setup and App as type arguments to CoreApplication and supplies WelviTecAndroidEarlySetup for
 * the early phase, which picks the core and sampling early setups. Setup's constructor runs
 * WelviTecBaseSetup and then Initialize, which calls the base Initialize and then registers
 * singletons and factories in SmartResolver, running the cashier, payment tower, sampling and
 * scale setups in a fixed order. Registered classes such as HebFontsProvider and the two top nav
 * bars read shared services back through SmartResolver, and read localized strings through
 * LanguageUtils.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Provider;
using Android.Content.PM;
using Android.Content.Res;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Net;
using Android.Media;
using Android.Graphics;
using com.mivalin.android.core.sdk;
using Shared;
using com.mivalin.android.core;
using com.mivalin.android.core.sdk.API;
using com.mivalin.payment.cashier.core;
using com.mivalin.payment.PaymentTower.core;
using com.mivalin.android.payment.cashier;
using com.mivalin.android.payment.PaymentTower;
using com.mivalin.Sampling.core;
using com.mivalin.Sampling.MobileScale.core;
using com.mivalin.android.Sampling;
using com.mivalin.android.Sampling.MobileScale;
using com.mivalin.android.core.Interfaces;
using com.mivalin.android.devices.scale.bluetooth;
using com.mivalin.ext.WelviTec.core;
using com.mivalin.android.payment.cashier.pendingOrder;
using com.mivalin.payment.cashier.pendingOrder.core;
using com.mivalin;

namespace com.mivalin.android.welvitec
{	
	public partial class Resource {
		public partial class Styleable {
			
			/// <summary>
			/// The static constructor runs once, before the first access to a non-const static
			/// member of Styleable, so every array below is in place before any caller reads it.
			/// </summary>
			static Styleable ()
			{
				// Each array holds resource attribute ids in a fixed order, and these values are
				// read as they stand. Reordering or editing entries changes which id sits at which
				// position for any code that indexes into the array.
				ActionBar = new int[] {
					2130903099,
					2130903101,
					2130903102,
					2130903205,
					2130903206,
					2130903207,
					2130903208,
					2130903209,
					2130903210,
					2130903224,
					2130903230,
					2130903231,
					2130903251,
					2130903294,
					2130903299,
					2130903307,
					2130903308,
					2130903310,
					2130903320,
					2130903330,
					2130903415,
					2130903429,
					2130903446,
					2130903452,
					2130903453,
					2130903508,
					2130903511,
					2130903586,
					2130903596
				};
				ActionBarLayout = new int[] {
					16842931
				};
				ActionMenuItemView = new int[] {
					16843071
				};
				ActionMenuView = new int[] {
					-1
				};
				ActionMode = new int[] {
					2130903099,
					2130903101,
					2130903183,
					2130903294,
					2130903511,
					2130903596
				};
				ActivityChooserView = new int[] {
					2130903257,
					2130903321
				};
				AlertDialog = new int[] {
					16842994,
					2130903137,
					2130903138,
					2130903406,
					2130903407,
					2130903426,
					2130903483,
					2130903484
				};
				AnimatedStateListDrawableCompat = new int[] {
					16843036,
					16843156,
					16843157,
					16843158,
					16843532,
					16843533
				};
				AnimatedStateListDrawableItem = new int[] {
					16842960,
					16843161
				};
				AnimatedStateListDrawableTransition = new int[] {
					16843161,
					16843849,
					16843850,
					16843851
				};
				AppBarLayout = new int[] {
					16842964,
					16843919,
					16844096,
					2130903251,
					2130903258,
					2130903401
				};
				AppBarLayoutStates = new int[] {
					2130903498,
					2130903499,
					2130903500,
					2130903501
				};
				AppBarLayout_Layout = new int[] {
					2130903399,
					2130903400
				};
				AppCompatImageView = new int[] {
					16843033,
					2130903495,
					2130903584,
					2130903585
				};
				AppCompatSeekBar = new int[] {
					16843074,
					2130903581,
					2130903582,
					2130903583
				};
				AppCompatTextHelper = new int[] {
					16842804,
					16843117,
					16843118,
					16843119,
					16843120,
					16843666,
					16843667
				};
				AppCompatTextView = new int[] {
					16842804,
					2130903094,
					2130903095,
					2130903096,
					2130903097,
					2130903098,
					2130903277,
					2130903280,
					2130903338,
					2130903402,
					2130903544
				};
				AppCompatTheme = new int[] {
					16842839,
					16842926,
					2130903048,
					2130903049,
					2130903050,
					2130903051,
					2130903052,
					2130903053,
					2130903054,
					2130903055,
					2130903056,
					2130903057,
					2130903058,
					2130903059,
					2130903060,
					2130903062,
					2130903063,
					2130903064,
					2130903065,
					2130903066,
					2130903067,
					2130903068,
					2130903069,
					2130903070,
					2130903071,
					2130903072,
					2130903073,
					2130903074,
					2130903075,
					2130903076,
					2130903077,
					2130903078,
					2130903081,
					2130903082,
					2130903083,
					2130903084,
					2130903085,
					2130903093,
					2130903117,
					2130903131,
					2130903132,
					2130903133,
					2130903134,
					2130903135,
					2130903139,
					2130903140,
					2130903152,
					2130903157,
					2130903189,
					2130903190,
					2130903191,
					2130903192,
					2130903193,
					2130903194,
					2130903195,
					2130903196,
					2130903197,
					2130903199,
					2130903217,
					2130903227,
					2130903228,
					2130903229,
					2130903233,
					2130903235,
					2130903238,
					2130903244,
					2130903246,
					2130903247,
					2130903249,
					2130903307,
					2130903319,
					2130903404,
					2130903405,
					2130903408,
					2130903409,
					2130903410,
					2130903411,
					2130903412,
					2130903413,
					2130903414,
					2130903437,
					2130903438,
					2130903439,
					2130903445,
					2130903447,
					2130903456,
					2130903458,
					2130903459,
					2130903460,
					2130903471,
					2130903472,
					2130903473,
					2130903474,
					2130903492,
					2130903493,
					2130903515,
					2130903555,
					2130903556,
					2130903557,
					2130903558,
					2130903560,
					2130903561,
					2130903562,
					2130903563,
					2130903567,
					2130903569,
					2130903599,
					2130903600,
					2130903601,
					2130903602,
					2130903610,
					2130903612,
					2130903613,
					2130903614,
					2130903615,
					2130903616,
					2130903617,
					2130903618,
					2130903619,
					2130903620,
					2130903621
				};
				AutoCompleteDropdownView = new int[] {
					16843296,
					16843364,
					2130903248,
					2130903250,
					2130903301,
					2130903305,
					2130903306
				};
				BottomAppBar = new int[] {
					2130903103,
					2130903266,
					2130903267,
					2130903268,
					2130903269,
					2130903300
				};
				BottomNavigationView = new int[] {
					2130903251,
					2130903324,
					2130903326,
					2130903328,
					2130903329,
					2130903333,
					2130903334,
					2130903335,
					2130903337,
					2130903424
				};
				BottomSheetBehavior_Layout = new int[] {
					2130903109,
					2130903110,
					2130903112,
					2130903113
				};
				ButtonBarLayout = new int[] {
					2130903086
				};
				CardView = new int[] {
					16843071,
					16843072,
					2130903143,
					2130903144,
					2130903145,
					2130903146,
					2130903147,
					2130903148,
					2130903211,
					2130903212,
					2130903213,
					2130903214,
					2130903215
				};
				Chip = new int[] {
					16842804,
					16842923,
					16843039,
					16843087,
					16843237,
					2130903154,
					2130903155,
					2130903156,
					2130903158,
					2130903159,
					2130903160,
					2130903162,
					2130903163,
					2130903164,
					2130903165,
					2130903166,
					2130903167,
					2130903172,
					2130903173,
					2130903174,
					2130903176,
					2130903177,
					2130903178,
					2130903179,
					2130903180,
					2130903181,
					2130903182,
					2130903298,
					2130903311,
					2130903315,
					2130903465,
					2130903481,
					2130903570,
					2130903575
				};
				ChipGroup = new int[] {
					2130903153,
					2130903168,
					2130903169,
					2130903170,
					2130903485,
					2130903486
				};
				CollapsingToolbarLayout = new int[] {
					2130903186,
					2130903187,
					2130903216,
					2130903259,
					2130903260,
					2130903261,
					2130903262,
					2130903263,
					2130903264,
					2130903265,
					2130903466,
					2130903468,
					2130903503,
					2130903586,
					2130903587,
					2130903598
				};
				CollapsingToolbarLayout_Layout = new int[] {
					2130903344,
					2130903345
				};
				ColorStateListItem = new int[] {
					16843173,
					16843551,
					2130903087
				};
				CompoundButton = new int[] {
					16843015,
					2130903141,
					2130903142
				};
				ConstraintLayout_Layout = new int[] {
					16842948,
					16843039,
					16843040,
					16843071,
					16843072,
					2130903106,
					2130903107,
					2130903150,
					2130903201,
					2130903202,
					2130903346,
					2130903347,
					2130903348,
					2130903349,
					2130903350,
					2130903351,
					2130903352,
					2130903353,
					2130903354,
					2130903355,
					2130903356,
					2130903357,
					2130903358,
					2130903359,
					2130903360,
					2130903361,
					2130903362,
					2130903363,
					2130903364,
					2130903365,
					2130903366,
					2130903367,
					2130903368,
					2130903369,
					2130903370,
					2130903371,
					2130903372,
					2130903373,
					2130903374,
					2130903375,
					2130903376,
					2130903377,
					2130903378,
					2130903379,
					2130903380,
					2130903381,
					2130903382,
					2130903383,
					2130903384,
					2130903385,
					2130903386,
					2130903388,
					2130903389,
					2130903390,
					2130903391,
					2130903392,
					2130903393,
					2130903394,
					2130903395,
					2130903398
				};
				ConstraintLayout_placeholder = new int[] {
					2130903203,
					2130903252
				};
				ConstraintSet = new int[] {
					16842948,
					16842960,
					16842972,
					16842996,
					16842997,
					16842999,
					16843000,
					16843001,
					16843002,
					16843551,
					16843552,
					16843553,
					16843554,
					16843555,
					16843556,
					16843557,
					16843558,
					16843559,
					16843560,
					16843701,
					16843702,
					16843770,
					16843840,
					2130903346,
					2130903347,
					2130903348,
					2130903349,
					2130903350,
					2130903351,
					2130903352,
					2130903353,
					2130903354,
					2130903355,
					2130903356,
					2130903357,
					2130903358,
					2130903359,
					2130903360,
					2130903361,
					2130903362,
					2130903363,
					2130903364,
					2130903365,
					2130903366,
					2130903367,
					2130903368,
					2130903369,
					2130903370,
					2130903371,
					2130903372,
					2130903373,
					2130903374,
					2130903375,
					2130903376,
					2130903377,
					2130903378,
					2130903379,
					2130903380,
					2130903381,
					2130903382,
					2130903383,
					2130903384,
					2130903385,
					2130903386,
					2130903388,
					2130903389,
					2130903390,
					2130903391,
					2130903392,
					2130903393,
					2130903394,
					2130903395
				};
				CoordinatorLayout = new int[] {
					2130903336,
					2130903502
				};
				CoordinatorLayout_Layout = new int[] {
					16842931,
					2130903341,
					2130903342,
					2130903343,
					2130903387,
					2130903396,
					2130903397
				};
				DesignTheme = new int[] {
					2130903120,
					2130903121
				};
				DrawerArrowToggle = new int[] {
					2130903089,
					2130903092,
					2130903105,
					2130903188,
					2130903236,
					2130903291,
					2130903491,
					2130903577
				};
				DropdownView = new int[] {
					2130903090,
					2130903091,
					2130903232,
					2130903239,
					2130903240,
					2130903241,
					2130903242,
					2130903243,
					2130903245,
					2130903463,
					2130903478,
					2130903479
				};
				FloatingActionButton = new int[] {
					2130903103,
					2130903104,
					2130903116,
					2130903251,
					2130903270,
					2130903271,
					2130903298,
					2130903309,
					2130903421,
					2130903451,
					2130903465,
					2130903481,
					2130903608
				};
				FloatingActionButton_Behavior_Layout = new int[] {
					2130903108
				};
				FlowLayout = new int[] {
					2130903331,
					2130903403
				};
				FontFamily = new int[] {
					2130903281,
					2130903282,
					2130903283,
					2130903284,
					2130903285,
					2130903286
				};
				FontFamilyFont = new int[] {
					16844082,
					16844083,
					16844095,
					16844143,
					16844144,
					2130903279,
					2130903287,
					2130903288,
					2130903289,
					2130903607
				};
				ForegroundLinearLayout = new int[] {
					16843017,
					16843264,
					2130903290
				};
				GradientColor = new int[] {
					16843165,
					16843166,
					16843169,
					16843170,
					16843171,
					16843172,
					16843265,
					16843275,
					16844048,
					16844049,
					16844050,
					16844051
				};
				GradientColorItem = new int[] {
					16843173,
					16844052
				};
				LinearConstraintLayout = new int[] {
					16842948
				};
				LinearLayoutCompat = new int[] {
					16842927,
					16842948,
					16843046,
					16843047,
					16843048,
					2130903231,
					2130903234,
					2130903423,
					2130903480
				};
				LinearLayoutCompat_Layout = new int[] {
					16842931,
					16842996,
					16842997,
					16843137
				};
				ListPopupWindow = new int[] {
					16843436,
					16843437
				};
				MaterialButton = new int[] {
					16843191,
					16843192,
					16843193,
					16843194,
					2130903103,
					2130903104,
					2130903219,
					2130903310,
					2130903312,
					2130903313,
					2130903314,
					2130903316,
					2130903317,
					2130903465,
					2130903504,
					2130903505
				};
				MaterialCardView = new int[] {
					2130903504,
					2130903505
				};
				MaterialComponentsTheme = new int[] {
					2130903120,
					2130903121,
					2130903161,
					2130903171,
					2130903175,
					2130903189,
					2130903190,
					2130903196,
					2130903197,
					2130903198,
					2130903249,
					2130903278,
					2130903417,
					2130903418,
					2130903430,
					2130903467,
					2130903488,
					2130903540,
					2130903545,
					2130903546,
					2130903547,
					2130903548,
					2130903549,
					2130903550,
					2130903551,
					2130903552,
					2130903553,
					2130903554,
					2130903559,
					2130903564,
					2130903565,
					2130903571
				};
				MenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232
				};
				MenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					2130903061,
					2130903079,
					2130903080,
					2130903088,
					2130903204,
					2130903316,
					2130903317,
					2130903431,
					2130903477,
					2130903603
				};
				MenuView = new int[] {
					16842926,
					16843052,
					16843053,
					16843054,
					16843055,
					16843056,
					16843057,
					2130903450,
					2130903506
				};
				MvxBinding = new int[] {
					2130903041,
					2130903046
				};
				MvxControl = new int[] {
					2130903047
				};
				MvxExpandableListView = new int[] {
					2130903043
				};
				MvxHttpImageView = new int[] {
					2130903044
				};
				MvxListView = new int[] {
					2130903040,
					2130903042,
					2130903045
				};
				NavigationView = new int[] {
					16842964,
					16842973,
					16843039,
					2130903251,
					2130903293,
					2130903324,
					2130903325,
					2130903327,
					2130903329,
					2130903332,
					2130903335,
					2130903424
				};
				PopupWindow = new int[] {
					16843126,
					16843465,
					2130903432
				};
				PopupWindowBackgroundState = new int[] {
					2130903497
				};
				RecycleListView = new int[] {
					2130903433,
					2130903436
				};
				RecyclerView = new int[] {
					16842948,
					16842993,
					2130903272,
					2130903273,
					2130903274,
					2130903275,
					2130903276,
					2130903340,
					2130903464,
					2130903490,
					2130903496
				};
				ScrimInsetsFrameLayout = new int[] {
					2130903322
				};
				ScrollingViewBehavior_Layout = new int[] {
					2130903111
				};
				SearchView = new int[] {
					16842970,
					16843039,
					16843296,
					16843364,
					2130903176,
					2130903200,
					2130903226,
					2130903292,
					2130903318,
					2130903339,
					2130903454,
					2130903455,
					2130903469,
					2130903470,
					2130903507,
					2130903512,
					2130903611
				};
				SmartCheckBox = new int[] {
					2130903151
				};
				SmartCurrencyTextView = new int[] {
					2130903114,
					2130903225,
					2130903461,
					2130903462,
					2130903517
				};
				SmartDescriptionedTextView = new int[] {
					2130903114,
					2130903448,
					2130903449,
					2130903609
				};
				SmartDropdownView = new int[] {
					2130903475,
					2130903476
				};
				SmartScalableTextView = new int[] {
					2130903422,
					2130903425,
					2130903487
				};
				SmartTextToggleButton = new int[] {
					2130903100,
					2130903115,
					2130903116,
					2130903457,
					2130903566,
					2130903568,
					2130903572,
					2130903573,
					2130903574,
					2130903597
				};
				Snackbar = new int[] {
					2130903488,
					2130903489
				};
				SnackbarLayout = new int[] {
					16843039,
					2130903251,
					2130903419
				};
				Spinner = new int[] {
					16842930,
					16843126,
					16843131,
					16843362,
					2130903446
				};
				StateListDrawable = new int[] {
					16843036,
					16843156,
					16843157,
					16843158,
					16843532,
					16843533
				};
				StateListDrawableItem = new int[] {
					16843161
				};
				SwitchCompat = new int[] {
					16843044,
					16843045,
					16843074,
					2130903482,
					2130903494,
					2130903513,
					2130903514,
					2130903516,
					2130903578,
					2130903579,
					2130903580,
					2130903604,
					2130903605,
					2130903606
				};
				TabItem = new int[] {
					16842754,
					16842994,
					16843087
				};
				TabLayout = new int[] {
					2130903518,
					2130903519,
					2130903520,
					2130903521,
					2130903522,
					2130903523,
					2130903524,
					2130903525,
					2130903526,
					2130903527,
					2130903528,
					2130903529,
					2130903530,
					2130903531,
					2130903532,
					2130903533,
					2130903534,
					2130903535,
					2130903536,
					2130903537,
					2130903538,
					2130903539,
					2130903541,
					2130903542,
					2130903543
				};
				TextAppearance = new int[] {
					16842901,
					16842902,
					16842903,
					16842904,
					16842906,
					16842907,
					16843105,
					16843106,
					16843107,
					16843108,
					16843692,
					2130903280,
					2130903544
				};
				TextInputLayout = new int[] {
					16842906,
					16843088,
					2130903122,
					2130903123,
					2130903124,
					2130903125,
					2130903126,
					2130903127,
					2130903128,
					2130903129,
					2130903130,
					2130903220,
					2130903221,
					2130903222,
					2130903223,
					2130903255,
					2130903256,
					2130903295,
					2130903296,
					2130903297,
					2130903302,
					2130903303,
					2130903304,
					2130903440,
					2130903441,
					2130903442,
					2130903443,
					2130903444
				};
				ThemeEnforcement = new int[] {
					16842804,
					2130903253,
					2130903254
				};
				Toolbar = new int[] {
					16842927,
					16843072,
					2130903136,
					2130903184,
					2130903185,
					2130903205,
					2130903206,
					2130903207,
					2130903208,
					2130903209,
					2130903210,
					2130903415,
					2130903416,
					2130903420,
					2130903427,
					2130903428,
					2130903446,
					2130903508,
					2130903509,
					2130903510,
					2130903586,
					2130903588,
					2130903589,
					2130903590,
					2130903591,
					2130903592,
					2130903593,
					2130903594,
					2130903595
				};
				View = new int[] {
					16842752,
					16842970,
					2130903434,
					2130903435,
					2130903576
				};
				ViewBackgroundHelper = new int[] {
					16842964,
					2130903103,
					2130903104
				};
				ViewStubCompat = new int[] {
					16842960,
					16842994,
					16842995
				};
				// This runs after all arrays are assigned, as the last step of the static
				// constructor, so the refresh of resource id values happens before the first use
				// of any static member that triggers this constructor.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			
			/// <summary>
			/// The private constructor stops instances from being created, so the class is used
			/// only through its static members.
			/// </summary>
			private Styleable ()
			{
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f110000
			public const int provider_paths = 2131820544;
			
			/// <summary>
			/// Reading the const provider_paths does not trigger this static constructor, because
			/// C# copies const values into the calling code. The UpdateIdValues call here runs only
			/// when some other static member of Xml is first touched.
			/// </summary>
			static Xml ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			
			/// <summary>
			/// The private constructor keeps Xml static-only, as with Styleable.
			/// </summary>
			private Xml ()
			{
			}
		}
	}
	
	/// <summary>
	/// This is the application's startup configuration. Its constructor does all registration work,
	/// and the view and view-model assembly lists below are returned on request.
	/// </summary>
	public class Setup : BaseSetup
	{
		/// <summary>
		/// The order matters here: WelviTecBaseSetup is initialized first, and then Initialize runs
		/// the base registrations followed by the app-specific ones.
		/// </summary>
		public Setup ()
		{
			new WelviTecBaseSetup().Initialize();

			// The license string is passed unchanged to Initialize, which hands it to
			// base.Initialize.
			string LICENSE = "YOUR_SCANDIT_LICENSE_KEY";
			// Initialize is virtual and is called from the constructor, so a subclass override
			// would run before that subclass's own constructor body.
			Initialize (LICENSE);
		}
		
		/// <summary>
		/// base.Initialize runs first, so every registration after it is made once the base setup
		/// has finished.
		/// </summary>
		public override void Initialize (string scanditLicense)
		{
			// The base setup receives the license string before any app-specific registration is
			// made.
			base.Initialize(scanditLicense);
			// The language util is registered as a singleton before the font provider because
			// HebFontsProvider resolves ILanguageUtil and casts it to AndroidLanguageUtil.
			// Registering a different ILanguageUtil implementation would make that cast throw.
			SmartResolver.RegisterSingleton <ILanguageUtil>(new AndroidLanguageUtil());
			SmartResolver.RegisterSingleton <ILocalizationUtil>(new LocalizationUtil());	
			// HebFontsProvider holds no state, so one shared instance serves every font lookup.
			SmartResolver.RegisterSingleton<IFontsProvider>(new HebFontsProvider());
            // Payment barcodes are produced by OrderIdCheckDigitPaymentBarcodeGenerator,
            // registered as a single shared instance.
            SmartResolver.RegisterSingleton<IPaymentBarcodeGenerator>(new OrderIdCheckDigitPaymentBarcodeGenerator());

			// The crash reporting initializer is registered as a single shared instance.
			SmartResolver.RegisterSingleton<ICrashlyticsInitializer>(new CrashlyticsInitializer());
            // This is registered as a factory lambda rather than a single instance, so the
            // resolver builds the object from the lambda on demand instead of holding one prebuilt
            // object.
            SmartResolver.RegisterType<IResetOrderView>(() =>
            {
            return new ResetOrderViewReversedButtons();
            });

            // The order filter data source is also registered as a factory lambda and is built on
            // demand.
            SmartResolver.RegisterType<IOrderFilterViewDataSource>(() =>
            {
             return new WelviTecOrderFilterViewDataSource();
            });   

            // The cashier setup runs before the payment tower setup, and both run after the core
            // registrations above.
            new CashierAndroidSetup().Initialize();
            new PaymentTowerAndroidSetup().initialize();

            // This registration comes after PaymentTowerAndroidSetup.initialize, so moving it
            // above that call changes which registration for IPaymentTowerViewDelegate is made
            // last.
            SmartResolver.RegisterType<IPaymentTowerViewDelegate>(() =>
            {
                return new DefaultPaymentTowerViewDelegate();
            });
            
            // The sampling setup runs before the Bluetooth scale sampling setup, and both run
            // before the Android Bluetooth scale setup.
            new SamplingSetup().Initialize();
            new SamplingBluetoothScaleSetup().Initialize();
            // The fully qualified name picks the Bluetooth scale setup from
            // com.mivalin.android.devices.scale.bluetooth.
            new com.mivalin.android.devices.scale.bluetooth.AndroidBluetoothScaleSetup().Initialize();
            // This factory comes after the three sampling and scale setups, so it is the last
            // store-selection navigator registered here, and resolution yields
            // SamplingSkipStoreSelectionNavigator.
            SmartResolver.RegisterType<ISamplingStoreSelectionNavigator>(() =>
            {
                return new SamplingSkipStoreSelectionNavigator();
            });

            // The manual and scale sample-adding views are registered as factories after the
            // sampling setups, in the same pattern as the navigator above.
            SmartResolver.RegisterType<IManualAddSampleView>(() =>
            {
                return new ManualAddSampleView();
            });

            SmartResolver.RegisterType<IScaleAddSampleView>(() =>
            {
                return new ScaleAddSampleView();
            });


            // Both nav bars are single shared instances. Their InitializeBackButton overrides take
            // a root view as a parameter rather than storing one, so one instance can serve
            // repeated calls.
            SmartResolver.RegisterSingleton <IMainActivityTopNavBar> (new WelviTecMainActivityTopNavBar());
            SmartResolver.RegisterSingleton <IEwpsViewTopNavBar> (new WelviTecEwpsViewTopNavBar());
			// The exception image provider is registered as a factory, so each resolution builds
			// it from the lambda.
			SmartResolver.RegisterType<IAndroidSmartExceptionImageProvider>(() =>
			{
				return new WelviTecSmartExceptionImageProvider();
			});
        }

        /// <summary>
        /// The base list of view assemblies is copied and the assemblies of four marker view types
        /// are appended. List.Add keeps duplicates, so an assembly already in the base list, or
        /// shared by two marker types, appears more than once.
        /// </summary>
        public override IEnumerable<Assembly> GetViewAssemblies ()
		{
            List<Assembly> assemblies = new List<Assembly>(base.GetViewAssemblies());
            // The .Assembly and .GetTypeInfo().Assembly forms used on these lines return the same
            // Assembly for a given type.
            assemblies.Add(typeof(PosPaymentView).Assembly);
            assemblies.Add(typeof(SamplingScanItemView).GetTypeInfo().Assembly);
            assemblies.Add(typeof(SamplingOptionsView).GetTypeInfo().Assembly);
            assemblies.Add(typeof(PaymentTowerView).GetTypeInfo().Assembly);

			// The array is built from the copied list, so later changes to the returned array do
			// not touch the base list.
			return assemblies.ToArray();
		}

        /// <summary>
        /// The view-model list is built the same way and pairs with GetViewAssemblies: each module
        /// added there has its view-model type's assembly added here.
        /// </summary>
        public override IEnumerable<Assembly> GetViewModelAssemblies ()
		{
            List<Assembly> assemblies = new List<Assembly>(base.GetViewModelAssemblies());
            assemblies.Add(typeof(PosPaymentViewModel).Assembly);
			assemblies.Add(typeof(SamplingItemScanViewModel).GetTypeInfo().Assembly);
			assemblies.Add(typeof(SamplingOptionsViewModel).GetTypeInfo().Assembly);
            assemblies.Add(typeof(PaymentTowerViewModel).GetTypeInfo().Assembly);
            // For example, if the base returns three assemblies, this returns seven entries,
            // because duplicates are not removed.
            return assemblies.ToArray();
		}

	}

	/// <summary>
	/// Chooses a font file path by current language. Only the exact code "he" selects the Hebrew
	/// variants, and every other code, including "HE" or null, gets the default OpenSans files.
	/// </summary>
	public class HebFontsProvider : IFontsProvider
	{

		/// <summary>
		/// For example, with lang = "he" this returns fonts/OpenSansHebrew-Regular.ttf, and with
		/// lang = "en" it returns fonts/OpenSans-Regular.ttf.
		/// </summary>
		public string GetRegularFontName ()
		{
			// The cast assumes the resolver returns AndroidLanguageUtil, which is what
			// Setup.Initialize registers. Any other implementation throws InvalidCastException
			// here.
			var languageUtil = (AndroidLanguageUtil)SmartResolver.GetInstance<ILanguageUtil>();
			// The code is read on each call rather than cached, so a language switch takes effect
			// on the next font lookup.
			string lang = languageUtil.GetCurrentLanguage().code;
			// Calling Equals on the literal means a null lang returns false instead of throwing.
			if("he".Equals(lang))
			{
				return "fonts/OpenSansHebrew-Regular.ttf";
			}
			return "fonts/OpenSans-Regular.ttf";
		}

		/// <summary>
		/// This mirrors GetRegularFontName but returns the Bold files.
		/// </summary>
		public string GetBoldFontName ()
		{
			var languageUtil = (AndroidLanguageUtil)SmartResolver.GetInstance<ILanguageUtil>();
			string lang = languageUtil.GetCurrentLanguage().code;
			// The same case-sensitive comparison is used, so "he" picks
			// fonts/OpenSansHebrew-Bold.ttf.
			if("he".Equals(lang))
			{
				return "fonts/OpenSansHebrew-Bold.ttf";
			}
			return "fonts/OpenSans-Bold.ttf";

		}
	}

    /// <summary>
    /// The Name property fixes the Java class name under which this Application subclass is exposed
    /// to Android.
    /// </summary>
    [Application(Name="com.mivalin.android.welvitec.MainApplication")]
	public class MainApplication : CoreApplication<Setup, App>
	{
        public MainApplication() { }

        /// <summary>
        /// This constructor takes a JNI handle and an ownership flag and passes both to the base,
        /// for when the runtime wraps an existing Java object instead of constructing a new one.
        /// </summary>
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }


        /// <summary>
        /// CoreApplication calls this to get the early setup. Returning WelviTecAndroidEarlySetup
        /// routes the core and sampling early setups to the app-specific choices below.
        /// </summary>
        protected override AndroidBaseEarlySetup CreateEarlySetup()
        {
            return new WelviTecAndroidEarlySetup();
        }
    }

	/// <summary>
	/// Replaces the default back button with one that mirrors its arrow for right-to-left languages
	/// and labels it with the localized "finish" text.
	/// </summary>
	public class WelviTecMainActivityTopNavBar : MainActivityTopNavBar
	{
		/// <summary>
		/// root must contain views with ids iv_back_button and button_name. FindViewById returns
		/// null otherwise, and the property sets below would then throw NullReferenceException.
		/// </summary>
		public override void InitializeBackButton(View root)
		{
			// The base runs first, so the mirroring, text and font set here replace whatever it
			// set on the same views.
			base.InitializeBackButton(root);
			var ivBackButton = root.FindViewById<ImageView>(Resource.Id.iv_back_button);
			// Boolean.Parse accepts only "True" or "False", ignoring case and surrounding
			// whitespace. Any other localized value throws FormatException.
			bool isLtr = Boolean.Parse(LanguageUtils.LocalizedString("isLtr"));
			// ScaleX = -1 flips the icon horizontally, so for example when isLtr is "false" the
			// arrow points the other way. Nothing resets it to 1 for left-to-right languages, so
			// that case keeps whatever value the view already had.
			if (!isLtr) {
				ivBackButton.ScaleX = -1;
			}
			var tvButtonName = root.FindViewById<TextView>(Resource.Id.button_name);
			tvButtonName.Text = LanguageUtils.LocalizedString ("finish");
			// The font override is applied after the text is set. The second argument passed here
			// is true.
			FontsManager.Instance.overrideFont (tvButtonName, true);
		}
	}

	/// <summary>
	/// Same steps as WelviTecMainActivityTopNavBar, except that the label uses the localized "back"
	/// string.
	/// </summary>
	public class WelviTecEwpsViewTopNavBar : EwpsViewTopNavBar
	{
		/// <summary>
		/// The same preconditions hold: root must contain iv_back_button and button_name, and the
		/// "isLtr" string must parse as a boolean.
		/// </summary>
		public override void InitializeBackButton(View root)
		{
			base.InitializeBackButton (root);
			var ivBackButton = root.FindViewById<ImageView> (Resource.Id.iv_back_button);
			bool isLtr = Boolean.Parse(LanguageUtils.LocalizedString("isLtr"));
			if (!isLtr) {
				ivBackButton.ScaleX = -1;
			}
			var tvButtonName = root.FindViewById<TextView>(Resource.Id.button_name);
			// This label is the only difference from the main activity nav bar: "back" here,
			// "finish" there.
			tvButtonName.Text = LanguageUtils.LocalizedString ("back");
			FontsManager.Instance.overrideFont(tvButtonName , true);


		}
	}

	/// <summary>
	/// Supplies the two early-phase setups that AndroidBaseEarlySetup asks for through its factory
	/// methods.
	/// </summary>
	public class WelviTecAndroidEarlySetup : AndroidBaseEarlySetup
    {
        /// <summary>
        /// The core early phase uses WelviTecCoreEarlySetup.
        /// </summary>
        override protected ICoreEarlySetup createCoreEarlySetup()
        {
            return new WelviTecCoreEarlySetup();
        }

        /// <summary>
        /// The Bluetooth variant of the sampling early setup is chosen, matching the Bluetooth
        /// scale setups run in Setup.Initialize.
        /// </summary>
        override protected ISamplingEarlySetup CreateSamplingEarlySetup()
        {
            return new SamplingBluetoothAndroidEarlySetup();
        }
    }

    /// <summary>
    /// Decides per exception code whether the app's exception image replaces the default.
    /// </summary>
    public class WelviTecSmartExceptionImageProvider : AndroidSmartExceptionImageProvider
	{
		/// <summary>
		/// For example, passing SmartException.OrderWeightCloseToLimit returns false, so the
		/// default image is kept, while an unrelated code returns true.
		/// </summary>
		public override bool shouldOverrideExceptionImage(int exception)
		{
			// Only these two weight-related codes keep the default image. The int comparison is
			// exact, so any other code falls through.
			if (exception == SmartException.OrderWeightCloseToLimit || exception == SmartException.ScaleOverWeightExceptionCode)
				return false;
			
			// Every code not matched above, including unknown or zero values, gets the override.
			return true;
		}


	}
}
