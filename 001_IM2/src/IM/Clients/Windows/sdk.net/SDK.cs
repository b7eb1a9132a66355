/*
 * Exposes a native messaging library to C# through P/Invoke; no logic runs in C#. Msg collects the
 * integer codes, bit masks, enums and delegate types the calls use, and maps each Alksdk.dll
 * export to a static extern method. Text crosses as byte arrays, and buffers and lengths cross as
 * uint values. Results come back as int codes or through out parameters. Incoming data is named by
 * the uint MSG_ID_ values and read back through the Get, Parse and GetHeader/GetDetails families.
 * Delegates handed to Msg_StartUp, ALK_StartCoPilot(Ex) and Msg_SetCallback become native function
 * pointers, so callers must keep the delegate instances referenced for as long as the DLL may call
 * them.
 */
using System;
using System.Runtime.InteropServices;

namespace SDK
{
	/// <summary>
	/// Holds only constants, nested enums, delegate types and static extern methods, so nothing
	/// needs an instance; abstract blocks construction and every member is reached as Msg.Name.
	/// </summary>
	public abstract class Msg
	{
		#region Constants

		/// <summary>
		/// Typed int, the same as the lDestID, lSrcID, lPosterID and lMyID parameters below, so
		/// they pass without a cast; CONN_ID_ALL is zero and the other two are negative.
		/// </summary>
		public const int CONN_ID_ALL = 0;
		public const int CONN_ID_NONE = -1;
		public const int CONN_ID_LOCAL = -2;

		/////////////////////////////////////////////////////////////////////////////////
		public const int PM_OK = 0;
		/// <summary>
		/// PM_OK is 0 and every failure code here is negative (PM_FAILED is -1, the rest lie
		/// between -2014 and -2001), so a sign test separates success from failure without naming
		/// each code. Values such as -2002, -2010 or -2013 have no constant, so a failure can also
		/// arrive as an unnamed number.
		/// </summary>
		public const int PM_E_UNKNOWN = -2001;
		public const int PM_E_PROC_CREATE_FAIL = -2003;
		public const int PM_E_NAMETOOLONG = -2007;
		public const int PM_E_NOENT = -2008;
		public const int PM_E_COPILOT_ALREADY_RUNNING = -2009;
		public const int PM_E_INVALID_PARAM = -2012;
		public const int PM_E_CMDTOOLONG = -2014;
		public const int PM_FAILED = -1;

		/////////////////////////////////////////////////////////////////////////////////
		public const int MSG_ACTION_NONE = 0;
		/// <summary>
		/// The action kind sits in the low byte: ANDing a combined int with MSG_ACTION_MASK (0xFF)
		/// yields 0 to 3 and drops any option bits above it.
		/// </summary>
		public const int MSG_ACTION_INSERT = 1;
		public const int MSG_ACTION_REPLACE = 2;
		public const int MSG_ACTION_APPEND = 3;
		public const int MSG_ACTION_MASK = 0xFF;
		// options
		public const int MSG_ACTOPT_NOCONFIRM = 1 << 8;
		/// <summary>
		/// Options are single bits ORed onto the action: NOCONFIRM 0x100, EXACTMATCHONLY 0x200,
		/// RETMULTIMATCH 0x400. Example: MSG_ACTION_APPEND | MSG_ACTOPT_NOCONFIRM is 0x103; &amp;
		/// MSG_ACTION_MASK gives 3 and &amp; MSG_ACTOPT_MASK gives 0x100.
		/// </summary>
		public const int MSG_ACTOPT_EXACTMATCHONLY = 1 << 9;
		public const int MSG_ACTOPT_RETMULTIMATCH = 1 << 10;
		/// <summary>
		/// 0xF00 covers bits 8 to 11; bit 11 (0x800) is inside the mask but has no named option.
		/// </summary>
		public const int MSG_ACTOPT_MASK = 0xF00;
		/// <summary>
		/// OPTIMIZE 0x1000, IGNORE_BESTMATCH 0x2000 and OPTIMIZE_DESTFIXED 0x8000 lie above
		/// MSG_ACTOPT_MASK, so ANDing with that mask drops them; test each with its own constant.
		/// Bit 14 (0x4000) has no name.
		/// </summary>
		public const int MSG_ACTOPT_OPTIMIZE = 1 << 12;
		public const int MSG_ACTOPT_IGNORE_BESTMATCH = 1 << 13; 
		public const int MSG_ACTOPT_OPTIMIZE_DESTFIXED = 1 << 15;

		/////////////////////////////////////////////////////////////////////////////////
		/// Geocode result types
		public const int MSG_GEORESULT_GENERAL = 0;
		/// <summary>
		/// Result codes run 0 to 14 without gaps, then jump to MULTIPLEMATCH at 255, the largest
		/// value one byte holds; 15 to 254 have no constant.
		/// </summary>
		public const int MSG_GEORESULT_NODATA = 1;
		public const int MSG_GEORESULT_INSUFPARAM = 2;
		public const int MSG_GEORESULT_INVLDOSGRDPARAM = 3;
		public const int MSG_GEORESULT_INVLDSTRTNAME = 4;
		public const int MSG_GEORESULT_INVLDSTRTTYP = 5;
		public const int MSG_GEORESULT_INVLDSTRTDIR = 6;
		public const int MSG_GEORESULT_INVLDSTABRV = 7;
		public const int MSG_GEORESULT_INVLDSTZIP = 8;
		public const int MSG_GEORESULT_INVLDCITYZIP = 9;
		public const int MSG_GEORESULT_NOTEXCTMATCH = 10;
		public const int MSG_GEORESULT_NOMAPDATA = 11;
		public const int MSG_GEORESULT_STATEONLY = 12;
		public const int MSG_GEORESULT_BADZIP = 13;
		public const int MSG_GEORESULT_UNKNOWNERROR = 14;
		public const int MSG_GEORESULT_MULTIPLEMATCH = 255;

		/////////////////////////////////////////////////////////////////////////////////
		// drive mode types
		public const int MSG_IDT_MODE_GUIDANCE = 0;
		/// <summary>
		/// Each small group from here on numbers its states from 0 on its own, so the same number
		/// means different things in different groups; a value reads correctly only next to the
		/// identifier that carried it.
		/// </summary>
		public const int MSG_IDT_MODE_PLANNING = 1;
		public const int MSG_IDT_MODE_WALKING = 2;
		public const int MSG_IDT_MODE_NAVIGATING = 3;

		// speech types
		public const int MSG_SPEECH_MUTE = 0;
		/// <summary>
		/// Mute is 0 and unmute 1, so the value reads as "sound on"; treating it as a muted flag
		/// inverts it.
		/// </summary>
		public const int MSG_SPEECH_UNMUTE = 1;

		// speed/red light alert types
		public const int MSG_ALERT_MUTE = 0;
		/// <summary>
		/// Same layout as the speech pair: 0 is mute and 1 is unmute.
		/// </summary>
		public const int MSG_ALERT_UNMUTE = 1;

		// map heading types
		public const int MSG_MAPHEADING_NORTHUP = 0;
		public const int MSG_MAPHEADING_DIRUP = 1;

		// gps types
		public const int MSG_GPS_OFF = 0;
		public const int MSG_GPS_ON = 1;

		// shared resource types
		public const int MSG_COPILOT_LOCK_CONTROL = 0;
		/// <summary>
		/// Lock is 0 and unlock 1, so zero here means lock, not an "off" state.
		/// </summary>
		public const int MSG_COPILOT_UNLOCK_CONTROL = 1;
		
		// POI Display Option types
		public const int MSG_POIDISPLAY_NEVER = 0;
		/// <summary>
		/// Three levels in rising order: never 0, only when stopped 1, always 2.
		/// </summary>
		public const int MSG_POIDISPLAY_WHEN_STOPPED = 1;
		public const int MSG_POIDISPLAY_ALWAYS = 2;

		// generate gps track result types
		public const int MSG_IDT_GPS_TRACK_GENERATE_SUCCESS = 0;
		/// <summary>
		/// Success is 0 and failure 1, the reverse of a boolean test: any nonzero value is failure.
		/// </summary>
		public const int MSG_IDT_GPS_TRACK_GENERATE_FAILURE = 1;
		
		/// <summary>
		/// Request actions take 0 and 1 and outcomes take 3 and 4 in one number space; 2 is
		/// unassigned, so a request value never equals an outcome value.
		/// </summary>
		public const int MSG_TRIPFILE_SAVE			= 0;
		public const int MSG_TRIPFILE_LOAD			= 1;
		public const int MSG_TRIPFILE_ACTION_SUCCESS= 3;
		public const int MSG_TRIPFILE_ACTION_FAILURE= 4;
		
		/// <summary>
		/// Same layout as the trip-file group: 0 and 1 request an action, 3 and 4 report its
		/// outcome.
		/// </summary>
		public const int MSG_APPALERT_HIDE			= 0;
		public const int MSG_APPALERT_SHOW			= 1;
		public const int MSG_APPALERT_ACTION_SUCCESS= 3;
		public const int MSG_APPALERT_ACTION_FAILURE= 4;

		/// <summary>
		/// Same 0/1 request and 3/4 outcome layout as the two groups above.
		/// </summary>
		public const int MSG_GPSTRACKFILE_SAVE		= 0;
		public const int MSG_GPSTRACKFILE_LOAD		= 1;
		public const int MSG_GPSTRACKFILE_ACTION_SUCCESS= 3;
		public const int MSG_GPSTRACKFILE_ACTION_FAILURE= 4;

		/// <summary>
		/// Commands (PLAY to RESUME) and reported states (PLAYING to RESUMED) share the numbers 0
		/// to 3, e.g. PAUSE and PAUSING are both 2, so the direction of the message decides which
		/// set applies; FAILURE is -1, outside both.
		/// </summary>
		public const int MSG_GPSTRACKPLAYBACK_PLAY = 0;
		public const int MSG_GPSTRACKPLAYBACK_STOP = 1;
		public const int MSG_GPSTRACKPLAYBACK_PAUSE = 2;
		public const int MSG_GPSTRACKPLAYBACK_RESUME = 3;
		public const int MSG_GPSTRACKPLAYBACK_FAILURE = -1;
		public const int MSG_GPSTRACKPLAYBACK_PLAYING = 0;
		public const int MSG_GPSTRACKPLAYBACK_STOPPED = 1;
		public const int MSG_GPSTRACKPLAYBACK_PAUSING = 2;
		public const int MSG_GPSTRACKPLAYBACK_RESUMED = 3;

		/////////////////////////////////////////////////////////////////////////////////
		public const float INCHES_PER_CM = 0.39370078f;
		/// <summary>
		/// 2 metric tons × 2204.6 = 4409.2 lb, and since a US ton is 2000 lb that weight is 4409.2
		/// / 2000 ≈ 2.2046 US tons.
		/// </summary>
		public const float LBS_PER_METRIC_TON = 2204.6f;
		public const float LBS_PER_US_TON = 2000.0f;

		/////////////////////////////////////////////////////////////////////////////////
		// default POI values
		public const int DEFAULT_POI_SEARCH_RESULT = 25;
		/// <summary>
		/// These non-negative int constants convert implicitly to the uint parameters of
		/// Msg_SearchPOI, e.g. lRadius and lMaxResult, because C# allows an in-range int constant
		/// to become uint without a cast.
		/// </summary>
		public const int DEFAULT_POI_SEARCH_RADIUS = 10;
		public const int DEFAULT_POI_SEARCH_CATID = 2;
		public const int DEFAULT_POI_SEARCH_LATLONG = 0x0FFFFFFF;

		// default address search values
		public const int DEFAULT_ADDRESS_SEARCH_RESULT = 25;

		/////////////////////////////////////////////////////////////////////////////////
		public const int MSG_BTN_USERDEF1   = 1;
		/// <summary>
		/// Values 1 to 4 are user-defined buttons and 5 to 12 fixed choices; all are int, the type
		/// of lButtonID in Msg_TextAddButton.
		/// </summary>
		public const int MSG_BTN_USERDEF2   = 2;
		public const int MSG_BTN_USERDEF3   = 3;
		public const int MSG_BTN_USERDEF4   = 4;

		public const int MSG_BTN_YES        = 5;
		public const int MSG_BTN_NO         = 6;
		public const int MSG_BTN_ACCEPT     = 7;
		public const int MSG_BTN_DECLINE    = 8;
		public const int MSG_BTN_OK         = 9;
		public const int MSG_BTN_CANCEL     = 10;
		public const int MSG_BTN_DEFER      = 11;
		public const int MSG_BTN_NEED_INFO  = 12;

		/////////////////////////////////////////////////////////////////////////////////
		public const int WM_SH_NONE = 0;
		/// <summary>
		/// Show/hide lives in the low two bits (WM_SH_MASK 3) and z-order in bits 8 to 10
		/// (WM_Z_MASK 0x700), so one int carries both. Example: WM_SH_SHOW | WM_Z_TOPMOST is 0x402;
		/// &amp; WM_SH_MASK gives 2 and &amp; WM_Z_MASK gives 0x400. The result is an int, the type
		/// of wm in Msg_SendWindowMode.
		/// </summary>
		public const int WM_SH_HIDE = 1;
		public const int WM_SH_SHOW = 2;
		public const int WM_SH_MASK = 3;

		public const int WM_Z_NONE = 0;
		public const int WM_Z_NOTOPMOST = 1 << 9;
		public const int WM_Z_TOPMOST = 1 << 10;
		/// <summary>
		/// Evaluates to 0x700; bit 8 (0x100) is covered by the mask but has no named value.
		/// </summary>
		public const int WM_Z_MASK = (1 << 8) | (1 << 9) | (1 << 10);

		/////////////////////////////////////////////////////////////////////////////////
		public const int MAP_PAN_UP = 0;
		/// <summary>
		/// The screen-relative names 0 to 7 run clockwise from up, and the compass set 8 to 15
		/// follows the same order from north, so adding 8 maps one onto the other: MAP_PAN_RIGHT 2
		/// + 8 = MAP_PAN_EAST 10. These are ints, the type of lPanDirection in Msg_SetMapPan.
		/// </summary>
		public const int MAP_PAN_UPRIGHT = 1;
		public const int MAP_PAN_RIGHT = 2;
		public const int MAP_PAN_DOWNRIGHT = 3;
		public const int MAP_PAN_DOWN = 4;
		public const int MAP_PAN_DOWNLEFT = 5;
		public const int MAP_PAN_LEFT = 6;
		public const int MAP_PAN_UPLEFT = 7;

		public const int MAP_PAN_NORTH = 8;
		public const int MAP_PAN_NORTHEAST = 9;
		public const int MAP_PAN_EAST = 10;
		public const int MAP_PAN_SOUTHEAST = 11;
		public const int MAP_PAN_SOUTH = 12;
		public const int MAP_PAN_SOUTHWEST = 13;
		public const int MAP_PAN_WEST = 14;
		public const int MAP_PAN_NORTHWEST = 15;

		/////////////////////////////////////////////////////////////////////////////////
		public const int MSG_IDT_MENU = 1;
		/// <summary>
		/// Numbered 1 to 10 without gaps; the same numbers recur in the routing-event, generic-data
		/// and generic-information groups below, so the identifier alone does not say which group
		/// it belongs to.
		/// </summary>
		public const int MSG_IDT_HOME = 2;
		public const int MSG_IDT_RECENT = 3;
		public const int MSG_IDT_FAVORITE = 4;
		public const int MSG_IDT_DESTINATION_ADDRESS = 5;
		public const int MSG_IDT_START_MENU = 6;
		public const int MSG_IDT_START_ROUTEDEMO = 7;
		public const int MSG_IDT_START_ROUTINGWIZARD = 8;
		public const int MSG_IDT_SHOW_ROUTINGPROFILE = 9;
		public const int MSG_IDT_SHOW_PLANEDITTRIP = 10;

		/////////////////////////////////////////////////////////////////////////////////
		// message IDs
		public const uint MSG_ID_Version = 0xF1000000;
		/// <summary>
		/// Typed uint because each ID is 0xF1000000 plus a small offset, and 0xF1000000 =
		/// 4,043,309,056 is larger than int.MaxValue (2,147,483,647). They pass unchanged to the
		/// uint msgID and uiMessageID parameters of Msg_SetCallback, Msg_UpdateOptions,
		/// Msg_Subscribe and Msg_Unsubscribe.
		/// </summary>
		public const uint MSG_ID_System = 0xF1000100;
		public const uint MSG_ID_Response = 0xF1000107;
		public const uint MSG_ID_GenericData = 0xF1000115;
		public const uint MSG_ID_GenericTextData = 0xF1000122;
		public const uint MSG_ID_GenericInformation = 0xF1000125;
		public const uint MSG_ID_RoutingEvent = 0xF1000126;
		public const uint MSG_ID_GenericEvent = 0xF1000128;
		public const uint MSG_ID_VoiceEvent = 0xF100012A;
		public const uint MSG_ID_OverSpeedLimitEvent = 0xF100012B;
		public const uint MSG_ID_CountryBorderEvent = 0xF100012C;
		public const uint MSG_ID_Tracking = 0xF1000200;
		public const uint MSG_ID_Trip = 0xF1000206;
		public const uint MSG_ID_GPSPosition = 0xF1000280;
		public const uint MSG_ID_TripNew = 0xF1000284;
		public const uint MSG_ID_RoutingProfile = 0xF1000285;
		public const uint MSG_ID_CurrLocation = 0xF100028A;
		public const uint MSG_ID_TruckRoutingProfile = 0xF100028B;
		public const uint MSG_ID_ReverseGeocode = 0xF1000210;
		public const uint MSG_ID_TruckRoutingProfileEx = 0xF1000213;
		public const uint MSG_ID_StopInfoRequest = 0xF1000215;
		public const uint MSG_ID_Guidance = 0xF1000300;
		public const uint MSG_ID_TurnDist = 0xF100030C;
		public const uint MSG_ID_GuidanceMap = 0xF100030D;
		public const uint MSG_ID_TurnInstructions = 0xF100030E;
		public const uint MSG_ID_TruckWarning = 0xF100032B;
		public const uint MSG_ID_TruckAlert = 0xF100032E;
		/// <summary>
		/// The list is not in numeric order: TripDetourEx (0x...32F) sits before TripDetour
		/// (0x...31B), and ReverseGeocode (0x...210) follows 0x...28B. A new ID must be checked
		/// against the whole list for collisions, not just its neighbours.
		/// </summary>
		public const uint MSG_ID_TripDetourEx = 0xF100032F;
		public const uint MSG_ID_TripDetour = 0xF100031B;
		public const uint MSG_ID_Geocoding = 0xF1000400;
		public const uint MSG_ID_GeocodeResultSet = 0xF1000411;
		public const uint MSG_ID_Text = 0xF1000500;
		public const uint MSG_ID_TextDialog = 0xF1000502;
		public const uint MSG_ID_POISearch = 0xF1000A03;
		public const uint MSG_ID_AddressSearch = 0xF1000E00;
		public const uint MSG_ID_Map = 0xF1000D00;
		public const uint MSG_ID_ZoomToStop = 0xF1000D01;
		public const uint MSG_ID_MapPan = 0xF1000D02;

		/////////////////////////////////////////////////////////////////////////////////
		// routing event types
		public const int MSG_IDT_ROUTECALC_START = 1;
		/// <summary>
		/// Events 1 to 11 run without gaps, then a separate block runs from 32 to 35. They are int
		/// while Msg_GetRoutingEvent reports through out uint lEventType; C# compares uint with int
		/// by widening both to long, so == works for these positive values.
		/// </summary>
		public const int MSG_IDT_ROUTECALC_PROGRESS = 2;
		public const int MSG_IDT_ROUTECALC_END = 3;
		public const int MSG_IDT_DESTINATION_REACHED = 4;
		public const int MSG_IDT_GPS_NOSIGNAL = 5;
		public const int MSG_IDT_GPS_SIGNALBACK = 6;
		public const int MSG_IDT_GPS_DETERMINING_POS = 7;
		public const int MSG_IDT_TRIP_NOSTOP = 8;
		public const int MSG_IDT_GPS_SEARCHING = 9;
		public const int MSG_IDT_WAYPOINT_PASSED = 10;
		public const int MSG_IDT_TRIP_CHANGED = 11;
		public const int MSG_IDT_CUSTOM_ADDTRIPDLG_LOAD = 32;
		public const int MSG_IDT_CUSTOM_ADDTRIPDLG_UNLOAD = 33;
		public const int MSG_IDT_CUSTOM_CALCROUTEDLG_LOAD = 34;
		public const int MSG_IDT_CUSTOM_CALCROUTEDLG_UNLOAD = 35;

		// truck warning types
		public const int MSG_IDT_STOP_ON_RESTRICTED_ROUTE = 1;
		/// <summary>
		/// Values 1 to 5, reported by Msg_GetTruckWarning through out uint lWarningType.
		/// </summary>
		public const int MSG_IDT_STOP_VIA_RESTRICTED_ROUTE = 2;
		public const int MSG_IDT_HAZMAT_RESTRICTED_ROUTE = 3;
		public const int MSG_IDT_COMMERCIAL_PROHIBITED_ROUTE = 4;
		public const int MSG_IDT_TRUCK_RESTRICTED_ROUTE = 5;

		// truck alert types
		public const uint TypeID_NOOverTaking = 0;
		/// <summary>
		/// Typed uint to match out uint lAlertType of Msg_GetTruckAlert. Apart from 0, the values
		/// fill 1979 to 1999 with no gaps, but they are declared out of numeric order, so scan the
		/// whole block before choosing a new number.
		/// </summary>
		public const uint TypeID_Legal_RDM_No_UTurn = 1990;
		public const uint TypeID_Legal_RDM_No_Left = 1988;
		public const uint TypeID_Legal_RDM_No_Right = 1989;
		public const uint TypeID_Protected_Overtaking_ExtraLane = 1992;
		public const uint TypeID_Protected_Overtaking_ExtraLaneRightSide = 1993;
		public const uint TypeID_Protected_Overtaking_ExtraLaneLeftSide = 1994;
		public const uint TypeID_LaneMergeRight = 1995;
		public const uint TypeID_LaneMergeLeft = 1996;
		public const uint TypeID_LaneMergeCenter = 1997;
		public const uint TypeID_RailwayCrossingProtected = 1998;
		public const uint TypeID_RailwayCrossingUnprotected = 1999;
		public const uint TypeID_RoadNarrows = 1987;
		public const uint TypeID_SharpCurve = 1984;
		public const uint TypeID_SteepHillUpwards = 1982;
		public const uint TypeID_SteepHillDownwards = 1981;
		public const uint TypeID_LateralWind = 1985;
		public const uint TypeID_RiskOfGrounding = 1983;
		public const uint TypeID_AccidentHazard = 1980;
		public const uint TypeID_TreeOverhang = 1986;
		public const uint TypeID_TruckPetrolStation = 1979;
		public const uint TypeID_TruckRestaurant = 1991;

		/////////////////////////////////////////////////////////////////////////////////
		// generic data identifiers
		public const int MSG_IDT_DRIVINGMODE = 1;
		/// <summary>
		/// These identifiers are int, the type of lIdentifier in Msg_SendGenericData and
		/// Msg_GenericDataGet. Many settings come as pairs on consecutive numbers, e.g. GPSCHNG 26
		/// with GPS 27 and VOLUMECHNG 41 with VOLUME 42.
		/// </summary>
		public const int MSG_IDT_STARTTRIP = 2;
		public const int MSG_IDT_STOPTRIP = 3;
		/// <summary>
		/// Numbers from 1 upward are also used by the routing-event, generic-information,
		/// address-search and detour groups, so an identifier read from a message is meaningful
		/// only together with that message's ID.
		/// </summary>
		public const int MSG_IDT_GEORESULT = 4;
		public const int MSG_IDT_REQMAPONCE = 5;
		public const int MSG_IDT_ZOOM = 6;
		public const int MSG_IDT_REQDISTUNIT = 7;
		public const int MSG_IDT_DISTUNIT = 8;
		public const int MSG_IDT_SPEECHCHNG = 11;
		public const int MSG_IDT_SPEECH = 12;
		public const int MSG_IDT_HIDE = 13;
		public const int MSG_IDT_VIEWMODE = 14;
		public const int MSG_IDT_MUTEALERTCHNG = 20;
		public const int MSG_IDT_ALRTSTATUS = 21;
		public const int MSG_IDT_MAPHEADINGCHNG = 22;
		public const int MSG_IDT_MAPHEADING = 23;
		public const int MSG_IDT_GPSCHNG = 26;
		public const int MSG_IDT_GPS = 27;
		public const int MSG_IDT_UICONTROLCHNG = 28;
		public const int MSG_IDT_UICONTROL = 29;
		public const int MSG_IDT_NAVMODECHNG = 30;
		public const int MSG_IDT_NAVMODE = 31;
		public const int MSG_IDT_INFOBARCHNG = 37;
		public const int MSG_IDT_INFOBAR = 38;
		public const int MSG_IDT_TRIPPREVIEW = 39;
		public const int MSG_IDT_REPEATSPOKENINST = 40;
		public const int MSG_IDT_VOLUMECHNG = 41;
		public const int MSG_IDT_VOLUME = 42;
		public const int MSG_IDT_DAYNIGHTMODECHNG = 45;
		public const int MSG_IDT_DAYNIGHTMODE = 46;
		public const int MSG_IDT_KEYBOARDEVENTCHNG = 51;
		public const int MSG_IDT_KEYBOARDEVENT = 52;
		public const int MSG_IDT_MAXTYPEAHEADCHNG = 53;
		public const int MSG_IDT_MAXTYPEAHEAD = 54;
		public const int MSG_IDT_CLEARPOISEARCH = 55;
		public const int MSG_IDT_CLEARADDRESSSEARCH = 56;
		public const int MSG_IDT_ROUTEFERRYAVOIDCHNG = 58;
		public const int MSG_IDT_ROUTEFERRYAVOID = 59;
		public const int MSG_IDT_VIEWEXTENDED2DMODE = 60;
		public const int MSG_IDT_SIPCONTROLCHNG = 62;
		public const int MSG_IDT_SIPCONTROL = 63;
		public const int MSG_IDT_RESETSPEEDVARZOOM = 64;
		public const int MSG_IDT_ROUTINECOMPLETED = 65;
		public const int MSG_IDT_GPS_TRACK_GENERATE = 66;
		public const int MSG_IDT_TRIP_RESULT = 67;
		public const int MSG_IDT_RELEASE_CACHEMEMORY = 69;
		public const int MSG_IDT_TOGGLESTOPORWAYPOINT = 70;
		public const int MSG_IDT_BACKLIGHT = 71;
		public const int MSG_IDT_SCREENORIENTATION = 72;
		public const int MSG_IDT_LANEASSIST = 73;
		public const int MSG_IDT_3DLANDMARK = 74;
		public const int MSG_IDT_SPEEDLIMIT = 76;
		public const int MSG_IDT_COMPASS = 77;
		public const int MSG_IDT_LIVELINK = 78;
		public const int MSG_IDT_REOPENGPSPORT = 80;
		public const int MSG_IDT_RESIZEMAP_COMPLETED = 92;
		public const int MSG_IDT_TRUCKWARNING = 93;
		public const int MSG_IDT_TRUCKWARNING_LOOKAHEAD = 95;
		public const int MSG_IDT_POIDISPLAY_OPTION = 97;
		public const int MSG_IDT_SHOWDESPITEDIST = 98;
		public const int MSG_IDT_TRUCKALERTS_TO_SDKONLY = 99;
		public const int MSG_IDT_ERASETRIP_ONEXIT = 100;

		// generic text data identifiers
		public const int MSG_IDT_TRIPFILEOPTIONS = 33;
		/// <summary>
		/// None of these four values (33, 34, 57, 94) appears among the generic data identifiers
		/// above. They are int, the type of lIdentifier in Msg_SendGenericTextData and
		/// Msg_GenericTextDataGet.
		/// </summary>
		public const int MSG_IDT_APPALERTOPTIONS = 34;
		public const int MSG_IDT_GPSTRACKOPTIONS = 57;
		public const int MSG_IDT_GPSTRACKPLAYBACK = 94;

		// generic information identifiers
		public const int MSG_IDT_MAPDATA = 1;
		/// <summary>
		/// Values 1 to 12, then 15. They are int while Msg_RequestGenericInformation takes uint
		/// lIdentidier; non-negative int constants convert to uint implicitly, so they pass without
		/// a cast.
		/// </summary>
		public const int MSG_IDT_COUNTRIES = 2;
		public const int MSG_IDT_STATES = 3;
		public const int MSG_IDT_POICATEGORIES = 4;
		public const int MSG_IDT_ITINERARY = 5;
		public const int MSG_IDT_ETADIST = 6;
		public const int MSG_IDT_LANGVOICES = 7;
		public const int MSG_IDT_CURRENT_LANGVOICE = 8;
		public const int MSG_IDT_GEOCODE = 9;
		public const int MSG_IDT_CPVERSION = 10;
		public const int MSG_IDT_CPMEMORY = 11;
		public const int MSG_IDT_COMPLETE_ETADIST = 12;
		public const int MSG_IDT_POIDISPLAYLIST = 15;

		// address search identifiers
		public const uint MSG_IDT_CITYSEARCH = 1;
		/// <summary>
		/// Typed uint to match lIdentifier of Msg_RequestMoreSearch and out uint rIdentifier of
		/// Msg_SearchGetHeader, so values compare and pass without casts.
		/// </summary>
		public const uint MSG_IDT_POSTCODESEARCH = 2;
		public const uint MSG_IDT_STREETSEARCH = 3;
		public const uint MSG_IDT_EXTENDEDSTREETSEARCH = 4;

		// detour identifiers
		public const uint MSG_IDT_TRIPDETOUR = 1;
		/// <summary>
		/// Typed uint, but Msg_SendTripDetourEx takes int lDetourID. C# has no implicit conversion
		/// from a uint constant to int, so passing these there needs an explicit (int) cast.
		/// </summary>
		public const uint MSG_IDT_ACCEPTDETOUR = 2;
		public const uint MSG_IDT_DECLINEDETOUR = 3;
		public const uint MSG_IDT_ENDDETOUR = 4;
		public const uint MSG_IDT_AVOIDROAD = 5;
		public const uint MSG_IDT_ACCEPTAVOIDROAD = 6;
		public const uint MSG_IDT_CANCELAVOIDROAD = 7;
		public const uint MSG_IDT_CLEARAVOIDEDROAD = 8;
		#endregion 

		#region enums
		// detail modes
		public enum EDetailsMode 
		{ 
			/// <summary>
			/// EModeUndefined is -1 and the rest count up by one from 0, ending at EModeLatLon =
			/// 15. The values are implicit, so inserting a member renumbers every member after it.
			/// </summary>
			EModeUndefined = -1,
			EModeNextStop = 0,
			EModeCurrentStreet,
			EModeCrossStreet,
			EModeNextRoad,
			EModeCurrentCity,
			EModeCurrentTime,
			EModeEtaHours,
			EModeSpeed,
			EModeSpeedAndDist,
			EModeElevation,
			EModeHeading,
			EModeNextTurn,
			EModeDistToTurn,
			EModeEtaTime,
			EModeTravelTime,
			EModeLatLon
		};
		
		// turn codes
		public enum ETurnCode 
		{ 
			/// <summary>
			/// Values are implicit, from EStraight 0 to EOffRamp 29. The UK roundabout block (11 to
			/// 18) and the plain roundabout block (19 to 26) repeat the order of the first eight
			/// codes, so ELeft 1 corresponds to EUKRoundAboutLeft 12 (offset 11) and
			/// ERoundAboutLeft 20 (offset 19).
			/// </summary>
			EStraight = 0, 
			ELeft, 
			ERight, 
			EBearLeft, 
			EBearRight, 
			ESharpLeft, 
			ESharpRight, 
			EUTurn,
			EWayPoint,
			EStartPoint,
			EEndPoint,
			EUKRoundAboutStraight,
			EUKRoundAboutLeft,
			EUKRoundAboutRight,
			EUKRoundAboutBearLeft,
			EUKRoundAboutBearRight,
			EUKRoundAboutSharpLeft,
			EUKRoundAboutSharpRight,
			EUKRoundAboutUTurn,
			ERoundAboutStraight,
			ERoundAboutLeft,
			ERoundAboutRight,
			ERoundAboutBearLeft,
			ERoundAboutBearRight,
			ERoundAboutSharpLeft,
			ERoundAboutSharpRight,
			ERoundAboutUTurn,
			ERightSideUTurn,
			EEUOffRamp,
			EOffRamp
		}

		/// <summary>
		/// CV_Invalid is -1 and the views count up from CV_Nav 0 to CV_LaneAssist 11; adding a
		/// member mid-list shifts every later value.
		/// </summary>
		public enum ENavView
		{
			CV_Invalid = -1,
			CV_Nav,
			CV_Map_WAMI,
			CV_Map_NextTurn,
			CV_Map_NextStop,
			CV_Map_3D,
			CV_Map_LastStop,
			CV_Map_StartStop,
			CV_Map_Trip,
			CV_Itinerary,
			CV_Nav_Map,
			CV_Map_Hybrid,
			CV_LaneAssist
		}

		public enum EMapDayNightMode
		{
			/// <summary>
			/// Implicit values EDay 0, ENight 1, EAuto 2.
			/// </summary>
			EDay,
			ENight,
			EAuto
		}

		public enum EBacklight
		{
			/// <summary>
			/// Implicit values 0 to 3 in declaration order.
			/// </summary>
			EBacklight_WITHGPS,
			EBacklight_ALWAYS,
			EBacklight_NEARTURN,
			EBacklight_DEVICESETTINGS
		}

		public enum EScreenOrientation
		{
			/// <summary>
			/// Implicit values 0 to 2.
			/// </summary>
			FSO_UseNative,
			FSO_ForcePortrait,
			FSO_ForceLandscape
		}

		public enum ESpeedThreshold
		{
			/// <summary>
			/// Runs from very high at 0 to very low at 4, so a larger value means a lower
			/// threshold.
			/// </summary>
			ESpeedThresholdVeryHigh,
			ESpeedThresholdHigh,
			ESpeedThresholdAverage,
			ESpeedThresholdLow,
			ESpeedThresholdVeryLow
		}

		public enum VehicleType
		{
			/// <summary>
			/// Explicit values keep the numbers fixed if lines are reordered. An enum crosses into
			/// the int parameters below only through an explicit (int) cast, so the number, not the
			/// name, is what reaches the DLL.
			/// </summary>
			VEH_Auto = 0,
			VEH_RV = 1,
			VEH_Motorcycle = 2,
			VEH_Bicycle = 3,
			VEH_Walking = 4
		}

		public enum RoutingType
		{
			/// <summary>
			/// Explicit values 0 to 3; pass with an (int) cast.
			/// </summary>
			RTE_Quickest = 0,
			RTE_Shortest = 1,
			RTE_AvoidMajorRoads = 2,
			RTE_Scenic = 3
		}

		public enum THazType
		{
			/// <summary>
			/// Explicit values 0 to 7; HazType_None is 0, so a zero-initialised field reads as no
			/// hazard.
			/// </summary>
			HazType_None = 0,
			HazType_General = 1,
			HazType_Explosive = 2,
			HazType_Inhalant = 3,
			HazType_Radioactive = 4,
			HazType_Caustic = 5,
			HazType_Flammable = 6,
			HazType_Harmful2Water = 7
		}

		public enum TollRoads
		{
			/// <summary>
			/// Explicit values 0 to 2, from most to least restrictive.
			/// </summary>
			TR_AlwaysAvoid = 0,
			TR_IfNecessary = 1,
			TR_NoRestriction = 2
		}
		
		public enum TCZOpts
		{
			/// <summary>
			/// Explicit values 0 to 2.
			/// </summary>
			CZ_Avoid = 0,
			CZ_Allow = 1,
			CZ_Warn = 2
		}

		public enum TruckRoutingType
		{
			/// <summary>
			/// Explicit values 0 and 1.
			/// </summary>
			RTE_Practicle = 0,
			RTE_Short = 1
		}

		public enum ConnEventType
		{
			/// <summary>
			/// Implicit values 0 to 5. This is the first argument of delCommCallback and is
			/// marshaled as its underlying int.
			/// </summary>
			CET_Connecting,
			CET_Connected,
			CET_Disconnecting,
			CET_Disconnected,
			CET_Receiving,
			CET_Sending
		}

		public enum EPoiSearchType
		{
			/// <summary>
			/// EUnknownPoiSearchType is 0 and the others count up from 1 to 5; cast to int for
			/// lSearchType of Msg_SearchPOIEx.
			/// </summary>
			EUnknownPoiSearchType = 0,
			ENearCurrentLocation,
			EAlongRoute,
			EPickFromMap,
			ENearAnAddress,
			EInACity
		}

		public enum AvoidRouting
		{
			/// <summary>
			/// Ordered from 0 (strong avoid) to 4 (strong favour), with neutral in the middle at 2,
			/// so a larger value favours a road class more.
			/// </summary>
			AV_StrongAvoid = 0,
			AV_Avoid = 1,
			AV_Neutral = 2,
			AV_Favor = 3,
			AV_StrongFavor = 4
		}

		public enum TUnitsType
		{
			/// <summary>
			/// Explicit values 0 and 1.
			/// </summary>
			UT_Miles = 0,
			UT_KMs = 1
		}
	
		public enum TRoadClass
		{
			/// <summary>
			/// Classes 0 to 8, with RC_MAX at 9, one above RC_LOCAL.
			/// </summary>
			RC_CLOSED = 0,
			RC_INTERSTATE = 1,
			RC_INTERSTATE_NORAMPS = 2,
			RC_DIVIDED = 3,
			RC_PRIMARY = 4,
			RC_FERRY = 5,
			RC_SECONDARY = 6,
			RC_RAMP = 7,
			RC_LOCAL = 8,
			RC_MAX = 9
		}
		#endregion

		#region delegates
		// call back for Msg handler
		public delegate void delCallback(uint bytes, uint byteCount);

		//Send status of the IPC connection
		public delegate void delCommCallback(ConnEventType status, uint connID);

		// Function called by the CoPilot when its restarted
		public delegate void delConnectionCallbackFunc(uint procID, uint procMsg);

		// Window mode message, trip type, geocode query flag and parser event that CoPilotHAL passes to the SDK
		public enum AppMessage
		{
			/// <summary>
			/// Each of these four enums has a single member with value 1.
			/// </summary>
			APP_SETWNDMODE = 1
		}

		public enum GO_TripTypes
		{
			GO_TRIPTYPE_MULTISTOP = 1
		}

		/// <summary>
		/// [Flags] changes only how values format and parse as text (combined bits print as a list
		/// of names); the bit arithmetic is the same without it.
		/// </summary>
		[Flags]
		public enum GO_QueryArrayFlags : uint
		{
			GO_QUERYARRAYFLAG_GEOCODE = 0x00000001
		}

		public enum GoParserEvents : uint
		{
			/// <summary>
			/// Underlying type uint, unlike the int-based enums around it.
			/// </summary>
			GO_QUADRANTEVENT_LOAD_FINISHED = 1
		}

		//Use this function to specify the convention of the callback function.
		public enum callingConvention 
		{
			/// <summary>
			/// The value passed as the convention argument of Msg_StartUp and Msg_SetCallback. The
			/// delegates here carry no UnmanagedFunctionPointerAttribute, so .NET marshals them
			/// with the platform default, which is stdcall on 32-bit Windows; that matches
			/// convention_stdcall, while convention_cdecl would not.
			/// </summary>
			convention_default = 0x00000000,
			convention_cdecl   = 0x00000001,
			convention_stdcall = 0x00000002  
		}
		#endregion

		#region Msg handling calls
		/// <summary>
		/// No CharSet or CallingConvention is given, so the import uses the Winapi default.
		/// ConnEvent becomes a native function pointer; if the DLL keeps it, the delegate instance
		/// must stay referenced, for example in a field, or the garbage collector may reclaim it.
		/// The three bool arguments marshal as 4-byte Win32 BOOLs, and configDir crosses as a
		/// pointer to the array's first byte, so the caller chooses the encoding.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_StartUp
			(
			delCommCallback ConnEvent,
			byte[] configDir,
			bool bIsProLicensed,
			bool bIsSDKLicensed,
			bool bStartConnection,
			callingConvention convention
			);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_ShutDown();

		/// <summary>
		/// Returns int, not bool, so callers compare the result explicitly rather than using it as
		/// a condition.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_HasStarted();

		[DllImport("Alksdk.dll")]
		public extern static int Msg_IsConnected();
		#endregion 
        
		#region CoPilot messages
		/// <summary>
		/// delConnection follows the same lifetime rule as the callback of Msg_StartUp: hold the
		/// delegate instance while calls may arrive. bShow marshals as a 4-byte BOOL.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int ALK_StartCoPilot(
			byte[] pszCoPilotDirectory,
			bool bShow,
			delConnectionCallbackFunc delConnection,
			int iNumRestart
			);

		/// <summary>
		/// Takes the same first four arguments as ALK_StartCoPilot, then two byte arrays and one
		/// more BOOL; anything psCPDimension or listnerWnd carry must be laid out in bytes by the
		/// caller.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int ALK_StartCoPilotEx(
			byte[] pszCoPilotDirectory,
			bool bShow,
			delConnectionCallbackFunc delConnection,
			int iNumRestart,
			byte[] psCPDimension,
			byte[] listnerWnd,
			bool bSIPControl
			);

		/////////////////////////////////////////////////////////////////////////////////
		[DllImport("Alksdk.dll")]
		public extern static int	ALK_ExitCoPilot(int lConfirm);
		#endregion

		#region WinCE CoPilot Interactions
		[DllImport("Alksdk.dll")]
		public extern static uint	ALK_GetCoPilotWindow();
		#endregion WinCE CoPilot Interactions

        #region General messages
		/// <summary>
		/// Both arguments are int; lDestID takes the same kind of value as the CONN_ID_ constants.
		/// </summary>
		[DllImport("Alksdk.dll")]
        public extern static int Msg_SendAppExit(int lConfirm, int lDestID);
		#endregion
        
		#region Setup
		/// <summary>
		/// msgID is uint, like the MSG_ID_ constants. pCallback is a function pointer the DLL
		/// keeps, so the delegate needs the same lifetime care as above. The callback's two uint
		/// arguments have the types of the buffer and length parameters of the Get and Parse
		/// methods below, so they can be passed straight through.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SetCallback(uint msgID, delCallback pCallback, byte[] pszDescription, callingConvention convention);

		/// <summary>
		/// pfnProccesMsg is a plain uint, not a delegate, so no delegate marshaling or lifetime
		/// handling applies to it. bEnabled and bQueue marshal as 4-byte BOOLs.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_UpdateOptions(uint MsgID, bool bEnabled, bool bQueue, uint pfnProccesMsg, callingConvention convention);
		#endregion 
        
		#region Message Queue
		[DllImport("Alksdk.dll")]
		public extern static int Msg_QueCount();

		/// <summary>
		/// Returns uint, the type of the MSG_ID_ constants, so a queued entry's ID compares with
		/// them directly.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static uint Msg_QueID(int index);

		/// <summary>
		/// ref uint passes the address of the caller's variable so the DLL can write into it;
		/// Msg_QueFree takes a variable of the same ref uint shape. bDelete marshals as a 4-byte
		/// BOOL.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_QueAllocAndCopy(int index, ref uint pData, bool bDelete);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_QueFree(ref uint pData);
		#endregion 

		#region Parser
		[DllImport("Alksdk.dll")]
		public extern static void Msg_ParserDelete(int ID);
		#endregion 

		#region Subscription
		/// <summary>
		/// uiMessageID takes the uint MSG_ID_ constants unchanged; the poster and own IDs are int,
		/// like the CONN_ID_ values.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_Subscribe(uint uiMessageID, int lPosterID, int lMyID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_Unsubscribe(uint uiMessageID, int lPosterID, int lMyID);
		#endregion 

		#region Turn distances (guidance)
		/// <summary>
		/// Each out double is passed as the address of the caller's variable. C# treats all five as
		/// assigned after the call even if the DLL did not write them, so check the int result
		/// before using them.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetTurnDistances(
			uint pBuf,
			uint lBufLen,
			out double dNextTurn,
			out double dSecondTurn,
			out double dDestination,
			out double dAirDist,
			out double dETA);
		#endregion 

		#region Turn instructions (guidance)
		/// <summary>
		/// Each output byte[] is paired with a uint length the caller sets to that array's size. A
		/// blittable array is pinned and written in place by the DLL. The lengths pass by value, so
		/// the DLL cannot report through them how many bytes it wrote.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetTurnInstructions(
			uint pBytes,
			uint size,
			byte[] pszNextTurn,
			uint pNextTurnLen,
			byte[] pszSecondTurn,
			uint pSecondTurnLen,
			byte[] pszCurrentStreet,
			uint pCurrentStreetLen,
			byte[] pszTurnStreet,
			uint pTurnStreetLen,
			byte[] pszTurnAction,
			uint pTurnActionLen,
			out short lTurnImage);
		#endregion

		#region enhanced Turn Instructions
		/// <summary>
		/// Same parameters in the same order as Msg_GetTurnInstructions, plus two more out short
		/// values at the end.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetTurnInstructionsEx(
			uint pBytes,
			uint size,
			byte[] pszNextTurn,
			uint pNextTurnLen,
			byte[] pszSecondTurn,
			uint pSecondTurnLen,
			byte[] pszCurrentStreet,
			uint pCurrentStreetLen,
			byte[] pszTurnStreet,
			uint pTurnStreetLen,
			byte[] pszTurnAction,
			uint pTurnActionLen,
			out short lTurnImage,
			out short lCurrentStreetClass,
			out short lCurrentStreetSpeedLimit);
		#endregion
 
		#region Routing Event (guidance)
		/// <summary>
		/// lEventType arrives as uint, while the MSG_IDT_ROUTECALC_ group is int; comparing them
		/// widens both to long, so equality holds for those positive values.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetRoutingEvent(uint pBuffer, uint lBufLen, out uint lEventType, out int lPayload);
		#endregion 

		#region Truck Warning(guidance)
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetTruckWarning(uint pBuffer, uint lBufLen, out uint lWarningType);
		#endregion 

		#region Truck Alert(guidance)
		/// <summary>
		/// lAlertType is uint like the TypeID_ constants, so it compares with them directly.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetTruckAlert(uint pBuffer, uint lBufLen, out uint lAlertType, out uint lDistance);
		#endregion

		#region Generic Event (guidance)
		/// <summary>
		/// lGenericID is uint while the generic data identifiers are int; comparisons widen to long
		/// and work for their positive values.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetGenericEvent(uint pBuffer, uint lBufLen, out uint lGenericID, out int lPayload);
		#endregion 

		#region Resize Map
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendResizeMap(int lMapWidth, int lMapHeight, int lSrcID, int lDestID);
		#endregion 

		#region Guidance Map
		/// <summary>
		/// Takes the same buffer and length pair as Msg_GetGuidanceMap and returns a uint, the type
		/// of uiMapBufLen there, so its result can size pMapBuf.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static uint Msg_GetGuidanceMapSize(
			uint pMapBuf,
			uint uiMapBufLen);

		/// <summary>
		/// pMapBuf is pinned and filled in place; uiMapBufLen tells the DLL its capacity.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetGuidanceMap(
			uint pBuf,
			uint uiLen,
			byte[] pMapBuf,
			uint uiMapBufLen);
		#endregion 

		#region Trip
		/// <summary>
		/// actionCode is an int, the type of the combined MSG_ACTION_ and MSG_ACTOPT_ values above.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TripLoad(int actionCode, int tripID, uint lMsgID);

		/// <summary>
		/// Despite the l prefix, lNorthing and lEasting are byte arrays, not numbers; latitude and
		/// longitude are plain ints. A null byte[] marshals as a null pointer.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TripAddStop(
			int ID,
			byte[] pName,
			byte[] pAddress,
			byte[] pCity,
			byte[] pState,
			byte[] pPostal,
			byte[] pJurisdiction,
			int lLat,
			int lLon,
			uint lMsgID,
			byte[] lNorthing,
			byte[] lEasting,
			byte[] pGridSQ);

		/// <summary>
		/// pHouseNum is inserted after pName, so every text argument after it sits one place later
		/// than in Msg_TripAddStop, and lStopVia is added at the end; switching between the two
		/// calls means re-checking each position.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TripAddStopWithHouseNum(
			int ID,
			byte[] pName,
			byte[] pHouseNum,
			byte[] pAddress,
			byte[] pCity,
			byte[] pState,
			byte[] pPostal,
			byte[] pJurisdiction,
			int lLat,
			int lLon,
			uint lMsgID,
			byte[] lNorthing,
			byte[] lEasting,
			byte[] pGridSQ,
			int lStopVia);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendTrip(int ID, int lDestID, int lUserID, uint lMsgID);
		#endregion 

		#region MultStop
		[DllImport("Alksdk.dll")]
		public extern static int Msg_MultiStopParse(uint pBytes, uint bytes);

		/// <summary>
		/// rStopCount is uint, the same type as lIndex in Msg_MultiStopGetDetails.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_MultiStopGetHeader(uint lMultiStopMsgId, out int rError, out uint rStopCount);

		/// <summary>
		/// Five text outputs, each followed by its uint capacity, then two out ints; the last is
		/// named Long.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_MultiStopGetDetails(
			uint lMultiStopMsgId,
			uint lIndex,
			byte[] pStreet,
			uint lStreetLen,
			byte[] pCity,
			uint lCityLen,
			byte[] pPostcode,
			uint lPostcodeLen,
			byte[] pState,
			uint lStateLen,
			byte[] pJuris,
			uint lJurisLen,
			out int rLat,
			out int Long);
		#endregion 

		#region Trip stop information
        [DllImport("Alksdk.dll")]
        public extern static int Msg_SendTripStopInfoRequest();

        [DllImport("Alksdk.dll")]
        public extern static int Msg_SendStopInfoRequest();
		
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TripParse(uint pBytes, uint bytes, uint lMsgID);

		/// <summary>
		/// pFromScreenName is pinned and filled up to maxFromScreenName bytes; the five counts and
		/// IDs come back as out ints.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TripGet(
			int ID, 
			out int rActionCode, 
			out int rTripID,
			out int rStopCount, 
			out int rSourceID, 
			out int rDestID,
			byte[] pFromScreenName,
			uint maxFromScreenName,
			uint lMsgID);

		/// <summary>
		/// Buffer lengths here are int, not uint as in most other Get methods. The text order is
		/// name, city, state, address, zip, juris, which differs from the name, address, city,
		/// state order used by Msg_TripAddStop.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TripGetStopInfo(
			int ID,
			int index,
			byte[] pName,
			int lNameLen,
			byte[] pCity,
			int lCityLen,
			byte[] pState,
			int lStateLen,
			byte[] pAddress,
			int lAddressLen,
			byte[] pZip,
			int lZipLen,
			byte[] pJuris,
			int lJurisLen,
			out int rLatitude,
			out int rLongitude,
			uint lMsgID);

		/// <summary>
		/// Same parameters as Msg_TripGetStopInfo, with one extra out int, lStop, before lMsgID.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TripGetStopWaypointInfo(
			int ID,
			int index,
			byte[] pName,
			int lNameLen,
			byte[] pCity,
			int lCityLen,
			byte[] pState,
			int lStateLen,
			byte[] pAddress,
			int lAddressLen,
			byte[] pZip,
			int lZipLen,
			byte[] pJuris,
			int lJurisLen,
			out int rLatitude,
			out int rLongitude,
			out int lStop,
			uint lMsgID);
		#endregion 

		#region Trip detours
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendTripDetour(int lDestID, int lUserID);

		/// <summary>
		/// Five ints in order: detour ID, two values, destination, source. The MSG_IDT_ detour
		/// constants are uint and need an (int) cast for lDetourID.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendTripDetourEx(
			int lDetourID,
			int lVal1,
			int lVal2,
			int lDestID, 
			int lSrcID);

		/// <summary>
		/// lDetourID comes back as int; comparing it with the uint detour constants widens both to
		/// long, which is correct for their positive values.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetTripDetourInfo(uint pBytes, uint bytes, out int lDetourID, out int lDistDiff, out int lTimeDiff);
		#endregion

		#region GPS positioning
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendGPSPositionRequest();

		/// <summary>
		/// Takes only pBytes, with no length argument. Position, heading, speed and PDOP come back
		/// as doubles, date, time and altitude as ints, and fix mode and satellite count as
		/// ushorts.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GPSPositionGet(
			uint pBytes,
			out double dLat,
			out double dLon,
			out double dHeading,
			out double dSpeed,
			out int UTCDate, 
			out int UTCTime, 
			out int lAltitude, 
			out double dPDOP, 
			out ushort sFixMode, 
			out ushort sSatelliteCount);
		#endregion 

		#region NMEA
		/// <summary>
		/// The NMEA text crosses as a byte array with no length argument.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendNMEA(byte[] pNMEAMsg, int lSrcID, int lDestID);
		#endregion 

		#region Generic Data
		/// <summary>
		/// Identifier and payload are both int, taken from the generic data identifiers above.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendGenericData(int lIdentifier, int lPayload, int lDestID, int lSrcID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_GenericDataGet(uint pBuffer, out int lIdentifier, out int lPayload);
		#endregion 
		#region Generic TextData
		/// <summary>
		/// The text payload comes with an explicit int length. bAck marshals as a 4-byte BOOL.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendGenericTextData(int lIdentifier, int lPayload, byte[] strPayload, int stringLen, int lRequestID, int lDestID, int lSrcID, bool bAck);

		/// <summary>
		/// Returns IntPtr, not a byte array, so the marshaler copies nothing; the caller reads the
		/// text from that pointer, e.g. with Marshal.Copy for lStrlen bytes.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static IntPtr Msg_GenericTextDataGet(uint pBuffer, uint nBytes, out int lIdentifier, out int lPayload, out int lRequestID, out int lStrlen);
		#endregion 
		#region Generic Information
		/// <summary>
		/// lIdentidier is uint; the int generic-information constants convert to it implicitly
		/// because they are non-negative.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestGenericInformation(uint lIdentidier, int lPayload, int lDestID, int lSrcID);
		
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GenericInformationParse(uint pBytes, uint bytes);
		
		/// <summary>
		/// Returns the identifier, an error value and a uint count; that count has the type of
		/// lIndex in Msg_GenericInformationGetDetails.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GenericInformationGetHeader(uint lMsgId, out uint lIdentidier, out int lError, out uint lCount);
		
		/// <summary>
		/// Two ints and two doubles come back through out parameters, and two text values fill
		/// pinned buffers up to their uint lengths.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GenericInformationGetDetails(
			uint lMsgId,
			uint lIndex,
			out int lInfo1, out int lInfo2, out double fInfo3, out double fIno4,
			byte[] pInfo5, uint lInfoLen5,
			byte[] pInfo6, uint lInfoLen6);
		
		[DllImport("Alksdk.dll")]
		public extern static int Msg_CreateGenericInformation(uint lIdentifier);
		
		/// <summary>
		/// pInfo5 and pInfo6 pass as bare pointers with no lengths, so the DLL cannot learn their
		/// size from this call.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GenericInformationAddDetail(uint lMsgId, int lInfo1, int lInfo2, double fInfo3, double fInfo4, byte[] pInfo5, byte[] pInfo6);
		
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendGenericInformation(uint lMsgId, int lDestID, int lSrcID);
		#endregion
		#region Geocode
		/// <summary>
		/// The house number is a separate int; the other address parts are byte arrays.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestGeocode(
			byte[] pName,
			int lHouseNo,
			byte[] pAddress,
			byte[] pCity,
			byte[] pState,
			byte[] pPostal,
			byte[] pJurisdiction,
			int lDestID,
			int lSrcID);
		#endregion 

		#region Reverse Geocode
		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestReverseGeocode(int lLatitude,
			int lLongitude,
			int lDestID,
			int lSrcID);

		/// <summary>
		/// Fills five text buffers in the order address, city, state, zip, juris, each followed by
		/// its uint capacity (the zip capacity is named lZip).
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_ReverseGeocodeInfo(
			uint pBytes,
			uint bytes,
			out int lLatitude,
			out int lLongitude,
			out int lHouseNo,
			byte[] pAddress,
			uint lAddressLen,
			byte[] pCity,
			uint lCityLen,
			byte[] pState,
			uint lStateLen,
			byte[] pZip,
			uint lZip,
			byte[] pJuris,
			uint lJurisLen
			);

		#endregion

		#region Routing Profile
		/// <summary>
		/// Twenty positional arguments, with enums passed as (int) casts. The two ushort flags
		/// carry MarshalAs U1, asking the marshaler to pass each as one unsigned byte. The ten
		/// road-class arguments alternate an avoid value and a speed value, from freeway down to
		/// local streets.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendRoutingProfile(
			int lBreakMinute,
			int lBreakWaitMinute,
			int lVehicleType,
			int lRoutingType,
			[MarshalAs(UnmanagedType.U1)] ushort usPropaneRestr,
			[MarshalAs(UnmanagedType.U1)] ushort usIntBordersOpen,
			int lLondonCongZone,
			int lTollRoads,
			int lAvoidRtFrwy,
			int lSpeedFrwy,
			int lAvoidRtDivHwy,
			int lSpeedDivHwy,
			int lAvoidRtPriHwy,
			int lSpeedPriHwy,
			int lAvoidSecRd,
			int lSpeedSecRd,
			int lAvoidLclSt,
			int lSpeedLclSt,
			int lDestID,
			int lSrcID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestRoutingProfile(int lDestID, int lSrcID);

		/// <summary>
		/// Returns the same eighteen values in the same order as Msg_SendRoutingProfile takes them,
		/// without the destination and source IDs.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_RoutingProfileGet(
			uint pBuffer,
			out int lBreakMinute,
			out int lBreakWaitMinute,
			out int lVehicleType,
			out int lRoutingType,
			[MarshalAs(UnmanagedType.U1)] out ushort usPropaneRestr,
			[MarshalAs(UnmanagedType.U1)] out ushort usIntBordersOpen,
			out int lLondonCongZone,
			out int lTollRoads,
			out int lAvoidRtFrwy,
			out int lSpeedFrwy,
			out int lAvoidRtDivHwy,
			out int lSpeedDivHwy,
			out int lAvoidRtPriHwy,
			out int lSpeedPriHwy,
			out int lAvoidSecRd,
			out int lSpeedSecRd,
			out int lAvoidLclSt,
			out int lSpeedLclSt);
		#endregion 

		#region TruckRoutingProfile
		/// <summary>
		/// Twenty-six positional arguments. usIntBordersOpen is a plain int here, while it is a
		/// one-byte ushort in Msg_SendRoutingProfile. The four ushort flags use MarshalAs U1 as
		/// well.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendTruckRoutingProfile(
			int lBreakMinute,
			int lBreakWaitMinute,
			int lRoutingType,
			int usIntBordersOpen,
			int lTollRoads,
			[MarshalAs(UnmanagedType.U1)] ushort usOvrdTruckRestr,
			[MarshalAs(UnmanagedType.U1)] ushort usNatlNetwork,
			[MarshalAs(UnmanagedType.U1)] ushort us53ftTrailer,
			[MarshalAs(UnmanagedType.U1)] ushort usHazmatRt,
			int lHazType,
			int lAvoidRtFrwy,
			int lSpeedFrwy,
			int lAvoidRtDivHwy,
			int lSpeedDivHwy,
			int lAvoidRtPriHwy,
			int lSpeedPriHwy,
			int lAvoidSecRd,
			int lSpeedSecRd,
			int lAvoidLclSt,
			int lSpeedLclSt,
			int lLengthRestr,
			int lWidthRestr,
			int lHeightRestr,
			int lWeightRestr,

			int lDestID,
			int lSrcID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestTruckRoutingProfile(int lDestID, int lSrcID);

		/// <summary>
		/// Mirrors the send call's first twenty-four values in the same order, without the
		/// destination and source IDs.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TruckRoutingProfileGet(
			uint pBuf,
			out int lBreakMinute,
			out int lBreakWaitMinute,
			out int lRoutingType,
			out int usIntBordersOpen,
			out int lTollRoads,
			[MarshalAs(UnmanagedType.U1)] out ushort usOvrdTruckRestr,
			[MarshalAs(UnmanagedType.U1)] out ushort usNatlNetwork,
			[MarshalAs(UnmanagedType.U1)] out ushort us53ftTrailer,
			[MarshalAs(UnmanagedType.U1)] out ushort usHazmatRt,
			out int lHazType,
			out int lAvoidRtFrwy,
			out int lSpeedFrwy,
			out int lAvoidRtDivHwy,
			out int lSpeedDivHwy,
			out int lAvoidRtPriHwy,
			out int lSpeedPriHwy,
			out int lAvoidSecRd,
			out int lSpeedSecRd,
			out int lAvoidLclSt,
			out int lSpeedLclSt,
			out int lLengthRestr,
			out int lWidthRestr,
			out int lHeightRestr,
			out int lWeightRestr
			);

		/// <summary>
		/// Same order as Msg_SendTruckRoutingProfile, with three more ints after lWeightRestr:
		/// per-axle weight, London congestion zone and low-emission zone.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendTruckRoutingProfileEx(
			int lBreakMinute,
			int lBreakWaitMinute,
			int lRoutingType,
			int usIntBordersOpen,
			int lTollRoads,
			[MarshalAs(UnmanagedType.U1)] ushort usOvrdTruckRestr,
			[MarshalAs(UnmanagedType.U1)] ushort usNatlNetwork,
			[MarshalAs(UnmanagedType.U1)] ushort us53ftTrailer,
			[MarshalAs(UnmanagedType.U1)] ushort usHazmatRt,
			int lHazType,
			int lAvoidRtFrwy,
			int lSpeedFrwy,
			int lAvoidRtDivHwy,
			int lSpeedDivHwy,
			int lAvoidRtPriHwy,
			int lSpeedPriHwy,
			int lAvoidSecRd,
			int lSpeedSecRd,
			int lAvoidLclSt,
			int lSpeedLclSt,
			int lLengthRestr,
			int lWidthRestr,
			int lHeightRestr,
			int lWeightRestr,
			int lWeightPerAxleRestr,
			int lLondonCongZone,
			int lLowEmissionZone,

			int lDestID,
			int lSrcID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestTruckRoutingProfileEx(int lDestID, int lSrcID);

		/// <summary>
		/// Mirrors Msg_SendTruckRoutingProfileEx's twenty-seven values in the same order.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TruckRoutingProfileGetEx(
			uint pBuf,
			out int lBreakMinute,
			out int lBreakWaitMinute,
			out int lRoutingType,
			out int usIntBordersOpen,
			out int lTollRoads,
			[MarshalAs(UnmanagedType.U1)] out ushort usOvrdTruckRestr,
			[MarshalAs(UnmanagedType.U1)] out ushort usNatlNetwork,
			[MarshalAs(UnmanagedType.U1)] out ushort us53ftTrailer,
			[MarshalAs(UnmanagedType.U1)] out ushort usHazmatRt,
			out int lHazType,
			out int lAvoidRtFrwy,
			out int lSpeedFrwy,
			out int lAvoidRtDivHwy,
			out int lSpeedDivHwy,
			out int lAvoidRtPriHwy,
			out int lSpeedPriHwy,
			out int lAvoidSecRd, 
			out int lSpeedSecRd,
			out int lAvoidLclSt,
			out int lSpeedLclSt,
			out int lLengthRestr,
			out int lWidthRestr,
			out int lHeightRestr,
			out int lWeightRestr,
			out int lWeightPerAxleRestr,
			out int lLondonCongZone,
			out int lLowEmissionZone
			);
		#endregion

		#region POI
		/// <summary>
		/// Category, radius and result count are uint, and position is int; the DEFAULT_POI_
		/// constants convert implicitly.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchPOI(
			byte[] pPoiName,
			uint lCategoryID,
			uint lRadius,
			uint lMaxResult,
			int lLatitude,
			int lLongitude,
			int lDestID,
			int lSrcID);

		/// <summary>
		/// Same as Msg_SearchPOI, with an int lSearchType inserted before lDestID; pass an
		/// EPoiSearchType with an (int) cast.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchPOIEx(
			byte[] pPoiName,
			uint lCategoryID,
			uint lRadius,
			uint lMaxResult,
			int lLatitude,
			int lLongitude,
			int lSearchType,
			int lDestID,
			int lSrcID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestMorePOI(uint lMaxResult, int lDestID, int lSrcID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_POIParse(uint pBytes, uint bytes);

		/// <summary>
		/// rMorePOI is an out bool, marshaled as a 4-byte Win32 BOOL where any nonzero value reads
		/// as true.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_POIGetHeader(uint lPOIMsgId, out int rError, out uint rPOICount, out bool rMorePOI);

		/// <summary>
		/// Text order here is name, address, city, juris, zip, state, then position, phone and
		/// misc; each buffer is followed by its uint capacity. The category comes back as uint and
		/// the distance as double.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_POIGetDetails(
			uint lPOIMsgId,
			uint lIndex,
			byte[] pName,
			uint lNameLen,
			byte[] pAddress,
			uint lAddressLen,
			byte[] pCity,
			uint lCityLen,
			byte[] pJuris,
			uint lJurisLen,
			byte[] pZip,
			uint lZipLen,
			byte[] pState,
			uint lStateLen,
			out int rLatitude,
			out int rLongitude,
			byte[] pPhone,
			uint lPhoneLen,
			byte[] pMisc,
			uint lMiscLen,
			out uint lCatID,
			out double fDist);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_ClearPOIResults(int lDestID, int lSrcID);
		#endregion 

		#region City/Postcode/Street search
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchCity(byte[] pCityPrefix, byte[] pState, uint lMaxResult, int lDestID, int lSrcID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchPostcode(byte[] pPostcodePrefix, byte[] pState, uint lMaxResult, int lDestID, int lSrcID);

		/// <summary>
		/// lType (uint), lGrid (int) and lSize (uint) have the types and order of the Type, rGrid
		/// and Size outputs of Msg_SearchGetDetails. rSearchIndex there is int while lCityPostIndex
		/// here is uint, so that one needs a cast.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchStreet(
			byte[] pStreetPrefix,
			byte[] pCity,
			byte[] pPostcode,
			byte[] pState,
			byte[] pJuris,
			int lLat,
			int lLong,
			uint lType,
			int lGrid,
			uint lSize,
			uint lCityPostIndex,
			uint lMaxResult,
			int lDestID,
			int lSrcID);

		/// <summary>
		/// The house number here is uint, unlike the int house numbers in Msg_RequestGeocode and
		/// Msg_ReverseGeocodeInfo.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchExtendedStreet(
			uint lHouseNo,
			byte[] pStreet,
			uint lStreetIndex,
			uint lMaxResult,
			int lDestID,
			int lSrcID);

		/// <summary>
		/// lIdentifier takes the uint MSG_IDT_CITYSEARCH group directly.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestMoreSearch(uint lIdentifier, uint lMaxResult, int lDestID, int lSrcID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchParse(uint pBytes, uint bytes);
		
		/// <summary>
		/// rMoreSearch marshals as a 4-byte BOOL; rSearchCount is uint, the type of lIndex in
		/// Msg_SearchGetDetails.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchGetHeader(uint lSearchMsgId, out uint rIdentifier, out int rError, out uint rSearchCount, out bool rMoreSearch);
		
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SearchGetDetails(
			uint lSearchMsgId,
			uint lIndex,
			byte[] pStreet,
			uint lStreetLen,
			byte[] pCity,
			uint lCityLen,
			byte[] pPostcode,
			uint lPostcodeLen,
			byte[] pState,
			uint lStateLen,
			byte[] pJuris,
			uint lJurisLen,
			out int rLat,
			out int Long,
			out uint Type,
			out int rGrid,
			out uint Size, 
			out int rSearchIndex);
		
		[DllImport("Alksdk.dll")]
		public extern static int Msg_ClearSearchResults(int lDestID, int lSrcID);
		#endregion
		#region Text
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TextLoad(byte[] pTitle, byte[] pText, int refID);

		/// <summary>
		/// ID and lButtonID are int; lButtonID takes the MSG_BTN_ values unchanged.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TextAddButton(int ID, int lButtonID, byte[] pCaption, int lActionID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendText(int ID, int lDestID, int lUserID);

		[DllImport("Alksdk.dll")]
		public extern static int Msg_TextParse(uint pBytes, uint bytes);

		/// <summary>
		/// Buffer capacities here are int; title and text fill pinned arrays, and the counts and
		/// IDs come back as out ints.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_TextGet(
			int ID, 
			byte[] pTitle, 
			int maxTitle,
			byte[] pText, 
			int maxText,
			out int rRefID,
			out int rButtonCount,
			out int rSourceID, out int rDestID);
		#endregion 

		#region Response
		/// <summary>
		/// MsgID comes back as int, while the MSG_ID_ constants are uint values above int.MaxValue.
		/// Comparing an int with a uint widens both to long, so a value with the top bit set never
		/// matches unless it is cast first, e.g. (uint)MsgID == MSG_ID_Text.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_ResponseGet(
			uint pBytes, 
			out int MsgID, 
			out int refID, 
			out int responseID);
								
		#endregion 
		
		#region Window Mode
		/// <summary>
		/// wm is one int combining a WM_SH_ value and a WM_Z_ value by OR.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendWindowMode(int wm, int lDestID);
		#endregion 

		#region Resize window
		/// <summary>
		/// The order is left, top, height, width, with height before width, unlike the usual
		/// width-then-height order.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SendResizeCoPilot(
			uint left,
			uint top,
			uint height,
			uint width,
			int lDestID, 
			int lSrcID);
		#endregion 

		#region Show GUI
		/// <summary>
		/// The payload crosses as a byte array with an explicit int length; lIdentifier takes the
		/// int MSG_IDT_MENU group.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_ShowGUI(int lIdentifier, byte[] strPayload, int lPayloadLen, int lDestID, int lSrcID);
		#endregion 

		#region CountryBorder
		/// <summary>
		/// Five text outputs, each followed by its uint capacity, read from one message buffer.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetCountryBorderInfo(
			uint pBytes,
			uint bytes,
			byte[] pCountryName,
			uint lCountryNameLen,
			byte[] pLanguage,
			uint lLanguageLen,
			byte[] pDriveSide,
			uint lDriveSideLen,
			byte[] pUnit,
			uint lUnitLen,
			byte[] pCurrency,
			uint lCurrencyLen);
		#endregion

		#region InfoBar
		/// <summary>
		/// The four byte arrays pass as bare pointers with no lengths.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_RequestCustomInfobar(
			byte[] pDisplayType,
			byte[] pSingleSection,
			byte[] pDualSection1,
			byte[] pDualSection2,
			int lDestID,
			int lSrcID);
		#endregion 

		#region Zoom to Stop
		/// <summary>
		/// Takes the same stop arguments in the same order as Msg_TripAddStop, without its leading
		/// ID and its lMsgID.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_ZoomToStop(
			byte[] pName,
			byte[] pAddress,
			byte[] pCity,
			byte[] pState,
			byte[] pPostal,
			byte[] pJurisdiction,
			int lLat,
			int lLon,
			byte[] lNorthing,
			byte[] lEasting,
			byte[] pGridSQ,
			long lDestID,
			long lSrcID);
		#endregion

		#region MapPan
		/// <summary>
		/// lPanDirection takes one of the sixteen MAP_PAN_ ints.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SetMapPan(int lPanDirection, int lPanFactor, int lDestID, int lSrcID);
		#endregion 

		#region Shared Memory
		/// <summary>
		/// lTime is passed as an int and the result comes back as an int code.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static int Msg_SharedMemNotifierWaitForEvent(int lTime);

		[DllImport("Alksdk.dll")]
		public extern static void Msg_SharedMemNotifierClearEvent();

		/// <summary>
		/// Returns a uint while Msg_GetGuidanceMapSharedMem takes an int length, so passing the
		/// size there needs an explicit cast.
		/// </summary>
		[DllImport("Alksdk.dll")]
		public extern static uint Msg_GetGuidanceMapSizeSharedMem();

		[DllImport("Alksdk.dll")]
		public extern static int Msg_GetGuidanceMapSharedMem(byte[] pMapBuf, int lMapBufLen);
		#endregion 
  	}
}
