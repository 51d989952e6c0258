/*
 * Defines the client's shared numeric codes and limits, plus a few static helpers. The codes cover
 * server endpoints, game stages, app ids, dialog actions, errors and message types. The byte
 * helpers wrap BitConverter to move ints and doubles to and from raw byte arrays. GetPacketName
 * turns a message id into readable text for logging. MoneyFormat renders an amount with group
 * separators. GetLevelByExp maps an experience total to a level through a fixed ascending
 * threshold table. Every member is static or const, so callers use the class without creating an
 * instance.
 */
using System;
public class CCommon {
	/// <summary>
	/// The regular and tournament hosts hold the same value, so only the ports (2310 and 1984) tell
	/// the two connections apart.
	/// </summary>
	public const string SERVER_ADDRESS = "gs.boardgame-server.example";
	public const string TOURNAMENT_ADDRESS = "gs.boardgame-server.example";

	public const int SERVER_PORT = 2310;
	public const int TOURNAMENT_PORT = 1984;

	public const int MAX_BUFFER_LENGTH = 4096;

	public const string VERSION = "1.0";
	public const string PLATFORM = "iOS";

	public const int CPID = 1;

	/// <summary>
	/// Game stage codes run contiguously from 0 to 5 in the order they are declared.
	/// </summary>
	public const int GS_WAITING_ROOM = 0;
	public const int GS_SELECT_BANKER = 1;
	public const int GS_DIVIDE_CARD = 2;
	public const int GS_OPEN_CARD = 3;
	public const int GS_PLAYING = 4;
	public const int GS_RESULT = 5;

	public const string HOME_PAGE = "";
	public const string FAN_PAGE = "";
	public const string HOT_LINE = "";

	public const int MAX_LOBBY_CLIENT = 1800;
	public const int MAX_LOBBY_GAME = 450;
	public const int MAX_SUB_CHANNEL = 30;
	public const int MAX_CLIENT_PER_SUB_CHANNEL = 60;
	public const int MAX_GAME_PER_SUB_CHANNEL = 15;
	public const int MAX_VKIM_BET_RATE = 5;
	public const int NUM_GOLD_BET = 3;

	/// <summary>
	/// Length limits for text fields; this class does not say whether they count characters or
	/// bytes, so check the code that enforces a limit before changing it.
	/// </summary>
	public const int MAX_SERVERNAME_LENGTH = 30;
	public const int MAX_CARD_LENGTH = 30;
	public const int MAX_USERNAME_LENGTH = 30;
	public const int MAX_PASSWORD_LENGTH = 50;
	public const int MAX_SESSION_LENGTH = 50;
	public const int MAX_VERSION_LENGTH = 10;
	public const int MAX_MOBILE_NUMBER_LENGTH = 20;
	public const int MAX_ADDRESS_LENGTH = 50;
	public const int MAX_CMND_LENGTH = 15;
	public const int MAX_STATUS_LENGTH = 50;
	public const int MAX_MESSAGE_ERROR_LENGTH = 100;
	public const int MAX_MAIL_LENGTH = 200;
	public const int MAX_URL_LENGTH = 256;
	public const int MAX_TERMINATE_PASSWORD_LENGTH = 30;
	public const int MAX_GAMENAME_LENGTH = 100;
	public const int MAX_GAME_PASSWORD_LENGTH = 50;
	public const int MAX_CHAT_MESSAGE_LENGTH = 100;
	public const int MAX_MESSAGE_LENGTH = 500;
	public const int MAX_REASON_LENGTH = 100;

	public const int MAX_COLUMN_CARO = 11;
	public const int MAX_ROW_CARO = 11;

	public const int AVATAR_MAX_SIZE_X = 80;
	public const int AVATAR_MAX_SIZE_Y = 100;
	public const int MAX_FRIEND_LIST = 10;
	public const int MAX_MAIL_LIST = 8;

	/// <summary>
	/// App ids leave 11 out of this run; APP_LOTO takes 11 and APP_XOCDIA takes 17 below, so check
	/// both groups for a clash before adding an id.
	/// </summary>
	public const int APP_BACAY = 1;
	public const int APP_TALA = 2;
	public const int APP_TLMN = 3;
	public const int APP_TLMB = 4;
	public const int APP_BINH = 5;
	public const int APP_BAITAY = 6;
	public const int APP_CARO = 7;
	public const int APP_XITO = 8;
	public const int APP_BIA = 9;
	public const int APP_BAUCUA = 10;
	public const int APP_SAM = 12;
	public const int APP_CHAN = 13;
	public const int APP_POKER = 14;
	public const int APP_LIENG = 15;
	public const int APP_WIN = 16;

	public const int APP_LOTO = 11;
	public const int APP_XOCDIA = 17;

	/// <summary>
	/// Dialog action codes are not declared in numeric order (10 sits between 5 and 6, and 17 is
	/// set apart), so scan the whole group before choosing a new value.
	/// </summary>
	public const int YN_EXIT = 1;
	public const int YN_GO_HOME = 2;
	public const int YN_QUIT_GAME = 3;
	public const int YN_ADD_FRIEND = 4;
	public const int YN_CALL_HOTLINE = 5;
	public const int YN_CONTINUE_BINH = 10;
	public const int YN_GO_TOURNAMENT = 6;
	public const int YN_EXIT_TOURNAMENT = 7;
	public const int YN_UPDATE_INFO = 8;
	public const int YN_SIGN = 9;
	public const int YN_GO_PAYMENT = 11;
	public const int YN_INVITE = 12;
	public const int YN_REMOVE_FRIEND = 13;
	public const int YN_GO_APP = 14;
	public const int YN_VIP_SIGN = 15;
	public const int YN_BUY = 16;

    public const int YN_FORCE_UPDATE = 17;

	public const int YN_GO_FANPAGE = 18;
	public const int YN_GO_EVENT = 19;
	public const int YN_BET_TAIXIU = 20;

    public const int YN_GO_XAC_NHAN_SDT = 21;
	public const int YN_GO_VOTE_GAME = 22;

	public const int CS_BEFORE_LOGIN = 0;
	public const int CS_LOBBY = 1;
	public const int CS_IN_GAME = 2;

	/// <summary>
	/// Error codes are listed out of numeric order, so check the whole group before adding a value.
	/// </summary>
	public const int ERROR_NOT_ENOUGH_CHICKEN_MONEY = 10;
	public const int ERROR_NOT_ENOUGH_BET_MONEY = 3;
	public const int ERROR_NOT_ENOUGH_VIP_MONEY = 11;
	public const int ERROR_TABLE_HAS_CLIENT = 2;
	public const int ERROR_TABLE_IS_FULL = 1;
	public const int ERROR_WRONG_PASSWOR = 13;
	public const int ERROR_TABLE_NOT_FOUND = 5;
	public const int ERROR_TO_MUCH_MONEY = 6;
	public const int ERROR_FRIEND_LIST_FULL = 7;
	public const int ERROR_ADD_MYSELF = 8;
	public const int ERROR_FRIEND_EXIST = 9;
	public const int ERROR_SAME_IP = 12;
	public const int ERROR_TO_MUCH_MONEY_VIP = 20;

	/// <summary>
	/// Message type ids are scattered and unsorted, and related ids can be far apart
	/// (MT_REQUEST_MAIL_LIST is 161 while MT_MAIL_LIST is 118). A new id must be checked against
	/// every MT_ constant. The switch in GetPacketName rejects a duplicate at compile time only
	/// among the ids it lists.
	/// </summary>
	public const int MT_LOBBY_CHAT = 1;
	public const int MT_GAME_CHAT = 2;
	public const int MT_EVENT_QUAYSO = 3;
	public const int MT_START_GAME = 4;
	public const int MT_QUAYSO = 5;
	public const int MT_UPDATE_CHANNEL_INFO = 7;

	public const int MT_USER_INFO = 245;

	public const int MT_APP_STAT = 8;
	public const int MT_PRIVATE_CHAT = 9;
	public const int MT_ADD_FRIEND = 11;
	public const int MT_ACCEPT_FRIEND = 12;
	public const int MT_FRIEND_LIST = 13;
	public const int MT_CHAMPION_LIST = 15;
	public const int MT_MARKET = 16;
	public const int MT_MY_MARKET = 17;
	public const int MT_BUY = 18;
	public const int MT_DELETE_MARKET = 19;
	public const int MT_SELL = 20;
	public const int MT_EXCHANGE = 21;
	public const int MT_REMOVE_FRIEND = 22;
	public const int MT_CHECK_IP = 23;
	public const int MT_LOGIN_FB = 28;
	public const int MT_DEVICE_INFO = 29;
	public const int MT_CHARGING_INFO = 30;
	public const int MT_TOP_USERS = 31;
    public const int MT_TOP_USERS_NEW = 270;

	public const int MT_UPDATE_GOLD = 32;
	public const int MT_RENAME_INFO = 36;
	public const int MT_CHANGE_PASSWORD = 37;
	public const int MT_AUTO_REGISTER = 38;
	public const int MT_MAINTAIN = 39;
	public const int MT_GAME_ORDER = 40;
	public const int MT_EVENT_LIST = 41;
	public const int MT_EVENT_CONTENT = 42;
	public const int MT_CONFIG_INFO = 43;
	public const int MT_RECENT_GAMES = 47;
	public const int MT_NOTIFY_ACTIVE_PHONE = 48;

	public const int MT_LOGIN_RESULT = 50;
	public const int MT_LOBBY_GAME_JOIN = 51;
	public const int MT_LOBBY_GAME_LEFT = 52;
	public const int MT_LOBBY_CLIENT_JOIN = 53;
	public const int MT_LOBBY_CLIENT_LEFT = 54;
	public const int MT_CREATE_GAME_RESULT = 55;
	public const int MT_JOIN_GAME_RESULT = 56;
	public const int MT_GAME_CLIENT_JOIN = 57;
	public const int MT_GAME_CLIENT_LEFT = 58;
	public const int MT_INVITE = 61;
	public const int MT_SUB_CHANNEL_INFO = 62;
	public const int MT_SET_HOST = 64;
	public const int MT_SET_GAME_STAGE = 65;
	public const int MT_USER_DETAIL_INFO = 77;
	public const int MT_NOTIFY_DISCONNECT = 78;
	public const int MT_CANCEL_PLAY = 80;
	public const int MT_OPPONENT_INFO = 81;
	public const int MT_QUEST_LIST = 82;

	public const int MT_LOBBY_INFO = 10;

	public const int MT_NOTIFY_ERROR = 240;
	public const int MT_VIEWER_DATA = 242;
	public const int MT_NOTIFY_ADD_FRIEND = 243;

	public const int MT_UPDATE_MONEY = 248;

	public const int MT_LOBBY_INFO_PROFILE = 280;
	public const int MT_CARD_CHARGING = 281;
	public const int MT_NOTIFY_CHARGING = 282;
	public const int MT_FREE_XU = 283;
	public const int MT_NOTIFY_ERROR2 = 286;

	public const int MT_GAME_DATA = 34;
	public const int MT_LOGIN_RESULT2 = 33;
	public const int MT_LOGIN_FB2 = 35;
	public const int MT_CHECK_NAME = 296;
	public const int MT_SEND_XU = 297;
	public const int MT_ARCHIEMENT_INFO = 252;
	public const int MT_PLAYING_QUIT = 295;

	public const int MT_MINI_POKER = 266;
	public const int MT_REQUEST_MINI_POKER = 267;
	public const int MT_TOP_MINI_POKER = 268;
	public const int MT_LICHSU_MINI_POKER = 269;
	public const int MT_TOP_EAT_JACKPOT = 271;

	public const int MT_LOGIN = 100;
	public const int MT_AUTO_LOGIN = 101;
	public const int MT_CREATE_GAME = 102;
	public const int MT_QUIT_GAME = 103;
	public const int MT_CONTINUE_GAME = 79;
	public const int MT_JOIN_GAME = 104;
	public const int MT_KICK = 105;
	public const int MT_REQUEST_LOBBY_INFO = 106;
	public const int MT_REQUEST_INVITE = 107;
	public const int MT_REQUEST_SUB_CHANNEL_INFO = 108;
	public const int MT_REQUEST_USER_DETAIL_INFO = 117;
	public const int MT_REQUEST_REGISTER = 150;
	public const int MT_REGISTER_RESULT = 151;
	public const int MT_REQUEST_USER_BASIC_INFO = 152;
	public const int MT_USER_BASIC_INFO = 153;
	public const int MT_UPDATE_USER_BASIC_INFO = 154;
	public const int MT_REQUEST_BUY_AVATAR = 155;
	public const int MT_BUY_AVATAR_RESULT = 156;
	public const int MT_REQUEST_USER_LIST = 157;
	public const int MT_USER_IN = 158;
	public const int MT_REQUEST_SEND_MAIL = 159;
	public const int MT_SEND_MAIL_RESULT = 160;
	public const int MT_REQUEST_MAIL_LIST = 161;
	public const int MT_LOCK_TABLE = 162;
	public const int MT_MAIL_LIST = 118;
	public const int MT_REQUEST_MAIL_CONTENT = 163;
	public const int MT_MAIL_CONTENT = 164;
	public const int MT_REQUEST_DELETE_MAIL = 165;
	public const int MT_USER_LIST = 119;
	public const int MT_USER_LIST_END = 120;
	public const int MT_REQUEST_GIFT_DAILY_INFO = 220;
	public const int MT_REQUEST_GIFT_TIME_INFO = 221;
	public const int MT_GIFT_DAILY_INFO = 222;
	public const int MT_GIFT_TIME_INFO = 227;
	public const int MT_REQUEST_RECEIVE_GIFT_DAILY = 223;
	public const int MT_RECEIVE_GIFT_DAILY_RESULT = 224;
	public const int MT_REQUEST_RECEIVE_GIFT_TIME = 225;
	public const int MT_RECEIVE_GIFT_TIME_RESULT = 226;
	public const int MT_REQUEST_AUTO_JOIN_GAME = 241;
	
	public const int MT_REQUEST_REMOVE_LAZY = 14;
	
	public const int MT_ACCEPT_ADD_FRIEND = 249;

	public const int MT_BROADCAST = 230;
	public const int MT_HEART_BEAT = 231;
	
	public const int MT_REQUEST_PAYMENT = 228;
	public const int MT_PAYMENT_RESULT = 229;
	public const int MT_REQUEST_CHANGE_PASS = 233;
	public const int MT_CHANGE_PASS_RESULT = 232;
	public const int MT_USER_LOBBY = 285;
	public const int MT_RENAME = 287;
	public const int MT_USER_BUY_LOG = 299;
	public const int MT_ALL_USER_BUY_LOG = 300;
	public const int MT_NEW_USER_BUY_LOG = 301;
	public const int MT_MESSAGE = 289;
	public const int MT_NOTIFY_MESSAGE = 290;
	public const int MT_GET_MESSAGE = 292;
	public const int MT_RE_EMAIL = 250;
	public const int MT_RE_PHONE = 251;
	public const int MT_RE_SEX = 253;
	public const int MT_RE_BIRTHDAY = 254;
	public const int MT_CONFIG_CURRENCY = 255;
	public const int MT_GIFTCODE = 256;
	public const int MT_SHOW_POPUP_QUITGAME = 257;
	public const int MT_NOTIFY_JACKPOT = 258;
	public const int MT_EAT_JACKPOT = 259;
	public const int MT_iOS_IAP_1 = 260;
	public const int MT_iOS_IAP_2 = 261;

	/// <summary>
	/// Caro messages use 350 to 359. Each REQUEST_ id is even, and the id with the same name minus
	/// REQUEST_ follows it by one, for example 352 and 353.
	/// </summary>
	public const int MT_CARO_SET_TURN = 350;
	public const int MT_CARO_GAME_RESULT = 351;
	public const int MT_CARO_REQUEST_PUT_CELL = 352;
	public const int MT_CARO_PUT_CELL = 353;
	public const int MT_CARO_REQUEST_ASK_LOSE = 354;
	public const int MT_CARO_ASK_LOSE = 355;
	public const int MT_CARO_REQUEST_ASK_EQUAL = 356;
	public const int MT_CARO_ASK_EQUAL = 357;
	public const int MT_CARO_REQUEST_ACCEPT_ASK_EQUAL = 358;
	public const int MT_CARO_ACCEPT_ASK_EQUAL = 359;

	/// <summary>
	/// Every member is static or const, so an instance carries no state.
	/// </summary>
	public CCommon() {
	}

	/// <summary>
	/// BitConverter uses the machine's byte order, which BitConverter.IsLittleEndian reports, and
	/// returns 4 bytes here. A peer expecting a different order would need the array reversed.
	/// </summary>
	public static byte[] IntToBytes(int Value) {
		return BitConverter.GetBytes(Value);
	}

	/// <summary>
	/// Produces 8 bytes in the machine's byte order, the same layout BytesToDouble reads back.
	/// </summary>
	public static byte[] DoubleToBytes(double Value) {
		return BitConverter.GetBytes(Value);
	}

	/// <summary>
	/// Reads only the first 4 bytes and ignores the rest. BitConverter throws ArgumentNullException
	/// on null and ArgumentException when fewer than 4 bytes are given.
	/// </summary>
	public static int BytesToInt(byte[] b) {
		return BitConverter.ToInt32(b, 0);
	}

	/// <summary>
	/// Reads the first 8 bytes at offset 0 and ignores the rest; it throws on null or on an array
	/// shorter than 8 bytes.
	/// </summary>
	public static double BytesToDouble(byte[] b) {
		return BitConverter.ToDouble(b, 0);
	}

	/// <summary>
	/// Writes to the Unity console through UnityEngine.Debug, so it only works inside a Unity
	/// runtime.
	/// </summary>
	public static void Log(string Text) {
		UnityEngine.Debug.Log(Text);
	}

	/// <summary>
	/// Gives names for a subset of message ids, mostly the login, lobby, join and caro ones. Any
	/// other id falls through to its decimal text. For example, 350 returns "MT_CARO_SET_TURN" and
	/// 100 returns "100". Case labels must be compile-time constants, which is why only const
	/// fields can appear here.
	/// </summary>
	public static string GetPacketName(int Id) {
		switch (Id) {
		case MT_LOGIN_RESULT: return "MT_LOGIN_RESULT";
		case MT_SUB_CHANNEL_INFO: return "MT_SUB_CHANNEL_INFO";
		case MT_LOBBY_INFO: return "MT_LOBBY_INFO";
		case MT_GAME_CLIENT_JOIN: return "MT_GAME_CLIENT_JOIN";
		case MT_NOTIFY_MESSAGE: return "MT_NOTIFY_MESSAGE";
		case MT_JOIN_GAME_RESULT: return "MT_JOIN_GAME_RESULT";
		case MT_SET_GAME_STAGE: return "MT_SET_GAME_STAGE";
		case MT_CARO_SET_TURN: return "MT_CARO_SET_TURN";
		case MT_CARO_GAME_RESULT: return "MT_CARO_GAME_RESULT";
		case MT_CARO_REQUEST_PUT_CELL: return "MT_CARO_REQUEST_PUT_CELL";
		case MT_CARO_PUT_CELL: return "MT_CARO_PUT_CELL";
		case MT_CARO_REQUEST_ASK_LOSE: return "MT_CARO_REQUEST_ASK_LOSE";
		case MT_CARO_REQUEST_ASK_EQUAL: return "MT_CARO_REQUEST_ASK_EQUAL";
		case MT_CARO_ASK_EQUAL: return "MT_CARO_ASK_EQUAL";
		case MT_CARO_REQUEST_ACCEPT_ASK_EQUAL: return "MT_CARO_REQUEST_ACCEPT_ASK_EQUAL";
		case MT_CARO_ACCEPT_ASK_EQUAL: return "MT_CARO_ACCEPT_ASK_EQUAL";
		
		// Concatenating with an empty string turns the id into its decimal text, so unnamed ids
		// still show in logs.
		default: return "" + Id;
		}
	}

	/// <summary>
	/// Formats a money value as a whole number with group separators taken from the current
	/// culture. Under en-US, 1234567.89 becomes "1,234,567".
	/// </summary>
	public static string MoneyFormat(double Money) {
		// Math.Floor rounds toward negative infinity, so fractions are dropped for positive
		// amounts but -1.5 becomes -2, not -1.
		double Value = Math.Floor(Money);
		return string.Format("{0:n0}", Value);
	}

	/// <summary>
	/// Maps an experience total to a level. Level n covers the half-open range (Exps[n-1],
	/// Exps[n]], with one extra level above the last threshold.
	/// </summary>
	public static int GetLevelByExp(int Exp) {
		int ret = 1;
		// Thresholds must stay strictly ascending and within int range; the range search and the
		// top-level check both depend on that order.
		int[] Exps = {1,100,210,360,550,807,1098,1437,1825,2264,2756,3303,3906,4568,5289,6073,6922,
			7837,8821,9876,11005,12321,13767,15339,17045,18894,20896,23065,25413,27957,30713,
			33699,36938,40451,44267,48413,52925,57839,63200,69056,75464,83997,94528,107220,
			122437,140730,162863,189879,223199,264771,317301,387766,463864,545918,634264,
			729257,831270,940693,1057938,1183435,1317636,1526900,1759600,2018120,2305082,
			2623370,2976157,3366933,4278190,4807539,5633070,6585340,7683401,8949161,
			10407816,12088338,14024049,16253266,18820056,21775094,26265413,31657105,
			38130486,45901934,55231101,66429571,79871245,96004804,115368664,138608927,
			173431359,216963109,271381546,339408383,424445759,530746348,663625995,
			829729504,1037362880};
		// Experience above the last threshold returns the table length. That is one more than the
		// highest level the loop can return, which is Length - 1.
		if (Exp > Exps [Exps.Length - 1]) {
			return Exps.Length;
		}

		// Finds the first pair where Min < Exp <= Max and returns i + 1. For Exp = 150, the pair
		// (100, 210) matches at i = 1, giving level 2. For Exp = 100, the pair (1, 100) matches at
		// i = 0, giving level 1.
		for (int i = 0; i < Exps.Length - 1; i++) {
			int Min = Exps [i];
			int Max = Exps [i + 1];
			if (Exp > Min && Exp <= Max) {
				ret = i + 1;
				break;
			}
		}

		// Experience of 1 or less, including zero and negatives, matches no pair, so the default
		// of 1 is returned.
		return ret;
	}

	// client result message
	public static int CR_NONE = 627;
	/// <summary>
	/// These result codes (627 to 637) are static fields, not const, so they cannot serve as case
	/// labels in a switch such as GetPacketName.
	/// </summary>
	public static int CR_U = 628;
	public static int CR_MOM = 629;
	public static int CR_SCORE = 630;
	public static int CR_U_DEN = 631;
	public static int CR_SCORE_1 = 632;
	public static int CR_SCORE_2 = 633;
	public static int CR_SCORE_3 = 634;
	public static int CR_SCORE_4 = 635;
	public static int CR_EXIT = 636;
	public static int CR_STAY = 637;
}
