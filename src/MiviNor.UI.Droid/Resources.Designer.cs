#pragma warning disable 1591

namespace MiviNor.UI.Droid {
	
	
	public partial class Resource {
		
		public partial class Color {
			
			public const int abc_background_cache_hint_selector_material_dark = 2130968583;
			
			public const int abc_background_cache_hint_selector_material_light = 2130968584;
			
			public const int abc_btn_colored_borderless_text_material = 2130968585;
			
			public const int abc_btn_colored_text_material = 2130968586;
			
			public const int abc_color_highlight_material = 2130968587;
			
			public const int abc_hint_foreground_material_dark = 2130968588;
			
			public const int abc_hint_foreground_material_light = 2130968589;
			
			public const int abc_input_method_navigation_guard = 2130968590;
			
			public const int abc_primary_text_disable_only_material_dark = 2130968591;
			
			public const int abc_primary_text_disable_only_material_light = 2130968592;
			
			public const int abc_primary_text_material_dark = 2130968593;
			
			public const int abc_primary_text_material_light = 2130968594;
			
			public const int abc_search_url_text = 2130968595;
			
			public const int abc_search_url_text_normal = 2130968596;
			
			public const int abc_search_url_text_pressed = 2130968597;
			
			public const int abc_search_url_text_selected = 2130968598;
			
			public const int abc_secondary_text_material_dark = 2130968599;
			
			public const int abc_secondary_text_material_light = 2130968600;
			
			public const int abc_tint_btn_checkable = 2130968601;
			
			public const int abc_tint_default = 2130968602;
			
			public const int abc_tint_edittext = 2130968603;
			
			public const int abc_tint_seek_thumb = 2130968604;
			
			public const int abc_tint_spinner = 2130968605;
			
			public const int abc_tint_switch_track = 2130968606;
			
			public const int accent_material_dark = 2130968607;
			
			public const int accent_material_light = 2130968608;
			
			public const int background_floating_material_dark = 2130968609;
			
			public const int background_floating_material_light = 2130968610;
			
			public const int background_material_dark = 2130968611;
			
			public const int background_material_light = 2130968612;
			
			public const int Black = 2130968576;
			
			public const int black_border = 2130968613;
			
			public const int bright_foreground_disabled_material_dark = 2130968614;
			
			public const int bright_foreground_disabled_material_light = 2130968615;
			
			public const int bright_foreground_inverse_material_dark = 2130968616;
			
			public const int bright_foreground_inverse_material_light = 2130968617;
			
			public const int bright_foreground_material_dark = 2130968618;
			
			public const int bright_foreground_material_light = 2130968619;
			
			public const int bright_orange_selection = 2130968620;
			
			public const int button_material_dark = 2130968621;
			
			public const int button_material_light = 2130968622;
			
			public const int common_google_signin_btn_text_dark = 2130968623;
			
			public const int common_google_signin_btn_text_dark_default = 2130968624;
			
			public const int common_google_signin_btn_text_dark_disabled = 2130968625;
			
			public const int common_google_signin_btn_text_dark_focused = 2130968626;
			
			public const int common_google_signin_btn_text_dark_pressed = 2130968627;
			
			public const int common_google_signin_btn_text_light = 2130968628;
			
			public const int common_google_signin_btn_text_light_default = 2130968629;
			
			public const int common_google_signin_btn_text_light_disabled = 2130968630;
			
			public const int common_google_signin_btn_text_light_focused = 2130968631;
			
			public const int common_google_signin_btn_text_light_pressed = 2130968632;
			
			public const int common_google_signin_btn_tint = 2130968633;
			
			public const int DarkGray = 2130968577;
			
			public const int dim_foreground_disabled_material_dark = 2130968634;
			
			public const int dim_foreground_disabled_material_light = 2130968635;
			
			public const int dim_foreground_material_dark = 2130968636;
			
			public const int dim_foreground_material_light = 2130968637;
			
			public const int dropdown_red = 2130968638;
			
			public const int empty_list_text = 2130968639;
			
			public const int error = 2130968640;
			
			public const int error_color_material_dark = 2130968641;
			
			public const int error_color_material_light = 2130968642;
			
			public const int foreground_material_dark = 2130968643;
			
			public const int foreground_material_light = 2130968644;
			
			public const int Gray = 2130968578;
			
			public const int gray = 2130968649;
			
			public const int gray50 = 2130968650;
			
			public const int gray50_alpha50 = 2130968651;
			
			public const int gray75 = 2130968652;
			
			public const int grid_divider = 2130968653;
			
			public const int gr_grey_end_color = 2130968645;
			
			public const int gr_grey_start_color = 2130968646;
			
			public const int gr_orange_end_color = 2130968647;
			
			public const int gr_orange_start_color = 2130968648;
			
			public const int highlighted_text_material_dark = 2130968654;
			
			public const int highlighted_text_material_light = 2130968655;
			
			public const int LightGray = 2130968579;
			
			public const int light_gray = 2130968656;
			
			public const int link_blue = 2130968657;
			
			public const int link_blue_selector = 2130968658;
			
			public const int list_even_color = 2130968659;
			
			public const int list_odd_color = 2130968660;
			
			public const int main_background = 2130968661;
			
			public const int material_blue_grey_800 = 2130968662;
			
			public const int material_blue_grey_900 = 2130968663;
			
			public const int material_blue_grey_950 = 2130968664;
			
			public const int material_deep_teal_200 = 2130968665;
			
			public const int material_deep_teal_500 = 2130968666;
			
			public const int material_grey_100 = 2130968667;
			
			public const int material_grey_300 = 2130968668;
			
			public const int material_grey_50 = 2130968669;
			
			public const int material_grey_600 = 2130968670;
			
			public const int material_grey_800 = 2130968671;
			
			public const int material_grey_850 = 2130968672;
			
			public const int material_grey_900 = 2130968673;
			
			public const int notification_action_color_filter = 2130968674;
			
			public const int notification_icon_bg_color = 2130968675;
			
			public const int notification_material_background_media_default_color = 2130968676;
			
			public const int orange = 2130968677;
			
			public const int primary_dark_material_dark = 2130968678;
			
			public const int primary_dark_material_light = 2130968679;
			
			public const int primary_material_dark = 2130968680;
			
			public const int primary_material_light = 2130968681;
			
			public const int primary_text_default_material_dark = 2130968682;
			
			public const int primary_text_default_material_light = 2130968683;
			
			public const int primary_text_disabled_material_dark = 2130968684;
			
			public const int primary_text_disabled_material_light = 2130968685;
			
			public const int ripple_material_dark = 2130968686;
			
			public const int ripple_material_light = 2130968687;
			
			public const int secondary_text_default_material_dark = 2130968688;
			
			public const int secondary_text_default_material_light = 2130968689;
			
			public const int secondary_text_disabled_material_dark = 2130968690;
			
			public const int secondary_text_disabled_material_light = 2130968691;
			
			public const int spinner_grey_end_color = 2130968692;
			
			public const int spinner_grey_start_color = 2130968693;
			
			public const int splash_background = 2130968694;
			
			public const int success = 2130968695;
			
			public const int switch_thumb_disabled_material_dark = 2130968696;
			
			public const int switch_thumb_disabled_material_light = 2130968697;
			
			public const int switch_thumb_material_dark = 2130968698;
			
			public const int switch_thumb_material_light = 2130968699;
			
			public const int switch_thumb_normal_material_dark = 2130968700;
			
			public const int switch_thumb_normal_material_light = 2130968701;
			
			public const int taskbar_background = 2130968702;
			
			public const int text = 2130968703;
			
			public const int text_highlight = 2130968704;
			
			public const int theme_blue = 2130968718;
			
			public const int theme_blue_alpha50 = 2130968719;
			
			public const int theme_context_menu_text_mc = 2130968720;
			
			public const int theme_ControlBackground_mc = 2130968705;
			
			public const int theme_GridRowMouseOverBackgroundBrush_mc = 2130968706;
			
			public const int theme_grid_text_mc = 2130968721;
			
			public const int theme_HomeViewItemBackgroundBrush_mc = 2130968707;
			
			public const int theme_HomeViewItemMouseHoverBackgroundBrush_mc = 2130968708;
			
			public const int theme_Item_AlternateBackground_mc = 2130968709;
			
			public const int theme_orange = 2130968722;
			
			public const int theme_QuickSearchTextBlockForegroundBrush_mc = 2130968710;
			
			public const int theme_SelectedGridRowBackgroundBrush_mc = 2130968711;
			
			public const int theme_SelectedNodeInCatalogSearchBackgroundBrush_mc = 2130968712;
			
			public const int theme_TabbedCollapsiblePanelSelectedTabBackgroundBrush_mc = 2130968713;
			
			public const int theme_tab_text_mc = 2130968723;
			
			public const int theme_TaskBarItemMouseOverBackgroundBrush_mc = 2130968714;
			
			public const int theme_taskbar_text_mc = 2130968724;
			
			public const int theme_TaskMenuBarItemFillBrush_mc = 2130968715;
			
			public const int theme_TaskMenuItemBackgroundBrush_mc = 2130968716;
			
			public const int theme_TaskMenuSelectedItemBackgroundBrush_mc = 2130968717;
			
			public const int toggle_blue = 2130968725;
			
			public const int toggle_blue_dim = 2130968726;
			
			public const int toggle_gray = 2130968727;
			
			public const int toggle_gray_dim = 2130968728;
			
			public const int toggle_track_color_selector = 2130968729;
			
			public const int tooltip_background_dark = 2130968730;
			
			public const int tooltip_background_light = 2130968731;
			
			public const int Transparent = 2130968580;
			
			public const int White = 2130968581;
			
			public const int WhiteSmoke = 2130968582;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			public const int abc_action_bar_content_inset_material = 2131034112;
			
			public const int abc_action_bar_content_inset_with_nav = 2131034113;
			
			public const int abc_action_bar_default_height_material = 2131034114;
			
			public const int abc_action_bar_default_padding_end_material = 2131034115;
			
			public const int abc_action_bar_default_padding_start_material = 2131034116;
			
			public const int abc_action_bar_elevation_material = 2131034117;
			
			public const int abc_action_bar_icon_vertical_padding_material = 2131034118;
			
			public const int abc_action_bar_overflow_padding_end_material = 2131034119;
			
			public const int abc_action_bar_overflow_padding_start_material = 2131034120;
			
			public const int abc_action_bar_stacked_max_height = 2131034121;
			
			public const int abc_action_bar_stacked_tab_max_width = 2131034122;
			
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131034123;
			
			public const int abc_action_bar_subtitle_top_margin_material = 2131034124;
			
			public const int abc_action_button_min_height_material = 2131034125;
			
			public const int abc_action_button_min_width_material = 2131034126;
			
			public const int abc_action_button_min_width_overflow_material = 2131034127;
			
			public const int abc_alert_dialog_button_bar_height = 2131034128;
			
			public const int abc_alert_dialog_button_dimen = 2131034129;
			
			public const int abc_button_inset_horizontal_material = 2131034130;
			
			public const int abc_button_inset_vertical_material = 2131034131;
			
			public const int abc_button_padding_horizontal_material = 2131034132;
			
			public const int abc_button_padding_vertical_material = 2131034133;
			
			public const int abc_cascading_menus_min_smallest_width = 2131034134;
			
			public const int abc_config_prefDialogWidth = 2131034135;
			
			public const int abc_control_corner_material = 2131034136;
			
			public const int abc_control_inset_material = 2131034137;
			
			public const int abc_control_padding_material = 2131034138;
			
			public const int abc_dialog_corner_radius_material = 2131034139;
			
			public const int abc_dialog_fixed_height_major = 2131034140;
			
			public const int abc_dialog_fixed_height_minor = 2131034141;
			
			public const int abc_dialog_fixed_width_major = 2131034142;
			
			public const int abc_dialog_fixed_width_minor = 2131034143;
			
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131034144;
			
			public const int abc_dialog_list_padding_top_no_title = 2131034145;
			
			public const int abc_dialog_min_width_major = 2131034146;
			
			public const int abc_dialog_min_width_minor = 2131034147;
			
			public const int abc_dialog_padding_material = 2131034148;
			
			public const int abc_dialog_padding_top_material = 2131034149;
			
			public const int abc_dialog_title_divider_material = 2131034150;
			
			public const int abc_disabled_alpha_material_dark = 2131034151;
			
			public const int abc_disabled_alpha_material_light = 2131034152;
			
			public const int abc_dropdownitem_icon_width = 2131034153;
			
			public const int abc_dropdownitem_text_padding_left = 2131034154;
			
			public const int abc_dropdownitem_text_padding_right = 2131034155;
			
			public const int abc_edit_text_inset_bottom_material = 2131034156;
			
			public const int abc_edit_text_inset_horizontal_material = 2131034157;
			
			public const int abc_edit_text_inset_top_material = 2131034158;
			
			public const int abc_floating_window_z = 2131034159;
			
			public const int abc_list_item_padding_horizontal_material = 2131034160;
			
			public const int abc_panel_menu_list_width = 2131034161;
			
			public const int abc_progress_bar_height_material = 2131034162;
			
			public const int abc_search_view_preferred_height = 2131034163;
			
			public const int abc_search_view_preferred_width = 2131034164;
			
			public const int abc_seekbar_track_background_height_material = 2131034165;
			
			public const int abc_seekbar_track_progress_height_material = 2131034166;
			
			public const int abc_select_dialog_padding_start_material = 2131034167;
			
			public const int abc_switch_padding = 2131034168;
			
			public const int abc_text_size_body_1_material = 2131034169;
			
			public const int abc_text_size_body_2_material = 2131034170;
			
			public const int abc_text_size_button_material = 2131034171;
			
			public const int abc_text_size_caption_material = 2131034172;
			
			public const int abc_text_size_display_1_material = 2131034173;
			
			public const int abc_text_size_display_2_material = 2131034174;
			
			public const int abc_text_size_display_3_material = 2131034175;
			
			public const int abc_text_size_display_4_material = 2131034176;
			
			public const int abc_text_size_headline_material = 2131034177;
			
			public const int abc_text_size_large_material = 2131034178;
			
			public const int abc_text_size_medium_material = 2131034179;
			
			public const int abc_text_size_menu_header_material = 2131034180;
			
			public const int abc_text_size_menu_material = 2131034181;
			
			public const int abc_text_size_small_material = 2131034182;
			
			public const int abc_text_size_subhead_material = 2131034183;
			
			public const int abc_text_size_subtitle_material_toolbar = 2131034184;
			
			public const int abc_text_size_title_material = 2131034185;
			
			public const int abc_text_size_title_material_toolbar = 2131034186;
			
			public const int compat_button_inset_horizontal_material = 2131034187;
			
			public const int compat_button_inset_vertical_material = 2131034188;
			
			public const int compat_button_padding_horizontal_material = 2131034189;
			
			public const int compat_button_padding_vertical_material = 2131034190;
			
			public const int compat_control_corner_material = 2131034191;
			
			public const int compat_notification_large_icon_max_height = 2131034192;
			
			public const int compat_notification_large_icon_max_width = 2131034193;
			
			public const int default_gap = 2131034194;
			
			public const int disabled_alpha_material_dark = 2131034195;
			
			public const int disabled_alpha_material_light = 2131034196;
			
			public const int fastscroll_default_thickness = 2131034197;
			
			public const int fastscroll_margin = 2131034198;
			
			public const int fastscroll_minimum_range = 2131034199;
			
			public const int filter_dropdown_height = 2131034200;
			
			public const int filter_tab_width = 2131034201;
			
			public const int highlight_alpha_material_colored = 2131034202;
			
			public const int highlight_alpha_material_dark = 2131034203;
			
			public const int highlight_alpha_material_light = 2131034204;
			
			public const int hint_alpha_material_dark = 2131034205;
			
			public const int hint_alpha_material_light = 2131034206;
			
			public const int hint_pressed_alpha_material_dark = 2131034207;
			
			public const int hint_pressed_alpha_material_light = 2131034208;
			
			public const int input_dialog_width = 2131034209;
			
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131034210;
			
			public const int item_touch_helper_swipe_escape_max_velocity = 2131034211;
			
			public const int item_touch_helper_swipe_escape_velocity = 2131034212;
			
			public const int large_dialog_height = 2131034213;
			
			public const int large_dialog_width = 2131034214;
			
			public const int master_detail_menu_width = 2131034215;
			
			public const int notification_action_icon_size = 2131034216;
			
			public const int notification_action_text_size = 2131034217;
			
			public const int notification_big_circle_margin = 2131034218;
			
			public const int notification_content_margin_start = 2131034219;
			
			public const int notification_large_icon_height = 2131034220;
			
			public const int notification_large_icon_width = 2131034221;
			
			public const int notification_main_column_padding_top = 2131034222;
			
			public const int notification_media_narrow_margin = 2131034223;
			
			public const int notification_right_icon_size = 2131034224;
			
			public const int notification_right_side_padding_top = 2131034225;
			
			public const int notification_small_icon_background_padding = 2131034226;
			
			public const int notification_small_icon_size_as_large = 2131034227;
			
			public const int notification_subtext_size = 2131034228;
			
			public const int notification_top_pad = 2131034229;
			
			public const int notification_top_pad_large_text = 2131034230;
			
			public const int size_0_or_20_dp = 2131034231;
			
			public const int size_0_or_30_dp = 2131034232;
			
			public const int size_200_or_300_dp = 2131034233;
			
			public const int size_300_or_450_dp = 2131034234;
			
			public const int splash_jaldetia_offset = 2131034235;
			
			public const int subtitle_corner_radius = 2131034236;
			
			public const int subtitle_outline_width = 2131034237;
			
			public const int subtitle_shadow_offset = 2131034238;
			
			public const int subtitle_shadow_radius = 2131034239;
			
			public const int toggle_thumb_height = 2131034240;
			
			public const int toggle_thumb_width = 2131034241;
			
			public const int tooltip_corner_radius = 2131034242;
			
			public const int tooltip_horizontal_padding = 2131034243;
			
			public const int tooltip_margin = 2131034244;
			
			public const int tooltip_precise_anchor_extra_offset = 2131034245;
			
			public const int tooltip_precise_anchor_threshold = 2131034246;
			
			public const int tooltip_vertical_padding = 2131034247;
			
			public const int tooltip_y_offset_non_touch = 2131034248;
			
			public const int tooltip_y_offset_touch = 2131034249;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
