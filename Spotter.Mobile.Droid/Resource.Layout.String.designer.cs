namespace Spotter.Mobile.Droid
{
    public partial class Resource
    {
        public partial class Layout
        {
            // aapt resource value: 0x7f0a0000
            public const int abc_action_bar_title_item = 2131361792;

            // aapt resource value: 0x7f0a0001
            public const int abc_action_bar_up_container = 2131361793;

            // aapt resource value: 0x7f0a0002
            public const int abc_action_menu_item_layout = 2131361794;

            // aapt resource value: 0x7f0a0003
            public const int abc_action_menu_layout = 2131361795;

            // aapt resource value: 0x7f0a0004
            public const int abc_action_mode_bar = 2131361796;

            // aapt resource value: 0x7f0a0005
            public const int abc_action_mode_close_item_material = 2131361797;

            // aapt resource value: 0x7f0a0006
            public const int abc_activity_chooser_view = 2131361798;

            // aapt resource value: 0x7f0a0007
            public const int abc_activity_chooser_view_list_item = 2131361799;

            // aapt resource value: 0x7f0a0008
            public const int abc_alert_dialog_button_bar_material = 2131361800;

            // aapt resource value: 0x7f0a0009
            public const int abc_alert_dialog_material = 2131361801;

            // aapt resource value: 0x7f0a000a
            public const int abc_alert_dialog_title_material = 2131361802;

            // aapt resource value: 0x7f0a000b
            public const int abc_cascading_menu_item_layout = 2131361803;

            // aapt resource value: 0x7f0a000c
            public const int abc_dialog_title_material = 2131361804;

            // aapt resource value: 0x7f0a000d
            public const int abc_expanded_menu_layout = 2131361805;

            // aapt resource value: 0x7f0a000e
            public const int abc_list_menu_item_checkbox = 2131361806;

            // aapt resource value: 0x7f0a000f
            public const int abc_list_menu_item_icon = 2131361807;

            // aapt resource value: 0x7f0a0010
            public const int abc_list_menu_item_layout = 2131361808;

            // aapt resource value: 0x7f0a0011
            public const int abc_list_menu_item_radio = 2131361809;

            // aapt resource value: 0x7f0a0012
            public const int abc_popup_menu_header_item_layout = 2131361810;

            // aapt resource value: 0x7f0a0013
            public const int abc_popup_menu_item_layout = 2131361811;

            // aapt resource value: 0x7f0a0014
            public const int abc_screen_content_include = 2131361812;

            // aapt resource value: 0x7f0a0015
            public const int abc_screen_simple = 2131361813;

            // aapt resource value: 0x7f0a0016
            public const int abc_screen_simple_overlay_action_mode = 2131361814;

            // aapt resource value: 0x7f0a0017
            public const int abc_screen_toolbar = 2131361815;

            // aapt resource value: 0x7f0a0018
            public const int abc_search_dropdown_item_icons_2line = 2131361816;

            // aapt resource value: 0x7f0a0019
            public const int abc_search_view = 2131361817;

            // aapt resource value: 0x7f0a001a
            public const int abc_select_dialog_material = 2131361818;

            // aapt resource value: 0x7f0a001b
            public const int abc_tooltip = 2131361819;

            // aapt resource value: 0x7f0a001c
            public const int Alert = 2131361820;

            // aapt resource value: 0x7f0a001d
            public const int browser_actions_context_menu_page = 2131361821;

            // aapt resource value: 0x7f0a001e
            public const int browser_actions_context_menu_row = 2131361822;

            // aapt resource value: 0x7f0a001f
            public const int CategoryCell = 2131361823;

            // aapt resource value: 0x7f0a0020
            public const int colors_layout = 2131361824;

            // aapt resource value: 0x7f0a0021
            public const int CompletedInspectionDialog = 2131361825;

            // aapt resource value: 0x7f0a0022
            public const int Dashboard = 2131361826;

            // aapt resource value: 0x7f0a0023
            public const int Dashboard_InspectionCell = 2131361827;

            // aapt resource value: 0x7f0a0024
            public const int Dashboard_InspectionCell_Header = 2131361828;

            // aapt resource value: 0x7f0a0025
            public const int Dashboard_InspectionName = 2131361829;

            // aapt resource value: 0x7f0a0026
            public const int Dashboard_TemplateCell = 2131361830;

            // aapt resource value: 0x7f0a0027
            public const int DatePickerPopup = 2131361831;

            // aapt resource value: 0x7f0a0028
            public const int Diagnostics = 2131361832;

            // aapt resource value: 0x7f0a0029
            public const int headertoolbar_layout = 2131361833;

            // aapt resource value: 0x7f0a002a
            public const int imageeditor_layout = 2131361834;

            // aapt resource value: 0x7f0a002b
            public const int InspectionRouteCell = 2131361835;

            // aapt resource value: 0x7f0a002c
            public const int InspectionRouteUserCell = 2131361836;

            // aapt resource value: 0x7f0a002d
            public const int loading = 2131361837;

            // aapt resource value: 0x7f0a002e
            public const int loadingimage = 2131361838;

            // aapt resource value: 0x7f0a002f
            public const int loadingprogress = 2131361839;

            // aapt resource value: 0x7f0a0030
            public const int Login = 2131361840;

            // aapt resource value: 0x7f0a0031
            public const int Login_Users = 2131361841;

            // aapt resource value: 0x7f0a0032
            public const int Login_Users_LoginUserCell = 2131361842;

            // aapt resource value: 0x7f0a0033
            public const int MediaViewer = 2131361843;

            // aapt resource value: 0x7f0a0034
            public const int mr_cast_dialog = 2131361844;

            // aapt resource value: 0x7f0a0035
            public const int mr_cast_group_item = 2131361845;

            // aapt resource value: 0x7f0a0036
            public const int mr_cast_group_volume_item = 2131361846;

            // aapt resource value: 0x7f0a0037
            public const int mr_cast_media_metadata = 2131361847;

            // aapt resource value: 0x7f0a0038
            public const int mr_cast_route_item = 2131361848;

            // aapt resource value: 0x7f0a0039
            public const int mr_chooser_dialog = 2131361849;

            // aapt resource value: 0x7f0a003a
            public const int mr_chooser_list_item = 2131361850;

            // aapt resource value: 0x7f0a003b
            public const int mr_controller_material_dialog_b = 2131361851;

            // aapt resource value: 0x7f0a003c
            public const int mr_controller_volume_item = 2131361852;

            // aapt resource value: 0x7f0a003d
            public const int mr_dialog_header_item = 2131361853;

            // aapt resource value: 0x7f0a003e
            public const int mr_picker_dialog = 2131361854;

            // aapt resource value: 0x7f0a003f
            public const int mr_picker_route_item = 2131361855;

            // aapt resource value: 0x7f0a0040
            public const int mr_playback_control = 2131361856;

            // aapt resource value: 0x7f0a0041
            public const int mr_volume_control = 2131361857;

            // aapt resource value: 0x7f0a0042
            public const int notification_action = 2131361858;

            // aapt resource value: 0x7f0a0043
            public const int notification_action_tombstone = 2131361859;

            // aapt resource value: 0x7f0a0044
            public const int notification_media_action = 2131361860;

            // aapt resource value: 0x7f0a0045
            public const int notification_media_cancel_action = 2131361861;

            // aapt resource value: 0x7f0a0046
            public const int notification_template_big_media = 2131361862;

            // aapt resource value: 0x7f0a0047
            public const int notification_template_big_media_custom = 2131361863;

            // aapt resource value: 0x7f0a0048
            public const int notification_template_big_media_narrow = 2131361864;

            // aapt resource value: 0x7f0a0049
            public const int notification_template_big_media_narrow_custom = 2131361865;

            // aapt resource value: 0x7f0a004a
            public const int notification_template_custom_big = 2131361866;

            // aapt resource value: 0x7f0a004b
            public const int notification_template_icon_group = 2131361867;

            // aapt resource value: 0x7f0a004c
            public const int notification_template_lines_media = 2131361868;

            // aapt resource value: 0x7f0a004d
            public const int notification_template_media = 2131361869;

            // aapt resource value: 0x7f0a004e
            public const int notification_template_media_custom = 2131361870;

            // aapt resource value: 0x7f0a004f
            public const int notification_template_part_chronometer = 2131361871;

            // aapt resource value: 0x7f0a0050
            public const int notification_template_part_time = 2131361872;

            // aapt resource value: 0x7f0a0051
            public const int opacityslider = 2131361873;

            // aapt resource value: 0x7f0a0052
            public const int path_layout = 2131361874;

            // aapt resource value: 0x7f0a0053
            public const int PrimaryButton = 2131361875;

            // aapt resource value: 0x7f0a0054
            public const int ptrsharp_header = 2131361876;

            // aapt resource value: 0x7f0a0055
            public const int QuestionCell = 2131361877;

            // aapt resource value: 0x7f0a0056
            public const int QuestionCell_DateTimeType = 2131361878;

            // aapt resource value: 0x7f0a0057
            public const int QuestionCell_LocationType = 2131361879;

            // aapt resource value: 0x7f0a0058
            public const int QuestionCell_MediaType = 2131361880;

            // aapt resource value: 0x7f0a0059
            public const int QuestionCell_MediaType_Name = 2131361881;

            // aapt resource value: 0x7f0a005a
            public const int QuestionCell_MultipleChoiceLookupType = 2131361882;

            // aapt resource value: 0x7f0a005b
            public const int QuestionCell_MultipleChoiceOptionCell = 2131361883;

            // aapt resource value: 0x7f0a005c
            public const int QuestionCell_MultipleChoiceType = 2131361884;

            // aapt resource value: 0x7f0a005d
            public const int QuestionCell_MultiTextType = 2131361885;

            // aapt resource value: 0x7f0a005e
            public const int QuestionCell_SignatureType = 2131361886;

            // aapt resource value: 0x7f0a005f
            public const int QuestionCell_SingleTextType = 2131361887;

            // aapt resource value: 0x7f0a0060
            public const int QuestionCell_SliderType = 2131361888;

            // aapt resource value: 0x7f0a0061
            public const int QuestionCell_YesNoType = 2131361889;

            // aapt resource value: 0x7f0a0062
            public const int Questionnaire = 2131361890;

            // aapt resource value: 0x7f0a0063
            public const int Questionnaire_AdditionalQuestionsFragment = 2131361891;

            // aapt resource value: 0x7f0a0064
            public const int Questionnaire_Categories = 2131361892;

            // aapt resource value: 0x7f0a0065
            public const int Questionnaire_DatePickerPopup = 2131361893;

            // aapt resource value: 0x7f0a0066
            public const int Questionnaire_EditCategoryName = 2131361894;

            // aapt resource value: 0x7f0a0067
            public const int Questionnaire_EditInspectionName = 2131361895;

            // aapt resource value: 0x7f0a0068
            public const int Questionnaire_Questions = 2131361896;

            // aapt resource value: 0x7f0a0069
            public const int Questionnaire_Questions_Footer = 2131361897;

            // aapt resource value: 0x7f0a006a
            public const int Questionnaire_SearchableMultipleChoice = 2131361898;

            // aapt resource value: 0x7f0a006b
            public const int Questionnaire_SignaturePopup = 2131361899;

            // aapt resource value: 0x7f0a006c
            public const int Questionnaire_TextAreaPopup = 2131361900;

            // aapt resource value: 0x7f0a006d
            public const int RouteInspectionDialog = 2131361901;

            // aapt resource value: 0x7f0a006e
            public const int select_dialog_item_material = 2131361902;

            // aapt resource value: 0x7f0a006f
            public const int select_dialog_multichoice_material = 2131361903;

            // aapt resource value: 0x7f0a0070
            public const int select_dialog_singlechoice_material = 2131361904;

            // aapt resource value: 0x7f0a0071
            public const int Settings = 2131361905;

            // aapt resource value: 0x7f0a0073
            public const int shapes_layout = 2131361907;

            // aapt resource value: 0x7f0a0072
            public const int shape_colors_layout = 2131361906;

            // aapt resource value: 0x7f0a0074
            public const int slider = 2131361908;

            // aapt resource value: 0x7f0a0075
            public const int Spinner_Layout = 2131361909;

            // aapt resource value: 0x7f0a0076
            public const int Splash = 2131361910;

            // aapt resource value: 0x7f0a0077
            public const int support_simple_spinner_dropdown_item = 2131361911;

            // aapt resource value: 0x7f0a0078
            public const int text_layout = 2131361912;

            // aapt resource value: 0x7f0a0079
            public const int thickness_layout = 2131361913;

            // aapt resource value: 0x7f0a007a
            public const int toolbar_layout = 2131361914;

            // aapt resource value: 0x7f0a007b
            public const int transforms_layout = 2131361915;

            // aapt resource value: 0x7f0a007c
            public const int Update = 2131361916;

            /// <summary>
            /// Every constant in this class is the decimal form of the hexadecimal value in the
            /// comment above it. The top byte 0x7f is the package, the next byte 0x0a is the layout
            /// type, and the low 16 bits are the entry index. For example, 0x7f0a0000 is 127 ×
            /// 16777216 + 10 × 65536 + 0 = 2131361792, and 0x7f0a007c adds 124 to give 2131361916.
            /// The decimal value and its comment must always agree, so edit both together or
            /// neither. Entries are in name order, not index order: shapes_layout (0x0073) comes
            /// before shape_colors_layout (0x0072). Don't reorder them by value or assume that
            /// neighbouring names have neighbouring ids. These values are C# const fields, so every
            /// assembly that references them copies the numbers in when it is compiled. If a value
            /// changes here, those assemblies keep the old number until they are rebuilt. The
            /// static constructor runs only on access to a non-const static member, or before an
            /// instance is made, so reading a const does not by itself trigger it.
            /// </summary>
            static Layout()
            {
                // This asks the Xamarin.Android runtime to bring resource id values into line with
                // the ids assigned for the application being run. Ids generated for a library can
                // differ from those in the final app package. It has no arguments and returns
                // nothing, so the constructor's only effect is this call, and it happens at most
                // once per type per app domain, as with any static constructor.
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            /// <summary>
            /// The private constructor stops any instance of Layout from being created from outside
            /// the class. Without it, C# would supply a public parameterless constructor. Layout
            /// exists only to group constants by resource type, so code refers to
            /// Resource.Layout.Name and never creates a Layout.
            /// </summary>
            private Layout()
            {
            }
        }

        public partial class String
        {
            // aapt resource value: 0x7f0b0004
            public const int abc_action_bar_home_description = 2131427332;

            // aapt resource value: 0x7f0b0005
            public const int abc_action_bar_up_description = 2131427333;

            // aapt resource value: 0x7f0b0006
            public const int abc_action_menu_overflow_description = 2131427334;

            // aapt resource value: 0x7f0b0007
            public const int abc_action_mode_done = 2131427335;

            // aapt resource value: 0x7f0b0008
            public const int abc_activity_chooser_view_see_all = 2131427336;

            // aapt resource value: 0x7f0b0009
            public const int abc_activitychooserview_choose_application = 2131427337;

            // aapt resource value: 0x7f0b000a
            public const int abc_capital_off = 2131427338;

            // aapt resource value: 0x7f0b000b
            public const int abc_capital_on = 2131427339;

            // aapt resource value: 0x7f0b000c
            public const int abc_font_family_body_1_material = 2131427340;

            // aapt resource value: 0x7f0b000d
            public const int abc_font_family_body_2_material = 2131427341;

            // aapt resource value: 0x7f0b000e
            public const int abc_font_family_button_material = 2131427342;

            // aapt resource value: 0x7f0b000f
            public const int abc_font_family_caption_material = 2131427343;

            // aapt resource value: 0x7f0b0010
            public const int abc_font_family_display_1_material = 2131427344;

            // aapt resource value: 0x7f0b0011
            public const int abc_font_family_display_2_material = 2131427345;

            // aapt resource value: 0x7f0b0012
            public const int abc_font_family_display_3_material = 2131427346;

            // aapt resource value: 0x7f0b0013
            public const int abc_font_family_display_4_material = 2131427347;

            // aapt resource value: 0x7f0b0014
            public const int abc_font_family_headline_material = 2131427348;

            // aapt resource value: 0x7f0b0015
            public const int abc_font_family_menu_material = 2131427349;

            // aapt resource value: 0x7f0b0016
            public const int abc_font_family_subhead_material = 2131427350;

            // aapt resource value: 0x7f0b0017
            public const int abc_font_family_title_material = 2131427351;

            // aapt resource value: 0x7f0b0018
            public const int abc_menu_alt_shortcut_label = 2131427352;

            // aapt resource value: 0x7f0b0019
            public const int abc_menu_ctrl_shortcut_label = 2131427353;

            // aapt resource value: 0x7f0b001a
            public const int abc_menu_delete_shortcut_label = 2131427354;

            // aapt resource value: 0x7f0b001b
            public const int abc_menu_enter_shortcut_label = 2131427355;

            // aapt resource value: 0x7f0b001c
            public const int abc_menu_function_shortcut_label = 2131427356;

            // aapt resource value: 0x7f0b001d
            public const int abc_menu_meta_shortcut_label = 2131427357;

            // aapt resource value: 0x7f0b001e
            public const int abc_menu_shift_shortcut_label = 2131427358;

            // aapt resource value: 0x7f0b001f
            public const int abc_menu_space_shortcut_label = 2131427359;

            // aapt resource value: 0x7f0b0020
            public const int abc_menu_sym_shortcut_label = 2131427360;

            // aapt resource value: 0x7f0b0021
            public const int abc_prepend_shortcut_label = 2131427361;

            // aapt resource value: 0x7f0b0022
            public const int abc_search_hint = 2131427362;

            // aapt resource value: 0x7f0b0023
            public const int abc_searchview_description_clear = 2131427363;

            // aapt resource value: 0x7f0b0024
            public const int abc_searchview_description_query = 2131427364;

            // aapt resource value: 0x7f0b0025
            public const int abc_searchview_description_search = 2131427365;

            // aapt resource value: 0x7f0b0026
            public const int abc_searchview_description_submit = 2131427366;

            // aapt resource value: 0x7f0b0027
            public const int abc_searchview_description_voice = 2131427367;

            // aapt resource value: 0x7f0b0028
            public const int abc_shareactionprovider_share_with = 2131427368;

            // aapt resource value: 0x7f0b0029
            public const int abc_shareactionprovider_share_with_application = 2131427369;

            // aapt resource value: 0x7f0b002a
            public const int abc_toolbar_collapse_description = 2131427370;

            // aapt resource value: 0x7f0b002b
            public const int addText = 2131427371;

            // aapt resource value: 0x7f0b0000
            public const int ApplicationName = 2131427328;

            // aapt resource value: 0x7f0b002c
            public const int blur = 2131427372;

            // aapt resource value: 0x7f0b002d
            public const int brightness = 2131427373;

            // aapt resource value: 0x7f0b002e
            public const int cancel = 2131427374;

            // aapt resource value: 0x7f0b002f
            public const int circular = 2131427375;

            // aapt resource value: 0x7f0b0030
            public const int common_google_play_services_unknown_issue = 2131427376;

            // aapt resource value: 0x7f0b0031
            public const int contrast = 2131427377;

            // aapt resource value: 0x7f0b0001
            public const int Crop = 2131427329;

            // aapt resource value: 0x7f0b0032
            public const int done = 2131427378;

            // aapt resource value: 0x7f0b0033
            public const int editText = 2131427379;

            // aapt resource value: 0x7f0b0034
            public const int ellipse = 2131427380;

            // aapt resource value: 0x7f0b0002
            public const int EnterText = 2131427330;

            // aapt resource value: 0x7f0b0035
            public const int fill = 2131427381;

            // aapt resource value: 0x7f0b0036
            public const int forgot_password = 2131427382;

            // aapt resource value: 0x7f0b0037
            public const int free = 2131427383;

            // aapt resource value: 0x7f0b0003
            public const int Hello = 2131427331;

            // aapt resource value: 0x7f0b0038
            public const int hue = 2131427384;

            // aapt resource value: 0x7f0b0039
            public const int icon_angle_left = 2131427385;

            // aapt resource value: 0x7f0b003a
            public const int icon_angle_right = 2131427386;

            // aapt resource value: 0x7f0b003b
            public const int icon_audio = 2131427387;

            // aapt resource value: 0x7f0b003c
            public const int icon_check = 2131427388;

            // aapt resource value: 0x7f0b003d
            public const int icon_clock = 2131427389;

            // aapt resource value: 0x7f0b003e
            public const int icon_dashboard = 2131427390;

            // aapt resource value: 0x7f0b003f
            public const int icon_down = 2131427391;

            // aapt resource value: 0x7f0b0040
            public const int icon_edit = 2131427392;

            // aapt resource value: 0x7f0b0041
            public const int icon_ellipsis = 2131427393;

            // aapt resource value: 0x7f0b0042
            public const int icon_envelope = 2131427394;

            // aapt resource value: 0x7f0b0043
            public const int icon_exclaim = 2131427395;

            // aapt resource value: 0x7f0b0044
            public const int icon_exclamationcircle = 2131427396;

            // aapt resource value: 0x7f0b0045
            public const int icon_exclamationtriangle = 2131427397;

            // aapt resource value: 0x7f0b0046
            public const int icon_flag = 2131427398;

            // aapt resource value: 0x7f0b0047
            public const int icon_info = 2131427399;

            // aapt resource value: 0x7f0b0048
            public const int icon_infocircle = 2131427400;

            // aapt resource value: 0x7f0b0049
            public const int icon_list_alt = 2131427401;

            // aapt resource value: 0x7f0b004a
            public const int icon_minus_circle = 2131427402;

            // aapt resource value: 0x7f0b004b
            public const int icon_next_category = 2131427403;

            // aapt resource value: 0x7f0b004c
            public const int icon_only_dashboard = 2131427404;

            // aapt resource value: 0x7f0b004d
            public const int icon_only_sidebar = 2131427405;

            // aapt resource value: 0x7f0b004e
            public const int icon_pause = 2131427406;

            // aapt resource value: 0x7f0b004f
            public const int icon_pdf = 2131427407;

            // aapt resource value: 0x7f0b0050
            public const int icon_play = 2131427408;

            // aapt resource value: 0x7f0b0051
            public const int icon_plus_circle = 2131427409;

            // aapt resource value: 0x7f0b0052
            public const int icon_previous_category = 2131427410;

            // aapt resource value: 0x7f0b0053
            public const int icon_refresh = 2131427411;

            // aapt resource value: 0x7f0b0054
            public const int icon_search = 2131427412;

            // aapt resource value: 0x7f0b0055
            public const int icon_sidebar = 2131427413;

            // aapt resource value: 0x7f0b0056
            public const int icon_stop = 2131427414;

            // aapt resource value: 0x7f0b0057
            public const int icon_times = 2131427415;

            // aapt resource value: 0x7f0b0058
            public const int icon_users = 2131427416;

            // aapt resource value: 0x7f0b0059
            public const int library_name = 2131427417;

            // aapt resource value: 0x7f0b005a
            public const int mr_button_content_description = 2131427418;

            // aapt resource value: 0x7f0b005b
            public const int mr_cast_button_connected = 2131427419;

            // aapt resource value: 0x7f0b005c
            public const int mr_cast_button_connecting = 2131427420;

            // aapt resource value: 0x7f0b005d
            public const int mr_cast_button_disconnected = 2131427421;

            // aapt resource value: 0x7f0b005e
            public const int mr_cast_dialog_title_view_placeholder = 2131427422;

            // aapt resource value: 0x7f0b005f
            public const int mr_chooser_searching = 2131427423;

            // aapt resource value: 0x7f0b0060
            public const int mr_chooser_title = 2131427424;

            // aapt resource value: 0x7f0b0061
            public const int mr_controller_album_art = 2131427425;

            // aapt resource value: 0x7f0b0062
            public const int mr_controller_casting_screen = 2131427426;

            // aapt resource value: 0x7f0b0063
            public const int mr_controller_close_description = 2131427427;

            // aapt resource value: 0x7f0b0064
            public const int mr_controller_collapse_group = 2131427428;

            // aapt resource value: 0x7f0b0065
            public const int mr_controller_disconnect = 2131427429;

            // aapt resource value: 0x7f0b0066
            public const int mr_controller_expand_group = 2131427430;

            // aapt resource value: 0x7f0b0067
            public const int mr_controller_no_info_available = 2131427431;

            // aapt resource value: 0x7f0b0068
            public const int mr_controller_no_media_selected = 2131427432;

            // aapt resource value: 0x7f0b0069
            public const int mr_controller_pause = 2131427433;

            // aapt resource value: 0x7f0b006a
            public const int mr_controller_play = 2131427434;

            // aapt resource value: 0x7f0b006b
            public const int mr_controller_stop = 2131427435;

            // aapt resource value: 0x7f0b006c
            public const int mr_controller_stop_casting = 2131427436;

            // aapt resource value: 0x7f0b006d
            public const int mr_controller_volume_slider = 2131427437;

            // aapt resource value: 0x7f0b006e
            public const int mr_dialog_device_header = 2131427438;

            // aapt resource value: 0x7f0b006f
            public const int mr_dialog_route_header = 2131427439;

            // aapt resource value: 0x7f0b0070
            public const int mr_system_route_name = 2131427440;

            // aapt resource value: 0x7f0b0071
            public const int mr_user_route_category_name = 2131427441;

            // aapt resource value: 0x7f0b0072
            public const int ok = 2131427442;

            // aapt resource value: 0x7f0b0073
            public const int original = 2131427443;

            // aapt resource value: 0x7f0b0074
            public const int outline = 2131427444;

            // aapt resource value: 0x7f0b0075
            public const int ptrsharp_pull_to_refresh = 2131427445;

            // aapt resource value: 0x7f0b0076
            public const int ptrsharp_refreshing = 2131427446;

            // aapt resource value: 0x7f0b0077
            public const int ptrsharp_release_to_refresh = 2131427447;

            // aapt resource value: 0x7f0b0078
            public const int reset = 2131427448;

            // aapt resource value: 0x7f0b0079
            public const int saturation = 2131427449;

            // aapt resource value: 0x7f0b007a
            public const int save = 2131427450;

            // aapt resource value: 0x7f0b007b
            public const int saving = 2131427451;

            // aapt resource value: 0x7f0b007c
            public const int search_menu_title = 2131427452;

            // aapt resource value: 0x7f0b007d
            public const int sharpen = 2131427453;

            // aapt resource value: 0x7f0b007e
            public const int square = 2131427454;

            // aapt resource value: 0x7f0b007f
            public const int status_bar_notification_info_overflow = 2131427455;

            /// <summary>
            /// This uses the same encoding as Layout, but the type byte is 0x0b for strings. For
            /// example, 0x7f0b0000 is 127 × 16777216 + 11 × 65536 + 0 = 2131427328
            /// (ApplicationName), and 0x7f0b007f is 2131427328 + 127 = 2131427455
            /// (status_bar_notification_info_overflow). The low entry indices do not follow the
            /// alphabetical order of the names. ApplicationName, Crop, EnterText and Hello hold
            /// entries 0x0000 to 0x0003, but they sit among names that start with lower-case
            /// letters, because ordinal ordering puts upper-case letters first when ids are
            /// assigned. A string's place in this list therefore says nothing about its number. As
            /// with Layout, each const value is copied into calling assemblies when they are
            /// compiled, so changing a number here needs those assemblies rebuilt before it takes
            /// effect. The hexadecimal comment and the decimal value must stay identical, because
            /// the comment is the only readable record of how the id breaks into package, type and
            /// entry.
            /// </summary>
            static String()
            {
                // This makes the same runtime call as in Layout, which updates id values so that
                // library-generated ids match the ones in the packaged application. Each nested
                // type calls it from its own static constructor, so it runs when this type is
                // first initialised, whichever of the two types that is.
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            /// <summary>
            /// This private constructor stops String from being instantiated. The class is only a
            /// named holder for string resource ids. Its name hides System.String inside this
            /// namespace, so code here that means the .NET string type should use the keyword
            /// string or the fully qualified System.String.
            /// </summary>
            private String()
            {
            }
        }
    }
}
