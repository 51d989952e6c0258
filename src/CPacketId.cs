/// <summary>
/// Message ids as CPacketHandler names them; each equals the CCommon.MT_* code of that message.
/// 34 and 350-359 are left out: OnReceive hands those to the game logic.
/// </summary>
public class CPacketId
{
    /// <summary>
    /// Every value is a constant taken from CCommon, so CCommon's MT_* fields must be constants
    /// too, and these names can serve as case labels in a switch on a received message id.
    /// </summary>
    public const int Login = CCommon.MT_LOGIN;
    public const int LoginFB = CCommon.MT_LOGIN_FB;
    /// <summary>
    /// The result codes this message carries are the ones listed in CLoginResultCode, where Success
    /// is 0 and the others name why the login failed.
    /// </summary>
    public const int LoginResult = CCommon.MT_LOGIN_RESULT;
    public const int LoginResult2 = CCommon.MT_LOGIN_RESULT2;
    /// <summary>
    /// Register holds CCommon's register-result code, so matching on Register matches the server's
    /// reply to a registration.
    /// </summary>
    public const int Register = CCommon.MT_REGISTER_RESULT;
    public const int AutoRegister = CCommon.MT_AUTO_REGISTER;
    public const int Broadcast = CCommon.MT_BROADCAST;
    public const int ChampionList = CCommon.MT_CHAMPION_LIST;
    /// <summary>
    /// Some names differ from their CCommon counterparts: MessageChat is bound to the lobby chat
    /// code and ChannelInfo to the sub-channel info code, so go by the bound value, not the name.
    /// </summary>
    public const int MessageChat = CCommon.MT_LOBBY_CHAT;
    public const int ChannelInfo = CCommon.MT_SUB_CHANNEL_INFO;
    public const int LobbyInfo = CCommon.MT_LOBBY_INFO;
    /// <summary>
    /// The error codes in this message are CCommon's ERROR_* values, or CErrorType's for the cases
    /// CCommon has none, such as ErrTableNotReady with the value 4.
    /// </summary>
    public const int NotifyError = CCommon.MT_NOTIFY_ERROR;
    public const int JoinGameResult = CCommon.MT_JOIN_GAME_RESULT;
    public const int GameClientJoin = CCommon.MT_GAME_CLIENT_JOIN;
    public const int GameClientLeft = CCommon.MT_GAME_CLIENT_LEFT;
    public const int UserList = CCommon.MT_USER_LIST;
    public const int UserInfo = CCommon.MT_USER_INFO;
    public const int ArchiementInfo = CCommon.MT_ARCHIEMENT_INFO;
    public const int SetGameStage = CCommon.MT_SET_GAME_STAGE;
    public const int GameChat = CCommon.MT_GAME_CHAT;
    public const int LockTable = CCommon.MT_LOCK_TABLE;
    public const int AcceptFriend = CCommon.MT_ACCEPT_FRIEND;
    public const int AddFriend = CCommon.MT_ADD_FRIEND;
    public const int SetHost = CCommon.MT_SET_HOST;
    public const int FriendList = CCommon.MT_FRIEND_LIST;
    public const int Invite = CCommon.MT_INVITE;
    public const int CardCharging = CCommon.MT_CARD_CHARGING;
    public const int Exchange = CCommon.MT_EXCHANGE;
    public const int CreateGameResult = CCommon.MT_CREATE_GAME_RESULT;
    public const int FreeXu = CCommon.MT_FREE_XU;
    public const int ChargingInfo = CCommon.MT_CHARGING_INFO;
    public const int DeviceInfo = CCommon.MT_DEVICE_INFO;
    public const int TopUsers = CCommon.MT_TOP_USERS;
    public const int LobbyInfoProfile = CCommon.MT_LOBBY_INFO_PROFILE;
    public const int NotifyCharging = CCommon.MT_NOTIFY_CHARGING;
    public const int UpdateMoney = CCommon.MT_UPDATE_MONEY;
    public const int Kick = CCommon.MT_KICK;
    public const int NotifyError2 = CCommon.MT_NOTIFY_ERROR2;
    public const int PrivateChat = CCommon.MT_PRIVATE_CHAT;
    public const int UpdateChannelInfo = CCommon.MT_UPDATE_CHANNEL_INFO;
    public const int UserLobby = CCommon.MT_USER_LOBBY;
    public const int RenameInfo = CCommon.MT_RENAME_INFO;
    public const int Rename = CCommon.MT_RENAME;
    public const int ReEmail = CCommon.MT_RE_EMAIL;
    public const int RePhone = CCommon.MT_RE_PHONE;
    public const int ReBirthday = CCommon.MT_RE_BIRTHDAY;
    public const int ReSex = CCommon.MT_RE_SEX;
    public const int ChangePassword = CCommon.MT_CHANGE_PASSWORD;
    /// <summary>
    /// UpdateUserInfo is bound to MT_UPDATE_USER_BASIC_INFO and CheckUserName to MT_CHECK_NAME;
    /// renaming a constant here changes no id that is sent or matched, only the name code uses.
    /// </summary>
    public const int UpdateUserInfo = CCommon.MT_UPDATE_USER_BASIC_INFO;
    public const int CheckUserName = CCommon.MT_CHECK_NAME;
    public const int SendXu = CCommon.MT_SEND_XU;
    public const int Buy = CCommon.MT_BUY;
    public const int UserBuyLog = CCommon.MT_USER_BUY_LOG;
    public const int AllUserBuyLog = CCommon.MT_ALL_USER_BUY_LOG;
    public const int NewUserBuyLog = CCommon.MT_NEW_USER_BUY_LOG;
    public const int Message = CCommon.MT_MESSAGE;
    public const int GetMessage = CCommon.MT_GET_MESSAGE;
    public const int NotifyMessage = CCommon.MT_NOTIFY_MESSAGE;
    public const int Maintain = CCommon.MT_MAINTAIN;
    public const int GameOrder = CCommon.MT_GAME_ORDER;
    public const int EventList = CCommon.MT_EVENT_LIST;
    public const int EventContent = CCommon.MT_EVENT_CONTENT;
    public const int PlayingQuit = CCommon.MT_PLAYING_QUIT;
    public const int ConfigInfo = CCommon.MT_CONFIG_INFO;
    public const int UserDetailInfo = CCommon.MT_USER_DETAIL_INFO;
    public const int RecentGames = CCommon.MT_RECENT_GAMES;
    public const int CancelPlay = CCommon.MT_CANCEL_PLAY;
    public const int OpponentInfo = CCommon.MT_OPPONENT_INFO;
    /// <summary>
    /// A QuestList message is what fills Quest objects, each reporting its progress as Count out of
    /// Total, with Done set to 1 once reached.
    /// </summary>
    public const int QuestList = CCommon.MT_QUEST_LIST;
    public const int QuitGame = CCommon.MT_QUIT_GAME;
    public const int ContinueGame = CCommon.MT_CONTINUE_GAME;
}
