/*
 * Decodes packets from the game server and builds the packets the client sends back, linking the
 * socket layer to the game's UI controllers. OnReceive matches the packet id and hands the packet
 * to one Process method, which reads fields in a fixed order and width and then writes shared
 * state such as CLobby.Instance.Me, CGlobal.GameLogic and CGlobal.ClientStage, or calls a scene
 * controller. Ids without a case go to the active game logic. Request methods build a CPacket with
 * Create, append fields and pass it to CSocket.Instance.Send, and the matching Process method
 * handles the answer, so both sides must agree on field order and sizes. Many handlers and
 * requests have empty bodies and do nothing.
 */
using UnityEngine;
using System.IO;
using System.IO.Compression;
public class CPacketHandler
{
	/// <summary>
	/// Created once, when the class is first used; Instance returns this same object to every
	/// caller. The class has no other fields, so all state it touches lives in the other singletons
	/// and CGlobal.
	/// </summary>
	static readonly CPacketHandler instance = new CPacketHandler ();
	
	public static CPacketHandler Instance
	{
		get
		{
			return instance;
		}
	}
	/// <summary>
	/// Empty: there is no state held by this class to reset.
	/// </summary>
	public void Clear () {}
	
	/// <summary>
	/// Entry point for every received packet. The name lookup only decides whether a log line is
	/// written; a packet whose id has no name is still dispatched. Each case calls exactly one
	/// handler and breaks, so a packet is handled once.
	/// </summary>
	public void OnReceive (CPacket Packet)
	{
		if(CCommon.GetPacketName(Packet.Id) != string.Empty)
			Debug.Log ("Receive "+CCommon.GetPacketName(Packet.Id)+" - Length = "+Packet.Length);
		
		// Handlers with an empty body still match here, so their packets are consumed and dropped
		// and are not passed on to the game logic.
		switch (Packet.Id) {
		case CPacketId.LoginResult:
			ProcessLoginResult(Packet);
			break;
			
		case CPacketId.LoginResult2:
			ProcessLoginResult2(Packet);
			break;
			
		case CPacketId.Register:
			ProcessRegister(Packet);
			break;
			
		case CPacketId.AutoRegister:
			ProcessAutoRegister(Packet);
			break;
			
		case CPacketId.Broadcast:
			ProcessBroadcast(Packet);
			break;
			
		case CPacketId.ChampionList:
			ProcessChampionList(Packet);
			break;
			
		case CPacketId.MessageChat:
			ProcessMessageChat(Packet);
			break;
			
		case CPacketId.ChannelInfo:
			ProcessChannelInfo(Packet);
			break;
			
		case CPacketId.LobbyInfo:
			ProcessLobbyInfo(Packet);
			break;
			
		case CPacketId.NotifyError:
			ProcessNotifyError(Packet);
			break;
			
		case CPacketId.JoinGameResult:
			ProcessJoinGameResult(Packet);
			break;
			
		case CPacketId.GameClientJoin:
			ProcessGameClientJoin(Packet);
			break;
			
		case CPacketId.GameClientLeft:
			ProcessGameClientLeft(Packet);
			break;
			
		case CPacketId.UserList:
			ProcessUserList(Packet);
			break;
			
		case CPacketId.UserInfo:
			ProcessUserInfo(Packet);
			break;
			
		case CPacketId.ArchiementInfo:
			ProcessArchiementInfo(Packet);
			break;
			
		case CPacketId.SetGameStage:
			ProcessSetGameStage(Packet);
			break;
			
		case CPacketId.GameChat:
			ProcessGameChat(Packet);
			break;
			
		case CPacketId.LockTable:
			ProcessLockTable(Packet);
			break;
			
		case CPacketId.AcceptFriend:
			ProcessAcceptFriend(Packet);
			break;
			
		case CPacketId.AddFriend:
			ProcessAddFriend(Packet);
			break;
			
		case CPacketId.SetHost:
			ProcessSetHost(Packet);
			break;
			
		case CPacketId.FriendList:
			ProcessFriendList(Packet);
			break;
			
		case CPacketId.Invite:
			ProcessInvite(Packet);
			break;
			
		case CPacketId.CardCharging:
			ProcessCardCharging(Packet);
			break;
			
		case CPacketId.Exchange:
			ProcessExchange(Packet);
			break;
			
		case CPacketId.CreateGameResult:
			ProcessCreateGameResult(Packet);
			break;   
			
		case CPacketId.FreeXu:
			ProcessFreeXu(Packet);
			break;
			
		case CPacketId.ChargingInfo:
			ProcessChargingInfo(Packet);
			break;
			
		case CPacketId.DeviceInfo:
			ProcessDeviceInfo(Packet);
			break;
			
		case CPacketId.TopUsers:
			ProcessTopUsers(Packet);
			break;
			
		case CPacketId.LobbyInfoProfile:
			ProcessLobbyInfoProfile(Packet);
			break;
			
		case CPacketId.NotifyCharging:
			ProcessNotifyCharging(Packet);
			break;
			
		case CPacketId.UpdateMoney:
			ProcessUpdateMoney(Packet);
			break;
			
		case CPacketId.Kick:
			ProcessKick(Packet);
			break;
			
		case CPacketId.NotifyError2:
			ProcessNotifyError2(Packet);
			break;
			
		case CPacketId.PrivateChat:
			ProcessPrivateChat(Packet);
			break;
			
		case CPacketId.UpdateChannelInfo:
			ProcessUpdateChannelInfo(Packet);
			break;
			
		case CPacketId.UserLobby:
			ProcessUserLobby(Packet);
			break;
			
		case CPacketId.RenameInfo:
			ProcessRenameInfo(Packet);
			break;
			
		case CPacketId.Rename:
			ProcessRename(Packet);
			break;
			
		case CPacketId.ReEmail:
			ProcessReEmail(Packet);
			break;
			
		case CPacketId.RePhone:
			ProcessReMobile(Packet);
			break;
			
		case CPacketId.ReBirthday:
			ProcessReBirthday(Packet);
			break;
			
		case CPacketId.ReSex:
			ProcessReSex(Packet);
			break;
			
		case CPacketId.ChangePassword:
			ProcessChangePassword(Packet);
			break;
			
		case CPacketId.UpdateUserInfo:
			ProcessUpdateUserInfo(Packet);
			break;
			
		case CPacketId.CheckUserName:
			ProcessCheckUserName(Packet);
			break;
			
		case CPacketId.SendXu:
			ProcessSendXu(Packet);
			break;
			
		case CPacketId.Buy:
			ProcessBuy(Packet);
			break;
			
		case CPacketId.UserBuyLog:
			ProcessUserBuyLog(Packet);
			break;
			
		case CPacketId.AllUserBuyLog:
			ProcessAllUserBuyLog(Packet);
			break;
			
		case CPacketId.NewUserBuyLog:
			ProcessNewUserBuyLog(Packet);
			break;
			
		case CPacketId.Message:
			ProcessMessage(Packet);
			break;
			
		case CPacketId.GetMessage:
			ProcessGetMessage(Packet);
			break;
			
		case CPacketId.NotifyMessage:
			ProcessNotifyMessage(Packet);
			break;
			
		case CPacketId.Maintain:
			ProcessMaintain(Packet);
			break;
			
		case CPacketId.GameOrder:
			ProcessGameOrder(Packet);
			break;
			
		case CPacketId.EventList:
			ProcessEventList(Packet);
			break;
			
		case CPacketId.EventContent:
			ProcessEventContent(Packet);
			break;
			
		case CPacketId.PlayingQuit:
			ProcessPlayingQuit(Packet);
			break;
			
		case CPacketId.ConfigInfo:
			ProcessConfigInfo(Packet);
			break;
			
		case CPacketId.UserDetailInfo:
			ProcessUserDetailInfo(Packet);
			break;
		case CPacketId.RecentGames:
			ProcessRecentGames(Packet);
			break;
		case CPacketId.CancelPlay:
			ProcessCancelPlay(Packet);
			break;
		case CPacketId.OpponentInfo:
			ProcessOpponentInfo(Packet);
			break;
		case CPacketId.QuestList:
			ProcessQuestList(Packet);
			break;
		// Ids not listed above belong to the running game. While no game logic exists, for example
		// in the lobby or after ProcessGameClientLeft clears it, such packets are ignored.
		default:
			if (CGlobal.GameLogic != null) {
				CGlobal.GameLogic.OnReceive (Packet);
			}
			break;
		}
	}
	/// <summary>
	/// Decodes the reply to RequestQuestList: the echoed type, a count, then one record per quest
	/// made of 20, 30 and 100-byte strings, a double and three ints. Each handler begins with a
	/// read at offset 0 and continues with plain reads, so the unused code string is still read to
	/// keep the next record aligned.
	/// </summary>
	public void ProcessQuestList(CPacket Packet){
		int type = Packet.ReadIntAt (0);
		int n = Packet.ReadInt();
		QuestController.instance.typeQuest = type;
		for (int i = 0; i < n; i++) {
			string code = Packet.ReadString(20);
			string name = Packet.ReadString(30);
			string desc = Packet.ReadString(100);
			double bonus = Packet.ReadDouble();
			int total = Packet.ReadInt();
			int count = Packet.ReadInt();
			int done = Packet.ReadInt();
			Quest q = new Quest(); 
			q.Name = name;
			q.Desc = desc;
			q.Bonus = bonus;
			q.Total = total;
			q.Count = count;
			q.Done = done;
			// A quest whose done value is 1 goes only into ListCheck; any other value puts it into
			// both lists. For example, done values 1, 0, 0 add three entries to ListCheck and two
			// to ListNoCheck.
			if(done == 1){
			QuestController.instance.ListCheck.Add(q);
			}else{
				QuestController.instance.ListCheck.Add(q);
				QuestController.instance.ListNoCheck.Add(q);
				
			}
		}
		// This method only appends to the two lists. The controller's own isCheck flag is passed
		// through unchanged.
		QuestController.instance.CreateListQuest(QuestController.instance.isCheck);
	}
	/// <summary>
	/// Fills slot index 1 of CreateGameController.Instance.clients with the opponent's details.
	/// Every field is read in order to stay aligned, but only the avatar id, title id, real name,
	/// country code and avatar string are passed on. The "Find" sound is stopped before the other
	/// sound plays, and clearing waitOpponent ends the wait state.
	/// </summary>
	public void ProcessOpponentInfo(CPacket Packet){
		int n = Packet.ReadIntAt (0);
		int appId = Packet.ReadInt ();
		int level = Packet.ReadInt();
		double gold = Packet.ReadDouble();
		string username = Packet.ReadString(CCommon.MAX_USERNAME_LENGTH);
		int avatarId = Packet.ReadInt();
		string realname = Packet.ReadString(30);
		string avatar = Packet.ReadString(256);
		int sex = Packet.ReadInt();
		int titleId = Packet.ReadInt() ;
		int expnext = Packet.ReadInt();
		int expprev = Packet.ReadInt();
		int exp = Packet.ReadInt();
		string countryCode = Packet.ReadString(10);
		string title = Packet.ReadString(30);
		Debug.Log("ava bot id = "+avatarId);
		SoundController.instance.DestroySoundAt("Find");
		SoundController.instance.PlaySoundTing();
		CreateGameController.Instance.clients[1].GetComponent<ClientController>().UpdateInfo(avatarId,titleId,realname,countryCode,avatar);
		CreateGameController.Instance.waitOpponent = false;
	}
	/// <summary>
	/// The payload is not read; any CancelPlay packet sends the client back to the lobby stage and
	/// screen.
	/// </summary>
	public void ProcessCancelPlay (CPacket Packet){
		CGlobal.ClientStage = CCommon.CS_LOBBY;
		CGui.Instance.ShowLobby();
	}
	/// <summary>
	/// Decodes the reply to RequestRecentGames. A count of 0 shows the empty placeholder and
	/// returns before UpdateRecent is called or anything else is read.
	/// </summary>
	public void ProcessRecentGames(CPacket Packet) {
		int num = Packet.ReadIntAt(0);
		if (num == 0) {
			ScreenProfileController.instance.noRecentGame.SetActive(true);
			return;
		} else {
			ScreenProfileController.instance.noRecentGame.SetActive(false);
		}
		
		ScreenProfileController.instance.UpdateRecent(num);
		Debug.Log("Numgame = "+num);
		// Each record is a 20-byte name, an int app id, an int win flag, a 30-byte time string and
		// a double of gold. The app id and time are read only to move past them. Entry i fills the
		// child named item{i} under ListRecents, so for num 3 the objects item0 to item2 must
		// exist.
		for (int i = 0; i < num; i++) {
			string username = Packet.ReadString(20);
			int appid = Packet.ReadInt();
			int win = Packet.ReadInt();
			string time = Packet.ReadString(30);
			double gold = Packet.ReadDouble();
			ScreenProfileController.instance.UpdateItemRecent(ScreenProfileController.instance.ListRecents.transform.Find("item"+i).gameObject,win,username,CCommon.MoneyFormat(gold));
		}
	}
	/// <summary>
	/// Decodes the reply to RequestUserDetailInfo: the echoed app id followed by four ints passed
	/// straight to UpdateStar.
	/// </summary>
	public void ProcessUserDetailInfo (CPacket Packet){
		int appId = Packet.ReadIntAt(0);
		int TotalWin = Packet.ReadInt();
		int TotalLost = Packet.ReadInt();
		int TotalGame = Packet.ReadInt();
		int Achievement = Packet.ReadInt();
		ScreenProfileController.instance.UpdateStar(TotalWin,TotalLost,TotalGame,Achievement);
		Debug.Log("AppId = "+appId);
		Debug.Log("Win = "+TotalWin+" Lost = "+TotalLost+" Total = "+TotalGame+" Achievements = "+Achievement);
	}
	
	/// <summary>
	/// This and the empty handlers below receive their packets from OnReceive but read nothing and
	/// change nothing.
	/// </summary>
	public void ProcessConfigInfo(CPacket Packet) {
	}
	public void ProcessPlayingQuit (CPacket Packet){
		
	}
	public void ProcessEventContent (CPacket Packet){
		
	}
	public void ProcessEventList (CPacket Packet){
		
	}
	public void ProcessGameOrder (CPacket Packet){
		
	}
	public void ProcessMaintain (CPacket Packet){
		
	}
	public void RequestAutoJoinGame () {
		
	}
	
	public void ProcessNotifyMessage (CPacket Packet){
		int n = Packet.ReadIntAt (0);
	}
	public void ProcessGetMessage (CPacket Packet) {
		
	}
	public void ProcessMessage (CPacket Packet){
		
	}
	public void ProcessSendXu (CPacket Packet){
		
	}
	public void ProcessCheckUserName (CPacket Packet){
		
	}
	public void ProcessUpdateUserInfo (CPacket Packet){
		
	}
	
	public void ProcessChangePassword (CPacket Packet){
		
	}
	public void ProcessReBirthday (CPacket Packet){
		
	}
	public void ProcessReSex (CPacket Packet){
		
	}
	public void ProcessReMobile (CPacket Packet){
		
	}
	public void ProcessReEmail (CPacket Packet){
		
	}
	
	/// <summary>
	/// Reply to RequestRename. The name is read before the result is checked. Result 3 shows an
	/// error popup and keeps the old name; any other value stores the returned name on Me and
	/// refreshes the profile.
	/// </summary>
	public void ProcessRename (CPacket Packet){
		int ret = Packet.ReadIntAt(0);
		string realName = Packet.ReadString(30);
		if(ret == 3){
			CGui.Instance.ShowPopupOk("Invalid name");
		}else{
			CLobby.Instance.Me.RealName = realName;
			CGui.Instance.UpdateProfile();
		}	
	}
	public void ProcessRenameInfo (CPacket Packet){
		
	}
	public void ProcessUserLobby (CPacket Packet){
		
	}
	public void ProcessUpdateChannelInfo (CPacket Packet){
		
	}
	public void ProcessPrivateChat (CPacket Packet){
		
	}
	public void ProcessLoginResult2 (CPacket Packet){
		
	}
	public void ProcessNotifyError2 (CPacket Packet){
		
	}
	public void ProcessKick (CPacket Packet){
		
	}
	public void ProcessOnlineList (CPacket Packet){
		
	}		
	public void ProcessRankingList (CPacket Packet){
		
	}	
	public void ProcessUpdateMoney (CPacket Packet){
		
	}
	/// <summary>
	/// The first double is the amount credited and the second is the new balance, so Gold is
	/// replaced rather than incremented. An admin value of 1 adds a from-admin note to the popup,
	/// while 2 and any other value give the same text. For example, gold 500 and money 1500 show
	/// 500 (through MoneyFormat) and leave Gold at 1500.
	/// </summary>
	public void ProcessNotifyCharging (CPacket Packet){
		double gold = Packet.ReadDoubleAt(0);
		double money = Packet.ReadDouble();
		int admin = Packet.ReadInt();
		CLobby.Instance.Me.Gold = money;
		string alertText = string.Empty;
		switch(admin){
		case 1:
			alertText = "Conguratulation, you got "+CCommon.MoneyFormat(gold)+" stars from admin";	
			break;
		case 2:
			alertText = "Conguratulation, you got "+CCommon.MoneyFormat(gold)+" stars";
			break;
		default :
			 alertText = "Conguratulation, you got "+CCommon.MoneyFormat(gold)+" stars";
			break;
		}

		CGui.Instance.ShowPopupOk (alertText);
		CGui.Instance.UpdateProfile();
	}
	/// <summary>
	/// Refreshes the player's gold, level, experience and title, then shows the earnings popup. The
	/// fields after the title name are read into locals and handed only to the popup controller;
	/// they are not stored on Me.
	/// </summary>
	public void ProcessLobbyInfoProfile (CPacket Packet){
		double gold = Packet.ReadDoubleAt(0);
		int exp = Packet.ReadInt();
		int level = Packet.ReadInt();
		int expNext = Packet.ReadInt();
		int expPrev = Packet.ReadInt();
		int titleId = Packet.ReadInt();
		string titleName = Packet.ReadString(30);
		//percent earn
		double percentEarnToday = Packet.ReadDouble();
		double MaxGoldEarnToday = Packet.ReadDouble();
		string ModelName = Packet.ReadString(50);
		double MaxGoldEarnByModelToday = Packet.ReadDouble();
		
		CLobby.Instance.Me.Level = level;
		CLobby.Instance.Me.Gold = gold;
		CLobby.Instance.Me.Exp = exp;
		CLobby.Instance.Me.ExpNext = expNext;
		CLobby.Instance.Me.ExpPre = expPrev;
		CLobby.Instance.Me.TitleId = titleId;
		CLobby.Instance.Me.TitleName = titleName;
		Debug.Log("exp = "+exp+" exp pre = "+expPrev+" exp next = "+expNext);
		CGui.Instance.UpdateProfile();
		Debug.Log(percentEarnToday+" -- "+MaxGoldEarnToday+" -- "+ModelName+" -- "+MaxGoldEarnByModelToday);
		CGui.Instance.ShowPopupUpdateEarning();
		PopupUpdateEarningController.instance.UpdateInfo(percentEarnToday,MaxGoldEarnToday,ModelName,MaxGoldEarnByModelToday);

	}
	
	public void ProcessFriendList (CPacket Packet){
		
	}
	public void ClearTopListXu () {
		
	}
	public void ClearTopListExp () {
		
	}
	public void ClearFriendList () {
		
	}
	/// <summary>
	/// Reply to RequestTopUsers. The echoed type picks the container: 0 selects WorldRank and any
	/// other value selects CountryRank. Each entry is a 4-byte avatar id, a 30-byte name, a double
	/// of gold and a 10-byte country code. Entry i fills child item{i} with rank i+1, so the first
	/// entry shows rank 1.
	/// </summary>
	public void ProcessTopUsers (CPacket Packet){
		int type = Packet.ReadIntAt(0);
		int numUser = Packet.ReadInt();
		RankingController.instance.UpdateRank(numUser,type);
		Debug.Log("numuser = "+numUser);
		GameObject item;
		if(type == 0){
			item = RankingController.instance.WorldRank;
		}else{
			item = RankingController.instance.CountryRank;
		}
		for (int i = 0; i < numUser; i++) {
			int avatarId = Packet.ReadInt();
			string name = Packet.ReadString(30);
			double gold = Packet.ReadDouble();
			string countrycode = Packet.ReadString(10);
			Debug.Log("AccountName = "+name+" GoldAdd = "+gold+" CountryCode"+countrycode);
			RankingController.instance.UpdateItemRank(avatarId,item.transform.Find("item"+i).gameObject,i+1,countrycode,name,CCommon.MoneyFormat(gold));
		}
	}
	public void ProcessDeviceInfo (CPacket Packet){
		
	}
	public void RequestCheckUserName (int AccountId){
		
	}
	public void ProcessChargingInfo (CPacket Packet){
		
	}
	public void ProcessInvite (CPacket Packet) {
		
	}
	public void ProcessCreateGameResult (CPacket Packet){
		
	}
	
	/// <summary>
	/// Reply to RequestFreeXu. Here 1 means success, unlike the join and lobby replies where 0
	/// does, and both doubles are read first. On success the formatted prize goes to
	/// LuckyWheelController and Gold is replaced by the new balance. Any other value shows an error
	/// popup and leaves Gold untouched.
	/// </summary>
	public void ProcessFreeXu (CPacket Packet) {
		int err = Packet.ReadIntAt(0);
		double free = Packet.ReadDouble();
		double money = Packet.ReadDouble();
		if(err == 1){
			LuckyWheelController.instance.earnStar = CCommon.MoneyFormat(free);
			CLobby.Instance.Me.Gold = money;
		}else {
			CGui.Instance.ShowPopupOk("Quay số nhận Xu Free lỗi!");
		}
	}
	public void ProcessExchange (CPacket Packet){
		
	}
	
	public void RequestBuy (string ItemId){
		
	}
	public void ProcessBuy (CPacket Packet){
		
	}
	public void RequestUserBuyLog () {
		
	}
	public void RequestAllUserBuyLog () {
		
	}
	public void RequestGetMessage (int Id) {
		
	}
	public void RequestMessage () {
		
	}
	
	public void ProcessAllUserBuyLog (CPacket Packet){
		
	}
	public void ProcessNewUserBuyLog (CPacket Packet){
		
	}
	public void ProcessUserBuyLog (CPacket Packet){
		
	}
	
	public void ProcessCardCharging (CPacket Packet){
		
	}
	
	public void ProcessSetHost(CPacket Packet) {
		
	}
	public void ClearListUserOnline () {
		
	}
	public void ProcessUserList (CPacket Packet){
		
	}
	
	public void ProcessAddFriend (CPacket Packet){
		
	}
	public void ProcessAcceptFriend (CPacket Packet){
		
		
	}
	
	public void ProcessLockTable (CPacket Packet){
		
	}
	
	/// <summary>
	/// The remaining text is read with Packet.Length as its width, and the sender is looked up
	/// among the current game's clients. CGlobal.GameLogic is used directly, so this handler needs
	/// a game to be active.
	/// </summary>
	public void ProcessGameChat (CPacket Packet){
		int clientId = Packet.ReadIntAt(0);
		string text = Packet.ReadString(Packet.Length);
		CGameClient c = CGlobal.GameLogic.GetGameClientById(clientId);
		CGui.Instance.OnGameChat (c, text);
	}
	
	/// <summary>
	/// Forwards the stage and status to the game logic. When no game is active the packet is
	/// dropped after reading.
	/// </summary>
	public void ProcessSetGameStage (CPacket Packet){
		int stage = Packet.ReadIntAt(0);
		int status = Packet.ReadInt();
		if (CGlobal.GameLogic != null) {
			CGlobal.GameLogic.SetGameStage(stage, status);
			
		}
	}
	
	public void ProcessArchiementInfo (CPacket Packet){
		
	}
	
	public void ProcessUserInfo (CPacket Packet){
		
	}
	
	/// <summary>
	/// Adds a player or spectator to the current game. Every field is read so the record stays
	/// aligned. The viewer flag is stored for the local player before the branch below, and the
	/// join notice is posted for spectators too.
	/// </summary>
	public void ProcessGameClientJoin (CPacket Packet){
		int clientId = Packet.ReadIntAt(0);
		int seat = Packet.ReadInt();
		int chair = Packet.ReadInt();
		int isOwner = Packet.ReadInt();
		int isViewer = Packet.ReadInt();
		int banker = Packet.ReadInt();
		int exp = Packet.ReadInt();
		double gold = Packet.ReadDouble();
		string username = Packet.ReadString(CCommon.MAX_USERNAME_LENGTH);
		int avatarId = Packet.ReadInt();
		string realname = Packet.ReadString(30);
		string avatar = Packet.ReadString(256);
		int sex = Packet.ReadInt();
		int level = Packet.ReadInt();
		int titleId = Packet.ReadInt() ;
		int expNext = Packet.ReadInt();
		int expPrev = Packet.ReadInt();
		string countryCode = Packet.ReadString(10);
		string title = Packet.ReadString(30);
		if(clientId == CLobby.Instance.Me.ClientId){
			CGlobal.GameLogic.IsViewer = isViewer == 1 ? true : false ;
		}
		
		ChatController.Instance.CreateGameNotification(realname+" joins the game!"); 
		if (isViewer == 0) {
			// AddGameClient returns a list index for the given chair, or -1 when the client cannot
			// be placed, in which case nothing is shown for that player. GoldAdd, IsChickenBet and
			// IsWantBanker are reset on every join rather than taken from the packet.
			int Index = CGlobal.GameLogic.AddGameClient (chair);
			if (Index != -1) {
				CGameClient c = CGlobal.GameLogic.GameClientList[Index];
				c.ClientId = clientId;
				c.AvatarId = avatarId;
				c.Exp = exp;
				c.Gold = gold;
				c.GoldAdd = 0;
				c.UserName = username;
				c.IsChickenBet = false;
				c.RealName = realname;
				
				c.Avatar = avatar;
				c.Sex = sex;
				c.Level = level;
				c.TitleId = titleId;
				c.ExpNext = expNext;
				c.ExpPrev = expPrev;
				c.CountryCode = countryCode;
				c.Title = title;
				c.IsWantBanker = false;
				if (isOwner == 1) {
					CGlobal.GameLogic.Owner = c;
				}
				if (banker == 1) {
					c.IsBanker = true;
				}else {
					c.IsBanker = false;
				}
				
				// Matching the lobby client id marks this entry as GameLogic.Me, which
				// RequestGameChat later reads for the sender id.
				if (c.ClientId == CLobby.Instance.Me.ClientId) {
					CGlobal.GameLogic.Me = c;
				}

				if (GamePlayController.Instance != null) {
					GamePlayController.Instance.UpdateInGameClient(c);
				}

			}

		}

	}
	
	/// <summary>
	/// Spectators are never added to the client list, because only isViewer 0 reaches
	/// AddGameClient, so the local spectator is handled by id before the lookup. Whether the local
	/// player is a spectator or a seated client, leaving returns the stage to lobby, shows the
	/// lobby, destroys the logic and clears CGlobal.GameLogic. After that, unmatched packets are no
	/// longer forwarded.
	/// </summary>
	public void ProcessGameClientLeft (CPacket Packet){
		int clientId = Packet.ReadIntAt(0);
		if (CGlobal.GameLogic.IsViewer && clientId == CLobby.Instance.Me.ClientId) {
			CGlobal.ClientStage = CCommon.CS_LOBBY;
			CGui.Instance.ShowLobby();
			CGlobal.GameLogic.Destroy();
			CGlobal.GameLogic = null;
		return;
		}
		CGameClient c = CGlobal.GameLogic.GetGameClientById (clientId);
		// An id with no entry, such as another spectator, is ignored.
		if (c == null) {
			return;
		}
		if (c == CGlobal.GameLogic.Me) {
			CGlobal.ClientStage = CCommon.CS_LOBBY;
			CGui.Instance.ShowLobby();
			CGlobal.GameLogic.Destroy ();
			CGlobal.GameLogic = null;
			return;
		}
		// The seat is taken from the client's chair before removal and then used to hide that
		// seat's display.
		int seat = CGlobal.GameLogic.GetSeatByChair (c.Chair);
		CGlobal.GameLogic.RemoveGameClient (clientId);
		CGui.Instance.HideInGameClient (seat);
	}
	
	/// <summary>
	/// Reply to a join. Every field is read before the error check, and IsLock is present only
	/// outside tournament mode, so the layout differs by mode. An err of 1 or 2 has its own popup,
	/// any other non-zero value shows a general one, and only 0 enters the game.
	/// </summary>
	public void ProcessJoinGameResult (CPacket Packet){
		int err = Packet.ReadIntAt(0);
		int appId = Packet.ReadInt();
		int channelId = Packet.ReadInt();
		int gameId = Packet.ReadInt() ;
		int gameMode = Packet.ReadInt();
		int gameStage = Packet.ReadInt();
		int gameTime = Packet.ReadInt();
		double gold = Packet.ReadDouble();
		int chickenBet = Packet.ReadInt();
		int numChicken = Packet.ReadInt();
		int IsLock = 0;
		if(!CGlobal.IsTournament){
			IsLock = Packet.ReadInt();
		}
		if (err == 1) {
			CGui.Instance.ShowPopupOk ("Phòng chơi đã đầy!");
			return;
		}

		if (err == 2) {
			CGui.Instance.ShowPopupOk ("Phòng này đang chơi!");
			return;
		}
		if (err != 0) {
			CGui.Instance.ShowPopupOk ("Không thể vào phòng!");
			return;
		}

		// From here on, packets with no case in OnReceive go to this new logic.
		CGlobal.ClientStage = CCommon.CS_IN_GAME;
		CGlobal.GameLogic = CreateLogic(appId);
		CGlobal.GameLogic.Create (appId, gameMode, gold, chickenBet, numChicken);
		CGlobal.GameLogic.GameId = gameId;
		CGlobal.GameLogic.GameStage = gameStage;
		
		CGlobal.GameLogic.ChickenBet = chickenBet;
		CGlobal.GameLogic.NumChicken = numChicken;
		CGlobal.GameLogic.IsLock = IsLock;
		CGui.Instance.ShowInGame ();
		CGui.Instance.UpdateInGameInfo ();
	}

	/// <summary>
	/// Maps an app id to its game logic. Only the caro id is recognised; every other id gives null.
	/// </summary>
	CGameLogic CreateLogic (int AppId) {
		if (AppId == CCommon.APP_CARO) {
				return new CCaroGame ();
		}
		
		return null;
	}
	
	/// <summary>
	/// Shows a popup for known error ids. Only the not-enough-money case carries an extra field, a
	/// double. ErrTableNotReady and unlisted ids do nothing.
	/// </summary>
	public void ProcessNotifyError (CPacket Packet){
		
		int errId = Packet.ReadIntAt(0);
		switch(errId) {
		case CCommon.ERROR_NOT_ENOUGH_BET_MONEY:
			string alertText;
			double gold = Packet.ReadDouble();
			// A ReceiveGift of 0 chooses the longer message with a second line; any other value
			// gives the short one.
			if(CLobby.Instance.Me.ReceiveGift == 0){
				alertText = "Không đủ Xu để chơi. Vui lòng nạp thêm Xu\nBạn còn 1 lần quay số may mắn trong ngày";
			}else {
				alertText = "Không đủ Xu để chơi. Vui lòng nạp thêm Xu";
			}
			CGui.Instance.ShowPopupOk(alertText);
			break;
		// alertText is declared in the first case, and in C# that declaration is in scope for the
		// whole switch block, so the later cases only assign it.
		case CCommon.ERROR_WRONG_PASSWOR:
			 alertText = "Bạn nhập sai mật khẩu";
			CGui.Instance.ShowPopupOk(alertText);
			break;
		case CCommon.ERROR_TABLE_IS_FULL:
			 alertText = "Bàn chơi đã đầy";
			CGui.Instance.ShowPopupOk(alertText);
			break;
		case CCommon.ERROR_TABLE_NOT_FOUND:
			 alertText = "Bàn chơi đã đầy hoặc bạn không đủ Xu để vào bàn chơi nào.";
			CGui.Instance.ShowPopupOk(alertText);
			break;
		case CCommon.ERROR_FRIEND_LIST_FULL:
			CGui.Instance.ShowPopupOk("Danh sách bạn bè đã đầy. Bạn không thể kết bạn thêm.");
			break;
		case CCommon.ERROR_ADD_MYSELF:
			CGui.Instance.ShowPopupOk("Bạn không được phép kết bạn với chính mình.");
			break;
		case CCommon.ERROR_FRIEND_EXIST:
			CGui.Instance.ShowPopupOk("Người bạn muốn kết bạn đã có trong danh sách bạn bè.");
			break;
		case CErrorType.ErrTableNotReady:
			break;
		}
	}
	
	/// <summary>
	/// Reply to RequestLobbyInfo. A value of 0 opens the create-game screen and starts its wait
	/// timer with gameTime; 1 and 2 show popups; any other value does nothing.
	/// </summary>
	public void ProcessLobbyInfo (CPacket Packet){
		int err = Packet.ReadIntAt(0);
		int gameTime = Packet.ReadInt();
		switch (err) {
		case 1:
			CGui.Instance.ShowPopupOk ("Not enough stars") ;
			break;
		case 2:
			CGui.Instance.ShowPopupOk ("Locked");
			break;
		case 0:
			CGui.Instance.ShowCreateGame ();
			CreateGameController.Instance.StartTimeWait(gameTime);
			break;
		}
	}
	public void RequestUserLobby(bool IsInvite) {
	}
	
	/// <summary>
	/// Reply to RequestChannelInfo. When n is positive, the channel list is cleared and rebuilt,
	/// and each channel records its position i as Index. When n is 0 the old list is kept. In both
	/// cases the waiting popup is hidden and the lobby is refreshed.
	/// </summary>
	public void ProcessChannelInfo (CPacket Packet) {
		int n = Packet.ReadIntAt(0);
		
		if (n > 0) {
			CLobby.Instance.ClearChannelList();
			for (int i = 0; i < n; i++) {
				CChannel c = new CChannel();
				c.Id = Packet.ReadInt();
				c.Type = Packet.ReadInt();
				c.ClientCount = Packet.ReadInt();
				c.MinGoldBet = Packet.ReadDouble();
				c.MaxGoldBet = Packet.ReadDouble();
				c.MinToPlay = Packet.ReadDouble();
				c.Index = i;
				c.IsTitle = false;
				c.LevelUnlock = Packet.ReadInt();
				c.Name = Packet.ReadString(30);
				CLobby.Instance.AddChannel(c);
			}
		}
		CGui.Instance.Popups.transform.Find("PopupWaiting").gameObject.SetActive(false);
		CreateProfile.instance.startWelcomeScreen = false;
		LobbyController.Instance.UpdateChannelList();
		LobbyController.Instance.UpdateProfile();
	}
	
	public void RequestArchiementInfo (string UserName){
		
	}

	public void RequestSexEdit (){

	}
	
	public void RequestUserInfo (string UserName){
		
	}
	/// <summary>
	/// Lobby chat: sender id, 30-byte real name, then the text. The text width is its UTF-8 byte
	/// count plus one, so "héllo" (6 bytes in UTF-8) is written with width 7.
	/// </summary>
	public void RequestMessageChat (string Text) {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.MessageChat);
		Packet.WriteInt(CLobby.Instance.Me.ClientId);
		Packet.WriteString(CLobby.Instance.Me.RealName, 30);
		Packet.WriteString(Text, System.Text.Encoding.UTF8.GetByteCount(Text)+1);
		
		CSocket.Instance.Send(Packet);
	}
	/// <summary>
	/// The text width is the packet length minus the 30-byte name and 8 more, so a Length of 100
	/// reads 62 bytes. Every chat message raises CountMail by one.
	/// </summary>
	public void ProcessMessageChat (CPacket Packet){
		int clientId = Packet.ReadIntAt(0) ;
		string clientName = Packet.ReadString (30) ;
		string text = Packet.ReadString(Packet.Length - 30 - 8 );
		CLobby.Instance.Me.CountMail++;
		CGui.Instance.OnMessageChat (clientId, clientName, text);
	}
	
	public void ProcessChampionList (CPacket Packet) {
		
	}
	
	public void RequestInvite (int AccountId, int AppId){
		
	}
	public void ProcessBroadcast (CPacket Packet) {
	}

	public void ProcessRegister (CPacket Packet){
		
	}

	/// <summary>
	/// Reply to RequestAutoRegister. On 0, the returned credentials are saved in PlayerPrefs and on
	/// the socket, and a login request is sent at once. Any other value closes the socket and only
	/// logs.
	/// </summary>
	public void ProcessAutoRegister (CPacket Packet){
			int err = Packet.ReadIntAt(0);
			string UserName = Packet.ReadString(CCommon.MAX_USERNAME_LENGTH);
			string Password = Packet.ReadString(CCommon.MAX_PASSWORD_LENGTH);
			CCommon.Log("UserName = "+UserName);
			
			string alert_text = "Lỗi đăng ký";
			switch (err) {
			case 0:
				PlayerPrefs.SetString("UserName",UserName);
				PlayerPrefs.SetString("Password",Password);
				// A later reconnect (Retry) logs this account in instead of registering anew.
				CSocket.Instance.ConnectType = CSocket.CT_LOGIN;
				CSocket.Instance.UserName = UserName;
				CSocket.Instance.Password = Password;

				Instance.RequestLogin(UserName,Password);
				break;
			default:
				CSocket.Instance.Close();
				
				CCommon.Log(alert_text);
				break;
			}
	 }

	/// <summary>
	/// Handles the login reply. The common fields come first, then a tail whose layout depends on
	/// CGlobal.IsTournament. Outside a tournament the tail holds coin, balance, contact, profile
	/// and VIP fields; inside one it holds only email, phone, round, stage and coin. Values a mode
	/// does not send keep their defaults, for example Sex -1 and an empty Address in tournament
	/// mode.
	/// </summary>
	public void ProcessLoginResult (CPacket Packet) {
		int Err = Packet.ReadIntAt(0);
		int ClientId = Packet.ReadInt();
		int AccountId = Packet.ReadInt();
		
		int Level = Packet.ReadInt();
		int Exp = Packet.ReadInt();
		int Ranking = Packet.ReadInt();
		double Gold = Packet.ReadDouble();
		string UserName = Packet.ReadString(CCommon.MAX_USERNAME_LENGTH);
		string CountryCodeTmp = Packet.ReadString(10);
		double Xu = Packet.ReadDouble();
		string RealName = Packet.ReadString(30);
		int VipId = Packet.ReadInt();
		
		double SafeBalance = Packet.ReadDouble();
		int CCU = Packet.ReadInt();
		int ReviceGift = Packet.ReadInt();
		string Avatar = Packet.ReadString(256);
		int AvatarId = Packet.ReadInt();
		double Coin = 0;
		string Email = string.Empty;
		string MobileNumber = string.Empty;
		int Round = 0;
		int TournamentStage = 0;
		string Address = string.Empty;
		int Sex = -1;
		string Birthday = string.Empty;
		int RenameCount = 0;
		string CountryCode = string.Empty;
		int VipLevel = -1;
		int ExpireVip = -1;
		if (!CGlobal.IsTournament) {
			Coin = Packet.ReadDouble();
			SafeBalance = Packet.ReadDouble();
			Email = Packet.ReadString(200);
			MobileNumber = Packet.ReadString(CCommon.MAX_MOBILE_NUMBER_LENGTH);
			Address = Packet.ReadString (CCommon.MAX_ADDRESS_LENGTH);
			int Sextmp = Packet.ReadInt();
			Sex = Packet.ReadInt();
			Birthday = Packet.ReadString(20);
			RenameCount = Packet.ReadInt();
			VipLevel = Packet.ReadInt();
			ExpireVip = Packet.ReadInt();
			CountryCode = Packet.ReadString(10);
		}
		else {
			
			Email = Packet.ReadString(200);
			MobileNumber = Packet.ReadString(CCommon.MAX_MOBILE_NUMBER_LENGTH);
			Round = Packet.ReadInt();
			TournamentStage = Packet.ReadInt();
			Coin = Packet.ReadDouble();
			
		}
		
		// On success the lobby data is reset and then filled from the reply. The title fields come
		// after the mode tail and are read only in this case.
		switch (Err) {
		case CLoginResultCode.Success:
			CLobby.Instance.ResetData ();
			CLobby.Instance.Me.ClientId = ClientId;
			CLobby.Instance.Me.UserName = UserName;
			CLobby.Instance.Me.RealName = RealName;
			CLobby.Instance.Me.AccountId = AccountId;
			CLobby.Instance.Me.Gold = Gold;
			CLobby.Instance.Me.Exp = Exp;
			CLobby.Instance.Me.Level = Level;
			CLobby.Instance.Me.Xu = Xu;
			CLobby.Instance.Me.Ranking = Ranking;
			CLobby.Instance.Me.ReceiveGift = ReviceGift;
			CLobby.Instance.Me.Avatar = Avatar;
			CLobby.Instance.Me.AvatarId = AvatarId;
			CLobby.Instance.CCU = CCU;
			CLobby.Instance.Me.Coin = Coin;
			CLobby.Instance.Me.Email = Email;
			CLobby.Instance.Me.MobileNumber = MobileNumber;
			CLobby.Instance.Me.Round = Round;
			CLobby.Instance.Me.TournamentStage = TournamentStage;
			CLobby.Instance.Me.Address = Address;
			CLobby.Instance.Me.Sex = Sex;
			CLobby.Instance.Me.Birthday = Birthday;
			CLobby.Instance.Me.RenameCount = RenameCount;
			CLobby.Instance.Me.CountryCode = CountryCode;
			
			int TitleId = Packet.ReadInt();
			int ExpNext = Packet.ReadInt();
			string TitleName = Packet.ReadString(30);
			int ExpPre = Packet.ReadInt();
			
			CLobby.Instance.Me.TitleId = TitleId;
			CLobby.Instance.Me.ExpNext = ExpNext;
			CLobby.Instance.Me.TitleName = TitleName;
			CLobby.Instance.Me.ExpPre = ExpPre;
			CGlobal.ClientStage = CCommon.CS_LOBBY;
			// Both modes show the main screen; tournament mode also opens the tournament lobby.
			if (!CGlobal.IsTournament) {
				CGui.Instance.ShowMain();
				
			}else {
				CGui.Instance.ShowMain();
				CGui.Instance.ShowLobbyTournament();
			}
			
			break;
		// A duplicate login sets IsFirstLogin and returns to the before-login stage and login
		// screen. Every failure case closes the socket before showing its popup.
		case CLoginResultCode.ErrDuplicateLogin:
			CGlobal.IsFirstLogin = true;
			CGlobal.ClientStage = CCommon.CS_BEFORE_LOGIN;
			CSocket.Instance.Close ();
			CGui.Instance.ShowLogin();
			CGui.Instance.ShowPopupOk("Tài khoản này đang chơi game\nKiểm tra và thử lại");
			
			break;
		case CLoginResultCode.ErrEmailAccountNotFound:
			CSocket.Instance.Close ();
			CGui.Instance.ShowPopupOk("Sai tên đăng nhập hoặc mật khẩu");
			break;
		case CLoginResultCode.ErrAccountLocked:
			CSocket.Instance.Close ();
			CGui.Instance.ShowPopupOk("Tài khoản bị khóa do vi phạm chính sách trong game. Vui lòng liên hệ hotline để được hỗ trợ");
			break;
			
		default:
			CSocket.Instance.Close ();
			CGui.Instance.ShowPopupOk("Đăng nhập không thành công");
			break;
		}
	}

	/// <summary>
	/// Fields are written at fixed widths in this order: username, password, platform, the constant
	/// 1, version, device id and device name. ProcessAutoRegister calls this right after a
	/// successful auto-registration.
	/// </summary>
	public void RequestLogin (string UserName, string Password){
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.Login);
		Packet.WriteString(UserName, CCommon.MAX_USERNAME_LENGTH);
		Packet.WriteString(Password, CCommon.MAX_PASSWORD_LENGTH);
		Packet.WriteString(CCommon.PLATFORM, 10); // Device
		Packet.WriteInt (1); // No
		Packet.WriteString(CCommon.VERSION, CCommon.MAX_VERSION_LENGTH); // Version
		Packet.WriteString(CGlobal.DeviceId, 50);
		Packet.WriteString(CGlobal.DeviceName, 50);
		
		CSocket.Instance.Send(Packet);
	}
	
	public void RequestRegister (string UserName, string Password){
		
	}

	/// <summary>
	/// Uses the same device tail as RequestLogin but sends no credentials; the answer is handled by
	/// ProcessAutoRegister.
	/// </summary>
	public void RequestAutoRegister () {

		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.AutoRegister);
		Packet.WriteString(CCommon.PLATFORM, 10); //Device
		Packet.WriteInt (1); // No
		Packet.WriteString(CCommon.VERSION, CCommon.MAX_VERSION_LENGTH); // Version
		Packet.WriteString(CGlobal.DeviceId, 50);
		Packet.WriteString(CGlobal.DeviceName, 50);
		CSocket.Instance.Send(Packet);
	}
	
	/// <summary>
	/// Sends the chosen channel id; ProcessLobbyInfo decides from the reply whether the create-game
	/// screen opens.
	/// </summary>
	public void RequestLobbyInfo (int ChannelId) {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.LobbyInfo);
		Packet.WriteInt(ChannelId);
		
		CSocket.Instance.Send(Packet);
	}

	public void RequestJoinGame (int GameId, string Password) {
	}
	
	/// <summary>
	/// Header only; the packet carries no fields.
	/// </summary>
	public void RequestQuitGame () {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.QuitGame);
		CSocket.Instance.Send(Packet);
	}

	/// <summary>
	/// Header only, like RequestQuitGame.
	/// </summary>
	public void RequestContinueGame () {
		
		CPacket Packet = new CPacket();
		
		Packet.Create(CPacketId.ContinueGame );
		
		CSocket.Instance.Send(Packet);
	}

	/// <summary>
	/// Reads CGlobal.GameLogic.Me, so it needs a joined game in which ProcessGameClientJoin has set
	/// Me. ProcessGameChat reads the text back using the full packet length as its width.
	/// </summary>
	public void RequestGameChat (string Text) {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.GameChat);
		Packet.WriteInt(CGlobal.GameLogic.Me.ClientId);
		Packet.WriteString(Text, System.Text.Encoding.UTF8.GetByteCount(Text)+1);
	
		CSocket.Instance.Send(Packet);
	}
	public void RequestLockTable (string Password) {
		
	}

	public void RequestKick (int ClientId){
		
	}

	public void RequestAddFriend (int ClientId) {
		
	}

	public void RequestAcceptFriend (int FriendId, int Accept) {
		
	}
	/// <summary>
	/// Sends the token at 512 bytes, followed by the same device tail as RequestLogin.
	/// </summary>
	public void RequestLoginFB(string UserID, string Email, string Token) {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.LoginFB);
		Packet.WriteString(Token, 512);
		Packet.WriteString(CCommon.PLATFORM, 10); // Device
		Packet.WriteInt (1); // No
		Packet.WriteString(CCommon.VERSION, CCommon.MAX_VERSION_LENGTH); // Version
		Packet.WriteString(CGlobal.DeviceId, 50);
		Packet.WriteString(CGlobal.DeviceName, 50);
		CSocket.Instance.Send(Packet);
	}
	public void RequestUserList () {
		
	}

	public void RequestCardCharging (string CardType, string CardCode, string CardSeries, int XuCoin){
		
	}

	public void RequestExchange (double CoinEx) {
		
	}
	/// <summary>
	/// Header only; the result arrives in ProcessFreeXu, where 1 means success.
	/// </summary>
	public void RequestFreeXu () {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.FreeXu);
		CSocket.Instance.Send(Packet);
	}
	public void RequestCreateGame (int GameMode, string Password, int AppId, int ChannelId, int GameId, double GoldBet) {
		
	}

	public void RequestFriendList(bool IsInvite) {
	}

	public void RequestChargingInfo () {
		
	}
	
	/// <summary>
	/// The type is echoed back in the reply; ProcessTopUsers treats 0 as the world list and
	/// anything else as the country list.
	/// </summary>
	public void RequestTopUsers (int Type) {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.TopUsers);
		Packet.WriteInt(Type);
		
		CSocket.Instance.Send(Packet);
	}
	public void RequestUpdateGold (double Gold) {
		
	}
	public void RequestSign() {}
	public void RequestOnlineList () {
		
	}

	public void RequestEventList() {
		
	}

	public void RequestEventContent(int Id) {
		
	}

	public void RequestRankingList () {
		
	}

	public void RequestRenameInfo () {

	}
	
	public void RequestSendXu (int AccountId, double Xu) {
		
	}

	/// <summary>
	/// The name is sent at 30 bytes, the same width ProcessRename reads back.
	/// </summary>
	public void RequestRename(string RealName) {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.Rename);
		Packet.WriteString(RealName, 30);
		CSocket.Instance.Send(Packet);
	}

	public void RequestReBirthday (int Day, int Mon, int Year) {
		
	}

	public void RequestReEmail (string Email) {
		
	}

	public void RequestRePhone (string Phone) {
		
	}

	public void RequestChangePassword (string OldPass, string NewPass) {
		
	}

	public void RequestUpdateUserInfo (string Phone, string Email, string Address){

	}
	
	public void RequestRemoveFriend (int AccountId){
		
	}
	/// <summary>
	/// Always asks for the caro app's channels; ProcessChannelInfo rebuilds the list from the
	/// reply.
	/// </summary>
	public void RequestChannelInfo () {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.ChannelInfo);
		Packet.WriteInt(CCommon.APP_CARO);
		
		CSocket.Instance.Send(Packet);
	}
	/// <summary>
	/// Sends the caro app id, which ProcessUserDetailInfo reads back as its first field.
	/// </summary>
	public void RequestUserDetailInfo() {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.UserDetailInfo);
		Packet.WriteInt(CCommon.APP_CARO);
		CSocket.Instance.Send(Packet);
	}
	/// <summary>
	/// ProcessRecentGames handles the reply and shows the placeholder when the count is 0.
	/// </summary>
	public void RequestRecentGames() {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.RecentGames);
		Packet.WriteInt(CCommon.APP_CARO);
		CSocket.Instance.Send(Packet);
	}
	/// <summary>
	/// ProcessCancelPlay handles the reply without reading it.
	/// </summary>
	public void RequestCancelPlay() {
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.CancelPlay);
		CSocket.Instance.Send(Packet);
	}
	/// <summary>
	/// ProcessQuestList stores the echoed type in QuestController.typeQuest.
	/// </summary>
	public void RequestQuestList(int Type){
		CPacket Packet = new CPacket();
		Packet.Create(CPacketId.QuestList);
		Packet.WriteInt(Type);
		CSocket.Instance.Send(Packet);
	}

}
