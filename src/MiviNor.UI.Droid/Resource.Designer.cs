#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("MiviNor.UI.Droid.Resource", IsApplication=true)]

namespace MiviNor.UI.Droid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f060000
			public const int abc_ab_share_pack_mtrl_alpha = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int abc_action_bar_item_background_material = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int abc_btn_borderless_material = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int abc_btn_check_material = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int abc_btn_check_to_on_mtrl_000 = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int abc_btn_check_to_on_mtrl_015 = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int abc_btn_colored_material = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int abc_btn_default_mtrl_shape = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int abc_btn_radio_material = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int abc_btn_radio_to_on_mtrl_000 = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int abc_btn_radio_to_on_mtrl_015 = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int abc_cab_background_internal_bg = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int abc_cab_background_top_material = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int abc_cab_background_top_mtrl_alpha = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int abc_control_background_material = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int abc_dialog_material_background = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int abc_edit_text_material = 2131099666;
			
			// aapt resource value: 0x7f060013
			public const int abc_ic_ab_back_material = 2131099667;
			
			// aapt resource value: 0x7f060014
			public const int abc_ic_arrow_drop_right_black_24dp = 2131099668;
			
			// aapt resource value: 0x7f060015
			public const int abc_ic_clear_material = 2131099669;
			
			// aapt resource value: 0x7f060016
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131099670;
			
			// aapt resource value: 0x7f060017
			public const int abc_ic_go_search_api_material = 2131099671;
			
			// aapt resource value: 0x7f060018
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131099672;
			
			// aapt resource value: 0x7f060019
			public const int abc_ic_menu_cut_mtrl_alpha = 2131099673;
			
			// aapt resource value: 0x7f06001a
			public const int abc_ic_menu_overflow_material = 2131099674;
			
			// aapt resource value: 0x7f06001b
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131099675;
			
			// aapt resource value: 0x7f06001c
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131099676;
			
			// aapt resource value: 0x7f06001d
			public const int abc_ic_menu_share_mtrl_alpha = 2131099677;
			
			// aapt resource value: 0x7f06001e
			public const int abc_ic_search_api_material = 2131099678;
			
			// aapt resource value: 0x7f06001f
			public const int abc_ic_star_black_16dp = 2131099679;
			
			// aapt resource value: 0x7f060020
			public const int abc_ic_star_black_36dp = 2131099680;
			
			// aapt resource value: 0x7f060021
			public const int abc_ic_star_black_48dp = 2131099681;
			
			// aapt resource value: 0x7f060022
			public const int abc_ic_star_half_black_16dp = 2131099682;
			
			// aapt resource value: 0x7f060023
			public const int abc_ic_star_half_black_36dp = 2131099683;
			
			// aapt resource value: 0x7f060024
			public const int abc_ic_star_half_black_48dp = 2131099684;
			
			// aapt resource value: 0x7f060025
			public const int abc_ic_voice_search_api_material = 2131099685;
			
			// aapt resource value: 0x7f060026
			public const int abc_item_background_holo_dark = 2131099686;
			
			// aapt resource value: 0x7f060027
			public const int abc_item_background_holo_light = 2131099687;
			
			// aapt resource value: 0x7f060028
			public const int abc_list_divider_material = 2131099688;
			
			// aapt resource value: 0x7f060029
			public const int abc_list_divider_mtrl_alpha = 2131099689;
			
			// aapt resource value: 0x7f06002a
			public const int abc_list_focused_holo = 2131099690;
			
			// aapt resource value: 0x7f06002b
			public const int abc_list_longpressed_holo = 2131099691;
			
			// aapt resource value: 0x7f06002c
			public const int abc_list_pressed_holo_dark = 2131099692;
			
			// aapt resource value: 0x7f06002d
			public const int abc_list_pressed_holo_light = 2131099693;
			
			// aapt resource value: 0x7f06002e
			public const int abc_list_selector_background_transition_holo_dark = 2131099694;
			
			// aapt resource value: 0x7f06002f
			public const int abc_list_selector_background_transition_holo_light = 2131099695;
			
			// aapt resource value: 0x7f060030
			public const int abc_list_selector_disabled_holo_dark = 2131099696;
			
			// aapt resource value: 0x7f060031
			public const int abc_list_selector_disabled_holo_light = 2131099697;
			
			// aapt resource value: 0x7f060032
			public const int abc_list_selector_holo_dark = 2131099698;
			
			// aapt resource value: 0x7f060033
			public const int abc_list_selector_holo_light = 2131099699;
			
			// aapt resource value: 0x7f060034
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131099700;
			
			// aapt resource value: 0x7f060035
			public const int abc_popup_background_mtrl_mult = 2131099701;
			
			// aapt resource value: 0x7f060036
			public const int abc_ratingbar_indicator_material = 2131099702;
			
			// aapt resource value: 0x7f060037
			public const int abc_ratingbar_material = 2131099703;
			
			// aapt resource value: 0x7f060038
			public const int abc_ratingbar_small_material = 2131099704;
			
			// aapt resource value: 0x7f060039
			public const int abc_scrubber_control_off_mtrl_alpha = 2131099705;
			
			// aapt resource value: 0x7f06003a
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131099706;
			
			// aapt resource value: 0x7f06003b
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131099707;
			
			// aapt resource value: 0x7f06003c
			public const int abc_scrubber_primary_mtrl_alpha = 2131099708;
			
			// aapt resource value: 0x7f06003d
			public const int abc_scrubber_track_mtrl_alpha = 2131099709;
			
			// aapt resource value: 0x7f06003e
			public const int abc_seekbar_thumb_material = 2131099710;
			
			// aapt resource value: 0x7f06003f
			public const int abc_seekbar_tick_mark_material = 2131099711;
			
			// aapt resource value: 0x7f060040
			public const int abc_seekbar_track_material = 2131099712;
			
			// aapt resource value: 0x7f060041
			public const int abc_spinner_mtrl_am_alpha = 2131099713;
			
			// aapt resource value: 0x7f060042
			public const int abc_spinner_textfield_background_material = 2131099714;
			
			// aapt resource value: 0x7f060043
			public const int abc_switch_thumb_material = 2131099715;
			
			// aapt resource value: 0x7f060044
			public const int abc_switch_track_mtrl_alpha = 2131099716;
			
			// aapt resource value: 0x7f060045
			public const int abc_tab_indicator_material = 2131099717;
			
			// aapt resource value: 0x7f060046
			public const int abc_tab_indicator_mtrl_alpha = 2131099718;
			
			// aapt resource value: 0x7f06004e
			public const int abc_textfield_activated_mtrl_alpha = 2131099726;
			
			// aapt resource value: 0x7f06004f
			public const int abc_textfield_default_mtrl_alpha = 2131099727;
			
			// aapt resource value: 0x7f060050
			public const int abc_textfield_search_activated_mtrl_alpha = 2131099728;
			
			// aapt resource value: 0x7f060051
			public const int abc_textfield_search_default_mtrl_alpha = 2131099729;
			
			// aapt resource value: 0x7f060052
			public const int abc_textfield_search_material = 2131099730;
			
			// aapt resource value: 0x7f060047
			public const int abc_text_cursor_material = 2131099719;
			
			// aapt resource value: 0x7f060048
			public const int abc_text_select_handle_left_mtrl_dark = 2131099720;
			
			// aapt resource value: 0x7f060049
			public const int abc_text_select_handle_left_mtrl_light = 2131099721;
			
			// aapt resource value: 0x7f06004a
			public const int abc_text_select_handle_middle_mtrl_dark = 2131099722;
			
			// aapt resource value: 0x7f06004b
			public const int abc_text_select_handle_middle_mtrl_light = 2131099723;
			
			// aapt resource value: 0x7f06004c
			public const int abc_text_select_handle_right_mtrl_dark = 2131099724;
			
			// aapt resource value: 0x7f06004d
			public const int abc_text_select_handle_right_mtrl_light = 2131099725;
			
			// aapt resource value: 0x7f060053
			public const int abc_vector_test = 2131099731;
			
			// aapt resource value: 0x7f060054
			public const int active_filter = 2131099732;
			
			// aapt resource value: 0x7f060055
			public const int addmachineicon = 2131099733;
			
			// aapt resource value: 0x7f060056
			public const int addmytools = 2131099734;
			
			// aapt resource value: 0x7f060057
			public const int allstaricon = 2131099735;
			
			// aapt resource value: 0x7f060058
			public const int apae = 2131099736;
			
			// aapt resource value: 0x7f060059
			public const int appicon = 2131099737;
			
			// aapt resource value: 0x7f06005a
			public const int applicationicon = 2131099738;
			
			// aapt resource value: 0x7f06005b
			public const int applicationlogo = 2131099739;
			
			// aapt resource value: 0x7f06005c
			public const int arrow = 2131099740;
			
			// aapt resource value: 0x7f06005d
			public const int assembly = 2131099741;
			
			// aapt resource value: 0x7f06005e
			public const int availability = 2131099742;
			
			// aapt resource value: 0x7f06005f
			public const int back = 2131099743;
			
			// aapt resource value: 0x7f060060
			public const int bell = 2131099744;
			
			// aapt resource value: 0x7f060061
			public const int bellnewnotification = 2131099745;
			
			// aapt resource value: 0x7f060062
			public const int bestfit = 2131099746;
			
			// aapt resource value: 0x7f060063
			public const int blackcreditcard = 2131099747;
			
			// aapt resource value: 0x7f060064
			public const int blackdetails = 2131099748;
			
			// aapt resource value: 0x7f060065
			public const int blackfeaturelist = 2131099749;
			
			// aapt resource value: 0x7f060066
			public const int blackfolder = 2131099750;
			
			// aapt resource value: 0x7f060067
			public const int blackgroup = 2131099751;
			
			// aapt resource value: 0x7f060068
			public const int blackhistorycart = 2131099752;
			
			// aapt resource value: 0x7f060069
			public const int blackinventorysystem = 2131099753;
			
			// aapt resource value: 0x7f06006a
			public const int blackmachine = 2131099754;
			
			// aapt resource value: 0x7f06006b
			public const int blackmytools = 2131099755;
			
			// aapt resource value: 0x7f06006c
			public const int blackmytoolslist = 2131099756;
			
			// aapt resource value: 0x7f06006d
			public const int blackmyworkholdings = 2131099757;
			
			// aapt resource value: 0x7f06006f
			public const int blackshippingaccount = 2131099759;
			
			// aapt resource value: 0x7f06006e
			public const int blackshipping_account = 2131099758;
			
			// aapt resource value: 0x7f060070
			public const int blackshoppingcart = 2131099760;
			
			// aapt resource value: 0x7f060071
			public const int blackusersettings = 2131099761;
			
			// aapt resource value: 0x7f060072
			public const int border = 2131099762;
			
			// aapt resource value: 0x7f060073
			public const int border2 = 2131099763;
			
			// aapt resource value: 0x7f060074
			public const int border_blue = 2131099764;
			
			// aapt resource value: 0x7f060075
			public const int border_gray_background = 2131099765;
			
			// aapt resource value: 0x7f060076
			public const int border_yellow_background = 2131099766;
			
			// aapt resource value: 0x7f060077
			public const int border_yellow_webapp = 2131099767;
			
			// aapt resource value: 0x7f060078
			public const int boring_workflow = 2131099768;
			
			// aapt resource value: 0x7f060079
			public const int branding__cyteto__artworkbottom = 2131099769;
			
			// aapt resource value: 0x7f06007a
			public const int branding__cyteto__logo = 2131099770;
			
			// aapt resource value: 0x7f06007b
			public const int branding__cyteto__tilebottom = 2131099771;
			
			// aapt resource value: 0x7f06007c
			public const int branding__cyteto__tilelogoright = 2131099772;
			
			// aapt resource value: 0x7f06007d
			public const int branding__allied__logo = 2131099773;
			
			// aapt resource value: 0x7f06007e
			public const int branding__talrario__logo = 2131099774;
			
			// aapt resource value: 0x7f06007f
			public const int branding__talrario__tilelogoright = 2131099775;
			
			// aapt resource value: 0x7f060080
			public const int branding__zenlevia__logo = 2131099776;
			
			// aapt resource value: 0x7f060081
			public const int branding__selratia__logo = 2131099777;
			
			// aapt resource value: 0x7f060082
			public const int branding__command__artworkbottom = 2131099778;
			
			// aapt resource value: 0x7f060083
			public const int branding__command__logo = 2131099779;
			
			// aapt resource value: 0x7f060084
			public const int branding__command__tilebottom = 2131099780;
			
			// aapt resource value: 0x7f060085
			public const int branding__command__tilelogo = 2131099781;
			
			// aapt resource value: 0x7f060086
			public const int branding__garvarix__artworkbottom = 2131099782;
			
			// aapt resource value: 0x7f060087
			public const int branding__garvarix__logo = 2131099783;
			
			// aapt resource value: 0x7f060088
			public const int branding__garvarix__tilelogo = 2131099784;
			
			// aapt resource value: 0x7f060089
			public const int branding__garvarix__tilelogoright = 2131099785;
			
			// aapt resource value: 0x7f06008a
			public const int branding__selbeno__artworkbottom = 2131099786;
			
			// aapt resource value: 0x7f06008b
			public const int branding__selbeno__logo = 2131099787;
			
			// aapt resource value: 0x7f06008c
			public const int branding__selbeno__tilebottom = 2131099788;
			
			// aapt resource value: 0x7f06008d
			public const int branding__selbeno__tilelogoright = 2131099789;
			
			// aapt resource value: 0x7f06008e
			public const int branding__destiny__artworkbottom = 2131099790;
			
			// aapt resource value: 0x7f06008f
			public const int branding__destiny__logo = 2131099791;
			
			// aapt resource value: 0x7f060090
			public const int branding__destiny__tilebottom = 2131099792;
			
			// aapt resource value: 0x7f060091
			public const int branding__destiny__tilelogo = 2131099793;
			
			// aapt resource value: 0x7f060092
			public const int branding__destiny__tilelogoright = 2131099794;
			
			// aapt resource value: 0x7f060093
			public const int branding__zaltelio__logo = 2131099795;
			
			// aapt resource value: 0x7f060094
			public const int branding__caltelin__artworkbottom = 2131099796;
			
			// aapt resource value: 0x7f060095
			public const int branding__caltelin__logo = 2131099797;
			
			// aapt resource value: 0x7f060096
			public const int branding__caltelin__tilelogoright = 2131099798;
			
			// aapt resource value: 0x7f060097
			public const int branding__ews__artworkbottom = 2131099799;
			
			// aapt resource value: 0x7f060098
			public const int branding__ews__logo = 2131099800;
			
			// aapt resource value: 0x7f060099
			public const int branding__ews__tilebottom = 2131099801;
			
			// aapt resource value: 0x7f06009a
			public const int branding__ews__tilelogobackground = 2131099802;
			
			// aapt resource value: 0x7f06009b
			public const int branding__ews__tilelogoright = 2131099803;
			
			// aapt resource value: 0x7f06009c
			public const int branding__quarofen__logo = 2131099804;
			
			// aapt resource value: 0x7f06009d
			public const int branding__braririo__artworkbottom = 2131099805;
			
			// aapt resource value: 0x7f06009e
			public const int branding__braririo__logo = 2131099806;
			
			// aapt resource value: 0x7f06009f
			public const int branding__braririo__tilebottom = 2131099807;
			
			// aapt resource value: 0x7f0600a0
			public const int branding__braririo__tilelogobackground = 2131099808;
			
			// aapt resource value: 0x7f0600a1
			public const int branding__braririo__tilelogoright = 2131099809;
			
			// aapt resource value: 0x7f0600a2
			public const int branding__solriria__artworkbottom = 2131099810;
			
			// aapt resource value: 0x7f0600a3
			public const int branding__solriria__logo = 2131099811;
			
			// aapt resource value: 0x7f0600a4
			public const int branding__solriria__tilelogo = 2131099812;
			
			// aapt resource value: 0x7f0600a5
			public const int branding__solriria__tilelogoright = 2131099813;
			
			// aapt resource value: 0x7f0600a6
			public const int branding__briberix__artworkbottom = 2131099814;
			
			// aapt resource value: 0x7f0600a7
			public const int branding__briberix__logo = 2131099815;
			
			// aapt resource value: 0x7f0600a8
			public const int branding__briberix__tilebottom = 2131099816;
			
			// aapt resource value: 0x7f0600a9
			public const int branding__briberix__tilelogoright = 2131099817;
			
			// aapt resource value: 0x7f0600aa
			public const int branding__lanmetor__logo = 2131099818;
			
			// aapt resource value: 0x7f0600ab
			public const int branding__lanmetor__tilelogo = 2131099819;
			
			// aapt resource value: 0x7f0600ac
			public const int branding__lanmetor__tilelogoright = 2131099820;
			
			// aapt resource value: 0x7f0600ad
			public const int branding__draviria__artworkbottom = 2131099821;
			
			// aapt resource value: 0x7f0600ae
			public const int branding__draviria__logo = 2131099822;
			
			// aapt resource value: 0x7f0600af
			public const int branding__draviria__tilebottom = 2131099823;
			
			// aapt resource value: 0x7f0600b0
			public const int branding__draviria__tilelogoright = 2131099824;
			
			// aapt resource value: 0x7f0600b1
			public const int branding__fenvito__artworkbottom = 2131099825;
			
			// aapt resource value: 0x7f0600b2
			public const int branding__fenvito__logo = 2131099826;
			
			// aapt resource value: 0x7f0600b3
			public const int branding__fenvito__tilebottom = 2131099827;
			
			// aapt resource value: 0x7f0600b4
			public const int branding__fenvito__tilelogoright = 2131099828;
			
			// aapt resource value: 0x7f0600b5
			public const int branding__quavarix__artworkbottom = 2131099829;
			
			// aapt resource value: 0x7f0600b6
			public const int branding__quavarix__customlogo = 2131099830;
			
			// aapt resource value: 0x7f0600b7
			public const int branding__quavarix__logo = 2131099831;
			
			// aapt resource value: 0x7f0600b8
			public const int branding__quavarix__tilelogo = 2131099832;
			
			// aapt resource value: 0x7f0600b9
			public const int branding__quavarix__tilelogoright = 2131099833;
			
			// aapt resource value: 0x7f0600ba
			public const int branding__talrodex__artworkbottom = 2131099834;
			
			// aapt resource value: 0x7f0600bb
			public const int branding__talrodex__customlogo = 2131099835;
			
			// aapt resource value: 0x7f0600bc
			public const int branding__talrodex__logo = 2131099836;
			
			// aapt resource value: 0x7f0600bd
			public const int branding__talrodex__tilebottom = 2131099837;
			
			// aapt resource value: 0x7f0600be
			public const int branding__talrodex__tilelogo = 2131099838;
			
			// aapt resource value: 0x7f0600bf
			public const int branding__talrodex__tilelogoright = 2131099839;
			
			// aapt resource value: 0x7f0600c0
			public const int branding__privebex__logo = 2131099840;
			
			// aapt resource value: 0x7f0600c1
			public const int branding__ixrivik__artworkbottom = 2131099841;

			// aapt resource value: 0x7f0600c2
			public const int branding__ixrivik__customlogo = 2131099842;

			// aapt resource value: 0x7f0600c3
			public const int branding__ixrivik__logo = 2131099843;
			
			// aapt resource value: 0x7f0600c4
			public const int branding__ixrivik__tilebottom = 2131099844;
			
			// aapt resource value: 0x7f0600c5
			public const int branding__ixrivik__tilelogo = 2131099845;
			
			// aapt resource value: 0x7f0600c6
			public const int branding__ixrivik__tilelogoright = 2131099846;
			
			// aapt resource value: 0x7f0600c7
			public const int branding__cyvinor__logo = 2131099847;
			
			// aapt resource value: 0x7f0600c8
			public const int branding__melrodex__artworkbottom = 2131099848;
			
			// aapt resource value: 0x7f0600c9
			public const int branding__melrodex__logo = 2131099849;
			
			// aapt resource value: 0x7f0600ca
			public const int branding__melrodex__tilebottom = 2131099850;
			
			// aapt resource value: 0x7f0600cb
			public const int branding__melrodex__tilelogoright = 2131099851;
			
			// aapt resource value: 0x7f0600d0
			public const int branding__jalroviksgs__artworkbottom = 2131099856;
			
			// aapt resource value: 0x7f0600d1
			public const int branding__jalroviksgs__logo = 2131099857;
			
			// aapt resource value: 0x7f0600d2
			public const int branding__jalroviksgs__tilelogo = 2131099858;
			
			// aapt resource value: 0x7f0600d3
			public const int branding__jalroviksgs__tilelogoright = 2131099859;
			
			// aapt resource value: 0x7f0600cc
			public const int branding__jalrovik__artworkbottom = 2131099852;
			
			// aapt resource value: 0x7f0600cd
			public const int branding__jalrovik__logo = 2131099853;
			
			// aapt resource value: 0x7f0600ce
			public const int branding__jalrovik__tilelogo = 2131099854;
			
			// aapt resource value: 0x7f0600cf
			public const int branding__jalrovik__tilelogoright = 2131099855;
			
			// aapt resource value: 0x7f0600d4
			public const int branding__lmtonsrud__artworkbottom = 2131099860;
			
			// aapt resource value: 0x7f0600d5
			public const int branding__lmtonsrud__logo = 2131099861;
			
			// aapt resource value: 0x7f0600d6
			public const int branding__lmtonsrud__tilebottom = 2131099862;
			
			// aapt resource value: 0x7f0600d7
			public const int branding__lmtonsrud__tilelogoright = 2131099863;
			
			// aapt resource value: 0x7f0600d8
			public const int branding__miletix__logo = 2131099864;
			
			// aapt resource value: 0x7f0600d9
			public const int branding__miletix__tilebottom = 2131099865;
			
			// aapt resource value: 0x7f0600da
			public const int branding__ixbelia__artworkbottom = 2131099866;
			
			// aapt resource value: 0x7f0600db
			public const int branding__ixbelia__logo = 2131099867;
			
			// aapt resource value: 0x7f0600dc
			public const int branding__cyrino__logo = 2131099868;
			
			// aapt resource value: 0x7f0600dd
			public const int branding__cyrino__tilelogoright = 2131099869;
			
			// aapt resource value: 0x7f0600de
			public const int branding__norvavia__artworkbottom = 2131099870;
			
			// aapt resource value: 0x7f0600df
			public const int branding__norvavia__logo = 2131099871;
			
			// aapt resource value: 0x7f0600e0
			public const int branding__norvavia__tilelogoright = 2131099872;
			
			// aapt resource value: 0x7f0600e1
			public const int branding__pelvavel__logo = 2131099873;
			
			// aapt resource value: 0x7f0600e2
			public const int branding__melvirix__logo = 2131099874;
			
			// aapt resource value: 0x7f0600e3
			public const int branding__melvirix__tilebottom = 2131099875;
			
			// aapt resource value: 0x7f0600e4
			public const int branding__talvivan__logo = 2131099876;
			
			// aapt resource value: 0x7f0600e5
			public const int branding__osgtool__artworkbottom = 2131099877;
			
			// aapt resource value: 0x7f0600e6
			public const int branding__osgtool__logo = 2131099878;
			
			// aapt resource value: 0x7f0600e7
			public const int branding__osgtool__tilebottom = 2131099879;
			
			// aapt resource value: 0x7f0600e8
			public const int branding__osgtool__tilelogoright = 2131099880;
			
			// aapt resource value: 0x7f0600e9
			public const int branding__zennelia__logo = 2131099881;
			
			// aapt resource value: 0x7f0600ea
			public const int branding__zennelia__tilelogo = 2131099882;
			
			// aapt resource value: 0x7f0600eb
			public const int branding__velrazo__logo = 2131099883;
			
			// aapt resource value: 0x7f0600ec
			public const int branding__raptor__logo = 2131099884;
			
			// aapt resource value: 0x7f0600ed
			public const int branding__raptor__sublogo = 2131099885;
			
			// aapt resource value: 0x7f0600ee
			public const int branding__raptor__tilebottom = 2131099886;
			
			// aapt resource value: 0x7f0600ef
			public const int branding__raptor__tilelogo = 2131099887;
			
			// aapt resource value: 0x7f0600f0
			public const int branding__raptor__tilelogoright = 2131099888;
			
			// aapt resource value: 0x7f0600f1
			public const int branding__redline__artworkbottom = 2131099889;
			
			// aapt resource value: 0x7f0600f2
			public const int branding__redline__logo = 2131099890;
			
			// aapt resource value: 0x7f0600f3
			public const int branding__redline__tilebottom = 2131099891;
			
			// aapt resource value: 0x7f0600f4
			public const int branding__redline__tilelogo = 2131099892;
			
			// aapt resource value: 0x7f0600f5
			public const int branding__redline__tilelogoright = 2131099893;
			
			// aapt resource value: 0x7f0600f6
			public const int branding__meltazo__logo = 2131099894;
			
			// aapt resource value: 0x7f0600f7
			public const int branding__caltelor__artworkbottom = 2131099895;
			
			// aapt resource value: 0x7f0600f8
			public const int branding__caltelor__logo = 2131099896;
			
			// aapt resource value: 0x7f0600f9
			public const int branding__caltelor__tilebottom = 2131099897;
			
			// aapt resource value: 0x7f0600fa
			public const int branding__caltelor__tilelogo = 2131099898;
			
			// aapt resource value: 0x7f0600fb
			public const int branding__caltelor__tilelogoright = 2131099899;
			
			// aapt resource value: 0x7f0600fc
			public const int branding__eldatix__artworkbottom = 2131099900;
			
			// aapt resource value: 0x7f0600fd
			public const int branding__eldatix__tilebottom = 2131099901;
			
			// aapt resource value: 0x7f0600fe
			public const int branding__eldatix__tilelogo = 2131099902;
			
			// aapt resource value: 0x7f0600ff
			public const int branding__eldatix__tilelogoright = 2131099903;
			
			// aapt resource value: 0x7f060100
			public const int branding__valvilia__artworkbottom = 2131099904;
			
			// aapt resource value: 0x7f060101
			public const int branding__valvilia__logo = 2131099905;
			
			// aapt resource value: 0x7f060102
			public const int branding__valvilia__tilebottom = 2131099906;
			
			// aapt resource value: 0x7f060103
			public const int branding__valvilia__tilelogo = 2131099907;
			
			// aapt resource value: 0x7f060104
			public const int branding__valvilia__tilelogoright = 2131099908;
			
			// aapt resource value: 0x7f060105
			public const int branding__soltezo__logo = 2131099909;
			
			// aapt resource value: 0x7f060106
			public const int branding__dalnovio__artworkbottom = 2131099910;
			
			// aapt resource value: 0x7f060107
			public const int branding__dalnovio__logo = 2131099911;
			
			// aapt resource value: 0x7f060108
			public const int branding__dalnovio__tilelogo = 2131099912;
			
			// aapt resource value: 0x7f060109
			public const int branding__dalnovio__tilelogoright = 2131099913;
			
			// aapt resource value: 0x7f06010a
			public const int branding__tapextension__artworkbottom = 2131099914;
			
			// aapt resource value: 0x7f06010b
			public const int branding__tapextension__logo = 2131099915;
			
			// aapt resource value: 0x7f06010c
			public const int branding__tapextension__tilelogoright = 2131099916;
			
			// aapt resource value: 0x7f06010d
			public const int branding__bridazo__artworkbottom = 2131099917;
			
			// aapt resource value: 0x7f06010e
			public const int branding__bridazo__logo = 2131099918;
			
			// aapt resource value: 0x7f06010f
			public const int branding__bridazo__tilebottom = 2131099919;
			
			// aapt resource value: 0x7f060110
			public const int branding__bridazo__tilelogoright = 2131099920;
			
			// aapt resource value: 0x7f060111
			public const int branding__totem__artworkbottom = 2131099921;
			
			// aapt resource value: 0x7f060112
			public const int branding__totem__logo = 2131099922;
			
			// aapt resource value: 0x7f060113
			public const int branding__totem__tilelogo = 2131099923;
			
			// aapt resource value: 0x7f060114
			public const int branding__totem__tilelogoright = 2131099924;
			
			// aapt resource value: 0x7f060115
			public const int branding__jaltalin__logo = 2131099925;
			
			// aapt resource value: 0x7f060116
			public const int branding__jaltalin__tilelogo = 2131099926;
			
			// aapt resource value: 0x7f060117
			public const int branding__jaltalin__tilelogoright = 2131099927;
			
			// aapt resource value: 0x7f060118
			public const int branding__zalvivia__artworkbottom = 2131099928;
			
			// aapt resource value: 0x7f060119
			public const int branding__zalvivia__logo = 2131099929;
			
			// aapt resource value: 0x7f06011a
			public const int branding__zalvivia__tilebottom = 2131099930;
			
			// aapt resource value: 0x7f06011b
			public const int branding__zalvivia__tilelogo = 2131099931;
			
			// aapt resource value: 0x7f06011c
			public const int branding__zalvivia__tilelogoright = 2131099932;
			
			// aapt resource value: 0x7f06011d
			public const int branding__dalnovel__artworkbottom = 2131099933;
			
			// aapt resource value: 0x7f06011e
			public const int branding__dalnovel__customlogo = 2131099934;
			
			// aapt resource value: 0x7f06011f
			public const int branding__dalnovel__logo = 2131099935;
			
			// aapt resource value: 0x7f060120
			public const int branding__dalnovel__tilebottom = 2131099936;
			
			// aapt resource value: 0x7f060121
			public const int branding__dalnovel__tilelogo = 2131099937;
			
			// aapt resource value: 0x7f060122
			public const int branding__dalnovel__tilelogoright = 2131099938;
			
			// aapt resource value: 0x7f060123
			public const int branding__alviria__logo = 2131099939;
			
			// aapt resource value: 0x7f060124
			public const int branding__alviria__tilelogo = 2131099940;
			
			// aapt resource value: 0x7f060125
			public const int briefcase = 2131099941;
			
			// aapt resource value: 0x7f060126
			public const int briefcaseadd = 2131099942;
			
			// aapt resource value: 0x7f060127
			public const int briefcaseexit = 2131099943;
			
			// aapt resource value: 0x7f060128
			public const int briefcaseopen = 2131099944;
			
			// aapt resource value: 0x7f060129
			public const int briefcasereturn = 2131099945;
			
			// aapt resource value: 0x7f06012a
			public const int bright_border_gray_background = 2131099946;
			
			// aapt resource value: 0x7f06012b
			public const int button_border_background_mc = 2131099947;
			
			// aapt resource value: 0x7f06012c
			public const int cancel = 2131099948;
			
			// aapt resource value: 0x7f06012d
			public const int cancelcurrentassembly = 2131099949;
			
			// aapt resource value: 0x7f06012e
			public const int checkmark = 2131099950;
			
			// aapt resource value: 0x7f06012f
			public const int closejob = 2131099951;
			
			// aapt resource value: 0x7f060130
			public const int closeshoppingcart = 2131099952;
			
			// aapt resource value: 0x7f060131
			public const int cms_inch_white_icon = 2131099953;
			
			// aapt resource value: 0x7f060132
			public const int cms_metric_blue_icon = 2131099954;
			
			// aapt resource value: 0x7f060133
			public const int collapsed = 2131099955;
			
			// aapt resource value: 0x7f060134
			public const int collapsed_hq = 2131099956;
			
			// aapt resource value: 0x7f060135
			public const int common_full_open_on_phone = 2131099957;
			
			// aapt resource value: 0x7f060136
			public const int common_google_signin_btn_icon_dark = 2131099958;
			
			// aapt resource value: 0x7f060137
			public const int common_google_signin_btn_icon_dark_focused = 2131099959;
			
			// aapt resource value: 0x7f060138
			public const int common_google_signin_btn_icon_dark_normal = 2131099960;
			
			// aapt resource value: 0x7f060139
			public const int common_google_signin_btn_icon_dark_normal_background = 2131099961;
			
			// aapt resource value: 0x7f06013a
			public const int common_google_signin_btn_icon_disabled = 2131099962;
			
			// aapt resource value: 0x7f06013b
			public const int common_google_signin_btn_icon_light = 2131099963;
			
			// aapt resource value: 0x7f06013c
			public const int common_google_signin_btn_icon_light_focused = 2131099964;
			
			// aapt resource value: 0x7f06013d
			public const int common_google_signin_btn_icon_light_normal = 2131099965;
			
			// aapt resource value: 0x7f06013e
			public const int common_google_signin_btn_icon_light_normal_background = 2131099966;
			
			// aapt resource value: 0x7f06013f
			public const int common_google_signin_btn_text_dark = 2131099967;
			
			// aapt resource value: 0x7f060140
			public const int common_google_signin_btn_text_dark_focused = 2131099968;
			
			// aapt resource value: 0x7f060141
			public const int common_google_signin_btn_text_dark_normal = 2131099969;
			
			// aapt resource value: 0x7f060142
			public const int common_google_signin_btn_text_dark_normal_background = 2131099970;
			
			// aapt resource value: 0x7f060143
			public const int common_google_signin_btn_text_disabled = 2131099971;
			
			// aapt resource value: 0x7f060144
			public const int common_google_signin_btn_text_light = 2131099972;
			
			// aapt resource value: 0x7f060145
			public const int common_google_signin_btn_text_light_focused = 2131099973;
			
			// aapt resource value: 0x7f060146
			public const int common_google_signin_btn_text_light_normal = 2131099974;
			
			// aapt resource value: 0x7f060147
			public const int common_google_signin_btn_text_light_normal_background = 2131099975;
			
			// aapt resource value: 0x7f060148
			public const int configurecustomtoolicon = 2131099976;
			
			// aapt resource value: 0x7f060149
			public const int contactlist = 2131099977;
			
			// aapt resource value: 0x7f06014a
			public const int copy = 2131099978;
			
			// aapt resource value: 0x7f06014b
			public const int creditcard = 2131099979;
			
			// aapt resource value: 0x7f06014c
			public const int customtool = 2131099980;
			
			// aapt resource value: 0x7f06014d
			public const int defaultartworkimage = 2131099981;
			
			// aapt resource value: 0x7f06014e
			public const int defaultproductimage = 2131099982;
			
			// aapt resource value: 0x7f06014f
			public const int defaultuserprofileimage = 2131099983;
			
			// aapt resource value: 0x7f060150
			public const int delete = 2131099984;
			
			// aapt resource value: 0x7f060151
			public const int deletegray = 2131099985;
			
			// aapt resource value: 0x7f060152
			public const int details = 2131099986;
			
			// aapt resource value: 0x7f060153
			public const int details_white = 2131099987;
			
			// aapt resource value: 0x7f060154
			public const int dialog_full_holo_light = 2131099988;
			
			// aapt resource value: 0x7f060155
			public const int down = 2131099989;
			
			// aapt resource value: 0x7f060157
			public const int download = 2131099991;
			
			// aapt resource value: 0x7f060158
			public const int downloadimage = 2131099992;
			
			// aapt resource value: 0x7f060159
			public const int downloadmodel = 2131099993;
			
			// aapt resource value: 0x7f060156
			public const int down_pressed = 2131099990;
			
			// aapt resource value: 0x7f06015a
			public const int edit = 2131099994;
			
			// aapt resource value: 0x7f06015b
			public const int editmachine = 2131099995;
			
			// aapt resource value: 0x7f06015c
			public const int editprojectionlength = 2131099996;
			
			// aapt resource value: 0x7f06015d
			public const int editprojectionlengthdialog = 2131099997;
			
			// aapt resource value: 0x7f06015e
			public const int editprojectionlengthdialog_offset = 2131099998;
			
			// aapt resource value: 0x7f06015f
			public const int editshoppingcart = 2131099999;
			
			// aapt resource value: 0x7f060160
			public const int emptypic = 2131100000;
			
			// aapt resource value: 0x7f060161
			public const int engineeringdrawinggraphics = 2131100001;
			
			// aapt resource value: 0x7f060162
			public const int error = 2131100002;
			
			// aapt resource value: 0x7f060163
			public const int excel = 2131100003;
			
			// aapt resource value: 0x7f060164
			public const int exclamation = 2131100004;
			
			// aapt resource value: 0x7f060165
			public const int expanded = 2131100005;
			
			// aapt resource value: 0x7f060166
			public const int expanded_hq = 2131100006;
			
			// aapt resource value: 0x7f060167
			public const int expanderHorizontal = 2131100007;
			
			// aapt resource value: 0x7f060168
			public const int expanderVertical = 2131100008;
			
			// aapt resource value: 0x7f060169
			public const int expanderVertical_hq = 2131100009;
			
			// aapt resource value: 0x7f06016a
			public const int expanderVertical_hq_alpha50 = 2131100010;
			
			// aapt resource value: 0x7f06016b
			public const int expanderVertical_hq_white = 2131100011;
			
			// aapt resource value: 0x7f06016c
			public const int exporttofile = 2131100012;
			
			// aapt resource value: 0x7f06016e
			public const int featurecustomtool = 2131100014;
			
			// aapt resource value: 0x7f06016d
			public const int feature_default = 2131100013;
			
			// aapt resource value: 0x7f06016f
			public const int feedspeed = 2131100015;
			
			// aapt resource value: 0x7f060170
			public const int feedsspeeds_arrow = 2131100016;
			
			// aapt resource value: 0x7f060171
			public const int feedsspeeds_top_arrow = 2131100017;
			
			// aapt resource value: 0x7f060174
			public const int filterdelete = 2131100020;
			
			// aapt resource value: 0x7f060175
			public const int filtergray = 2131100021;
			
			// aapt resource value: 0x7f060176
			public const int filters_border = 2131100022;
			
			// aapt resource value: 0x7f060177
			public const int filters_panel_collapsible_arrow = 2131100023;
			
			// aapt resource value: 0x7f060178
			public const int filters_panel_collapsible_arrow_pressed = 2131100024;
			
			// aapt resource value: 0x7f060172
			public const int filter_active = 2131100018;
			
			// aapt resource value: 0x7f060173
			public const int filter_available = 2131100019;
			
			// aapt resource value: 0x7f060179
			public const int firstchoiceicon = 2131100025;
			
			// aapt resource value: 0x7f06017a
			public const int fullscreen_frame = 2131100026;
			
			// aapt resource value: 0x7f06017b
			public const int googleg_disabled_color_18 = 2131100027;
			
			// aapt resource value: 0x7f06017c
			public const int googleg_standard_color_18 = 2131100028;
			
			// aapt resource value: 0x7f06017d
			public const int greenlight = 2131100029;
			
			// aapt resource value: 0x7f06017e
			public const int greentrashcan = 2131100030;
			
			// aapt resource value: 0x7f06017f
			public const int group = 2131100031;
			
			// aapt resource value: 0x7f060180
			public const int group_rounded_below = 2131100032;
			
			// aapt resource value: 0x7f060181
			public const int group_rounded_gray = 2131100033;
			
			// aapt resource value: 0x7f060182
			public const int gtmmodel = 2131100034;
			
			// aapt resource value: 0x7f060183
			public const int guidanceresources = 2131100035;
			
			// aapt resource value: 0x7f060184
			public const int hand = 2131100036;
			
			// aapt resource value: 0x7f060185
			public const int header_md_top_background_white = 2131100037;
			
			// aapt resource value: 0x7f060186
			public const int help = 2131100038;
			
			// aapt resource value: 0x7f060187
			public const int historycart = 2131100039;
			
			// aapt resource value: 0x7f060188
			public const int home = 2131100040;
			
			// aapt resource value: 0x7f060189
			public const int image_error = 2131100041;
			
			// aapt resource value: 0x7f06018a
			public const int image_placeholder = 2131100042;
			
			// aapt resource value: 0x7f06018b
			public const int importtocloud = 2131100043;
			
			// aapt resource value: 0x7f06018c
			public const int inch = 2131100044;
			
			// aapt resource value: 0x7f06018d
			public const int incompleteassembly = 2131100045;
			
			// aapt resource value: 0x7f06018e
			public const int industrysolution = 2131100046;
			
			// aapt resource value: 0x7f06018f
			public const int information = 2131100047;
			
			// aapt resource value: 0x7f060190
			public const int inventorysystem = 2131100048;
			
			// aapt resource value: 0x7f060191
			public const int inviteuser = 2131100049;
			
			// aapt resource value: 0x7f060192
			public const int is_invalid = 2131100050;
			
			// aapt resource value: 0x7f060193
			public const int is_valid = 2131100051;
			
			// aapt resource value: 0x7f060194
			public const int item_border = 2131100052;
			
			// aapt resource value: 0x7f060195
			public const int item_border_pressed = 2131100053;
			
			// aapt resource value: 0x7f060196
			public const int item_border_selected = 2131100054;
			
			// aapt resource value: 0x7f060197
			public const int item_border_selector = 2131100055;
			
			// aapt resource value: 0x7f060198
			public const int jobinformation = 2131100056;
			
			// aapt resource value: 0x7f060199
			public const int jobopen = 2131100057;
			
			// aapt resource value: 0x7f06019a
			public const int leavegroup = 2131100058;
			
			// aapt resource value: 0x7f06019b
			public const int list = 2131100059;
			
			// aapt resource value: 0x7f06019c
			public const int live_chat = 2131100060;
			
			// aapt resource value: 0x7f06019d
			public const int loadimage = 2131100061;
			
			// aapt resource value: 0x7f06019e
			public const int lwmmodel = 2131100062;
			
			// aapt resource value: 0x7f06019f
			public const int machineparameters = 2131100063;
			
			// aapt resource value: 0x7f0601a3
			public const int mivinorabout = 2131100067;
			
			// aapt resource value: 0x7f0601a4
			public const int rentafenlogo = 2131100068;
			
			// aapt resource value: 0x7f0601a0
			public const int machining_strategy_group = 2131100064;
			
			// aapt resource value: 0x7f0601a1
			public const int machining_strategy_tab_active = 2131100065;
			
			// aapt resource value: 0x7f0601a2
			public const int machining_strategy_tab_inactive = 2131100066;
			
			// aapt resource value: 0x7f0601a5
			public const int maketoorder = 2131100069;
			
			// aapt resource value: 0x7f0601a6
			public const int material = 2131100070;
			
			// aapt resource value: 0x7f0601a7
			public const int mergecart = 2131100071;
			
			// aapt resource value: 0x7f0601a8
			public const int messagewarning = 2131100072;
			
			// aapt resource value: 0x7f0601a9
			public const int metric = 2131100073;
			
			// aapt resource value: 0x7f0601aa
			public const int melvirixinchunit = 2131100074;
			
			// aapt resource value: 0x7f0601ab
			public const int melvirixmetricunit = 2131100075;
			
			// aapt resource value: 0x7f0601ac
			public const int model_gtm_selector = 2131100076;
			
			// aapt resource value: 0x7f0601ad
			public const int model_lwm_selector = 2131100077;
			
			// aapt resource value: 0x7f0601ae
			public const int move = 2131100078;
			
			// aapt resource value: 0x7f0601af
			public const int mymachineicon = 2131100079;
			
			// aapt resource value: 0x7f0601b0
			public const int myshop = 2131100080;
			
			// aapt resource value: 0x7f0601b1
			public const int mytools = 2131100081;
			
			// aapt resource value: 0x7f0601b3
			public const int mytoolsreturn = 2131100083;
			
			// aapt resource value: 0x7f0601b4
			public const int mytoolstojob = 2131100084;
			
			// aapt resource value: 0x7f0601b2
			public const int mytools_small = 2131100082;
			
			// aapt resource value: 0x7f0601b5
			public const int myworkholdings = 2131100085;
			
			// aapt resource value: 0x7f0601b7
			public const int myworkholdingsreturn = 2131100087;
			
			// aapt resource value: 0x7f0601b8
			public const int myworkholdingstojob = 2131100088;
			
			// aapt resource value: 0x7f0601b6
			public const int myworkholdings_small = 2131100086;
			
			// aapt resource value: 0x7f0601bb
			public const int newfolder = 2131100091;
			
			// aapt resource value: 0x7f0601bc
			public const int newsevents = 2131100092;
			
			// aapt resource value: 0x7f0601bd
			public const int newshoppingcart = 2131100093;
			
			// aapt resource value: 0x7f0601b9
			public const int new_ = 2131100089;
			
			// aapt resource value: 0x7f0601ba
			public const int new_small = 2131100090;
			
			// aapt resource value: 0x7f0601be
			public const int next = 2131100094;
			
			// aapt resource value: 0x7f0601bf
			public const int notification_action_background = 2131100095;
			
			// aapt resource value: 0x7f0601c0
			public const int notification_bg = 2131100096;
			
			// aapt resource value: 0x7f0601c1
			public const int notification_bg_low = 2131100097;
			
			// aapt resource value: 0x7f0601c2
			public const int notification_bg_low_normal = 2131100098;
			
			// aapt resource value: 0x7f0601c3
			public const int notification_bg_low_pressed = 2131100099;
			
			// aapt resource value: 0x7f0601c4
			public const int notification_bg_normal = 2131100100;
			
			// aapt resource value: 0x7f0601c5
			public const int notification_bg_normal_pressed = 2131100101;
			
			// aapt resource value: 0x7f0601c6
			public const int notification_icon_background = 2131100102;
			
			// aapt resource value: 0x7f0601c7
			public const int notification_template_icon_bg = 2131100103;
			
			// aapt resource value: 0x7f0601c8
			public const int notification_template_icon_low_bg = 2131100104;
			
			// aapt resource value: 0x7f0601c9
			public const int notification_tile_bg = 2131100105;
			
			// aapt resource value: 0x7f0601ca
			public const int notify_panel_notification_icon_bg = 2131100106;
			
			// aapt resource value: 0x7f0601cb
			public const int openpicturefolder = 2131100107;
			
			// aapt resource value: 0x7f0601cc
			public const int padlock = 2131100108;
			
			// aapt resource value: 0x7f0601cd
			public const int pahelp = 2131100109;
			
			// aapt resource value: 0x7f0601ce
			public const int pdf = 2131100110;
			
			// aapt resource value: 0x7f0601cf
			public const int placeholder_camera_centered = 2131100111;
			
			// aapt resource value: 0x7f0601d0
			public const int placeorder = 2131100112;
			
			// aapt resource value: 0x7f0601d1
			public const int placequote = 2131100113;
			
			// aapt resource value: 0x7f0601d2
			public const int play_icon = 2131100114;
			
			// aapt resource value: 0x7f0601d3
			public const int plus = 2131100115;
			
			// aapt resource value: 0x7f0601d4
			public const int preferredtoolstar = 2131100116;
			
			// aapt resource value: 0x7f0601d5
			public const int preferredtoolstar_hq = 2131100117;
			
			// aapt resource value: 0x7f0601d6
			public const int proceedtocheckout = 2131100118;
			
			// aapt resource value: 0x7f0601d7
			public const int purchasingaccount = 2131100119;
			
			// aapt resource value: 0x7f0601d8
			public const int quicksearch = 2131100120;
			
			// aapt resource value: 0x7f0601d9
			public const int rankedactiveicon = 2131100121;
			
			// aapt resource value: 0x7f0601da
			public const int recycleempty = 2131100122;
			
			// aapt resource value: 0x7f0601db
			public const int recyclefull = 2131100123;
			
			// aapt resource value: 0x7f0601dc
			public const int recyclingbin = 2131100124;
			
			// aapt resource value: 0x7f0601de
			public const int redlight = 2131100126;
			
			// aapt resource value: 0x7f0601dd
			public const int red_gradient_box = 2131100125;
			
			// aapt resource value: 0x7f0601df
			public const int refresh = 2131100127;
			
			// aapt resource value: 0x7f0601e0
			public const int remove = 2131100128;
			
			// aapt resource value: 0x7f0601e1
			public const int rename = 2131100129;
			
			// aapt resource value: 0x7f0601e2
			public const int request_quote = 2131100130;
			
			// aapt resource value: 0x7f0601e3
			public const int resources__5thaxis_logo_startmenu = 2131100131;
			
			// aapt resource value: 0x7f0601e4
			public const int resources__cyteto_logo_startmenu = 2131100132;
			
			// aapt resource value: 0x7f0601e5
			public const int resources__allied_logo_startmenu = 2131100133;
			
			// aapt resource value: 0x7f0601e6
			public const int resources__ata_logo_startmenu = 2131100134;
			
			// aapt resource value: 0x7f0601e7
			public const int resources__zenlevia_logo_startmenu = 2131100135;
			
			// aapt resource value: 0x7f0601e8
			public const int resources__checkit = 2131100136;
			
			// aapt resource value: 0x7f0601e9
			public const int resources__selratia_logo_startmenu = 2131100137;
			
			// aapt resource value: 0x7f0601ea
			public const int resources__commandtooling_logo_startmenu = 2131100138;
			
			// aapt resource value: 0x7f0601eb
			public const int resources__customexportpartner = 2131100139;
			
			// aapt resource value: 0x7f0601ec
			public const int resources__garvarix_logo_startmenu = 2131100140;
			
			// aapt resource value: 0x7f0601ed
			public const int resources__selbeno_logo_startmenu = 2131100141;
			
			// aapt resource value: 0x7f0601ee
			public const int resources__destinytool_logo_startmenu = 2131100142;
			
			// aapt resource value: 0x7f0601ef
			public const int resources__zaltelio_logo_startmenu = 2131100143;
			
			// aapt resource value: 0x7f0601f0
			public const int resources__caltelin_logo_startmenu = 2131100144;
			
			// aapt resource value: 0x7f0601f1
			public const int resources__esprit = 2131100145;
			
			// aapt resource value: 0x7f0601f2
			public const int resources__ews_logo_startmenu = 2131100146;
			
			// aapt resource value: 0x7f0601f3
			public const int resources__braririo_logo_startmenu = 2131100147;
			
			// aapt resource value: 0x7f0601f4
			public const int resources__solriria_logo_startmenu = 2131100148;
			
			// aapt resource value: 0x7f0601f5
			public const int resources__briberix_logo_startmenu = 2131100149;
			
			// aapt resource value: 0x7f0601f6
			public const int resources__lanmetor_logo_startmenu = 2131100150;
			
			// aapt resource value: 0x7f0601f7
			public const int resources__draviria_logo_startmenu = 2131100151;
			
			// aapt resource value: 0x7f0601f8
			public const int resources__imcotool_logo_startmenu = 2131100152;
			
			// aapt resource value: 0x7f0601f9
			public const int resources__quavarix_logo_startmenu = 2131100153;
			
			// aapt resource value: 0x7f0601fa
			public const int resources__talrodex_logo_startmenu = 2131100154;
			
			// aapt resource value: 0x7f0601fb
			public const int resources__cyvinor_logo_startmenu = 2131100155;
			
			// aapt resource value: 0x7f0601fc
			public const int resources__kmt_logo_startmenu = 2131100156;
			
			// aapt resource value: 0x7f0601fd
			public const int resources__melrodex_logo_startmenu = 2131100157;
			
			// aapt resource value: 0x7f0601fe
			public const int resources__jalrovik_logo_startmenu = 2131100158;
			
			// aapt resource value: 0x7f0601ff
			public const int resources__lmtonsrud_logo_startmenu = 2131100159;
			
			// aapt resource value: 0x7f060200
			public const int resources__ixbelia_logo_startmenu = 2131100160;
			
			// aapt resource value: 0x7f060201
			public const int resources__cyrino_logo_startmenu = 2131100161;
			
			// aapt resource value: 0x7f060202
			public const int resources__mastercam = 2131100162;
			
			// aapt resource value: 0x7f060203
			public const int resources__norvavia_logo_startmenu = 2131100163;
			
			// aapt resource value: 0x7f060204
			public const int resources__pelvavel_logo_startmenu = 2131100164;
			
			// aapt resource value: 0x7f060206
			public const int resources__melvirixinchunit = 2131100166;
			
			// aapt resource value: 0x7f060207
			public const int resources__melvirixmetricunit = 2131100167;
			
			// aapt resource value: 0x7f060205
			public const int resources__melvirix_logo_startmenu = 2131100165;
			
			// aapt resource value: 0x7f060208
			public const int resources__ncsimul = 2131100168;
			
			// aapt resource value: 0x7f060209
			public const int resources__talvivantool_logo_startmenu = 2131100169;
			
			// aapt resource value: 0x7f06020a
			public const int resources__novooptimize = 2131100170;
			
			// aapt resource value: 0x7f06020b
			public const int resources__osgtool_logo_startmenu = 2131100171;
			
			// aapt resource value: 0x7f06020c
			public const int resources__zennelia_logo_startmenu = 2131100172;
			
			// aapt resource value: 0x7f06020d
			public const int resources__velrazo_logo_startmenu = 2131100173;
			
			// aapt resource value: 0x7f06020e
			public const int resources__raptor_logo_startmenu = 2131100174;
			
			// aapt resource value: 0x7f06020f
			public const int resources__redline_logo_startmenu = 2131100175;
			
			// aapt resource value: 0x7f060210
			public const int resources__meltazo_logo_startmenu = 2131100176;
			
			// aapt resource value: 0x7f060211
			public const int resources__caltelor_logo_startmenu = 2131100177;
			
			// aapt resource value: 0x7f060212
			public const int resources__eldatix_logo_startmenu = 2131100178;
			
			// aapt resource value: 0x7f060213
			public const int resources__solidworks = 2131100179;
			
			// aapt resource value: 0x7f060214
			public const int resources__soltezo_logo_startmenu = 2131100180;
			
			// aapt resource value: 0x7f060215
			public const int resources__systeminsights = 2131100181;
			
			// aapt resource value: 0x7f060216
			public const int resources__dalnovio_logo_startmenu = 2131100182;
			
			// aapt resource value: 0x7f060217
			public const int resources__tap_logo_startmenu = 2131100183;
			
			// aapt resource value: 0x7f060218
			public const int resources__tdmsystems = 2131100184;
			
			// aapt resource value: 0x7f060219
			public const int resources__bridazo_logo_startmenu = 2131100185;
			
			// aapt resource value: 0x7f06021a
			public const int resources__toolboss = 2131100186;
			
			// aapt resource value: 0x7f06021b
			public const int resources__toolmanufacturer = 2131100187;
			
			// aapt resource value: 0x7f06021c
			public const int resources__topsolid = 2131100188;
			
			// aapt resource value: 0x7f06021d
			public const int resources__totem_logo_startmenu = 2131100189;
			
			// aapt resource value: 0x7f06021e
			public const int resources__jaltalininchunit = 2131100190;
			
			// aapt resource value: 0x7f06021f
			public const int resources__jaltalinmetricunit = 2131100191;
			
			// aapt resource value: 0x7f060220
			public const int resources__vericut_cgtech = 2131100192;
			
			// aapt resource value: 0x7f060221
			public const int resources__zalvivia_logo_startmenu = 2131100193;
			
			// aapt resource value: 0x7f060222
			public const int resources__dalnovel_logo_startmenu = 2131100194;
			
			// aapt resource value: 0x7f060223
			public const int resources__lanrinor_rgb = 2131100195;
			
			// aapt resource value: 0x7f060224
			public const int resources__alviria_logo_startmenu = 2131100196;
			
			// aapt resource value: 0x7f060225
			public const int resources__youtube = 2131100197;
			
			// aapt resource value: 0x7f060226
			public const int resources__zoller = 2131100198;
			
			// aapt resource value: 0x7f060227
			public const int reveal_password = 2131100199;
			
			// aapt resource value: 0x7f060228
			public const int rotate = 2131100200;
			
			// aapt resource value: 0x7f060229
			public const int round = 2131100201;
			
			// aapt resource value: 0x7f06022a
			public const int round_green = 2131100202;
			
			// aapt resource value: 0x7f06022b
			public const int round_red = 2131100203;
			
			// aapt resource value: 0x7f06022c
			public const int save = 2131100204;
			
			// aapt resource value: 0x7f06022d
			public const int search = 2131100205;
			
			// aapt resource value: 0x7f06022e
			public const int searchbyproduct = 2131100206;
			
			// aapt resource value: 0x7f06022f
			public const int searchgray = 2131100207;
			
			// aapt resource value: 0x7f060230
			public const int searchwithgenius = 2131100208;
			
			// aapt resource value: 0x7f060231
			public const int seek_thumb_disabled = 2131100209;
			
			// aapt resource value: 0x7f060232
			public const int seek_thumb_normal = 2131100210;
			
			// aapt resource value: 0x7f060233
			public const int seek_thumb_pressed = 2131100211;
			
			// aapt resource value: 0x7f060234
			public const int sendcart = 2131100212;
			
			// aapt resource value: 0x7f060235
			public const int sendjob = 2131100213;
			
			// aapt resource value: 0x7f060236
			public const int sendjobbriefcase = 2131100214;
			
			// aapt resource value: 0x7f060237
			public const int sendmachine = 2131100215;
			
			// aapt resource value: 0x7f060238
			public const int sendpdf = 2131100216;
			
			// aapt resource value: 0x7f060239
			public const int shadow = 2131100217;
			
			// aapt resource value: 0x7f06023a
			public const int shadow_bottom = 2131100218;
			
			// aapt resource value: 0x7f06023b
			public const int shadow_left = 2131100219;
			
			// aapt resource value: 0x7f06023c
			public const int sharedok = 2131100220;
			
			// aapt resource value: 0x7f06023e
			public const int shippingaccountreturn = 2131100222;
			
			// aapt resource value: 0x7f06023d
			public const int shipping_account = 2131100221;
			
			// aapt resource value: 0x7f06023f
			public const int shoppingcart = 2131100223;
			
			// aapt resource value: 0x7f060240
			public const int shoppingcartadd = 2131100224;
			
			// aapt resource value: 0x7f060241
			public const int shoppingcartreturn = 2131100225;
			
			// aapt resource value: 0x7f060242
			public const int shoppingcartreview = 2131100226;
			
			// aapt resource value: 0x7f060243
			public const int sign_out = 2131100227;
			
			// aapt resource value: 0x7f060244
			public const int splash = 2131100228;
			
			// aapt resource value: 0x7f060245
			public const int splash__jaldetia_background = 2131100229;
			
			// aapt resource value: 0x7f060246
			public const int splash__jaldetia_logo = 2131100230;
			
			// aapt resource value: 0x7f060247
			public const int splash__jaldetia_logo_h = 2131100231;
			
			// aapt resource value: 0x7f060248
			public const int splash__jaldetia_logo_l = 2131100232;
			
			// aapt resource value: 0x7f060249
			public const int splash__jaldetia_logo_m = 2131100233;
			
			// aapt resource value: 0x7f06024a
			public const int splash__jaldetia_logo_xh = 2131100234;
			
			// aapt resource value: 0x7f06024b
			public const int splash__strip = 2131100235;
			
			// aapt resource value: 0x7f06024c
			public const int splash__strip_h = 2131100236;
			
			// aapt resource value: 0x7f06024d
			public const int splash__strip_l = 2131100237;
			
			// aapt resource value: 0x7f06024e
			public const int splash__strip_m = 2131100238;
			
			// aapt resource value: 0x7f06024f
			public const int splash__strip_xh = 2131100239;
			
			// aapt resource value: 0x7f060250
			public const int split = 2131100240;
			
			// aapt resource value: 0x7f060251
			public const int startnewjob = 2131100241;
			
			// aapt resource value: 0x7f060252
			public const int switch_ranked_selector = 2131100242;
			
			// aapt resource value: 0x7f060253
			public const int switch_tiles_selector = 2131100243;
			
			// aapt resource value: 0x7f060254
			public const int syncmytools = 2131100244;
			
			// aapt resource value: 0x7f060255
			public const int technicalinformationsmall = 2131100245;
			
			// aapt resource value: 0x7f060256
			public const int text_error_yellow = 2131100246;
			
			// aapt resource value: 0x7f06028e
			public const int theme_border_mc = 2131100302;
			
			// aapt resource value: 0x7f06028f
			public const int theme_button_gray_background_mc = 2131100303;
			
			// aapt resource value: 0x7f060290
			public const int theme_button_transparent_background_mc = 2131100304;
			
			// aapt resource value: 0x7f060291
			public const int theme_collapsible_panel_background_mc = 2131100305;
			
			// aapt resource value: 0x7f060292
			public const int theme_combobox_editbox_mc = 2131100306;
			
			// aapt resource value: 0x7f060293
			public const int theme_combobox_frame_mc = 2131100307;
			
			// aapt resource value: 0x7f060294
			public const int theme_combobox_window_mc = 2131100308;
			
			// aapt resource value: 0x7f060295
			public const int theme_group_header_mc = 2131100309;
			
			// aapt resource value: 0x7f060296
			public const int theme_headered_group_body_mc = 2131100310;
			
			// aapt resource value: 0x7f060297
			public const int theme_headered_group_header_mc = 2131100311;
			
			// aapt resource value: 0x7f060298
			public const int theme_item_background_even_mc = 2131100312;
			
			// aapt resource value: 0x7f060299
			public const int theme_item_background_mc = 2131100313;
			
			// aapt resource value: 0x7f06029a
			public const int theme_item_background_odd_mc = 2131100314;
			
			// aapt resource value: 0x7f06029b
			public const int theme_item_background_transition_mc = 2131100315;
			
			// aapt resource value: 0x7f06029c
			public const int theme_item_border_highlight_mc = 2131100316;
			
			// aapt resource value: 0x7f06029d
			public const int theme_jobinfo_group_background_mc = 2131100317;
			
			// aapt resource value: 0x7f06029e
			public const int theme_jobinfo_subgroup_background_mc = 2131100318;
			
			// aapt resource value: 0x7f06029f
			public const int theme_popup_background_mc = 2131100319;
			
			// aapt resource value: 0x7f0602a0
			public const int theme_quicksearch_header_mc = 2131100320;
			
			// aapt resource value: 0x7f0602a1
			public const int theme_SelectedRowBackgroundBrush_mc = 2131100321;
			
			// aapt resource value: 0x7f0602a2
			public const int theme_sidebar_tab_selector_mc = 2131100322;
			
			// aapt resource value: 0x7f0602a3
			public const int theme_ss_header_background_selector_mc = 2131100323;
			
			// aapt resource value: 0x7f0602a4
			public const int theme_ss_header_fractional_background_selector_mc = 2131100324;
			
			// aapt resource value: 0x7f0602a5
			public const int theme_start_screen_item_selector_mc = 2131100325;
			
			// aapt resource value: 0x7f0602a6
			public const int theme_start_screen_list_background_mc = 2131100326;
			
			// aapt resource value: 0x7f0602a7
			public const int theme_switch_button_left_checked_mc = 2131100327;
			
			// aapt resource value: 0x7f0602a8
			public const int theme_switch_button_left_mc = 2131100328;
			
			// aapt resource value: 0x7f0602a9
			public const int theme_switch_button_right_checked_mc = 2131100329;
			
			// aapt resource value: 0x7f0602aa
			public const int theme_switch_button_right_mc = 2131100330;
			
			// aapt resource value: 0x7f0602ab
			public const int theme_switch_group_mc = 2131100331;
			
			// aapt resource value: 0x7f0602ac
			public const int theme_tab_background_selector_mc = 2131100332;
			
			// aapt resource value: 0x7f0602ad
			public const int theme_taskbar_item_background_flash_mc = 2131100333;
			
			// aapt resource value: 0x7f0602ae
			public const int theme_taskbar_item_background_mc = 2131100334;
			
			// aapt resource value: 0x7f0602af
			public const int theme_taskbar_popup_background_mc = 2131100335;
			
			// aapt resource value: 0x7f0602b0
			public const int theme_taskbar_popup_item_background_mc = 2131100336;
			
			// aapt resource value: 0x7f060257
			public const int theme__bluebackview = 2131100247;
			
			// aapt resource value: 0x7f060258
			public const int theme__bluebottomview = 2131100248;
			
			// aapt resource value: 0x7f060259
			public const int theme__bluefrontview = 2131100249;
			
			// aapt resource value: 0x7f06025a
			public const int theme__bluegtmmodel = 2131100250;
			
			// aapt resource value: 0x7f06025b
			public const int theme__blueleftview = 2131100251;
			
			// aapt resource value: 0x7f06025c
			public const int theme__bluelwmmodel = 2131100252;
			
			// aapt resource value: 0x7f06025d
			public const int theme__bluemove = 2131100253;
			
			// aapt resource value: 0x7f06025e
			public const int theme__blueperspectiveview = 2131100254;
			
			// aapt resource value: 0x7f06025f
			public const int theme__bluerightview = 2131100255;
			
			// aapt resource value: 0x7f060260
			public const int theme__bluerotate = 2131100256;
			
			// aapt resource value: 0x7f060261
			public const int theme__bluetopview = 2131100257;
			
			// aapt resource value: 0x7f060262
			public const int theme__blueview = 2131100258;
			
			// aapt resource value: 0x7f060263
			public const int theme__bluezoomplus = 2131100259;
			
			// aapt resource value: 0x7f060264
			public const int theme__copyblue = 2131100260;
			
			// aapt resource value: 0x7f060265
			public const int theme__deleteblue = 2131100261;
			
			// aapt resource value: 0x7f060266
			public const int theme__jobaddblue = 2131100262;
			
			// aapt resource value: 0x7f060267
			public const int theme__jobexitblue = 2131100263;
			
			// aapt resource value: 0x7f060268
			public const int theme__openfolderblue = 2131100264;
			
			// aapt resource value: 0x7f060269
			public const int theme__rankedactiveicon = 2131100265;
			
			// aapt resource value: 0x7f06026a
			public const int theme__refreshblue = 2131100266;
			
			// aapt resource value: 0x7f06026b
			public const int theme__sendblue = 2131100267;
			
			// aapt resource value: 0x7f06026c
			public const int theme__taskmenubaraddtojobassembly = 2131100268;
			
			// aapt resource value: 0x7f06026d
			public const int theme__taskmenubarcancelassembly = 2131100269;
			
			// aapt resource value: 0x7f06026e
			public const int theme__taskmenubarchat = 2131100270;
			
			// aapt resource value: 0x7f06026f
			public const int theme__taskmenubarhelp = 2131100271;
			
			// aapt resource value: 0x7f060270
			public const int theme__taskmenubarhome = 2131100272;
			
			// aapt resource value: 0x7f060271
			public const int theme__taskmenubarindustrysolution = 2131100273;
			
			// aapt resource value: 0x7f060272
			public const int theme__taskmenubarjob = 2131100274;
			
			// aapt resource value: 0x7f060273
			public const int theme__taskmenubarjobexit = 2131100275;
			
			// aapt resource value: 0x7f060274
			public const int theme__taskmenubarjobreturn = 2131100276;
			
			// aapt resource value: 0x7f060275
			public const int theme__taskmenubarmyshop = 2131100277;
			
			// aapt resource value: 0x7f060276
			public const int theme__taskmenubarquicksearch = 2131100278;
			
			// aapt resource value: 0x7f060277
			public const int theme__taskmenubarreturntojob = 2131100279;
			
			// aapt resource value: 0x7f060278
			public const int theme__taskmenubarreturntomytools = 2131100280;
			
			// aapt resource value: 0x7f060279
			public const int theme__taskmenubarreturntomyworkholdings = 2131100281;
			
			// aapt resource value: 0x7f06027a
			public const int theme__taskmenubarsearch = 2131100282;
			
			// aapt resource value: 0x7f06027b
			public const int theme__taskmenubarsearchbyproduct = 2131100283;
			
			// aapt resource value: 0x7f06027c
			public const int theme__taskmenubarsearchwithgenius = 2131100284;
			
			// aapt resource value: 0x7f06027d
			public const int theme__taskmenubarshoppingcart = 2131100285;
			
			// aapt resource value: 0x7f06027e
			public const int theme__taskmenubarshoppingcartreturn = 2131100286;
			
			// aapt resource value: 0x7f06027f
			public const int theme__taskmenubarsupport = 2131100287;
			
			// aapt resource value: 0x7f060280
			public const int theme__taskmenubartips = 2131100288;
			
			// aapt resource value: 0x7f060281
			public const int theme__taskmenubartoolassembly = 2131100289;
			
			// aapt resource value: 0x7f060282
			public const int theme__taskmenubarvideo = 2131100290;
			
			// aapt resource value: 0x7f060283
			public const int theme__tilesactiveicon = 2131100291;
			
			// aapt resource value: 0x7f060284
			public const int theme__whitefrontview = 2131100292;
			
			// aapt resource value: 0x7f060285
			public const int theme__whitegtmmodel = 2131100293;
			
			// aapt resource value: 0x7f060286
			public const int theme__whitelwmmodel = 2131100294;
			
			// aapt resource value: 0x7f060287
			public const int theme__whitemove = 2131100295;
			
			// aapt resource value: 0x7f060288
			public const int theme__whiteperspectiveview = 2131100296;
			
			// aapt resource value: 0x7f060289
			public const int theme__whiterankedactiveicon = 2131100297;
			
			// aapt resource value: 0x7f06028a
			public const int theme__whiterotate = 2131100298;
			
			// aapt resource value: 0x7f06028b
			public const int theme__whitetilesactiveicon = 2131100299;
			
			// aapt resource value: 0x7f06028c
			public const int theme__whitezoomplus = 2131100300;
			
			// aapt resource value: 0x7f06028d
			public const int theme__zoomtofitwhite = 2131100301;
			
			// aapt resource value: 0x7f0602b1
			public const int tilesactiveicon = 2131100337;
			
			// aapt resource value: 0x7f0602b2
			public const int tips = 2131100338;
			
			// aapt resource value: 0x7f0602b3
			public const int toggle_thumb_selector = 2131100339;
			
			// aapt resource value: 0x7f0602b4
			public const int toggle_track_selector = 2131100340;
			
			// aapt resource value: 0x7f0602b5
			public const int tooladvisor = 2131100341;
			
			// aapt resource value: 0x7f0602b6
			public const int toolcopy = 2131100342;
			
			// aapt resource value: 0x7f0602b7
			public const int toollist = 2131100343;
			
			// aapt resource value: 0x7f0602b8
			public const int toolmanufacturer = 2131100344;
			
			// aapt resource value: 0x7f0602b9
			public const int toolopen = 2131100345;
			
			// aapt resource value: 0x7f0602ba
			public const int toolreport = 2131100346;
			
			// aapt resource value: 0x7f0602bb
			public const int tools = 2131100347;
			
			// aapt resource value: 0x7f0602bc
			public const int toolselectorlogo = 2131100348;
			
			// aapt resource value: 0x7f0602bd
			public const int tooltip_frame_dark = 2131100349;
			
			// aapt resource value: 0x7f0602be
			public const int tooltip_frame_light = 2131100350;
			
			// aapt resource value: 0x7f0602bf
			public const int transparent_ellipsis = 2131100351;
			
			// aapt resource value: 0x7f0602c0
			public const int treeCollapsed = 2131100352;
			
			// aapt resource value: 0x7f0602c1
			public const int treeExpanded = 2131100353;
			
			// aapt resource value: 0x7f0602c2
			public const int jaltalininchunit = 2131100354;
			
			// aapt resource value: 0x7f0602c3
			public const int jaltalinmetricunit = 2131100355;
			
			// aapt resource value: 0x7f0602c4
			public const int up = 2131100356;
			
			// aapt resource value: 0x7f0602c6
			public const int updateavailable = 2131100358;
			
			// aapt resource value: 0x7f0602c5
			public const int up_pressed = 2131100357;
			
			// aapt resource value: 0x7f0602c7
			public const int user = 2131100359;
			
			// aapt resource value: 0x7f0602c8
			public const int userlogout = 2131100360;
			
			// aapt resource value: 0x7f0602c9
			public const int userpreferences = 2131100361;
			
			// aapt resource value: 0x7f0602ca
			public const int usersettings = 2131100362;
			
			// aapt resource value: 0x7f0602cb
			public const int viewtoolpackage = 2131100363;
			
			// aapt resource value: 0x7f0602cc
			public const int warning = 2131100364;
			
			// aapt resource value: 0x7f0602ce
			public const int warningred = 2131100366;
			
			// aapt resource value: 0x7f0602cd
			public const int warning_circle = 2131100365;
			
			// aapt resource value: 0x7f0602cf
			public const int white_gradient = 2131100367;
			
			// aapt resource value: 0x7f0602d0
			public const int white_gradient_box = 2131100368;
			
			// aapt resource value: 0x7f0602d1
			public const int youtubelogo = 2131100369;
			
			// aapt resource value: 0x7f0602d2
			public const int zoomplus = 2131100370;
			
			// aapt resource value: 0x7f0602d3
			public const int zoomtofit = 2131100371;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
	}
}
#pragma warning restore 1591
