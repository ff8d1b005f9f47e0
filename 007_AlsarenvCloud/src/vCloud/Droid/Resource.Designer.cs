#pragma warning disable 1591

namespace vCloud.Droid {
	
	
	public partial class Resource {
		
		public class String {
			
			// aapt resource value: 0x7f0f0000
			public const int abc_action_bar_home_description = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int abc_action_bar_up_description = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int abc_action_menu_overflow_description = 2131689474;
			
			// aapt resource value: 0x7f0f0003
			public const int abc_action_mode_done = 2131689475;
			
			// aapt resource value: 0x7f0f0004
			public const int abc_activity_chooser_view_see_all = 2131689476;
			
			// aapt resource value: 0x7f0f0005
			public const int abc_activitychooserview_choose_application = 2131689477;
			
			// aapt resource value: 0x7f0f0006
			public const int abc_capital_off = 2131689478;
			
			// aapt resource value: 0x7f0f0007
			public const int abc_capital_on = 2131689479;
			
			// aapt resource value: 0x7f0f0008
			public const int abc_menu_alt_shortcut_label = 2131689480;
			
			// aapt resource value: 0x7f0f0009
			public const int abc_menu_ctrl_shortcut_label = 2131689481;
			
			// aapt resource value: 0x7f0f000a
			public const int abc_menu_delete_shortcut_label = 2131689482;
			
			// aapt resource value: 0x7f0f000b
			public const int abc_menu_enter_shortcut_label = 2131689483;
			
			// aapt resource value: 0x7f0f000c
			public const int abc_menu_function_shortcut_label = 2131689484;
			
			// aapt resource value: 0x7f0f000d
			public const int abc_menu_meta_shortcut_label = 2131689485;
			
			// aapt resource value: 0x7f0f000e
			public const int abc_menu_shift_shortcut_label = 2131689486;
			
			// aapt resource value: 0x7f0f000f
			public const int abc_menu_space_shortcut_label = 2131689487;
			
			// aapt resource value: 0x7f0f0010
			public const int abc_menu_sym_shortcut_label = 2131689488;
			
			// aapt resource value: 0x7f0f0011
			public const int abc_prepend_shortcut_label = 2131689489;
			
			// aapt resource value: 0x7f0f0013
			public const int abc_searchview_description_clear = 2131689491;
			
			// aapt resource value: 0x7f0f0014
			public const int abc_searchview_description_query = 2131689492;
			
			// aapt resource value: 0x7f0f0015
			public const int abc_searchview_description_search = 2131689493;
			
			// aapt resource value: 0x7f0f0016
			public const int abc_searchview_description_submit = 2131689494;
			
			// aapt resource value: 0x7f0f0017
			public const int abc_searchview_description_voice = 2131689495;
			
			// aapt resource value: 0x7f0f0012
			public const int abc_search_hint = 2131689490;
			
			// aapt resource value: 0x7f0f0018
			public const int abc_shareactionprovider_share_with = 2131689496;
			
			// aapt resource value: 0x7f0f0019
			public const int abc_shareactionprovider_share_with_application = 2131689497;
			
			// aapt resource value: 0x7f0f001a
			public const int abc_toolbar_collapse_description = 2131689498;
			
			// aapt resource value: 0x7f0f001e
			public const int accessibility_datetime_picker_date = 2131689502;
			
			// aapt resource value: 0x7f0f001f
			public const int accessibility_datetime_picker_time = 2131689503;
			
			// aapt resource value: 0x7f0f001b
			public const int accessibility_date_picker_month = 2131689499;
			
			// aapt resource value: 0x7f0f001c
			public const int accessibility_date_picker_week = 2131689500;
			
			// aapt resource value: 0x7f0f001d
			public const int accessibility_date_picker_year = 2131689501;
			
			// aapt resource value: 0x7f0f0020
			public const int accessibility_time_picker_ampm = 2131689504;
			
			// aapt resource value: 0x7f0f0021
			public const int accessibility_time_picker_hour = 2131689505;
			
			// aapt resource value: 0x7f0f0022
			public const int accessibility_time_picker_milli = 2131689506;
			
			// aapt resource value: 0x7f0f0023
			public const int accessibility_time_picker_minute = 2131689507;
			
			// aapt resource value: 0x7f0f0024
			public const int accessibility_time_picker_second = 2131689508;
			
			// aapt resource value: 0x7f0f0025
			public const int actionbar_share = 2131689509;
			
			// aapt resource value: 0x7f0f0026
			public const int actionbar_textselection_title = 2131689510;
			
			// aapt resource value: 0x7f0f0027
			public const int actionbar_web_search = 2131689511;
			
			// aapt resource value: 0x7f0f0028
			public const int appbar_scrolling_view_behavior = 2131689512;
			
			// aapt resource value: 0x7f0f0029
			public const int autofill_keyboard_accessory_content_description = 2131689513;
			
			// aapt resource value: 0x7f0f002a
			public const int autofill_popup_content_description = 2131689514;
			
			// aapt resource value: 0x7f0f002b
			public const int bottom_sheet_behavior = 2131689515;
			
			// aapt resource value: 0x7f0f002c
			public const int character_counter_content_description = 2131689516;
			
			// aapt resource value: 0x7f0f002d
			public const int character_counter_pattern = 2131689517;
			
			// aapt resource value: 0x7f0f002e
			public const int color_picker_button_black = 2131689518;
			
			// aapt resource value: 0x7f0f002f
			public const int color_picker_button_blue = 2131689519;
			
			// aapt resource value: 0x7f0f0030
			public const int color_picker_button_cancel = 2131689520;
			
			// aapt resource value: 0x7f0f0031
			public const int color_picker_button_cyan = 2131689521;
			
			// aapt resource value: 0x7f0f0032
			public const int color_picker_button_green = 2131689522;
			
			// aapt resource value: 0x7f0f0033
			public const int color_picker_button_magenta = 2131689523;
			
			// aapt resource value: 0x7f0f0034
			public const int color_picker_button_more = 2131689524;
			
			// aapt resource value: 0x7f0f0035
			public const int color_picker_button_red = 2131689525;
			
			// aapt resource value: 0x7f0f0036
			public const int color_picker_button_set = 2131689526;
			
			// aapt resource value: 0x7f0f0037
			public const int color_picker_button_white = 2131689527;
			
			// aapt resource value: 0x7f0f0038
			public const int color_picker_button_yellow = 2131689528;
			
			// aapt resource value: 0x7f0f0039
			public const int color_picker_dialog_title = 2131689529;
			
			// aapt resource value: 0x7f0f003a
			public const int color_picker_hue = 2131689530;
			
			// aapt resource value: 0x7f0f003b
			public const int color_picker_saturation = 2131689531;
			
			// aapt resource value: 0x7f0f003c
			public const int color_picker_value = 2131689532;
			
			// aapt resource value: 0x7f0f003d
			public const int common_google_play_services_enable_button = 2131689533;
			
			// aapt resource value: 0x7f0f003e
			public const int common_google_play_services_enable_text = 2131689534;
			
			// aapt resource value: 0x7f0f003f
			public const int common_google_play_services_enable_title = 2131689535;
			
			// aapt resource value: 0x7f0f0040
			public const int common_google_play_services_install_button = 2131689536;
			
			// aapt resource value: 0x7f0f0041
			public const int common_google_play_services_install_text = 2131689537;
			
			// aapt resource value: 0x7f0f0042
			public const int common_google_play_services_install_title = 2131689538;
			
			// aapt resource value: 0x7f0f0043
			public const int common_google_play_services_notification_ticker = 2131689539;
			
			// aapt resource value: 0x7f0f0044
			public const int common_google_play_services_unknown_issue = 2131689540;
			
			// aapt resource value: 0x7f0f0045
			public const int common_google_play_services_unsupported_text = 2131689541;
			
			// aapt resource value: 0x7f0f0046
			public const int common_google_play_services_update_button = 2131689542;
			
			// aapt resource value: 0x7f0f0047
			public const int common_google_play_services_update_text = 2131689543;
			
			// aapt resource value: 0x7f0f0048
			public const int common_google_play_services_update_title = 2131689544;
			
			// aapt resource value: 0x7f0f0049
			public const int common_google_play_services_updating_text = 2131689545;
			
			// aapt resource value: 0x7f0f004a
			public const int common_google_play_services_wear_update_text = 2131689546;
			
			// aapt resource value: 0x7f0f004b
			public const int common_open_on_phone = 2131689547;
			
			// aapt resource value: 0x7f0f004c
			public const int common_signin_button_text = 2131689548;
			
			// aapt resource value: 0x7f0f004d
			public const int common_signin_button_text_long = 2131689549;
			
			// aapt resource value: 0x7f0f004e
			public const int copy_to_clipboard_failure_message = 2131689550;
			
			// aapt resource value: 0x7f0f004f
			public const int crosswalk_install_title = 2131689551;
			
			// aapt resource value: 0x7f0f0050
			public const int date_picker_dialog_clear = 2131689552;
			
			// aapt resource value: 0x7f0f0051
			public const int date_picker_dialog_other_button_label = 2131689553;
			
			// aapt resource value: 0x7f0f0052
			public const int date_picker_dialog_set = 2131689554;
			
			// aapt resource value: 0x7f0f0053
			public const int date_picker_dialog_title = 2131689555;
			
			// aapt resource value: 0x7f0f0054
			public const int date_time_picker_dialog_title = 2131689556;
			
			// aapt resource value: 0x7f0f0055
			public const int decompression_progress_message = 2131689557;
			
			// aapt resource value: 0x7f0f0056
			public const int default_web_client_id = 2131689558;
			
			// aapt resource value: 0x7f0f0057
			public const int download_already_exists_toast = 2131689559;
			
			// aapt resource value: 0x7f0f0058
			public const int download_failed_message = 2131689560;
			
			// aapt resource value: 0x7f0f0059
			public const int download_failed_toast = 2131689561;
			
			// aapt resource value: 0x7f0f005a
			public const int download_finished_toast = 2131689562;
			
			// aapt resource value: 0x7f0f005b
			public const int download_no_permission_toast = 2131689563;
			
			// aapt resource value: 0x7f0f005c
			public const int download_progress_message = 2131689564;
			
			// aapt resource value: 0x7f0f005d
			public const int download_start_toast = 2131689565;
			
			// aapt resource value: 0x7f0f005e
			public const int fab_transformation_scrim_behavior = 2131689566;
			
			// aapt resource value: 0x7f0f005f
			public const int fab_transformation_sheet_behavior = 2131689567;
			
			// aapt resource value: 0x7f0f0060
			public const int fcm_fallback_notification_channel_label = 2131689568;
			
			// aapt resource value: 0x7f0f0061
			public const int firebase_database_url = 2131689569;
			
			// aapt resource value: 0x7f0f0062
			public const int gcm_defaultSenderId = 2131689570;
			
			// aapt resource value: 0x7f0f0063
			public const int gcm_fallback_notification_channel_label = 2131689571;
			
			// aapt resource value: 0x7f0f0064
			public const int google_api_key = 2131689572;
			
			// aapt resource value: 0x7f0f0065
			public const int google_app_id = 2131689573;
			
			// aapt resource value: 0x7f0f0066
			public const int google_crash_reporting_api_key = 2131689574;
			
			// aapt resource value: 0x7f0f0067
			public const int google_play_store = 2131689575;
			
			// aapt resource value: 0x7f0f0068
			public const int google_storage_bucket = 2131689576;
			
			// aapt resource value: 0x7f0f0069
			public const int hide_bottom_view_on_scroll_behavior = 2131689577;
			
			// aapt resource value: 0x7f0f006a
			public const int http_auth_log_in = 2131689578;
			
			// aapt resource value: 0x7f0f006b
			public const int http_auth_password = 2131689579;
			
			// aapt resource value: 0x7f0f006c
			public const int http_auth_title = 2131689580;
			
			// aapt resource value: 0x7f0f006d
			public const int http_auth_user_name = 2131689581;
			
			// aapt resource value: 0x7f0f006e
			public const int js_alert_title = 2131689582;
			
			// aapt resource value: 0x7f0f006f
			public const int js_confirm_title = 2131689583;
			
			// aapt resource value: 0x7f0f0070
			public const int js_prompt_title = 2131689584;
			
			// aapt resource value: 0x7f0f0071
			public const int library_name = 2131689585;
			
			// aapt resource value: 0x7f0f0072
			public const int low_memory_error = 2131689586;
			
			// aapt resource value: 0x7f0f0073
			public const int media_player_error_button = 2131689587;
			
			// aapt resource value: 0x7f0f0074
			public const int media_player_error_text_invalid_progressive_playback = 2131689588;
			
			// aapt resource value: 0x7f0f0075
			public const int media_player_error_text_unknown = 2131689589;
			
			// aapt resource value: 0x7f0f0076
			public const int media_player_error_title = 2131689590;
			
			// aapt resource value: 0x7f0f0077
			public const int media_player_loading_video = 2131689591;
			
			// aapt resource value: 0x7f0f0078
			public const int month_picker_dialog_title = 2131689592;
			
			// aapt resource value: 0x7f0f0079
			public const int mr_button_content_description = 2131689593;
			
			// aapt resource value: 0x7f0f007a
			public const int mr_cast_button_connected = 2131689594;
			
			// aapt resource value: 0x7f0f007b
			public const int mr_cast_button_connecting = 2131689595;
			
			// aapt resource value: 0x7f0f007c
			public const int mr_cast_button_disconnected = 2131689596;
			
			// aapt resource value: 0x7f0f007d
			public const int mr_cast_dialog_title_view_placeholder = 2131689597;
			
			// aapt resource value: 0x7f0f007e
			public const int mr_chooser_searching = 2131689598;
			
			// aapt resource value: 0x7f0f007f
			public const int mr_chooser_title = 2131689599;
			
			// aapt resource value: 0x7f0f0080
			public const int mr_controller_album_art = 2131689600;
			
			// aapt resource value: 0x7f0f0081
			public const int mr_controller_casting_screen = 2131689601;
			
			// aapt resource value: 0x7f0f0082
			public const int mr_controller_close_description = 2131689602;
			
			// aapt resource value: 0x7f0f0083
			public const int mr_controller_collapse_group = 2131689603;
			
			// aapt resource value: 0x7f0f0084
			public const int mr_controller_disconnect = 2131689604;
			
			// aapt resource value: 0x7f0f0085
			public const int mr_controller_expand_group = 2131689605;
			
			// aapt resource value: 0x7f0f0086
			public const int mr_controller_no_info_available = 2131689606;
			
			// aapt resource value: 0x7f0f0087
			public const int mr_controller_no_media_selected = 2131689607;
			
			// aapt resource value: 0x7f0f0088
			public const int mr_controller_pause = 2131689608;
			
			// aapt resource value: 0x7f0f0089
			public const int mr_controller_play = 2131689609;
			
			// aapt resource value: 0x7f0f008a
			public const int mr_controller_stop = 2131689610;
			
			// aapt resource value: 0x7f0f008b
			public const int mr_controller_stop_casting = 2131689611;
			
			// aapt resource value: 0x7f0f008c
			public const int mr_controller_volume_slider = 2131689612;
			
			// aapt resource value: 0x7f0f008d
			public const int mr_dialog_groupable_header = 2131689613;
			
			// aapt resource value: 0x7f0f008e
			public const int mr_dialog_transferable_header = 2131689614;
			
			// aapt resource value: 0x7f0f008f
			public const int mr_system_route_name = 2131689615;
			
			// aapt resource value: 0x7f0f0090
			public const int mr_user_route_category_name = 2131689616;
			
			// aapt resource value: 0x7f0f0091
			public const int mtrl_chip_close_icon_content_description = 2131689617;
			
			// aapt resource value: 0x7f0f0092
			public const int opening_file_error = 2131689618;
			
			// aapt resource value: 0x7f0f0093
			public const int overflow_tab_title = 2131689619;
			
			// aapt resource value: 0x7f0f0094
			public const int password_generation_popup_content_description = 2131689620;
			
			// aapt resource value: 0x7f0f0095
			public const int password_toggle_content_description = 2131689621;
			
			// aapt resource value: 0x7f0f0096
			public const int path_password_eye = 2131689622;
			
			// aapt resource value: 0x7f0f0097
			public const int path_password_eye_mask_strike_through = 2131689623;
			
			// aapt resource value: 0x7f0f0098
			public const int path_password_eye_mask_visible = 2131689624;
			
			// aapt resource value: 0x7f0f0099
			public const int path_password_strike_through = 2131689625;
			
			// aapt resource value: 0x7f0f009a
			public const int profiler_error_toast = 2131689626;
			
			// aapt resource value: 0x7f0f009b
			public const int profiler_no_storage_toast = 2131689627;
			
			// aapt resource value: 0x7f0f009c
			public const int profiler_started_toast = 2131689628;
			
			// aapt resource value: 0x7f0f009d
			public const int profiler_stopped_toast = 2131689629;
			
			// aapt resource value: 0x7f0f009e
			public const int search_menu_title = 2131689630;
			
			// aapt resource value: 0x7f0f009f
			public const int select_store_message = 2131689631;
			
			// aapt resource value: 0x7f0f00a0
			public const int ssl_alert_title = 2131689632;
			
			// aapt resource value: 0x7f0f00a1
			public const int ssl_error_deny_request = 2131689633;
			
			// aapt resource value: 0x7f0f00a2
			public const int startup_architecture_mismatch_message = 2131689634;
			
			// aapt resource value: 0x7f0f00a3
			public const int startup_architecture_mismatch_title = 2131689635;
			
			// aapt resource value: 0x7f0f00a4
			public const int startup_newer_version_message = 2131689636;
			
			// aapt resource value: 0x7f0f00a5
			public const int startup_newer_version_title = 2131689637;
			
			// aapt resource value: 0x7f0f00a6
			public const int startup_not_found_message = 2131689638;
			
			// aapt resource value: 0x7f0f00a7
			public const int startup_not_found_title = 2131689639;
			
			// aapt resource value: 0x7f0f00a8
			public const int startup_older_version_message = 2131689640;
			
			// aapt resource value: 0x7f0f00a9
			public const int startup_older_version_title = 2131689641;
			
			// aapt resource value: 0x7f0f00aa
			public const int startup_signature_check_error_message = 2131689642;
			
			// aapt resource value: 0x7f0f00ab
			public const int startup_signature_check_error_title = 2131689643;
			
			// aapt resource value: 0x7f0f00ac
			public const int status_bar_notification_info_overflow = 2131689644;
			
			// aapt resource value: 0x7f0f00ad
			public const int time_picker_dialog_am = 2131689645;
			
			// aapt resource value: 0x7f0f00ae
			public const int time_picker_dialog_hour_minute_separator = 2131689646;
			
			// aapt resource value: 0x7f0f00af
			public const int time_picker_dialog_minute_second_separator = 2131689647;
			
			// aapt resource value: 0x7f0f00b0
			public const int time_picker_dialog_pm = 2131689648;
			
			// aapt resource value: 0x7f0f00b1
			public const int time_picker_dialog_second_subsecond_separator = 2131689649;
			
			// aapt resource value: 0x7f0f00b2
			public const int time_picker_dialog_title = 2131689650;
			
			// aapt resource value: 0x7f0f00b3
			public const int title_activity_webview = 2131689651;
			
			// aapt resource value: 0x7f0f00b4
			public const int unsupported_store_message = 2131689652;
			
			// aapt resource value: 0x7f0f00b5
			public const int updating_chrome = 2131689653;
			
			// aapt resource value: 0x7f0f00b6
			public const int week_picker_dialog_title = 2131689654;
			
			// aapt resource value: 0x7f0f00b7
			public const int xwalk_cancel = 2131689655;
			
			// aapt resource value: 0x7f0f00b8
			public const int xwalk_close = 2131689656;
			
			// aapt resource value: 0x7f0f00b9
			public const int xwalk_continue = 2131689657;
			
			// aapt resource value: 0x7f0f00ba
			public const int xwalk_get_crosswalk = 2131689658;
			
			// aapt resource value: 0x7f0f00bb
			public const int xwalk_retry = 2131689659;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
