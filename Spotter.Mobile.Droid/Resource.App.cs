/*
 * Declares Android resource ID constants, grouped by resource type in nested classes of the
 * partial Resource class. The app's views use them to inflate layouts and find widgets, such as
 * Resource.Layout.layout_inspection_cell in InspectionCell and Resource.Id.lblName in its holder.
 * Id, Layout and String are partial, so they merge with other declarations of the same nested
 * classes; Color and Drawable are declared whole here. Every value is const, so callers compile
 * the number in and must be rebuilt when one changes.
 */
namespace Spotter.Mobile.Droid
{
    /// <summary>
    /// The resources the app's code uses that the generated designer files do not hold; the
    /// values continue each type's range after the generated ones.
    /// </summary>
    public partial class Resource
    {
        /// <summary>
        /// Three consecutive values, each one above the last; a new color would take the next
        /// number.
        /// </summary>
        public class Color
        {
            public const int selected_red = 2130968702;
            public const int text_gray = 2130968703;
            public const int unselected_blue = 2130968704;
        }

        /// <summary>
        /// Five consecutive values; each is unique only within this group and within the app's
        /// drawables.
        /// </summary>
        public class Drawable
        {
            public const int button = 2131100032;
            public const int dialog_full_holo_light = 2131100033;
            public const int header_background = 2131100034;
            public const int button_secondary = 2131100035;
            public const int button_disablable = 2131100036;
        }

        public partial class Id
        {
            /// <summary>
            /// FindViewById matches a view by these numbers and returns null when no view in the
            /// inflated layout carries one. The cells and dialogs use the result at once, so a
            /// wrong value here surfaces as a NullReferenceException when the view is created.
            /// </summary>
            public const int btnAutoSync = 2131165726;
            public const int btnBegin = 2131165727;
            public const int btnCancel = 2131165728;
            public const int btnInspection = 2131165729;
            public const int btnPdf = 2131165730;
            public const int btnResetPassword = 2131165731;
            public const int btnSave = 2131165732;
            public const int btnUnlink = 2131165733;
            public const int ButtonClear = 2131165734;
            public const int ButtonDone = 2131165735;
            public const int ButtonPanel = 2131165736;
            public const int CancelButton = 2131165737;
            public const int layoutAdmin = 2131165738;
            public const int lblHeader = 2131165739;
            public const int lblIcon = 2131165740;
            public const int Login_btnForgotPassword = 2131165741;
            public const int Login_btnLogin = 2131165742;
            public const int Login_chkRemember = 2131165743;
            public const int Login_DeviceId = 2131165744;
            public const int Login_DropDownTenants = 2131165745;
            public const int Login_DropDownTenantsContainer = 2131165746;
            public const int Login_ImageViewLogo = 2131165747;
            public const int Login_ImageViewPaperLess = 2131165748;
            public const int Login_lblIntro = 2131165749;
            public const int Login_lblVerifyCode = 2131165750;
            public const int Login_txtPassword = 2131165751;
            public const int Login_txtUserName = 2131165752;
            public const int Login_txtVerifyCode = 2131165753;
            public const int LoginUser_txtUserName = 2131165754;
            public const int MessageLabel = 2131165755;
            public const int multipleChoiceContainer = 2131165756;
            public const int Picker = 2131165757;
            public const int TitleLabel = 2131165758;
            public const int txtFriendlyName = 2131165759;
            /// <summary>
            /// txtName serves both EditNameFragment and EditMediaTitleFragment; one ID can be
            /// reused across layouts because a lookup only searches the view it is called on.
            /// </summary>
            public const int txtName = 2131165760;
            public const int txtOther = 2131165761;
            public const int txtValue = 2131165762;
            public const int txtValueTextArea = 2131165763;
            public const int UserSelectionView_CancelButton = 2131165764;
            public const int UserSelectionView_UsersListView = 2131165765;
            public const int lblDate = 2131165766;
            /// <summary>
            /// lblName is shared the same way, by InspectionCell and CategoryCell, each inside its
            /// own layout.
            /// </summary>
            public const int lblName = 2131165767;
            public const int lstInspections = 2131165768;
            public const int btnInspect = 2131165769;
            public const int btnLogout = 2131165770;
            public const int btnSearch = 2131165771;
            public const int btnSettings = 2131165772;
            public const int lblAnnouncement = 2131165773;
            public const int lstTemplates = 2131165774;
            public const int spinVaults = 2131165775;
            public const int txtSearch = 2131165776;
            public const int ModalButton = 2131165777;
            public const int btnDashboard = 2131165778;
            public const int btnDone = 2131165779;
            public const int btnNext = 2131165780;
            public const int btnPrevious = 2131165781;
            public const int layoutAnswer = 2131165782;
            public const int layoutCompleted = 2131165783;
            public const int layoutOptions = 2131165784;
            public const int layoutQuestions = 2131165785;
            public const int lblCategory = 2131165786;
            public const int lblFlag = 2131165787;
            public const int lblGeneralOne = 2131165788;
            public const int lblGeneralTwo = 2131165789;
            public const int lblGroup = 2131165790;
            public const int lblHint = 2131165791;
            public const int lblOption = 2131165792;
            public const int lblProgress = 2131165793;
            public const int lblQuestion = 2131165794;
            public const int lblReadOnly = 2131165795;
            public const int lblStatus = 2131165796;
            public const int lblTitle = 2131165797;
            public const int lblUser = 2131165798;
            public const int lstCategories = 2131165799;
            public const int txtText = 2131165800;
            /// <summary>
            /// The numbers jump here from txtText's 2131165800 to 2131165830; the 29 values between
            /// are not declared in this file.
            /// </summary>
            public const int btnYes = 2131165830;
            public const int btnNo = 2131165831;
            public const int seekValue = 2131165832;
            public const int lblValue = 2131165833;
            public const int btnRemove = 2131165834;
            public const int btnAdd = 2131165835;
            public const int lblLatitude = 2131165836;
            public const int lblLongitude = 2131165837;
            public const int lblAltitude = 2131165838;
            public const int lblText = 2131165839;
            public const int btnAcknowledge = 2131165840;
            public const int btnQuestionNotApplicable = 2131165841;
            public const int btnAdditional = 2131165842;
            public const int layoutAdditional = 2131165843;
            public const int btnDeleteQuestion = 2131165844;
            /// <summary>
            /// btnSubmit takes 2131165801, directly after txtText, although it appears later in the
            /// source; the order of declarations does not matter, only that no two Id values are
            /// equal.
            /// </summary>
            public const int btnSubmit = 2131165801;
            public const int btnSync = 2131165802;
            public const int layoutSync = 2131165803;
            public const int lblSync = 2131165804;
            public const int lblSyncDetail = 2131165805;
            /// <summary>
            /// Another gap: the values between 2131165805 and 2131165880 are not used in this file.
            /// </summary>
            public const int btnEditName = 2131165880;
            public const int btnRename = 2131165881;
            public const int btnDuplicate = 2131165882;
            public const int btnDelete = 2131165883;
            public const int btnNotApplicable = 2131165884;
            /// <summary>
            /// The block 2131165910 to 2131165923 serves the media and signature questions and the
            /// media viewer: MediaQuestionHandler, SignatureQuestionHandler and MediaViewerFragment
            /// look up these IDs.
            /// </summary>
            public const int btnTake = 2131165910;
            public const int btnChoose = 2131165911;
            public const int layoutMedia = 2131165912;
            public const int lblMediaTitle = 2131165913;
            public const int btnEditTitle = 2131165914;
            public const int btnViewMedia = 2131165915;
            public const int btnDeleteMedia = 2131165916;
            /// <summary>
            /// Assigned in code by MediaViewerFragment to the image view it creates, rather than
            /// found in an inflated layout.
            /// </summary>
            public const int imgMedia = 2131165917;
            public const int imgThumbnail = 2131165918;
            public const int btnSign = 2131165919;
            public const int btnRemoveSignature = 2131165920;
            public const int imgSignature = 2131165921;
            public const int viewSignature = 2131165922;
            public const int layoutPreview = 2131165923;
            /// <summary>
            /// This block runs from 2131165940 to 2131165955 without a gap.
            /// </summary>
            public const int btnDiagnostics = 2131165940;
            public const int lblUsername = 2131165941;
            public const int lblTenant = 2131165942;
            public const int lblOsVersion = 2131165943;
            public const int lblAppVersion = 2131165944;
            public const int lblApiUrl = 2131165945;
            public const int lblDeviceKey = 2131165946;
            public const int lblFriendlyName = 2131165947;
            public const int btnSendInfo = 2131165948;
            public const int btnSendLogs = 2131165949;
            public const int btnSendDb = 2131165950;
            public const int btnDeleteLocalData = 2131165951;
            public const int lblVersions = 2131165952;
            public const int btnUpdate = 2131165953;
            public const int btnLater = 2131165954;
            public const int layoutHeader = 2131165955;
            /// <summary>
            /// Used by RouteInspectionFragment and RoutingInformationFragment for their lists, note
            /// box and send button.
            /// </summary>
            public const int btnActions = 2131165970;
            public const int btnCopy = 2131165971;
            public const int btnHistory = 2131165972;
            public const int btnRoute = 2131165973;
            public const int lstUsers = 2131165974;
            public const int txtNote = 2131165975;
            public const int lstRoutes = 2131165976;
            public const int btnSend = 2131165977;
        }

        public partial class Layout
        {
            /// <summary>
            /// Passed to GetLayoutId by the list cells and to GetView by the dialogs to choose what
            /// to inflate; a value that matches no layout fails at inflation.
            /// </summary>
            public const int activity_splash = 2131361917;
            public const int AlertView = 2131361918;
            public const int layout_inspection_header = 2131361919;
            public const int li_questionnaire_questions_multiple_choice = 2131361920;
            public const int li_questionnaire_questions_text_area = 2131361921;
            public const int li_questionnaire_questions_text_entry = 2131361922;
            public const int Login_UserRow = 2131361923;
            public const int Login_UserSelectListView = 2131361924;
            public const int ModalButton = 2131361925;
            public const int PopupDate = 2131361926;
            public const int spinner_item = 2131361927;
            public const int view_completed_inspection = 2131361928;
            public const int view_settings = 2131361929;
            public const int view_specify_inspection_name = 2131361930;
            public const int activity_dashboard = 2131361931;
            public const int layout_inspection_cell = 2131361932;
            public const int activity_questionnaire = 2131361933;
            public const int layout_category_cell = 2131361934;
            public const int layout_question_cell = 2131361935;
            public const int view_text_area_popup = 2131361936;
            public const int view_search_multiple_choice = 2131361937;
            public const int li_questionnaire_questions_multiple_choice_option = 2131361938;
            /// <summary>
            /// The numbers skip from 2131361938 to 2131361950, and the later groups start at
            /// 2131361970, 2131361980, 2131361990 and 2131362000.
            /// </summary>
            public const int li_questionnaire_questions_yes_no = 2131361950;
            public const int li_questionnaire_questions_slider = 2131361951;
            public const int li_questionnaire_questions_date = 2131361952;
            public const int li_questionnaire_questions_location = 2131361953;
            public const int li_questionnaire_questions_acknowledge = 2131361954;
            /// <summary>
            /// Inflated by EditNameFragment; view_edit_media_title and view_media_viewer below
            /// serve the two media dialogs.
            /// </summary>
            public const int view_edit_name = 2131361970;
            public const int li_questionnaire_questions_media = 2131361980;
            public const int layout_question_media = 2131361981;
            public const int li_questionnaire_questions_signature = 2131361982;
            public const int view_signature = 2131361983;
            public const int view_media_viewer = 2131361984;
            public const int view_edit_media_title = 2131361985;
            public const int activity_diagnostics = 2131361990;
            public const int view_update = 2131361991;
            /// <summary>
            /// The routing dialogs inflate view_route_inspection and view_routing_information.
            /// </summary>
            public const int view_inspection_actions = 2131362000;
            public const int view_route_inspection = 2131362001;
            public const int view_routing_information = 2131362002;
        }

        public partial class String
        {
            /// <summary>
            /// Two consecutive values declared here.
            /// </summary>
            public const int icon_off = 2131427456;
            public const int icon_on = 2131427457;
        }
    }
}
