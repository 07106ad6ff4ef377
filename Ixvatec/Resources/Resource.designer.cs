#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("Ixvatec.Resource", IsApplication=true)]

namespace Ixvatec
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Color
		{
			
			// aapt resource value: 0x7f040000
			public static int darkGray = 2130968576;
			
			// aapt resource value: 0x7f040001
			public static int gold = 2130968577;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public static int ic_drawer = 2130837504;
			
			// aapt resource value: 0x7f020001
			public static int ic_launcher = 2130837505;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f060091
			public static int ActionBarFilter = 2131099793;
			
			// aapt resource value: 0x7f060092
			public static int AddCustomer = 2131099794;
			
			// aapt resource value: 0x7f060094
			public static int FileImageView = 2131099796;
			
			// aapt resource value: 0x7f060095
			public static int FileTextView = 2131099797;
			
			// aapt resource value: 0x7f0600d4
			public static int FragmentContainer = 2131099860;
			
			// aapt resource value: 0x7f0600ec
			public static int ItemPrice = 2131099884;
			
			// aapt resource value: 0x7f06012f
			public static int Ml_CloseRMA = 2131099951;
			
			// aapt resource value: 0x7f06012e
			public static int Ml_RMASettings = 2131099950;
			
			// aapt resource value: 0x7f060046
			public static int OrderClientSelectBtn = 2131099718;
			
			// aapt resource value: 0x7f060041
			public static int OrderDeliveryDateDateDescription = 2131099713;
			
			// aapt resource value: 0x7f06003d
			public static int OrderDeliveryDateText = 2131099709;
			
			// aapt resource value: 0x7f060045
			public static int OrderHeaderTitle = 2131099717;
			
			// aapt resource value: 0x7f06000e
			public static int ProgressBar = 2131099662;
			
			// aapt resource value: 0x7f06011f
			public static int ProgressBarHolder = 2131099935;
			
			// aapt resource value: 0x7f060128
			public static int RMAFilterActionClear = 2131099944;
			
			// aapt resource value: 0x7f060127
			public static int RMAFilterActionSearch = 2131099943;
			
			// aapt resource value: 0x7f060124
			public static int RMAFilterEndDateBtn = 2131099940;
			
			// aapt resource value: 0x7f060125
			public static int RMAFilterEndDateErrorTxt = 2131099941;
			
			// aapt resource value: 0x7f060123
			public static int RMAFilterEndDatetxt = 2131099939;
			
			// aapt resource value: 0x7f060122
			public static int RMAFilterStartDateBtn = 2131099938;
			
			// aapt resource value: 0x7f060121
			public static int RMAFilterStartDatetxt = 2131099937;
			
			// aapt resource value: 0x7f060126
			public static int RMAFilterTasNumbertxt = 2131099942;
			
			// aapt resource value: 0x7f060120
			public static int RMAListView = 2131099936;
			
			// aapt resource value: 0x7f06012c
			public static int RMAViewAmount = 2131099948;
			
			// aapt resource value: 0x7f060129
			public static int RMAViewContractorName = 2131099945;
			
			// aapt resource value: 0x7f06012a
			public static int RMAViewDocNumber = 2131099946;
			
			// aapt resource value: 0x7f06012b
			public static int RMAViewInvoiceDate = 2131099947;
			
			// aapt resource value: 0x7f06012d
			public static int RMAViewProductCount = 2131099949;
			
			// aapt resource value: 0x7f060155
			public static int SelectedProductUnitQuantity = 2131099989;
			
			// aapt resource value: 0x7f06003f
			public static int SpinnerHour = 2131099711;
			
			// aapt resource value: 0x7f060040
			public static int SpinnerMinute = 2131099712;
			
			// aapt resource value: 0x7f0600ee
			public static int StockUnitName = 2131099886;
			
			// aapt resource value: 0x7f06004e
			public static int SummaryItemsAmount = 2131099726;
			
			// aapt resource value: 0x7f0600e4
			public static int TextForClientPaymentType = 2131099876;
			
			// aapt resource value: 0x7f0600e2
			public static int TextForDocumentNumber = 2131099874;
			
			// aapt resource value: 0x7f0600e5
			public static int TextForItemAmount = 2131099877;
			
			// aapt resource value: 0x7f0600e3
			public static int TextForItemDate = 2131099875;
			
			// aapt resource value: 0x7f0600e1
			public static int TextForItemName = 2131099873;
			
			// aapt resource value: 0x7f06004d
			public static int TotalItemsNumber = 2131099725;
			
			// aapt resource value: 0x7f0600c6
			public static int VisitCardTimeTextView = 2131099846;
			
			// aapt resource value: 0x7f0600c8
			public static int VisitDetailsTextView = 2131099848;
			
			// aapt resource value: 0x7f0600c7
			public static int VisitSelectionNoTextView = 2131099847;
			
			// aapt resource value: 0x7f06000f
			public static int VisitsListView = 2131099663;
			
			// aapt resource value: 0x7f06014d
			public static int action_bar_spinner_title = 2131099981;
			
			// aapt resource value: 0x7f06002f
			public static int addInvoiceProductsList = 2131099695;
			
			// aapt resource value: 0x7f06002e
			public static int add_invoice_comment = 2131099694;
			
			// aapt resource value: 0x7f060033
			public static int add_invoice_product_list = 2131099699;
			
			// aapt resource value: 0x7f060024
			public static int add_rma__calendar_text = 2131099684;
			
			// aapt resource value: 0x7f06002b
			public static int add_rma__discount = 2131099691;
			
			// aapt resource value: 0x7f060032
			public static int add_rma__discount_percentages__client = 2131099698;
			
			// aapt resource value: 0x7f060025
			public static int add_rma__image_button_calendar = 2131099685;
			
			// aapt resource value: 0x7f060030
			public static int add_rma__product_count = 2131099696;
			
			// aapt resource value: 0x7f06002d
			public static int add_rma__spinner_sales_price_select = 2131099693;
			
			// aapt resource value: 0x7f06002c
			public static int add_rma__text_sales_price = 2131099692;
			
			// aapt resource value: 0x7f060031
			public static int add_rma__total_price = 2131099697;
			
			// aapt resource value: 0x7f060028
			public static int add_rma_document_no_field = 2131099688;
			
			// aapt resource value: 0x7f060029
			public static int add_rma_select_client_button = 2131099689;
			
			// aapt resource value: 0x7f060026
			public static int add_rma_spinner_time_hour = 2131099686;
			
			// aapt resource value: 0x7f060027
			public static int add_rma_spinnner_time_minute = 2131099687;
			
			// aapt resource value: 0x7f06002a
			public static int add_rma_tin = 2131099690;
			
			// aapt resource value: 0x7f06010a
			public static int btn0 = 2131099914;
			
			// aapt resource value: 0x7f060106
			public static int btn1 = 2131099910;
			
			// aapt resource value: 0x7f060107
			public static int btn2 = 2131099911;
			
			// aapt resource value: 0x7f060108
			public static int btn3 = 2131099912;
			
			// aapt resource value: 0x7f060102
			public static int btn4 = 2131099906;
			
			// aapt resource value: 0x7f060103
			public static int btn5 = 2131099907;
			
			// aapt resource value: 0x7f060104
			public static int btn6 = 2131099908;
			
			// aapt resource value: 0x7f0600fe
			public static int btn7 = 2131099902;
			
			// aapt resource value: 0x7f0600ff
			public static int btn8 = 2131099903;
			
			// aapt resource value: 0x7f060100
			public static int btn9 = 2131099904;
			
			// aapt resource value: 0x7f0600c5
			public static int btnAdd = 2131099845;
			
			// aapt resource value: 0x7f0600d6
			public static int btnAddOrder = 2131099862;
			
			// aapt resource value: 0x7f060131
			public static int btnBackFolder = 2131099953;
			
			// aapt resource value: 0x7f0600fd
			public static int btnBackSpace = 2131099901;
			
			// aapt resource value: 0x7f0600cd
			public static int btnBalances = 2131099853;
			
			// aapt resource value: 0x7f0600be
			public static int btnClear = 2131099838;
			
			// aapt resource value: 0x7f06006e
			public static int btnClear_CL2 = 2131099758;
			
			// aapt resource value: 0x7f060116
			public static int btnClear_QOH = 2131099926;
			
			// aapt resource value: 0x7f0600ce
			public static int btnClients = 2131099854;
			
			// aapt resource value: 0x7f06009f
			public static int btnCreateProductList = 2131099807;
			
			// aapt resource value: 0x7f060109
			public static int btnDot = 2131099913;
			
			// aapt resource value: 0x7f0600ba
			public static int btnEndDate = 2131099834;
			
			// aapt resource value: 0x7f0600d1
			public static int btnExport = 2131099857;
			
			// aapt resource value: 0x7f0600d5
			public static int btnFilter = 2131099861;
			
			// aapt resource value: 0x7f06010c
			public static int btnFilter_QOH = 2131099916;
			
			// aapt resource value: 0x7f060004
			public static int btnFolderSelect = 2131099652;
			
			// aapt resource value: 0x7f0600d0
			public static int btnImport = 2131099856;
			
			// aapt resource value: 0x7f06001c
			public static int btnInvoice = 2131099676;
			
			// aapt resource value: 0x7f0600c9
			public static int btnInvoices = 2131099849;
			
			// aapt resource value: 0x7f060105
			public static int btnMinus1 = 2131099909;
			
			// aapt resource value: 0x7f06010b
			public static int btnOK = 2131099915;
			
			// aapt resource value: 0x7f0600ca
			public static int btnOrders = 2131099850;
			
			// aapt resource value: 0x7f060051
			public static int btnPaymentClient = 2131099729;
			
			// aapt resource value: 0x7f060053
			public static int btnPaymentDate = 2131099731;
			
			// aapt resource value: 0x7f0600cc
			public static int btnPayments = 2131099852;
			
			// aapt resource value: 0x7f060101
			public static int btnPlus1 = 2131099905;
			
			// aapt resource value: 0x7f0600cb
			public static int btnRMAs = 2131099851;
			
			// aapt resource value: 0x7f060006
			public static int btnRSCheck = 2131099654;
			
			// aapt resource value: 0x7f060035
			public static int btnRSCheck_addClient = 2131099701;
			
			// aapt resource value: 0x7f060003
			public static int btnSave = 2131099651;
			
			// aapt resource value: 0x7f0600bd
			public static int btnSearch = 2131099837;
			
			// aapt resource value: 0x7f06006d
			public static int btnSearch_CL2 = 2131099757;
			
			// aapt resource value: 0x7f060115
			public static int btnSearch_QOH = 2131099925;
			
			// aapt resource value: 0x7f060143
			public static int btnSelectExportPath = 2131099971;
			
			// aapt resource value: 0x7f06000d
			public static int btnSelectFolder = 2131099661;
			
			// aapt resource value: 0x7f060141
			public static int btnSelectImportPath = 2131099969;
			
			// aapt resource value: 0x7f0600d2
			public static int btnSettings = 2131099858;
			
			// aapt resource value: 0x7f0600b8
			public static int btnStartDate = 2131099832;
			
			// aapt resource value: 0x7f0600cf
			public static int btnVisits = 2131099855;
			
			// aapt resource value: 0x7f0600c4
			public static int btnVisitsSave = 2131099844;
			
			// aapt resource value: 0x7f06001b
			public static int btnWaybill = 2131099675;
			
			// aapt resource value: 0x7f060130
			public static int btn_Save = 2131099952;
			
			// aapt resource value: 0x7f06001e
			public static int btn_addproduct = 2131099678;
			
			// aapt resource value: 0x7f060042
			public static int buttonCalendarDeliveryDateImage = 2131099714;
			
			// aapt resource value: 0x7f06004c
			public static int buttonCreateProductList = 2131099724;
			
			// aapt resource value: 0x7f0600a6
			public static int calendar = 2131099814;
			
			// aapt resource value: 0x7f06003e
			public static int calendarImage = 2131099710;
			
			// aapt resource value: 0x7f0600a5
			public static int calendarText = 2131099813;
			
			// aapt resource value: 0x7f060148
			public static int chkPayment = 2131099976;
			
			// aapt resource value: 0x7f060147
			public static int chkSaveInvoiceJsonSetting = 2131099975;
			
			// aapt resource value: 0x7f060149
			public static int chkWaybill = 2131099977;
			
			// aapt resource value: 0x7f060062
			public static int clientItemAddress = 2131099746;
			
			// aapt resource value: 0x7f060061
			public static int clientItemCode = 2131099745;
			
			// aapt resource value: 0x7f060063
			public static int clientItemDebt = 2131099747;
			
			// aapt resource value: 0x7f060064
			public static int clientItemDistributorDebt = 2131099748;
			
			// aapt resource value: 0x7f060060
			public static int clientItemName = 2131099744;
			
			// aapt resource value: 0x7f06001a
			public static int comment = 2131099674;
			
			// aapt resource value: 0x7f06004b
			public static int commentText = 2131099723;
			
			// aapt resource value: 0x7f0600ac
			public static int createProductList = 2131099820;
			
			// aapt resource value: 0x7f0600e6
			public static int create_product_list = 2131099878;
			
			// aapt resource value: 0x7f060068
			public static int customerListView = 2131099752;
			
			// aapt resource value: 0x7f060017
			public static int discountPercentClient = 2131099671;
			
			// aapt resource value: 0x7f060021
			public static int discountPercentProduct = 2131099681;
			
			// aapt resource value: 0x7f0600a7
			public static int documentNumber = 2131099815;
			
			// aapt resource value: 0x7f060014
			public static int document_number = 2131099668;
			
			// aapt resource value: 0x7f06011d
			public static int drawerLayout = 2131099933;
			
			// aapt resource value: 0x7f0600b0
			public static int drawer_layout = 2131099824;
			
			// aapt resource value: 0x7f060065
			public static int drawer_layout2 = 2131099749;
			
			// aapt resource value: 0x7f06010d
			public static int drawer_layout_QOH = 2131099917;
			
			// aapt resource value: 0x7f060001
			public static int editButton = 2131099649;
			
			// aapt resource value: 0x7f060067
			public static int emptyList = 2131099751;
			
			// aapt resource value: 0x7f06010f
			public static int emptyList_QOH = 2131099919;
			
			// aapt resource value: 0x7f06011e
			public static int filterText = 2131099934;
			
			// aapt resource value: 0x7f060090
			public static int ib_camera = 2131099792;
			
			// aapt resource value: 0x7f060016
			public static int identifcationCode = 2131099670;
			
			// aapt resource value: 0x7f0600a9
			public static int identificationNumber = 2131099817;
			
			// aapt resource value: 0x7f06005d
			public static int identification_code = 2131099741;
			
			// aapt resource value: 0x7f06008f
			public static int imgFilter = 2131099791;
			
			// aapt resource value: 0x7f06007d
			public static int invActivate = 2131099773;
			
			// aapt resource value: 0x7f060071
			public static int invAmount = 2131099761;
			
			// aapt resource value: 0x7f060070
			public static int invBuyer = 2131099760;
			
			// aapt resource value: 0x7f06007a
			public static int invCarModel = 2131099770;
			
			// aapt resource value: 0x7f060079
			public static int invCarNumber = 2131099769;
			
			// aapt resource value: 0x7f06007b
			public static int invComment = 2131099771;
			
			// aapt resource value: 0x7f060078
			public static int invDriverName = 2131099768;
			
			// aapt resource value: 0x7f060077
			public static int invDriverTin = 2131099767;
			
			// aapt resource value: 0x7f060076
			public static int invEndAddress = 2131099766;
			
			// aapt resource value: 0x7f06007c
			public static int invSave = 2131099772;
			
			// aapt resource value: 0x7f060075
			public static int invStartAddress = 2131099765;
			
			// aapt resource value: 0x7f06006f
			public static int invStatus = 2131099759;
			
			// aapt resource value: 0x7f060073
			public static int invTransport = 2131099763;
			
			// aapt resource value: 0x7f060074
			public static int invTransportText = 2131099764;
			
			// aapt resource value: 0x7f060072
			public static int invType = 2131099762;
			
			// aapt resource value: 0x7f0600c2
			public static int invoiceAmountTxt = 2131099842;
			
			// aapt resource value: 0x7f0600c1
			public static int invoiceBuyerTxt = 2131099841;
			
			// aapt resource value: 0x7f0600bf
			public static int invoiceContractorTxt = 2131099839;
			
			// aapt resource value: 0x7f0600c3
			public static int invoiceItemCountTxt = 2131099843;
			
			// aapt resource value: 0x7f0600c0
			public static int invoiceNoTxt = 2131099840;
			
			// aapt resource value: 0x7f060022
			public static int invoice_products = 2131099682;
			
			// aapt resource value: 0x7f0600b6
			public static int invoicesListView = 2131099830;
			
			// aapt resource value: 0x7f06009d
			public static int lblPriceTypes = 2131099805;
			
			// aapt resource value: 0x7f0600a0
			public static int lblSelectedProductCount = 2131099808;
			
			// aapt resource value: 0x7f0600a1
			public static int lblSummaryPriceOfSelectedProductPrice = 2131099809;
			
			// aapt resource value: 0x7f0600b4
			public static int listPrigressbar = 2131099828;
			
			// aapt resource value: 0x7f06000c
			public static int listView = 2131099660;
			
			// aapt resource value: 0x7f060134
			public static int loadingIndicator = 2131099956;
			
			// aapt resource value: 0x7f0600d9
			public static int loadingOrdersProgressBar = 2131099865;
			
			// aapt resource value: 0x7f0600b5
			public static int lstEmpty = 2131099829;
			
			// aapt resource value: 0x7f0600b1
			public static int lstSerach = 2131099825;
			
			// aapt resource value: 0x7f060133
			public static int lvFolders = 2131099955;
			
			// aapt resource value: 0x7f0600d7
			public static int mDrawerLayout = 2131099863;
			
			// aapt resource value: 0x7f0600f5
			public static int name = 2131099893;
			
			// aapt resource value: 0x7f0600da
			public static int noOrdersPlaceholder = 2131099866;
			
			// aapt resource value: 0x7f0600f3
			public static int noProducts = 2131099891;
			
			// aapt resource value: 0x7f060047
			public static int orderHeaderClientTIN = 2131099719;
			
			// aapt resource value: 0x7f0600db
			public static int orderListView = 2131099867;
			
			// aapt resource value: 0x7f060050
			public static int orderProductList = 2131099728;
			
			// aapt resource value: 0x7f060058
			public static int pager = 2131099736;
			
			// aapt resource value: 0x7f0600fa
			public static int priceContainer = 2131099898;
			
			// aapt resource value: 0x7f0600ab
			public static int priceType = 2131099819;
			
			// aapt resource value: 0x7f060019
			public static int price_type = 2131099673;
			
			// aapt resource value: 0x7f060018
			public static int price_type_group_text = 2131099672;
			
			// aapt resource value: 0x7f06005f
			public static int price_type_title = 2131099743;
			
			// aapt resource value: 0x7f0600ea
			public static int productName = 2131099882;
			
			// aapt resource value: 0x7f0600f1
			public static int productSearch = 2131099889;
			
			// aapt resource value: 0x7f0600f4
			public static int productsListView = 2131099892;
			
			// aapt resource value: 0x7f0600f2
			public static int productsProgressBar = 2131099890;
			
			// aapt resource value: 0x7f06003c
			public static int progressBar = 2131099708;
			
			// aapt resource value: 0x7f060023
			public static int progress_bar = 2131099683;
			
			// aapt resource value: 0x7f060059
			public static int progressbar = 2131099737;
			
			// aapt resource value: 0x7f06011c
			public static int qohCurrentBalance = 2131099932;
			
			// aapt resource value: 0x7f060117
			public static int qohProductName = 2131099927;
			
			// aapt resource value: 0x7f06011b
			public static int qohReturned = 2131099931;
			
			// aapt resource value: 0x7f06011a
			public static int qohSold = 2131099930;
			
			// aapt resource value: 0x7f060119
			public static int qohStartingBalance = 2131099929;
			
			// aapt resource value: 0x7f060118
			public static int qohUnit = 2131099928;
			
			// aapt resource value: 0x7f0600f6
			public static int quantityHeader = 2131099894;
			
			// aapt resource value: 0x7f060110
			public static int quantityOnHandListView = 2131099920;
			
			// aapt resource value: 0x7f0600ed
			public static int quantityTextView = 2131099885;
			
			// aapt resource value: 0x7f0600eb
			public static int remainingProducts = 2131099883;
			
			// aapt resource value: 0x7f06013d
			public static int restoreDefaultWaybild = 2131099965;
			
			// aapt resource value: 0x7f060145
			public static int rsDocumentTypeInvoice = 2131099973;
			
			// aapt resource value: 0x7f060144
			public static int rsDocumentTypeSelector = 2131099972;
			
			// aapt resource value: 0x7f060146
			public static int rsDocumentTypeWaybill = 2131099974;
			
			// aapt resource value: 0x7f06001d
			public static int save = 2131099677;
			
			// aapt resource value: 0x7f060093
			public static int saveBtnNoScan = 2131099795;
			
			// aapt resource value: 0x7f0600a4
			public static int saveInvoiceButton = 2131099812;
			
			// aapt resource value: 0x7f0600d8
			public static int searchMenuItem = 2131099864;
			
			// aapt resource value: 0x7f060066
			public static int searchview = 2131099750;
			
			// aapt resource value: 0x7f06010e
			public static int searchview_QOH = 2131099918;
			
			// aapt resource value: 0x7f0600a8
			public static int selectClient = 2131099816;
			
			// aapt resource value: 0x7f060015
			public static int select_client = 2131099669;
			
			// aapt resource value: 0x7f06014a
			public static int select_dialog_text = 2131099978;
			
			// aapt resource value: 0x7f060156
			public static int selectedProdUnitNameLbl = 2131099990;
			
			// aapt resource value: 0x7f060153
			public static int selectedProductAvailableQuantity = 2131099987;
			
			// aapt resource value: 0x7f0600ad
			public static int selectedProductCount = 2131099821;
			
			// aapt resource value: 0x7f060154
			public static int selectedProductItemPriceLbl = 2131099988;
			
			// aapt resource value: 0x7f0600a3
			public static int selectedProductList = 2131099811;
			
			// aapt resource value: 0x7f060152
			public static int selectedProductNameCodeAndShortName = 2131099986;
			
			// aapt resource value: 0x7f060157
			public static int selectedProductSumPriceLbl = 2131099991;
			
			// aapt resource value: 0x7f0600af
			public static int selectedProductsList = 2131099823;
			
			// aapt resource value: 0x7f06001f
			public static int selected_product_count = 2131099679;
			
			// aapt resource value: 0x7f0600e9
			public static int selected_product_list = 2131099881;
			
			// aapt resource value: 0x7f060011
			public static int show_calendar = 2131099665;
			
			// aapt resource value: 0x7f06005b
			public static int spHour = 2131099739;
			
			// aapt resource value: 0x7f06005c
			public static int spMin = 2131099740;
			
			// aapt resource value: 0x7f060043
			public static int spinnerDeliveryDateHour = 2131099715;
			
			// aapt resource value: 0x7f060044
			public static int spinnerDeliveryDateMinute = 2131099716;
			
			// aapt resource value: 0x7f060097
			public static int spinnerDeliveryHour = 2131099799;
			
			// aapt resource value: 0x7f060098
			public static int spinnerDeliveryMinute = 2131099800;
			
			// aapt resource value: 0x7f060012
			public static int spinnerHour = 2131099666;
			
			// aapt resource value: 0x7f060013
			public static int spinnerMinute = 2131099667;
			
			// aapt resource value: 0x7f060054
			public static int spinnerPaymentType = 2131099732;
			
			// aapt resource value: 0x7f06004a
			public static int spinnerPriceType = 2131099722;
			
			// aapt resource value: 0x7f06009e
			public static int spinnerPriceTypes = 2131099806;
			
			// aapt resource value: 0x7f06006c
			public static int spinnerSort_CL2 = 2131099756;
			
			// aapt resource value: 0x7f060114
			public static int spinnerSort_QOH = 2131099924;
			
			// aapt resource value: 0x7f0600ae
			public static int summaryPriceOfSelectedProduct = 2131099822;
			
			// aapt resource value: 0x7f060020
			public static int summary_price = 2131099680;
			
			// aapt resource value: 0x7f0600e7
			public static int summary_price_of_selected_products = 2131099879;
			
			// aapt resource value: 0x7f06014b
			public static int tabTitle = 2131099979;
			
			// aapt resource value: 0x7f060000
			public static int tab_name = 2131099648;
			
			// aapt resource value: 0x7f06014c
			public static int tabsText = 2131099980;
			
			// aapt resource value: 0x7f060002
			public static int tabtitle = 2131099650;
			
			// aapt resource value: 0x7f0600fc
			public static int text = 2131099900;
			
			// aapt resource value: 0x7f0600aa
			public static int textPriceType = 2131099818;
			
			// aapt resource value: 0x7f0600f0
			public static int totalPrice = 2131099888;
			
			// aapt resource value: 0x7f0600ef
			public static int totalPricesTextView = 2131099887;
			
			// aapt resource value: 0x7f0600bc
			public static int txtClient = 2131099836;
			
			// aapt resource value: 0x7f06009a
			public static int txtClientButton = 2131099802;
			
			// aapt resource value: 0x7f060069
			public static int txtCode_CL2 = 2131099753;
			
			// aapt resource value: 0x7f060111
			public static int txtCode_QOH = 2131099921;
			
			// aapt resource value: 0x7f06000b
			public static int txtComment = 2131099659;
			
			// aapt resource value: 0x7f06003a
			public static int txtComment_addClient = 2131099706;
			
			// aapt resource value: 0x7f06005a
			public static int txtDate = 2131099738;
			
			// aapt resource value: 0x7f060096
			public static int txtDeliveryDate = 2131099798;
			
			// aapt resource value: 0x7f06005e
			public static int txtDiscountClient = 2131099742;
			
			// aapt resource value: 0x7f06000a
			public static int txtDiscountPercent = 2131099658;
			
			// aapt resource value: 0x7f06009c
			public static int txtDiscountPercentClient = 2131099804;
			
			// aapt resource value: 0x7f060048
			public static int txtDiscountPercentHead = 2131099720;
			
			// aapt resource value: 0x7f0600a2
			public static int txtDiscountPercentProduct = 2131099810;
			
			// aapt resource value: 0x7f06004f
			public static int txtDiscountPercentProducts = 2131099727;
			
			// aapt resource value: 0x7f060039
			public static int txtDiscountPercent_addClient = 2131099705;
			
			// aapt resource value: 0x7f0600e8
			public static int txtDiscountProduct = 2131099880;
			
			// aapt resource value: 0x7f0600dd
			public static int txtDocument = 2131099869;
			
			// aapt resource value: 0x7f060099
			public static int txtDocumentNumber = 2131099801;
			
			// aapt resource value: 0x7f060135
			public static int txtDriverName = 2131099957;
			
			// aapt resource value: 0x7f060136
			public static int txtDriverPersonalId = 2131099958;
			
			// aapt resource value: 0x7f0600b9
			public static int txtEndDate = 2131099833;
			
			// aapt resource value: 0x7f0600bb
			public static int txtError = 2131099835;
			
			// aapt resource value: 0x7f060142
			public static int txtExportPath = 2131099970;
			
			// aapt resource value: 0x7f060132
			public static int txtFolderPath = 2131099954;
			
			// aapt resource value: 0x7f060005
			public static int txtIdentificationNumber = 2131099653;
			
			// aapt resource value: 0x7f060034
			public static int txtIdentificationNumber_addClient = 2131099700;
			
			// aapt resource value: 0x7f06009b
			public static int txtIdentification_code = 2131099803;
			
			// aapt resource value: 0x7f060140
			public static int txtImportPath = 2131099968;
			
			// aapt resource value: 0x7f0600b2
			public static int txtInvoiceCount = 2131099826;
			
			// aapt resource value: 0x7f060009
			public static int txtLegalAddress = 2131099657;
			
			// aapt resource value: 0x7f060038
			public static int txtLegalAddress_addClient = 2131099704;
			
			// aapt resource value: 0x7f060007
			public static int txtName = 2131099655;
			
			// aapt resource value: 0x7f06006a
			public static int txtName_CL2 = 2131099754;
			
			// aapt resource value: 0x7f060113
			public static int txtName_QOH = 2131099923;
			
			// aapt resource value: 0x7f060036
			public static int txtName_addClient = 2131099702;
			
			// aapt resource value: 0x7f0600dc
			public static int txtOrder = 2131099868;
			
			// aapt resource value: 0x7f0600de
			public static int txtOrderDateTime = 2131099870;
			
			// aapt resource value: 0x7f0600df
			public static int txtOrderPrice = 2131099871;
			
			// aapt resource value: 0x7f0600e0
			public static int txtOrderProductCount = 2131099872;
			
			// aapt resource value: 0x7f060055
			public static int txtPaymentAmount = 2131099733;
			
			// aapt resource value: 0x7f060056
			public static int txtPaymentCheckNo = 2131099734;
			
			// aapt resource value: 0x7f060057
			public static int txtPaymentComment = 2131099735;
			
			// aapt resource value: 0x7f060052
			public static int txtPaymentDate = 2131099730;
			
			// aapt resource value: 0x7f060049
			public static int txtPriceType = 2131099721;
			
			// aapt resource value: 0x7f06013c
			public static int txtRSServiceAddress = 2131099964;
			
			// aapt resource value: 0x7f06013f
			public static int txtRSServicePassword = 2131099967;
			
			// aapt resource value: 0x7f06013e
			public static int txtRSServiceUser = 2131099966;
			
			// aapt resource value: 0x7f060008
			public static int txtRealAddress = 2131099656;
			
			// aapt resource value: 0x7f060037
			public static int txtRealAddress_addClient = 2131099703;
			
			// aapt resource value: 0x7f06013b
			public static int txtSellerAddress = 2131099963;
			
			// aapt resource value: 0x7f060139
			public static int txtSellerCode = 2131099961;
			
			// aapt resource value: 0x7f06013a
			public static int txtSellerName = 2131099962;
			
			// aapt resource value: 0x7f06006b
			public static int txtShortName_CL2 = 2131099755;
			
			// aapt resource value: 0x7f060112
			public static int txtShortName_QOH = 2131099922;
			
			// aapt resource value: 0x7f0600b7
			public static int txtStartDate = 2131099831;
			
			// aapt resource value: 0x7f0600b3
			public static int txtTotalInvoiceCost = 2131099827;
			
			// aapt resource value: 0x7f060138
			public static int txtVehicleModel = 2131099960;
			
			// aapt resource value: 0x7f060137
			public static int txtVehicleNumber = 2131099959;
			
			// aapt resource value: 0x7f06014f
			public static int txtXmlFolder = 2131099983;
			
			// aapt resource value: 0x7f060010
			public static int txt_selected_date = 2131099664;
			
			// aapt resource value: 0x7f0600f9
			public static int unit = 2131099897;
			
			// aapt resource value: 0x7f0600f7
			public static int unitContainer = 2131099895;
			
			// aapt resource value: 0x7f0600fb
			public static int unitPrice = 2131099899;
			
			// aapt resource value: 0x7f0600f8
			public static int unitType = 2131099896;
			
			// aapt resource value: 0x7f0600d3
			public static int version = 2131099859;
			
			// aapt resource value: 0x7f06003b
			public static int viewpager = 2131099707;
			
			// aapt resource value: 0x7f060089
			public static int wbCarNumber = 2131099785;
			
			// aapt resource value: 0x7f06008c
			public static int wbDeliveryPerson = 2131099788;
			
			// aapt resource value: 0x7f060088
			public static int wbDriverForeigner = 2131099784;
			
			// aapt resource value: 0x7f060087
			public static int wbDriverId = 2131099783;
			
			// aapt resource value: 0x7f060086
			public static int wbDriverName = 2131099782;
			
			// aapt resource value: 0x7f060083
			public static int wbEndAddress = 2131099779;
			
			// aapt resource value: 0x7f06008e
			public static int wbNote = 2131099790;
			
			// aapt resource value: 0x7f06007e
			public static int wbNumber = 2131099774;
			
			// aapt resource value: 0x7f060085
			public static int wbOtherTransport = 2131099781;
			
			// aapt resource value: 0x7f060081
			public static int wbParentId = 2131099777;
			
			// aapt resource value: 0x7f06008d
			public static int wbReceiver = 2131099789;
			
			// aapt resource value: 0x7f060082
			public static int wbStartAddress = 2131099778;
			
			// aapt resource value: 0x7f06007f
			public static int wbStatus = 2131099775;
			
			// aapt resource value: 0x7f06008a
			public static int wbTrailerNumber = 2131099786;
			
			// aapt resource value: 0x7f06008b
			public static int wbTransportCost = 2131099787;
			
			// aapt resource value: 0x7f060084
			public static int wbTransportType = 2131099780;
			
			// aapt resource value: 0x7f060080
			public static int wbType = 2131099776;
			
			// aapt resource value: 0x7f060150
			public static int xmlEmptyList = 2131099984;
			
			// aapt resource value: 0x7f060151
			public static int xmlFileList = 2131099985;
			
			// aapt resource value: 0x7f06014e
			public static int xmlProgressBar = 2131099982;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030000
			public static int abs_add_invoice_layout = 2130903040;
			
			// aapt resource value: 0x7f030001
			public static int abs_add_price = 2130903041;
			
			// aapt resource value: 0x7f030002
			public static int action_bar_custom_tab_cont = 2130903042;
			
			// aapt resource value: 0x7f030003
			public static int actionbar_order = 2130903043;
			
			// aapt resource value: 0x7f030004
			public static int ActionBarSelectFolder = 2130903044;
			
			// aapt resource value: 0x7f030005
			public static int activity_editclient = 2130903045;
			
			// aapt resource value: 0x7f030006
			public static int activity_folder_select = 2130903046;
			
			// aapt resource value: 0x7f030007
			public static int activity_visits = 2130903047;
			
			// aapt resource value: 0x7f030008
			public static int add_customer_invoice = 2130903048;
			
			// aapt resource value: 0x7f030009
			public static int add_invoice_action_bar = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public static int add_product = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public static int add_rma_general_info = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public static int add_rma_products = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public static int AddClientView = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public static int AddOrderActivity = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public static int AddOrderMainTab = 2130903055;
			
			// aapt resource value: 0x7f030010
			public static int AddOrderProductsTab = 2130903056;
			
			// aapt resource value: 0x7f030011
			public static int AddPayment = 2130903057;
			
			// aapt resource value: 0x7f030012
			public static int addrma = 2130903058;
			
			// aapt resource value: 0x7f030013
			public static int client_creation = 2130903059;
			
			// aapt resource value: 0x7f030014
			public static int ClientListItem = 2130903060;
			
			// aapt resource value: 0x7f030015
			public static int ClientListView = 2130903061;
			
			// aapt resource value: 0x7f030016
			public static int CreateInvoice = 2130903062;
			
			// aapt resource value: 0x7f030017
			public static int CreateWaybill = 2130903063;
			
			// aapt resource value: 0x7f030018
			public static int CustomActionBar = 2130903064;
			
			// aapt resource value: 0x7f030019
			public static int CustomActionBarLayout = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public static int CustomActionBarLayoutNoScan = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public static int CustomActionBarWithSaveButton = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public static int DriveItem = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public static int edit_invoice = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public static int editorder = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public static int editorderclient = 2130903071;
			
			// aapt resource value: 0x7f030020
			public static int editorderproduct = 2130903072;
			
			// aapt resource value: 0x7f030021
			public static int invoice_add_action_bar = 2130903073;
			
			// aapt resource value: 0x7f030022
			public static int invoice_add_first_page_layout = 2130903074;
			
			// aapt resource value: 0x7f030023
			public static int invoice_add_layout = 2130903075;
			
			// aapt resource value: 0x7f030024
			public static int invoice_add_second_page_layout = 2130903076;
			
			// aapt resource value: 0x7f030025
			public static int InvoiceListAll = 2130903077;
			
			// aapt resource value: 0x7f030026
			public static int InvoiceListallItem = 2130903078;
			
			// aapt resource value: 0x7f030027
			public static int layout_action_bar_clientlist = 2130903079;
			
			// aapt resource value: 0x7f030028
			public static int layout_action_bar_visits = 2130903080;
			
			// aapt resource value: 0x7f030029
			public static int listview_visits_item = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public static int menu = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public static int MenuActivityLayout = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public static int OrderListActionBarLayout = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public static int OrderListActivityLayout = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public static int OrderListItemLayout = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public static int PaymentItem = 2130903087;
			
			// aapt resource value: 0x7f030030
			public static int product_selector_list_root = 2130903088;
			
			// aapt resource value: 0x7f030031
			public static int ProductListItem = 2130903089;
			
			// aapt resource value: 0x7f030032
			public static int ProductSelector = 2130903090;
			
			// aapt resource value: 0x7f030033
			public static int quantity_calculator_fragment = 2130903091;
			
			// aapt resource value: 0x7f030034
			public static int QuantityOnHandActionBar = 2130903092;
			
			// aapt resource value: 0x7f030035
			public static int QuantityOnHandList = 2130903093;
			
			// aapt resource value: 0x7f030036
			public static int QuantityOnHandListItem = 2130903094;
			
			// aapt resource value: 0x7f030037
			public static int rma_operation_container = 2130903095;
			
			// aapt resource value: 0x7f030038
			public static int RMAListActivity = 2130903096;
			
			// aapt resource value: 0x7f030039
			public static int RMAListItemView = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public static int RMAMenu = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public static int save_button_action_bar = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public static int SelectFolder = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public static int Settings = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public static int spinner_item2 = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public static int tab_layout = 2130903103;
			
			// aapt resource value: 0x7f030040
			public static int tab_title = 2130903104;
			
			// aapt resource value: 0x7f030041
			public static int TabLayout = 2130903105;
			
			// aapt resource value: 0x7f030042
			public static int XMLActivityLayout = 2130903106;
			
			// aapt resource value: 0x7f030043
			public static int xSelectedProductListItem = 2130903107;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f050005
			public static int CloseDrawer = 2131034117;
			
			// aapt resource value: 0x7f050007
			public static int DrawerClose = 2131034119;
			
			// aapt resource value: 0x7f050006
			public static int DrawerOpen = 2131034118;
			
			// aapt resource value: 0x7f050004
			public static int OpenDrawer = 2131034116;
			
			// aapt resource value: 0x7f050009
			public static int RMA = 2131034121;
			
			// aapt resource value: 0x7f05000b
			public static int addClientHeader = 2131034123;
			
			// aapt resource value: 0x7f05000d
			public static int add_invoice_page_title = 2131034125;
			
			// aapt resource value: 0x7f050010
			public static int add_order = 2131034128;
			
			// aapt resource value: 0x7f050013
			public static int add_rma = 2131034131;
			
			// aapt resource value: 0x7f050000
			public static int app_name = 2131034112;
			
			// aapt resource value: 0x7f050011
			public static int basic_information_tab_header = 2131034129;
			
			// aapt resource value: 0x7f050017
			public static int client = 2131034135;
			
			// aapt resource value: 0x7f05000a
			public static int clientListHeader = 2131034122;
			
			// aapt resource value: 0x7f050003
			public static int drawer_close = 2131034115;
			
			// aapt resource value: 0x7f050002
			public static int drawer_open = 2131034114;
			
			// aapt resource value: 0x7f050016
			public static int edit_invoice = 2131034134;
			
			// aapt resource value: 0x7f050018
			public static int edit_order = 2131034136;
			
			// aapt resource value: 0x7f050014
			public static int general_info = 2131034132;
			
			// aapt resource value: 0x7f05000e
			public static int invoice_tab_invoice_label = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public static int invoice_tab_product_list_label = 2131034127;
			
			// aapt resource value: 0x7f050001
			public static int ixvatec = 2131034113;
			
			// aapt resource value: 0x7f050019
			public static int main_info = 2131034137;
			
			// aapt resource value: 0x7f05001f
			public static int msg_client_outside = 2131034143;
			
			// aapt resource value: 0x7f050020
			public static int msg_client_outside_doesnt_have_location = 2131034144;
			
			// aapt resource value: 0x7f05001e
			public static int msg_client_visit_added = 2131034142;
			
			// aapt resource value: 0x7f050008
			public static int order_list = 2131034120;
			
			// aapt resource value: 0x7f050015
			public static int products = 2131034133;
			
			// aapt resource value: 0x7f050012
			public static int products_tab_header = 2131034130;
			
			// aapt resource value: 0x7f05001c
			public static int rs_parameters = 2131034140;
			
			// aapt resource value: 0x7f05001d
			public static int rs_product_list = 2131034141;
			
			// aapt resource value: 0x7f05001b
			public static int rs_request_creation_title = 2131034139;
			
			// aapt resource value: 0x7f05001a
			public static int selected_products = 2131034138;
			
			// aapt resource value: 0x7f05000c
			public static int title_clientedit = 2131034124;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
