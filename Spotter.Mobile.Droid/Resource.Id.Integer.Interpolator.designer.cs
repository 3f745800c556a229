#pragma warning disable 1591

namespace Spotter.Mobile.Droid
{
	public partial class Resource
	{
		
		public partial class Id
		{
			
			public const int action0 = 2131165190;
			
			public const int actions = 2131165208;
			
			public const int action_bar = 2131165191;
			
			public const int action_bar_activity_content = 2131165192;
			
			public const int action_bar_container = 2131165193;
			
			public const int action_bar_root = 2131165194;
			
			public const int action_bar_spinner = 2131165195;
			
			public const int action_bar_subtitle = 2131165196;
			
			public const int action_bar_title = 2131165197;
			
			public const int action_container = 2131165198;
			
			public const int action_context_bar = 2131165199;
			
			public const int action_divider = 2131165200;
			
			public const int action_image = 2131165201;
			
			public const int action_menu_divider = 2131165202;
			
			public const int action_menu_presenter = 2131165203;
			
			public const int action_mode_bar = 2131165204;
			
			public const int action_mode_bar_stub = 2131165205;
			
			public const int action_mode_close_button = 2131165206;
			
			public const int action_text = 2131165207;
			
			public const int activity_chooser_view_content = 2131165209;
			
			public const int add = 2131165210;
			
			public const int addText = 2131165211;
			
			public const int alertTitle = 2131165212;
			
			public const int alert_btnCancel = 2131165213;
			
			public const int alert_layoutButtons = 2131165214;
			
			public const int alert_lblMessage = 2131165215;
			
			public const int alert_lblTitle = 2131165216;
			
			public const int alert_titleBar = 2131165217;
			
			public const int all = 2131165218;
			
			public const int ALT = 2131165184;
			
			public const int always = 2131165219;
			
			public const int arrow = 2131165220;
			
			public const int arrowLayout = 2131165221;
			
			public const int async = 2131165222;
			
			public const int backBtn = 2131165223;
			
			public const int backBtnLayout = 2131165224;
			
			public const int beginning = 2131165225;
			
			public const int blocking = 2131165226;
			
			public const int bottom = 2131165227;
			
			public const int browser_actions_header_text = 2131165228;
			
			public const int browser_actions_menu_item_icon = 2131165229;
			
			public const int browser_actions_menu_item_text = 2131165230;
			
			public const int browser_actions_menu_items = 2131165231;
			
			public const int browser_actions_menu_view = 2131165232;
			
			public const int buttonPanel = 2131165233;
			
			public const int cancel_action = 2131165234;
			
			public const int categoryCell_btnDelete = 2131165235;
			
			public const int categoryCell_btnDuplicate = 2131165236;
			
			public const int categoryCell_layoutBackground = 2131165237;
			
			public const int categoryCell_layoutSelectedIndicator = 2131165238;
			
			public const int categoryCell_lblArrow = 2131165239;
			
			public const int categoryCell_lblName = 2131165240;
			
			public const int center = 2131165241;
			
			public const int center_horizontal = 2131165242;
			
			public const int center_vertical = 2131165243;
			
			public const int checkbox = 2131165244;
			
			public const int chronometer = 2131165245;
			
			public const int circle = 2131165246;
			
			public const int circleLayout = 2131165247;
			
			public const int clip_horizontal = 2131165248;
			
			public const int clip_vertical = 2131165249;
			
			public const int collapseActionView = 2131165250;
			
			public const int color = 2131165251;
			
			public const int colorLayout = 2131165252;
			
			public const int completedDialog_btnCancel = 2131165253;
			
			public const int completedDialog_btnInspections = 2131165254;
			
			public const int completedDialog_btnPdf = 2131165255;
			
			public const int content = 2131165256;
			
			public const int contentPanel = 2131165257;
			
			public const int crop = 2131165258;
			
			public const int cropLayout = 2131165259;
			
			public const int CTRL = 2131165185;
			
			public const int custom = 2131165260;
			
			public const int customPanel = 2131165261;
			
			public const int dashboard_inspectionCell_btnInspection = 2131165302;
			
			public const int dashboard_inspectionCell_btnReport = 2131165303;
			
			public const int dashboard_inspectionCell_header_lblHeader = 2131165304;
			
			public const int dashboard_inspectionCell_imgArrow = 2131165305;
			
			public const int dashboard_inspectionCell_layoutFields = 2131165306;
			
			public const int dashboard_inspectionCell_layoutProgress = 2131165307;
			
			public const int dashboard_inspectionCell_layoutSubmitted = 2131165308;
			
			public const int dashboard_inspectionCell_layoutSynced = 2131165309;
			
			public const int dashboard_inspectionCell_lblClock = 2131165310;
			
			public const int dashboard_inspectionCell_lblDate = 2131165311;
			
			public const int dashboard_inspectionCell_lblField1 = 2131165312;
			
			public const int dashboard_inspectionCell_lblField2 = 2131165313;
			
			public const int dashboard_inspectionCell_lblName = 2131165314;
			
			public const int dashboard_inspectionCell_lblRouting = 2131165315;
			
			public const int dashboard_inspectionCell_lblSeparator = 2131165316;
			
			public const int dashboard_inspectionCell_lblSync = 2131165317;
			
			public const int dashboard_inspectionCell_progressInspection = 2131165318;
			
			public const int dashboard_inspectionCell_progressReport = 2131165319;
			
			public const int dashboard_inspectionCell_progressSync = 2131165320;
			
			public const int dashboard_inspectionName_btnBegin = 2131165321;
			
			public const int dashboard_inspectionName_btnCancel = 2131165322;
			
			public const int dashboard_inspectionName_txtName = 2131165323;
			
			public const int dash_btnAdminSettings = 2131165262;
			
			public const int dash_btnDiagnostics = 2131165263;
			
			public const int dash_btnEndDate = 2131165264;
			
			public const int dash_btnInspect = 2131165265;
			
			public const int dash_btnLogout = 2131165266;
			
			public const int dash_btnSearch = 2131165267;
			
			public const int dash_btnStartDate = 2131165268;
			
			public const int dash_btnSync = 2131165269;
			
			public const int dash_imgLogo = 2131165270;
			
			public const int dash_inspectionCell_layoutProgressBar = 2131165271;
			
			public const int dash_inspectionCell_layoutProgressContainer = 2131165272;
			
			public const int dash_inspection_header = 2131165273;
			
			public const int dash_layoutAnnouncement = 2131165274;
			
			public const int dash_layoutCustomDate = 2131165275;
			
			public const int dash_layoutSearch = 2131165276;
			
			public const int dash_layoutSync = 2131165277;
			
			public const int dash_lblAnnouncements = 2131165278;
			
			public const int dash_lblExclaim = 2131165279;
			
			public const int dash_lblInspectionsEmpty = 2131165280;
			
			public const int dash_lblRefreshInspections = 2131165281;
			
			public const int dash_lblRefreshTemplates = 2131165282;
			
			public const int dash_lblSearchDate = 2131165283;
			
			public const int dash_lblSearchDate2 = 2131165284;
			
			public const int dash_lblSync = 2131165285;
			
			public const int dash_lblSyncDetail = 2131165286;
			
			public const int dash_lblUser = 2131165287;
			
			public const int dash_listInspections = 2131165288;
			
			public const int dash_listTemplates = 2131165289;
			
			public const int dash_progressInspections = 2131165290;
			
			public const int dash_progressSync = 2131165291;
			
			public const int dash_progressTemplates = 2131165292;
			
			public const int dash_spinnerDate = 2131165293;
			
			public const int dash_templateCell_imgArrow = 2131165294;
			
			public const int dash_templateCell_layoutBackground = 2131165295;
			
			public const int dash_templateCell_lblName = 2131165296;
			
			public const int dash_template_header = 2131165297;
			
			public const int dash_txtAnnouncement = 2131165298;
			
			public const int dash_txtSearch = 2131165299;
			
			public const int dash_vaults = 2131165300;
			
			public const int dash_vaults_container = 2131165301;
			
			public const int datePickerPopup_btnClear = 2131165324;
			
			public const int datePickerPopup_btnDone = 2131165325;
			
			public const int datePickerPopup_picker = 2131165326;
			
			public const int decor_content_parent = 2131165327;
			
			public const int default_activity_button = 2131165328;
			
			public const int deleteLayout = 2131165329;
			
			public const int diagnostics_btnDeleteLocalData = 2131165330;
			
			public const int diagnostics_btnDone = 2131165331;
			
			public const int diagnostics_btnSendDb = 2131165332;
			
			public const int diagnostics_btnSendInfo = 2131165333;
			
			public const int diagnostics_btnSendLogs = 2131165334;
			
			public const int diagnostics_lblApiUrl = 2131165335;
			
			public const int diagnostics_lblAppVersion = 2131165336;
			
			public const int diagnostics_lblDeviceKey = 2131165337;
			
			public const int diagnostics_lblFriendlyName = 2131165338;
			
			public const int diagnostics_lblOsVersion = 2131165339;
			
			public const int diagnostics_lblTenantId = 2131165340;
			
			public const int diagnostics_lblUsername = 2131165341;
			
			public const int disableHome = 2131165342;
			
			public const int edit_query = 2131165343;
			
			public const int end = 2131165344;
			
			public const int end_padder = 2131165345;
			
			public const int expand_activities_button = 2131165346;
			
			public const int expanded_menu = 2131165347;
			
			public const int fill = 2131165348;
			
			public const int fillText = 2131165349;
			
			public const int fill_horizontal = 2131165350;
			
			public const int fill_vertical = 2131165351;
			
			public const int filllayout = 2131165352;
			
			public const int five = 2131165353;
			
			public const int flip = 2131165354;
			
			public const int flipLayout = 2131165355;
			
			public const int footerLayout = 2131165356;
			
			public const int footerScrollView = 2131165357;
			
			public const int forever = 2131165358;
			
			public const int frameLayout1 = 2131165359;
			
			public const int FUNCTION = 2131165186;
			
			public const int group_divider = 2131165360;
			
			public const int header = 2131165361;
			
			public const int headerLayout = 2131165362;
			
			public const int headerScrollView = 2131165363;
			
			public const int header_container = 2131165364;
			
			public const int home = 2131165365;
			
			public const int homeAsUp = 2131165366;
			
			public const int horizontalScroll = 2131165367;
			
			public const int icon = 2131165368;
			
			public const int icon_group = 2131165369;
			
			public const int ifRoom = 2131165370;
			
			public const int image = 2131165371;
			
			public const int imageHolder = 2131165372;
			
			public const int imageLayout = 2131165373;
			
			public const int imageView = 2131165374;
			
			public const int imageView1 = 2131165375;
			
			public const int imageView2 = 2131165376;
			
			public const int imageView3 = 2131165377;
			
			public const int info = 2131165378;
			
			public const int inspectionRouteCell_layoutBackground = 2131165379;
			
			public const int inspectionRouteCell_lblDate = 2131165380;
			
			public const int inspectionRouteCell_lblFrom = 2131165381;
			
			public const int inspectionRouteCell_lblTo = 2131165382;
			
			public const int inspectionRouteUserCell_layoutBackground = 2131165383;
			
			public const int inspectionRouteUserCell_lblUser = 2131165384;
			
			public const int inspectionsTitle = 2131165385;
			
			public const int italic = 2131165386;
			
			public const int item_touch_helper_previous_elevation = 2131165387;
			
			public const int lblCopyright = 2131165388;
			
			public const int left = 2131165389;
			
			public const int line1 = 2131165390;
			
			public const int line3 = 2131165391;
			
			public const int linearLayout1 = 2131165392;
			
			public const int linearLayout10 = 2131165393;
			
			public const int linearLayout11 = 2131165394;
			
			public const int linearLayout2 = 2131165395;
			
			public const int linearLayout3 = 2131165396;
			
			public const int linearLayout30 = 2131165397;
			
			public const int linearLayout4 = 2131165398;
			
			public const int linearLayout423 = 2131165399;
			
			public const int linearLayout5 = 2131165400;
			
			public const int linearLayout6 = 2131165401;
			
			public const int linearLayout7 = 2131165402;
			
			public const int linearLayout8 = 2131165403;
			
			public const int linearLayout9 = 2131165404;
			
			public const int linearLayout_PELogo = 2131165405;
			
			public const int listMode = 2131165406;
			
			public const int list_item = 2131165407;
			
			public const int loadingImage = 2131165408;
			
			public const int loadingProgressBar = 2131165409;
			
			public const int loadingProgressWheel = 2131165410;
			
			public const int login_btnForgotPassword = 2131165411;
			
			public const int login_btnLogin = 2131165412;
			
			public const int login_chkRemember = 2131165413;
			
			public const int login_imgLogo = 2131165414;
			
			public const int login_imgPaperless = 2131165415;
			
			public const int login_lblVerifyCode = 2131165416;
			
			public const int login_tenants = 2131165417;
			
			public const int login_tenants_container = 2131165418;
			
			public const int login_txtDeviceId = 2131165419;
			
			public const int login_txtEmail = 2131165420;
			
			public const int login_txtPassword = 2131165421;
			
			public const int login_txtVerifyCode = 2131165422;
			
			public const int login_users_btnCancel = 2131165423;
			
			public const int login_users_loginUserCell_lblUserName = 2131165424;
			
			public const int login_users_tblUsers = 2131165425;
			
			public const int mainLayout = 2131165426;
			
			public const int media_actions = 2131165427;
			
			public const int message = 2131165428;
			
			public const int META = 2131165187;
			
			public const int middle = 2131165429;
			
			public const int mr_art = 2131165430;
			
			public const int mr_cast_checkbox = 2131165431;
			
			public const int mr_cast_close_button = 2131165432;
			
			public const int mr_cast_group_icon = 2131165433;
			
			public const int mr_cast_group_name = 2131165434;
			
			public const int mr_cast_list = 2131165435;
			
			public const int mr_cast_meta = 2131165436;
			
			public const int mr_cast_meta_art = 2131165437;
			
			public const int mr_cast_meta_subtitle = 2131165438;
			
			public const int mr_cast_meta_title = 2131165439;
			
			public const int mr_cast_route_icon = 2131165440;
			
			public const int mr_cast_route_name = 2131165441;
			
			public const int mr_cast_stop_button = 2131165442;
			
			public const int mr_cast_volume_layout = 2131165443;
			
			public const int mr_cast_volume_slider = 2131165444;
			
			public const int mr_chooser_list = 2131165445;
			
			public const int mr_chooser_route_desc = 2131165446;
			
			public const int mr_chooser_route_icon = 2131165447;
			
			public const int mr_chooser_route_name = 2131165448;
			
			public const int mr_chooser_title = 2131165449;
			
			public const int mr_close = 2131165450;
			
			public const int mr_control_divider = 2131165451;
			
			public const int mr_control_playback_ctrl = 2131165452;
			
			public const int mr_control_subtitle = 2131165453;
			
			public const int mr_control_title = 2131165454;
			
			public const int mr_control_title_container = 2131165455;
			
			public const int mr_custom_control = 2131165456;
			
			public const int mr_default_control = 2131165457;
			
			public const int mr_dialog_area = 2131165458;
			
			public const int mr_dialog_header_name = 2131165459;
			
			public const int mr_expandable_area = 2131165460;
			
			public const int mr_group_expand_collapse = 2131165461;
			
			public const int mr_group_volume_route_name = 2131165462;
			
			public const int mr_group_volume_slider = 2131165463;
			
			public const int mr_media_main_control = 2131165464;
			
			public const int mr_name = 2131165465;
			
			public const int mr_picker_close_button = 2131165466;
			
			public const int mr_picker_list = 2131165467;
			
			public const int mr_picker_route_icon = 2131165468;
			
			public const int mr_picker_route_name = 2131165469;
			
			public const int mr_playback_control = 2131165470;
			
			public const int mr_title_bar = 2131165471;
			
			public const int mr_volume_control = 2131165472;
			
			public const int mr_volume_group_list = 2131165473;
			
			public const int mr_volume_item_icon = 2131165474;
			
			public const int mr_volume_slider = 2131165475;
			
			public const int multiply = 2131165476;
			
			public const int never = 2131165477;
			
			public const int none = 2131165478;
			
			public const int normal = 2131165479;
			
			public const int notification_background = 2131165480;
			
			public const int notification_main_column = 2131165481;
			
			public const int notification_main_column_container = 2131165482;
			
			public const int opacityslider = 2131165483;
			
			public const int optionButton_darkerColor = 2131165484;
			
			public const int optionButton_normalColor = 2131165485;
			
			public const int outline = 2131165486;
			
			public const int outlineText = 2131165487;
			
			public const int outlinelayout = 2131165488;
			
			public const int parentPanel = 2131165489;
			
			public const int pathColors = 2131165490;
			
			public const int pathLayout = 2131165491;
			
			public const int primary_selection_primaryColor = 2131165492;
			
			public const int primary_selection_primaryDarkerColor = 2131165493;
			
			public const int progress_circular = 2131165494;
			
			public const int progress_horizontal = 2131165495;
			
			public const int pullDownProgressIndicator = 2131165496;
			
			public const int questionCell_additionalSpace = 2131165497;
			
			public const int questionCell_answerView = 2131165498;
			
			public const int questionCell_btnAcknowledge = 2131165499;
			
			public const int questionCell_btnAdditional = 2131165500;
			
			public const int questionCell_btnHint = 2131165501;
			
			public const int questionCell_btnNotApplicable = 2131165502;
			
			public const int questionCell_dateTimeType_btnDate = 2131165503;
			
			public const int questionCell_groupBottomView = 2131165504;
			
			public const int questionCell_groupTopView = 2131165505;
			
			public const int questionCell_layoutAcknowledge = 2131165506;
			
			public const int questionCell_layoutAdditional = 2131165507;
			
			public const int questionCell_layoutBackground = 2131165508;
			
			public const int questionCell_layoutCompleted = 2131165509;
			
			public const int questionCell_layoutDependent = 2131165510;
			
			public const int questionCell_layoutHint = 2131165511;
			
			public const int questionCell_layoutNotApplicable = 2131165512;
			
			public const int questionCell_lblGroupName = 2131165513;
			
			public const int questionCell_lblQuestion = 2131165514;
			
			public const int questionCell_locationType__progressCapturing = 2131165515;
			
			public const int questionCell_locationType_btnAdd = 2131165516;
			
			public const int questionCell_locationType_btnMapView = 2131165517;
			
			public const int questionCell_locationType_layoutCompleted = 2131165518;
			
			public const int questionCell_locationType_txtAltitude = 2131165519;
			
			public const int questionCell_locationType_txtLatitude = 2131165520;
			
			public const int questionCell_locationType_txtLongitude = 2131165521;
			
			public const int questionCell_mediaType_btnCancel = 2131165522;
			
			public const int questionCell_mediaType_btnChoose = 2131165523;
			
			public const int questionCell_mediaType_btnSave = 2131165524;
			
			public const int questionCell_mediaType_layoutPreview = 2131165525;
			
			public const int questionCell_mediaType_txtTitle = 2131165526;
			
			public const int questionCell_multipleChoiceLookupType_editText = 2131165527;
			
			public const int questionCell_multipleChoiceLookupType_lookup = 2131165528;
			
			public const int questionCell_multipleChoiceOptionCell_layoutBackground = 2131165529;
			
			public const int questionCell_multipleChoiceOptionCell_lblText = 2131165530;
			
			public const int questionCell_multipleChoiceType_icon = 2131165531;
			
			public const int questionCell_multipleChoiceType_listItems = 2131165532;
			
			public const int questionCell_multipleChoiceType_txtOther = 2131165533;
			
			public const int questionCell_signatureType_btnAdd = 2131165534;
			
			public const int questionCell_signatureType_btnRemove = 2131165535;
			
			public const int questionCell_signatureType_imgSignature = 2131165536;
			
			public const int questionCell_sliderType_btnRemove = 2131165537;
			
			public const int questionCell_sliderType_btnSelectValue = 2131165538;
			
			public const int questionCell_sliderType_lblProgress = 2131165539;
			
			public const int questionCell_sliderType_seek = 2131165540;
			
			public const int questionCell_textType_txtMultiLine = 2131165541;
			
			public const int questionCell_textType_txtSingleLine = 2131165542;
			
			public const int questionCell_txtFlag = 2131165543;
			
			public const int questionCell_yesNoType_btnNo = 2131165544;
			
			public const int questionCell_yesNoType_btnYes = 2131165545;
			
			public const int questionnaire_Categories_listCategories = 2131165546;
			
			public const int questionnaire_Questions_layoutBorder = 2131165547;
			
			public const int questionnaire_Questions_listQuestions = 2131165548;
			
			public const int questionnaire_additionalQuestions_btnDone = 2131165549;
			
			public const int questionnaire_additionalQuestions_listQuestions = 2131165550;
			
			public const int questionnaire_btnCollapse = 2131165551;
			
			public const int questionnaire_btnCollapseText = 2131165552;
			
			public const int questionnaire_btnDashboardCollapsed = 2131165553;
			
			public const int questionnaire_btnDashboardExpanded = 2131165554;
			
			public const int questionnaire_btnDashboardExpandedText = 2131165555;
			
			public const int questionnaire_btnDiagnostics = 2131165556;
			
			public const int questionnaire_btnEditName = 2131165557;
			
			public const int questionnaire_btnExpand = 2131165558;
			
			public const int questionnaire_btnRoute = 2131165559;
			
			public const int questionnaire_btnSubmit = 2131165560;
			
			public const int questionnaire_datePickerPopup_btnClear = 2131165561;
			
			public const int questionnaire_datePickerPopup_btnDone = 2131165562;
			
			public const int questionnaire_datePickerPopup_datePicker = 2131165563;
			
			public const int questionnaire_datePickerPopup_lblHeader = 2131165564;
			
			public const int questionnaire_datePickerPopup_timePicker = 2131165565;
			
			public const int questionnaire_editCategoryName_btnCancel = 2131165566;
			
			public const int questionnaire_editCategoryName_btnSave = 2131165567;
			
			public const int questionnaire_editCategoryName_txtName = 2131165568;
			
			public const int questionnaire_editInspectionName_btnCancel = 2131165569;
			
			public const int questionnaire_editInspectionName_btnSave = 2131165570;
			
			public const int questionnaire_editInspectionName_txtName = 2131165571;
			
			public const int questionnaire_layoutCategories = 2131165572;
			
			public const int questionnaire_layoutProgressBar = 2131165573;
			
			public const int questionnaire_layoutProgressContainer = 2131165574;
			
			public const int questionnaire_layoutQuestions = 2131165575;
			
			public const int questionnaire_layoutSidebarCollapsed = 2131165576;
			
			public const int questionnaire_layoutSidebarExpanded = 2131165577;
			
			public const int questionnaire_lblGeneralOne = 2131165578;
			
			public const int questionnaire_lblGeneralTwo = 2131165579;
			
			public const int questionnaire_lblReadOnly = 2131165580;
			
			public const int questionnaire_lblTitle = 2131165581;
			
			public const int questionnaire_lblUser = 2131165582;
			
			public const int questionnaire_mediaView_vwMediaBar = 2131165583;
			
			public const int questionnaire_mediaViewer_btnDone = 2131165584;
			
			public const int questionnaire_mediaViewer_btnPause = 2131165585;
			
			public const int questionnaire_mediaViewer_btnPlay = 2131165586;
			
			public const int questionnaire_mediaViewer_btnStop = 2131165587;
			
			public const int questionnaire_mediaViewer_mainView = 2131165588;
			
			public const int questionnaire_mediaViewer_vdMedia = 2131165589;
			
			public const int questionnaire_progressView = 2131165590;
			
			public const int questionnaire_questions_btnEdit = 2131165591;
			
			public const int questionnaire_questions_btnNotApplicable = 2131165592;
			
			public const int questionnaire_questions_footer_btnNext = 2131165593;
			
			public const int questionnaire_questions_footer_btnPrevious = 2131165594;
			
			public const int questionnaire_questions_footer_btnSubmit = 2131165595;
			
			public const int questionnaire_questions_layoutCategoryBar = 2131165596;
			
			public const int questionnaire_questions_lblCompleted = 2131165597;
			
			public const int questionnaire_questions_lblHdrCompleted = 2131165598;
			
			public const int questionnaire_questions_lblTitle = 2131165599;
			
			public const int questionnaire_searchableMultipleChoice_btnDone = 2131165600;
			
			public const int questionnaire_searchableMultipleChoice_tblOptions = 2131165601;
			
			public const int questionnaire_searchableMultipleChoice_txtSearch = 2131165602;
			
			public const int questionnaire_signaturePopup_btnCancel = 2131165603;
			
			public const int questionnaire_signaturePopup_btnDone = 2131165604;
			
			public const int questionnaire_signaturePopup_signatureLayout = 2131165605;
			
			public const int questionnaire_textAreaPopup_btnCancel = 2131165606;
			
			public const int questionnaire_textAreaPopup_btnSave = 2131165607;
			
			public const int questionnaire_textAreaPopup_txtText = 2131165608;
			
			public const int radio = 2131165609;
			
			public const int rectLayout = 2131165610;
			
			public const int rectangle = 2131165611;
			
			public const int relativeLayout1 = 2131165612;
			
			public const int relativeLayout2 = 2131165613;
			
			public const int right = 2131165614;
			
			public const int right_icon = 2131165615;
			
			public const int right_side = 2131165616;
			
			public const int rotate = 2131165617;
			
			public const int rotateLayout = 2131165618;
			
			public const int routeInspectionDialog_btnCancel = 2131165619;
			
			public const int routeInspectionDialog_btnRoute = 2131165620;
			
			public const int routeInspectionDialog_layoutUsers = 2131165621;
			
			public const int routeInspectionDialog_lblNoRoutes = 2131165622;
			
			public const int routeInspectionDialog_lblPrompt = 2131165623;
			
			public const int routeInspectionDialog_lblTitle = 2131165624;
			
			public const int routeInspectionDialog_listRoutes = 2131165625;
			
			public const int routeInspectionDialog_listUsers = 2131165626;
			
			public const int routeInspectionDialog_txtNotes = 2131165627;
			
			public const int screen = 2131165628;
			
			public const int scrollIndicatorDown = 2131165629;
			
			public const int scrollIndicatorUp = 2131165630;
			
			public const int scrollView = 2131165631;
			
			public const int search_badge = 2131165632;
			
			public const int search_bar = 2131165633;
			
			public const int search_button = 2131165634;
			
			public const int search_close_btn = 2131165635;
			
			public const int search_edit_frame = 2131165636;
			
			public const int search_go_btn = 2131165637;
			
			public const int search_mag_icon = 2131165638;
			
			public const int search_plate = 2131165639;
			
			public const int search_src_text = 2131165640;
			
			public const int search_voice_btn = 2131165641;
			
			public const int secondary_selection_secondaryColor = 2131165642;
			
			public const int secondary_selection_secondaryDarkerColor = 2131165643;
			
			public const int select_dialog_listview = 2131165644;
			
			public const int seperator = 2131165645;
			
			public const int settings_btnCancel = 2131165646;
			
			public const int settings_btnReset = 2131165647;
			
			public const int settings_btnSave = 2131165648;
			
			public const int settings_btnUnlink = 2131165649;
			
			public const int settings_chkAutoSync = 2131165650;
			
			public const int settings_layoutAdmin = 2131165651;
			
			public const int settings_txtFriendlyName = 2131165652;
			
			public const int shapeColors = 2131165653;
			
			public const int shapecolor = 2131165654;
			
			public const int shapelayout = 2131165655;
			
			public const int SHIFT = 2131165188;
			
			public const int shortcut = 2131165656;
			
			public const int showCustom = 2131165657;
			
			public const int showHome = 2131165658;
			
			public const int showTitle = 2131165659;
			
			public const int slider = 2131165660;
			
			public const int space1 = 2131165661;
			
			public const int space2 = 2131165662;
			
			public const int spacer = 2131165663;
			
			public const int spinnerTarget = 2131165664;
			
			public const int split_action_bar = 2131165665;
			
			public const int src_atop = 2131165666;
			
			public const int src_in = 2131165667;
			
			public const int src_over = 2131165668;
			
			public const int start = 2131165669;
			
			public const int status_bar_latest_event_content = 2131165670;
			
			public const int subLayout = 2131165671;
			
			public const int subScrollView = 2131165672;
			
			public const int subText = 2131165673;
			
			public const int submenuarrow = 2131165674;
			
			public const int submit_area = 2131165675;
			
			public const int SYM = 2131165189;
			
			public const int tabMode = 2131165676;
			
			public const int tableLayout1 = 2131165677;
			
			public const int tableRow1 = 2131165678;
			
			public const int tag_transition_group = 2131165679;
			
			public const int tag_unhandled_key_event_manager = 2131165680;
			
			public const int tag_unhandled_key_listeners = 2131165681;
			
			public const int templatesTitle = 2131165682;
			
			public const int text = 2131165683;
			
			public const int text2 = 2131165684;
			
			public const int textColor = 2131165685;
			
			public const int textSpacerNoButtons = 2131165686;
			
			public const int textSpacerNoTitle = 2131165687;
			
			public const int textView1 = 2131165688;
			
			public const int textView12 = 2131165689;
			
			public const int textView13 = 2131165690;
			
			public const int textView14 = 2131165691;
			
			public const int textView15 = 2131165692;
			
			public const int textView16 = 2131165693;
			
			public const int textView17 = 2131165694;
			
			public const int textView18 = 2131165695;
			
			public const int textView19 = 2131165696;
			
			public const int textView20 = 2131165697;
			
			public const int textView21 = 2131165698;
			
			public const int textView22 = 2131165699;
			
			public const int textView3 = 2131165700;
			
			public const int textView4 = 2131165701;
			
			public const int textView5 = 2131165702;
			
			public const int textView7 = 2131165703;
			
			public const int textView8 = 2131165704;
			
			public const int textView9 = 2131165705;
			
			public const int textViewBlank = 2131165706;
			
			public const int textViewStatus = 2131165707;
			
			public const int thicknessLayout = 2131165708;
			
			public const int time = 2131165709;
			
			public const int title = 2131165710;
			
			public const int titleDividerNoCustom = 2131165711;
			
			public const int title_template = 2131165712;
			
			public const int toolbarlayout = 2131165713;
			
			public const int top = 2131165714;
			
			public const int topLayout = 2131165715;
			
			public const int topPanel = 2131165716;
			
			public const int transform_view = 2131165717;
			
			public const int uniform = 2131165718;
			
			public const int up = 2131165719;
			
			public const int update_btnUpdate = 2131165720;
			
			public const int update_lblVersions = 2131165721;
			
			public const int useLogo = 2131165722;
			
			public const int volume_item_container = 2131165723;
			
			public const int withText = 2131165724;
			
			public const int wrap_content = 2131165725;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			public const int abc_config_activityDefaultDur = 2131230720;
			
			public const int abc_config_activityShortDur = 2131230721;
			
			public const int cancel_button_image_alpha = 2131230722;
			
			public const int config_tooltipAnimTime = 2131230723;
			
			public const int google_play_services_version = 2131230724;
			
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131230725;
			
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131230726;
			
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131230727;
			
			public const int mr_update_routes_delay_ms = 2131230728;
			
			public const int status_bar_notification_info_maxnum = 2131230729;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}

		public class Interpolator
		{
			
			public const int mr_fast_out_slow_in = 2131296256;
			
			public const int mr_linear_out_slow_in = 2131296257;

			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Interpolator()
			{
			}
		}
	}
}
#pragma warning restore 1591
