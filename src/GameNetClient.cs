/*
 * Keeps a client-side copy of one player's game state and exchanges request and response packets
 * with the game server. Each Request method builds a packet and either sends it without waiting or
 * passes it to the RequestAsync coroutine. RequestAsync reconnects through the gateway when
 * needed, registers a callback under the protocol id and waits for the reply. Handlers registered
 * in the constructor read replies, in the server's field order, into the player data fields and
 * store the outcome in m_lastNetResult; PostProcessReceivePacket then hands that outcome to the
 * pending callback and removes it. OnUpdate drives the coroutines, the keep-alive and the heart
 * refresh, and m_state tracks connection and login progress.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VallaDor;

public class GameNetClient : NetClient
{
    /// <summary>
    /// Callback run when a reply arrives for a request sent through RequestAsync; it receives
    /// whatever m_lastNetResult holds when PostProcessReceivePacket runs for that protocol id.
    /// </summary>
    public delegate void RequestDelegate(Server.NetErrorDefine netErrorDefine);
    /// <summary>
    /// Hook for progress text during connection and login; every call site checks it for null
    /// first, so leaving it unset only silences the messages.
    /// </summary>
    public delegate void ShowNetworkMessage(string message);
    /// <summary>
    /// Game server endpoint used by Connect(); the constructor resolves it and SetServerIP can
    /// replace it before the next connection.
    /// </summary>
    IPEndPoint m_serverIP;
    /// <summary>
    /// Tick count of the last keep-alive send; OnActivate resets it and OnUpdate compares it
    /// against the current time to space CHECK_ALIVE packets.
    /// </summary>
    long m_lastSendAlivePacketTick;
    /// <summary>
    /// Play session id from a successful GAME_START; RequestLogin sends it back to the server, and
    /// logout or withdrawal resets it to Guid.Empty.
    /// </summary>
    Guid m_playGuid;
    public ShowNetworkMessage m_showNetworkMessage = null;
    /// <summary>
    /// Outcome of the most recently handled reply, shared between the packet handlers (writers) and
    /// PostProcessReceivePacket (reader); a handler that does not assign it leaves the previous
    /// value for the waiting callback.
    /// </summary>
    Server.NetErrorDefine m_lastNetResult;
    /// <summary>
    /// Coroutine runner for every RequestAsync and ConnectAllAsync sequence; it advances only when
    /// OnUpdate calls its Update, so no request progresses unless OnUpdate is driven.
    /// </summary>
    private VallaDor.Coroutines m_coroutines;
    /// <summary>
    /// Set by RequestAsync2 only after a reply has cleared the pending entry while still connected;
    /// RequestAsync resets it before each attempt and reads it to decide success.
    /// </summary>
    public bool m_isReceiveResponse = false;
    /// <summary>
    /// Set while ConnectAllAsync is reconnecting and cleared by RequestAsync after its reconnect
    /// loop; while it is true, further RequestAsync calls end at once without sending.
    /// </summary>
    bool m_isTryAsyncConnect = false;
    /// <summary>
    /// Connection and login progress: Connect sets CONNECTING, RequestLogin sets GETINFO, OnLogin
    /// or OnPetInfo set COMPLETE, and a failed login or a drop during CONNECTING or GETINFO sets
    /// ERROR.
    /// </summary>
    public enum State
    {
        ERROR = -1,
        WAIT = 0,
        CONNECTING = 1,
        GETINFO = 2,
        COMPLETE = 3,
    }
    public State m_state { get; protected set;}
    /// <summary>
    /// Pending responses keyed by protocol id, so at most one request per id can wait at a time;
    /// AddRequest refuses a duplicate and PostProcessReceivePacket removes the entry when the reply
    /// arrives.
    /// </summary>
    public Dictionary<ushort, RequestDelegate> m_requestDelegateList{ get; set; }
    public bool m_isIOSReview{ get; set; }
    public bool m_isAndroidReview { get; set; }
    public IPEndPoint m_iosReviewIPEndPoint { get; set; }
    public Server.PlayerInfo m_playerInfo { get; protected set; }
    public Server.Friends m_friends { get; protected set; }
    public Server.GuardianAngels m_guardianAngels { get; protected set; }
    public Server.Characters m_characters { get; protected set; }
    public Server.Pets m_pets { get; protected set; }
    public Server.Items m_items { get; protected set; }
    public Server.Jewelrys m_jewelrys { get; protected set; }
    public Server.Missions m_missions { get; protected set; }
    public Server.Boosts m_boosts { get; protected set; }
    public Server.InviteEventData m_inviteEventData { get; protected set; }
    public Server.LastWeekRankInfo m_lastWeekRankInfo { get; protected set; }
    public Server.GambleData m_gamble { get; protected set; }
    public Server.EventInfos m_eventInfos { get; protected set; }
    public Server.Attend m_attend { get; protected set; }
    public Server.UserCash m_userCash { get; protected set; }
    public Server.UserCashRemain m_userCashRemain { get; protected set; }
    public Server.UserBuy m_userBuy { get; protected set; }
    public Server.Mails m_mails { get; protected set; }
    /// <summary>
    /// m_receivedMails is set by OnReadMail; m_receivedLoginInfo is set once the first full login
    /// finishes, and it makes later logins skip waiting for the info packets.
    /// </summary>
    public bool m_receivedMails { get; set; }
    public bool m_receivedLoginInfo { get; protected set; }
    /// <summary>
    /// Three reward slots filled by OnGameResultPresent; m_receivedPresentInfo turns true only
    /// after all three have been read.
    /// </summary>
    public Server.PresentInfo[] m_presentInfo { get; set; }
    public bool m_receivedPresentInfo { get; set; }
	public bool m_receivedDisplayText { get; set; }
    public Server.RelayRunInfo m_relayRunInfo { get; set; }
    public bool m_isBlocked { get; set; }
    /// <summary>
    /// Per-request options, passed by value into each coroutine; a retry receives the copy whose
    /// m_reconnectCount was already incremented, so the count grows across the chain of retries.
    /// </summary>
    public struct RequestInfo
    {
        public RequestDelegate m_responseFunction;
        public bool m_showMessageAtFail;
        public bool m_showLoading;
        public int m_reconnectCount;

        /// <summary>
        /// Defaults mean an error message on failure, a loading panel and a zero retry count;
        /// passing a null responseFunction means no pending entry is registered, so the wait ends
        /// almost at once.
        /// </summary>
        public RequestInfo(RequestDelegate responseFunction, bool showMessageAtFail = true, bool showLoading = true)
        {
            m_responseFunction = responseFunction;
            m_showMessageAtFail = showMessageAtFail;
            m_showLoading = showLoading;
            m_reconnectCount = 0;
        }
    }

    /// <summary>
    /// Starts in WAIT with empty collections and all received flags false, resolves the server
    /// endpoint, then maps every handled protocol id to its reply handler.
    /// </summary>
    public GameNetClient()
    {
        m_isBlocked = false;
        m_state = State.WAIT;
        m_isIOSReview = false;
        m_isAndroidReview = false;
        m_requestDelegateList = new Dictionary<ushort,RequestDelegate>();
        m_playerInfo = new Server.PlayerInfo();
        m_friends = new Server.Friends();
        m_characters = new Server.Characters();
        m_guardianAngels = new Server.GuardianAngels();
        m_pets = new Server.Pets();
        m_items = new Server.Items();
        m_jewelrys = new Server.Jewelrys();
        m_missions = new Server.Missions();
        m_boosts = new Server.Boosts();
        m_mails = new Server.Mails();
        m_inviteEventData = new Server.InviteEventData();
        m_relayRunInfo = new Server.RelayRunInfo();
        m_lastWeekRankInfo = new Server.LastWeekRankInfo();
        m_gamble = new Server.GambleData();
        m_eventInfos = new Server.EventInfos();
        m_attend = new Server.Attend();
        m_userCash = new Server.UserCash();
        m_userCashRemain = new Server.UserCashRemain();
        m_userBuy = new Server.UserBuy();
        m_coroutines = new Coroutines();
        // The array always holds exactly three PresentInfo objects, because OnGameResultPresent
        // reads into indexes 0, 1 and 2 in place rather than replacing them.
        m_presentInfo = new Server.PresentInfo[3];
        for (int i = 0; i < m_presentInfo.Length; ++i)
        {
            m_presentInfo[i] = new Server.PresentInfo();
        }
        m_receivedMails = false;
        m_receivedLoginInfo = false;
        m_receivedPresentInfo = false;
        m_receivedDisplayText = false;
        m_playGuid = Guid.Empty;
        m_lastNetResult = Server.NetErrorDefine.Success;
        try
        {
            // Resolves the host name stored under ServerHost in PlayerPrefs and takes the first
            // address it returns; the port is fixed at 20002 on both paths.
            var host = Dns.GetHostByName(PlayerPrefs.GetString("ServerHost", "login.game.example"));
            m_serverIP = new IPEndPoint(host.AddressList[0], 20002); //빌더에서 로그인 서버 서버 IP로 변경
        }
        catch (Exception err)
        {
            Debug.Log(err);
            // If name resolution throws, the same PlayerPrefs key is parsed as a literal IP
            // address instead, with its own default; a stored value that is neither resolvable nor
            // an IP throws here.
            m_serverIP = new IPEndPoint(IPAddress.Parse(PlayerPrefs.GetString("ServerHost", "203.0.113.10")), 20002);
        }

        // 프로토콜별 함수 설정
        RegisterPacketProcessFunction((ushort)GameClientProtocol.LOGIN, OnLogin);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.LOGIN_IN_GAME, OnLoginInGame);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.REGISTER_NICKNAME, OnNickname);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CHECK_ALIVE, OnCheckAlive);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.LOGOUT, OnLogout);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.WITHDRAW, OnWithDraw);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.USER_INFO, OnUserInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_INFO, OnFriendInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_LIST, OnFriendList);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.RECOMMAND_FRIEND_INFO, OnFriendRecommandInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_RECOMMAND, OnFriendRecommand);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_INSERT, OnFriendInsert);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_DELETE, OnFriendDelete);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_SEARCH, OnFriendSearch);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_INFO, OnJewelryInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.MISSION_INFO, OnMissionInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.BOOST_INFO, OnBoostInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.GUARDIANANGEL_INFO, OnGuardianAngelInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CHARACTER_INFO, OnCharacterInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.PET_INFO, OnPetInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.GAMBLE_INFO, OnGambleInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.LAST_GAME_PLAY, OnLastGamePlay);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.EVENT_INFO, OnEventInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.EVENT_DATA, OnEventData);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.EVENT_CHANGE, OnEventChange);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.ATTEND_INFO, OnAttendInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.ATTEND, OnAttend);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.STAMINA_LEVELUP, OnStaminaLevelUp);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FOOD_LEVELUP, OnFoodLevelUp);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FEVER_LEVELUP, OnFeverLevelUp);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.GAME_START, OnGameStart);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.GAME_RESULT, OnGameResult);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.GAME_BOAST, OnGameBoast);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.GAME_RESULT_PRESENT, OnGameResultPresent);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CHARACTER_BUY, OnCharacterBuy);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CHARACTER_NAME, OnCharacterName);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CHARACTER_LEVELUP, OnCharacterLevelUp);
		RegisterPacketProcessFunction((ushort)GameClientProtocol.PET_GAMBLE, OnPetGamble);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.PET_LEVELUP, OnPetLevelUp);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.PET_MIX, OnPetMix);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.PET_LIMITEDBUY, OnPetLimitedBuy);
		RegisterPacketProcessFunction((ushort)GameClientProtocol.DISPLAYBOARD_REGISTER, OnDisplayBoardRegister);
		RegisterPacketProcessFunction((ushort)GameClientProtocol.DISPLAYBOARD_INFO, OnDisplayBoardInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.GIVE_PRESENT, OnGivePresent);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.GIVE_HEART, OnGiveHeart);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.MAIL_INFO, OnMailInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.READ_MAIL, OnReadMail);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.READ_ALL_MAIL, OnReadAllMail);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.COIN_BUY, OnCoinBuy);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.HEART_BUY, OnHeartBuy);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CASH_BUY, OnCashBuy);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CASH_REMAIN, OnCashRemain);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.RECEIVEHEART, OnReceiveHeart);
		RegisterPacketProcessFunction((ushort)GameClientProtocol.INVITE_EVENT_INFO, OnInviteEventInfo);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.INVITE_EVENT, OnInviteEvent);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.BOOSTBUY, OnBoostBuy);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.BOOSTUSE, OnBoostUse);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.PRESENT_GAMBLE, OnPresentGamble);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.MISSION_ACTION, OnMissionAction);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_SLOT_BUY, OnJewelrySlotBuy);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_LEVELUP, OnJewelryLevelUp);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_SLOT_EQUIP, OnJewelrySlotEquip);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_INVENTORY_BUY, OnJewelryInventoryBuy);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_MIX, OnJewelryMix);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_GAMBLE, OnJewelryGamble);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_LIMITEDBUY, OnJewelryLimitedBuy);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.REGISTER_FACEBOOK_ACCOUNT, OnRegisterFacebookAccount);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.USE_EVENT_CHARACTER_GAMESTART, OnUseEventCharacterGameStart);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.SHAKE_INSERT, OnShakeInsert);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.SHAKE_LIST, OnShakeList);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_REQUEST, OnFriendRequest);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_COMPLETE, OnFriendComplete);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.FRIEND_RESPONSE, OnFriendResponse);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.EVENT_REWARD, OnEventReward);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CASH_SHOP, OnCashShop);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CASH_DATA, OnCashData);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CASH_PLATFORM_DATA, OnCashPlatformData);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.COIN_SHOP, OnCoinShop);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.COIN_DATA, OnCoinData);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.HEART_SHOP, OnHeartShop);
        RegisterPacketProcessFunction((ushort)GameClientProtocol.HEART_DATA, OnHeartData); 
        RegisterPacketProcessFunction((ushort)GameClientProtocol.BOOST_DATA, OnBoostData); 
        RegisterPacketProcessFunction((ushort)GameClientProtocol.CHAR_DATA, OnCharData); 
        RegisterPacketProcessFunction((ushort)GameClientProtocol.JEWELRY_DATA, OnJewelryData); 
        RegisterPacketProcessFunction((ushort)GameClientProtocol.PET_DATA, OnPetData); 
    }

    /// <summary>
    /// Sends no payload beyond the id; OnStaminaLevelUp applies the reply, and the callback in
    /// requestInfo receives its result.
    /// </summary>
    public void RequestStaminaLevelUp(RequestInfo requestInfo)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.STAMINA_LEVELUP);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Same pattern as the stamina request; the reply is handled by OnFoodLevelUp.
    /// </summary>
    public void RequestFoodLevelUp(RequestInfo requestInfo)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.FOOD_LEVELUP);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Same pattern as the stamina request; the reply is handled by OnFeverLevelUp.
    /// </summary>
    public void RequestFeverLevelUp(RequestInfo requestInfo)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.FEVER_LEVELUP);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Reads the result byte, the new level byte and the coin balance on every outcome, so the
    /// packet is always consumed the same way, but applies them only on Success. For example,
    /// Success with level 4 and coin 1200 sets m_staminaLevel to 4 and m_coin to 1200; MaxLevel or
    /// NotEnoughCoin leaves both untouched.
    /// </summary>
    void OnStaminaLevelUp(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        byte stamiRange = receivePacket.ReadByte();
        long coin = receivePacket.ReadInt64();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                m_playerInfo.m_staminaLevel = stamiRange;
                m_playerInfo.m_coin = coin;
                break;

            case Server.NetErrorDefine.MaxLevel:
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Same layout and rule as OnStaminaLevelUp, writing the level to m_foodLevel.
    /// </summary>
    void OnFoodLevelUp(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        byte foodRange = receivePacket.ReadByte();
        long coin = receivePacket.ReadInt64();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                m_playerInfo.m_foodLevel = foodRange;
                m_playerInfo.m_coin = coin;
                break;

            case Server.NetErrorDefine.MaxLevel:
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Same layout and rule as OnStaminaLevelUp, writing the level to m_feverLevel.
    /// </summary>
    void OnFeverLevelUp(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        byte feverRange = receivePacket.ReadByte();
        long coin = receivePacket.ReadInt64();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                m_playerInfo.m_feverLevel = feverRange;
                m_playerInfo.m_coin = coin; 
                break;

            case Server.NetErrorDefine.MaxLevel:
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            default:
                break;
        }
    }

    #region Boost
    /// <summary>
    /// Sends the boost id as a short; OnBoostBuy applies the new coin balance and the boost entry.
    /// </summary>
    public void RequestBoostBuy(RequestInfo requestInfo, short boostID)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.BOOSTBUY);

        packet.Write(boostID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Sends a boost use without waiting or retrying; use RequestBoostUseAsync when the caller
    /// needs the result or a loading panel.
    /// </summary>
    public void RequestBoostUse(short boostID)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.BOOSTUSE);

        packet.Write(boostID);
        Send(packet);
    }

    public void RequestBoostUseAsync(RequestInfo requestInfo, short boostID)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.BOOSTUSE);

        packet.Write(boostID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Any payload exists only on Success, read as coin, boost id and then that boost's info. The
    /// coin is assigned after the boost info has been read, and the analytics event takes the boost
    /// type from BoostManager for the same id.
    /// </summary>
    void OnBoostBuy(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                long coin = receivePacket.ReadInt64();
                short boostID = receivePacket.ReadInt16();
                m_boosts.GetBoostInfo(boostID).ReadFromPacket(receivePacket);
                m_playerInfo.m_coin = coin;
                //ADBrix
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "boost_buy", "" + BoostManager.Instance.GetBoost(boostID).m_boostType);
                break;

            case Server.NetErrorDefine.InvalidBoost:
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// On Success reads the boost id, the boost info, the coin (int64) and the cash (int32), in
    /// that order, then tells BoostManager the boost was used so that game-side effects follow the
    /// server's state.
    /// </summary>
    void OnBoostUse(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                short boostID = receivePacket.ReadInt16();
                m_boosts.GetBoostInfo(boostID).ReadFromPacket(receivePacket);
                m_playerInfo.m_coin = receivePacket.ReadInt64();
                m_playerInfo.m_cash = receivePacket.ReadInt32();
                BoostManager.Instance.OnUseBoost(boostID);
                break;

            case Server.NetErrorDefine.InvalidBoost:
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            default:
                break;
        } 
    }

    /// <summary>
    /// Updates one entry of the shared static boost table in place; an id that is not in the table
    /// leaves the rest of the packet unread.
    /// </summary>
    public void OnBoostData(ReceivePacket packet)
    {
        short boostID = packet.ReadInt16();
        Server.BoostData boostData = Server.ServerData.Instance.m_boostsData.GetBoostData(boostID);
        if (boostData != null)
        {
            packet.Read(boostData);
        }
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // 캐릭터
    public void RequestCharacterBuy(RequestInfo requestInfo, short charType)
    {
        // Sends the character type; OnCharacterBuy writes the reply into that character's info and
        // balances.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.CHARACTER_BUY);

        packet.Write(charType);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Writes the type and then the name; the reply handler applies the name only on Success.
    /// </summary>
    public void RequestCharacterName(RequestInfo requestInfo, short charType, string charName)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.CHARACTER_NAME);

        packet.Write(charType);
        packet.Write(charName);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    public void RequestCharacterLevelUp(RequestInfo requestInfo, short charType)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.CHARACTER_LEVELUP);

        packet.Write(charType);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Tells the server which character is selected, without waiting or retrying.
    /// </summary>
    public void RequestCharacterSelect(short charType)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.CHARACTER_SELECT);

        packet.Write(charType);
        Send(packet);
    }

    /// <summary>
    /// Reads the coin, the cash, the type and the full character info before checking the result,
    /// so the character entry is overwritten on every outcome. On Success the old balances are kept
    /// to report what was spent: for example, cash 50 becoming 30 reports a purchase of 20, and an
    /// unchanged coin balance skips the coin event. It then opens the naming dialog and selects the
    /// new character.
    /// </summary>
    void OnCharacterBuy(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
        long coin = receivePacket.ReadInt64();
        int cash = receivePacket.ReadInt32();
        short charType = receivePacket.ReadInt16();
        receivePacket.Read(m_characters.GetCharInfo(charType));
        
        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                int beforeCash = m_playerInfo.m_cash;
                long beforeCoin = m_playerInfo.m_coin;

                m_playerInfo.m_coin = coin;
                m_playerInfo.m_cash = cash;
                //캐쉬일 경우 톡데
                PanelManager.Instance.ShowCharacterNameDialog(charType);
                if (beforeCash != m_playerInfo.m_cash)
                {
                    TalkingDataManager.Instance.OnPurchase("CharacterBuy", 1, (beforeCash - m_playerInfo.m_cash));
                }

                if (beforeCoin != m_playerInfo.m_coin)
                {
                    TalkingDataManager.Instance.OnEventBuyKitty("" + charType, (int)(beforeCoin - m_playerInfo.m_coin));
                }

                PlayerCharacterManager.Instance.RequestSelectCharacter(charType);
                //ADBrix
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "char_buy", "" + PlayerCharacterManager.Instance.GetCharacter(charType).m_characterType);
                break;

            case Server.NetErrorDefine.InvalidCharacter:
                break;

            case Server.NetErrorDefine.NotEnoughCash:
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The type and the new name are present only on Success; other results leave the character
    /// untouched after the result has been logged.
    /// </summary>
    void OnCharacterName(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
        Debug.Log(m_lastNetResult);
        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                short charType = receivePacket.ReadInt16();
                string charName = receivePacket.ReadString();
                m_characters.GetCharInfo(charType).SetName(charName);
                break;

            case Server.NetErrorDefine.InvalidCharacter:
                break;

            case Server.NetErrorDefine.InvalidName:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// On Success reads the coin, the type and the character info, then reloads the character
    /// manager before looking up the character, so the analytics event takes its type and level
    /// from the reloaded character.
    /// </summary>
    void OnCharacterLevelUp(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                long coin = receivePacket.ReadInt64();
                short charType = receivePacket.ReadInt16();
                receivePacket.Read(m_characters.GetCharInfo(charType));
                m_playerInfo.m_coin = coin;

                PlayerCharacterManager.Instance.ReloadCharacter();
                PlayerCharacter character = PlayerCharacterManager.Instance.GetCharacter(charType);
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "char_level_up", string.Format("{0}_{1}", character.m_characterType.ToString(), character.m_level));
                break;

            case Server.NetErrorDefine.InvalidCharacter:
                break;

            case Server.NetErrorDefine.InvalidItem:
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Updates one static character table entry in place; an unknown type leaves the remaining
    /// bytes unread.
    /// </summary>
    public void OnCharData(ReceivePacket packet)
    {
        short charType = packet.ReadInt16();
        Server.CharacterData characterData = Server.ServerData.Instance.m_charactersData.GetCharacterData(charType);
        if (characterData != null)
        {
            packet.Read(characterData);
        }
    }
    //////////////////////////////////////////////////////////////////////////////////////////////////////


    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // 알림판
	public void RequestRegisterDisplayBoard(string message)
	{
		// Sends the message without waiting; OnDisplayBoardRegister later reads the new coin
		// balance and shows a popup on Success.
		SendPacket packet = SendPacket.Create();
		packet.SetID((ushort)GameClientProtocol.DISPLAYBOARD_REGISTER);
		packet.Write(message);
		Send (packet);
	}

	public void RequestDisplayBoardInfo()
	{
        // The flag is cleared before sending, so a caller polling m_receivedDisplayText waits for
        // this reply and not for an older one.
        m_receivedDisplayText = false;
		SendPacket packet = SendPacket.Create();
		packet.SetID((ushort)GameClientProtocol.DISPLAYBOARD_INFO);
		Send (packet);
	}

	/// <summary>
	/// The coin balance follows the result byte on every outcome but is applied only on Success.
	/// </summary>
	void OnDisplayBoardRegister(ReceivePacket receivePacket)
	{
		m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte ();
		long userCoin = receivePacket.ReadInt64 ();
		switch (m_lastNetResult)
		{
			case Server.NetErrorDefine.Success:
				m_playerInfo.m_coin = userCoin;
				PopupDialogManager.Instance.AddMessege(new PopupDialogMessege("성공", "전광판을 뚫어져라 보세요~"));
				break;

			case Server.NetErrorDefine.NotEnoughCoin:
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Replaces the shared display board data and then raises the flag that RequestDisplayBoardInfo
	/// cleared.
	/// </summary>
	void OnDisplayBoardInfo(ReceivePacket receivePacket)
	{
		receivePacket.Read (Server.ServerData.Instance.m_displayBoard);
        m_receivedDisplayText = true;
	}
    //////////////////////////////////////////////////////////////////////////////////////////////////////

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // EVENT
    public void RequestInviteEvent(string inviteUserUID)
    {
        // Sends the inviter UID string without waiting; OnInviteEvent records it on Success.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.INVITE_EVENT);

        packet.Write(inviteUserUID);
        Send(packet);
    }

    /// <summary>
    /// No payload; OnAttend reads the updated attendance state.
    /// </summary>
    public void RequestAttend()
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.ATTEND);

        Send(packet);
    }

    /// <summary>
    /// Writes the event index as an int followed by the serialized reward; OnEventReward shows the
    /// reward the server returns.
    /// </summary>
    public void RequestEventReward(int eventIndex, Server.PresentInfo reward)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.EVENT_REWARD);

        packet.Write(eventIndex);
        packet.Write(reward);
        Send(packet);
    }


    /// <summary>
    /// The inviter UID follows the result on every outcome; on Success it is stored paired with the
    /// player's own guid.
    /// </summary>
    void OnInviteEvent(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
        string inviterUid = receivePacket.ReadString();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                m_inviteEventData.Insert(m_playerInfo.m_guid, inviterUid);
                //ADBrix
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "send_invite", string.Format("{0}", ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level));
                break;

            case Server.NetErrorDefine.AlreadyInvite:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Refreshes one static event definition by id; an unknown id leaves the rest unread.
    /// </summary>
    void OnEventData(ReceivePacket packet)
    {
        short eventID = packet.ReadInt16();
        Server.EventData eventData = Server.ServerData.Instance.m_eventData.GetEventData(eventID);
        if (eventData != null)
        {
            eventData.ReadFromPacket(packet);
        }
    }
    /// <summary>
    /// Refreshes the player's own state for one event, as opposed to OnEventData, which updates the
    /// static event table.
    /// </summary>
    void OnEventChange(ReceivePacket packet)
    {
        short eventID = packet.ReadInt16();
        Server.EventInfo eventInfo = m_eventInfos.GetEventInfo(eventID);
        if (eventInfo != null)
        {
            eventInfo.ReadFromPacket(packet);
        }
    }

    /// <summary>
    /// Has no result byte, so m_lastNetResult is left unchanged. It reads the attendance state,
    /// looks up the reward for the current week and count for the log line, and refreshes the daily
    /// dialog only if that object is currently in the hierarchy.
    /// </summary>
    void OnAttend(ReceivePacket packet)
    {
        packet.Read(m_attend);
        Server.PresentInfo presentInfo = Server.ServerData.Instance.m_attendReward.GetAttendReward(m_attend.AttendWeek, m_attend.AttendCount);

        GameObject dailyDialogGO = PanelManager.Instance.GetGameObjectInHierachy("DailyDialog");
        Debug.Log("OnAttend : AttendCount-" + m_attend.AttendCount + " AttendWeek-" + m_attend.AttendWeek);
        Debug.Log("OnAttend : AttendPossible-" + m_attend.IsAttendPossible);
        Debug.Log("OnAttend : Type-" + presentInfo.m_type + " Sub-" + presentInfo.m_subType + " Count-" + presentInfo.m_count);
        if (dailyDialogGO == null)
        {
            Debug.Log("dailyDialog == null");
        }
        else
        {
            dailyDialogGO.GetComponent<DailyDialog>().SetDate();
        }
    }

    /// <summary>
    /// Keeps the result in a local, so m_lastNetResult still holds the previous reply's value. The
    /// reward popup appears only on Success.
    /// </summary>
    void OnEventReward(ReceivePacket packet)
    {
        Server.NetErrorDefine result = (Server.NetErrorDefine)packet.ReadByte();
        int eventIndex = packet.ReadInt32();
        Server.PresentInfo presentInfo = new Server.PresentInfo();
        packet.Read(presentInfo);

        switch (result)
        {
            case Server.NetErrorDefine.Success:
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, presentInfo, false));
                break;
            case Server.NetErrorDefine.Unknown:
                break;
        }
    }
    //////////////////////////////////////////////////////////////////////////////////////////////////////

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // 친구 관련
    public void RequestGiveHeart(RequestInfo requestInfo, Guid friendGuid)
    {
        // Sends the friend's guid; OnGiveHeart resets that friend's heart timer on Success.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.GIVE_HEART);
        packet.Write(friendGuid);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Sends the recommended friend's ID string; on Success the reply clears the player's
    /// m_friendRecommand flag.
    /// </summary>
    public void RequestFriedRecommand(RequestInfo requestInfo, string friendID)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.FRIEND_RECOMMAND);
        packet.Write(friendID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Sends a friend request to a recommended user; on Success the reply marks that entry as
    /// Requesting.
    /// </summary>
    public void RequestFriendInsert(RequestInfo requestInfo, Guid friendGuid)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.FRIEND_INSERT);
        packet.Write(friendGuid);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// OnFriendDelete updates the remaining delete count from the reply whatever the result.
    /// </summary>
    public void RequestFriendDelete(RequestInfo requestInfo, Guid friendGuid)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.FRIEND_DELETE);
        packet.Write(friendGuid);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Clears the previous search results before sending, so OnFriendSearch fills an empty search
    /// set.
    /// </summary>
    public void RequestFriendSearch(RequestInfo requestInfo, string friendID)
    {
        m_friends.m_friendSearch.Init();

        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.FRIEND_SEARCH);
        packet.Write(friendID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// No payload; the reply carries no result byte, so OnShakeInsert reports Success to the
    /// waiting callback.
    /// </summary>
    public void RequestShakeInsert(RequestInfo requestInfo)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.SHAKE_INSERT);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    public void RequestShakeList(RequestInfo requestInfo)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.SHAKE_LIST);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Friend request for an entry from the shake list; OnFriendRequest updates the shake entry and
    /// not the recommendation list.
    /// </summary>
    public void RequestFriendRequest(RequestInfo requestInfo, Guid friendGuid)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.FRIEND_REQUEST);
        packet.Write(friendGuid);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Reads the result and the friend guid. On Success, and only if that guid is in the friend
    /// list, it resets the heart timer, shows a confirmation and logs an event. Every other result
    /// shows the generic retry dialog.
    /// </summary>
    void OnGiveHeart(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
		Guid guid = receivePacket.ReadGuid();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                {
					Server.FriendInfo friendInfo = m_friends.GetFriendInfo(guid);
					if(friendInfo != null)
					{
						friendInfo.ResetLastHeartDateTime();
                        PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(string.Format(LocalizationManager.Instance.GetText("{0}님에게 하트를 보냈습니다."), friendInfo.m_nickname), ModalDialogInfo.ButtonType.OK_ONLY));

                        //ADBrix
                        ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "send_heart", string.Format("{0}", ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level));
					}
                }
                break;

            default:
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(string.Format(LocalizationManager.Instance.GetText("다시하세요~^^")), ModalDialogInfo.ButtonType.OK_ONLY));
                break;
        }
    }

    /// <summary>
    /// Only Success changes state, by clearing m_friendRecommand; the other listed results have no
    /// effect beyond m_lastNetResult.
    /// </summary>
    void OnFriendRecommand(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                m_playerInfo.m_friendRecommand = false;
                break;

            case Server.NetErrorDefine.RecommandFriendNotFound:
                break;

            case Server.NetErrorDefine.AlreadyRecommand:
                break;

            case Server.NetErrorDefine.Unknown:
                break;
        }
    }

    /// <summary>
    /// On Success the guid is looked up in the recommendation list only; a guid found elsewhere is
    /// not updated.
    /// </summary>
    void OnFriendInsert(ReceivePacket packet)
    {
        m_lastNetResult = (Server.NetErrorDefine)packet.ReadByte();
        Guid guid = packet.ReadGuid();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                Server.FriendInfo friendInfo = m_friends.GetRecommandFriend(guid);
                if(friendInfo != null){
                    friendInfo.m_friendType = Server.FriendInfo.FriendType.Requesting;
                }
                break;

            case Server.NetErrorDefine.UserNotFound:
                break;

            case Server.NetErrorDefine.AlreadyFriendRequest:
                break;

            case Server.NetErrorDefine.AlreadyFriend:
                break;

            case Server.NetErrorDefine.FriendFull:
                break;

            case Server.NetErrorDefine.Unknown:
                break;
        }
    }

    /// <summary>
    /// The remaining delete count is always present and is applied before the result is checked.
    /// </summary>
    void OnFriendDelete(ReceivePacket packet)
    {
        m_lastNetResult = (Server.NetErrorDefine)packet.ReadByte();
        Guid guid = packet.ReadGuid();
        m_playerInfo.m_friendDeleteRemainCount = packet.ReadInt16();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                break;

            case Server.NetErrorDefine.FriendDeleteCountOver:
                break;

            case Server.NetErrorDefine.Unknown:
                break;
        }
    }

    /// <summary>
    /// Replaces the friend list, recomputes the weekly ranking against the current player info, and
    /// repaints the list box only when an instance exists.
    /// </summary>
    void OnFriendList(ReceivePacket packet)
    {
        m_friends.Read(packet);
        m_friends.RefreshWeeklyRank(m_playerInfo);
        if (FriendListBox.Instance != null)
            FriendListBox.Instance.RepaintFriendList();
        else
            Debug.Log("FriendListBox.Instance == null");
    }

    /// <summary>
    /// Stores the result and then lets m_friends parse the search payload, whatever the result.
    /// </summary>
    void OnFriendSearch(ReceivePacket packet)
    {
        m_lastNetResult = (Server.NetErrorDefine)packet.ReadByte();
        m_friends.SearchRead(packet);
    }

    /// <summary>
    /// The reply has no result byte, so Success is forced to give the waiting callback a defined
    /// value.
    /// </summary>
    void OnShakeInsert(ReceivePacket packet)
    {
        m_lastNetResult = Server.NetErrorDefine.Success;
    }

    /// <summary>
    /// Forces Success and lets m_friends parse the shake list.
    /// </summary>
    void OnShakeList(ReceivePacket packet)
    {
        m_lastNetResult = Server.NetErrorDefine.Success;
        m_friends.ShakeRead(packet);
    }

    /// <summary>
    /// On Success marks the matching shake-list entry as Requesting; a guid not in that list
    /// changes nothing.
    /// </summary>
    void OnFriendRequest(ReceivePacket packet)
    {
        m_lastNetResult = (Server.NetErrorDefine)packet.ReadByte();
        Guid guid = packet.ReadGuid();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                Server.FriendInfo friendInfo = m_friends.GetShakeFriend(guid);
                if (friendInfo != null)
                {
                    friendInfo.m_friendType = Server.FriendInfo.FriendType.Requesting;
                }
                break;
            case Server.NetErrorDefine.UserNotFound:
                break;

            case Server.NetErrorDefine.FriendFull:
                break;

            case Server.NetErrorDefine.FriendFullOther:
                break;

            case Server.NetErrorDefine.Unknown:
                break;
        }
    }

    /// <summary>
    /// Keeps the result in a local, leaving m_lastNetResult unchanged. On Success the shake entry
    /// becomes Normal and the friend dialog, if open, is told the guid.
    /// </summary>
    void OnFriendComplete(ReceivePacket packet)
    {
        Server.NetErrorDefine result = (Server.NetErrorDefine)packet.ReadByte();
        Guid guid = packet.ReadGuid();

        switch (result)
        {
            case Server.NetErrorDefine.Success:
                {
                    Server.FriendInfo friendInfo = m_friends.GetShakeFriend(guid);
                    if (friendInfo != null)
                    {
                        friendInfo.m_friendType = Server.FriendInfo.FriendType.Normal;
                    }
                    if (FriendDialog.Instance != null)
                    {
                        FriendDialog.Instance.OnCompleteFriend(guid);
                    }
                }
                break;
            case Server.NetErrorDefine.UserNotFound:
                break;

            case Server.NetErrorDefine.AlreadyFriend:
                break;

            case Server.NetErrorDefine.FriendFull:
                break;

            case Server.NetErrorDefine.FriendFullOther:
                break;

            case Server.NetErrorDefine.Unknown:
                break;
        }
    }

    /// <summary>
    /// Consumes only the result byte; no outcome changes client state here.
    /// </summary>
    void OnFriendResponse(ReceivePacket packet)
    {
        Server.NetErrorDefine result = (Server.NetErrorDefine)packet.ReadByte();

        switch (result)
        {
            case Server.NetErrorDefine.Success:
                break;
            case Server.NetErrorDefine.UserNotFound:
                break;

            case Server.NetErrorDefine.AlreadyFriend:
                break;

            case Server.NetErrorDefine.FriendFull:
                break;

            case Server.NetErrorDefine.FriendFullOther:
                break;

            case Server.NetErrorDefine.Unknown:
                break;
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // GAMEPLAY 관련
    #region Gameplay
    public void RequestGameStart(RequestInfo requestInfo, short charType, short petType)
    {
        // Writes the character type and then the pet type; OnGameStart stores the play session id
        // and the updated hearts and cash.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.GAME_START);

        packet.Write(charType);
        packet.Write(petType);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Sends progress during play without waiting. The field order and widths are point, coin and
    /// experience as longs, distance as an int, map as a byte and the flag as a bool, which differs
    /// from RequestGameResult.
    /// </summary>
    public void RequestGameInfoOnPlaying(long gamePoint, long gameCoin, long gameExperience, int gameDistance, byte lastPlayMap, bool receiveCash)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.GAMEINFO_ONPLAYING);
        packet.Write(gamePoint);
        packet.Write(gameCoin);
        packet.Write(gameExperience);
        packet.Write(gameDistance);
        packet.Write(lastPlayMap);
        packet.Write(receiveCash);
        Send(packet);
    }

    /// <summary>
    /// Unlike RequestGameInfoOnPlaying, distance comes first and point is an int; the server reads
    /// these fields positionally, so the order must stay as written.
    /// </summary>
    public void RequestGameResult(RequestInfo requestInfo, int gameDistance, int gamePoint, long gameCoin, long gameExperience, byte lastPlayMap, bool receiveCash)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.GAME_RESULT);
        packet.Write(gameDistance);
        packet.Write(gamePoint);
        packet.Write(gameCoin);
        packet.Write(gameExperience);
        packet.Write(lastPlayMap);
        packet.Write(receiveCash);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Sends a boast to one friend without waiting; OnGameBoast resets that friend's heart timer on
    /// Success.
    /// </summary>
    public void RequestGameBoast(Guid friendGuid)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.GAME_BOAST);

        packet.Write(friendGuid);
        Send(packet);
    }

    /// <summary>
    /// Clears m_receivedPresentInfo before sending so callers can poll for the three new reward
    /// slots.
    /// </summary>
    public void RequestGameResultPresent(byte selectSlot)
    {
        m_receivedPresentInfo = false;
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.GAME_RESULT_PRESENT);

        packet.Write(selectSlot);
        Send(packet);
    }


    // 이벤트 캐릭터 게임 시작 요청
    public void RequestUseEventCharacterGameStart(RequestInfo requestInfo, short charType)
    {
        // Sends only the character type; the reply rewrites that character's info on Success.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.USE_EVENT_CHARACTER_GAMESTART);

        packet.Write(charType);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// On Success reads, in order, the play guid, the hearts, the last heart time, the map, the
    /// take-cash flag, the cash, the relay run info and the buff flag. Boost entry 3 follows only
    /// when that flag is true. After storing these it sets the JEW_TAKE_CASH preference if needed,
    /// triggers the boost effect, and logs play analytics for the selected character, pet and each
    /// slotted jewelry.
    /// </summary>
    void OnGameStart(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                Guid playGuid = receivePacket.ReadGuid();
                int heart = receivePacket.ReadInt32();
                DateTime lastHeartDateTime = receivePacket.ReadDateTime();
                byte lastPlayMap = receivePacket.ReadByte();
                bool takeCash = receivePacket.ReadBoolean();
                int cash = receivePacket.ReadInt32();
                receivePacket.Read(m_relayRunInfo);
                bool useBuff = receivePacket.ReadBoolean();
                if (useBuff == true)
                {
                    m_boosts.GetBoostInfo(3).ReadFromPacket(receivePacket);
                }

                m_playGuid = playGuid;
                m_playerInfo.m_heart = heart;
                m_playerInfo.m_lastHeartDateTime = lastHeartDateTime;
                m_playerInfo.m_lastPlayMap = lastPlayMap;
                m_playerInfo.m_cash = cash;

                if (takeCash == true)
                {
                    PlayerPrefs.SetInt("JEW_TAKE_CASH", 1);
                }

                if (useBuff == true)
                {
                    BoostManager.Instance.OnUseBoost(3);
                }
                //ADBrix
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "char_play", string.Format("{0}", PlayerCharacterManager.Instance.m_selectCharacter.m_characterType));
                PetCharacter pet = PetCharacterManager.Instance.m_selectCharacter;
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "pet_play", string.Format("{0}_{1}", pet.m_petInfo.m_petData.m_grade, pet.m_type));

                foreach (Jewelry item in JewelryManager.Instance.m_slotJewerlyList)
                {
                    ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "jewelry_play", string.Format("{0}_{1}", item.m_jewelryInfo.m_jewelryData.m_grade, item.m_jewelryType));
                }

                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.fristTimeExperience, "play_game", string.Empty);
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "play_game", string.Empty);
                MAndroidManager.Instance.OnSetHeart();
                break;

            case Server.NetErrorDefine.InvalidAdventure:
                break;

            case Server.NetErrorDefine.NotEnoughHeart:
                break;

            case Server.NetErrorDefine.InvalidGuardianAngel:
                break;

            default:
                break;
        }
    }

	/// <summary>
	/// Has no result byte: the whole player info is replaced by the server's copy, and the weekly
	/// friend ranking is recomputed against it.
	/// </summary>
	void OnGameResult(ReceivePacket receivePacket)
	{
		receivePacket.Read (m_playerInfo);
        m_friends.RefreshWeeklyRank(m_playerInfo);
	}

    /// <summary>
    /// A byte precedes the three reward slots and is read only to advance past it; the received
    /// flag is raised only after all three slots are filled.
    /// </summary>
    void OnGameResultPresent(ReceivePacket receivePacket)
    {
        byte cashPercent = receivePacket.ReadByte();

        receivePacket.Read (m_presentInfo[0]);
        receivePacket.Read (m_presentInfo [1]);
        receivePacket.Read (m_presentInfo [2]);
        m_receivedPresentInfo = true;
    }

    /// <summary>
    /// The friend guid follows only on Success; a guid not in the friend list is ignored.
    /// </summary>
    void OnGameBoast(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                Guid friendGuid = receivePacket.ReadGuid();
                Server.FriendInfo friendInfo = m_friends.GetFriendInfo(friendGuid);
                if (friendInfo != null)
                {
                    friendInfo.ResetLastHeartDateTime();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// On Success rewrites the character info for the returned type; other results read nothing
    /// further.
    /// </summary>
    void OnUseEventCharacterGameStart(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                {
                    short charType = receivePacket.ReadInt16();
                    receivePacket.Read(m_characters.GetCharInfo(charType));
                }
                break;

            case Server.NetErrorDefine.InvalidCharacter:
                break;
        }
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // 주얼리
    #region Jewelry
    public void RequestJewelrySlotBuy(RequestInfo requestInfo, short jewelryID)
    {
        // Sends the jewelry id; OnJewelrySlotBuy replaces the slot data and the cash balance.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.JEWELRY_SLOT_BUY);
        packet.Write(jewelryID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Writes the slot index as a byte before the jewelry id.
    /// </summary>
    public void RequestJewelrySlotEquip(RequestInfo requestInfo, byte slot, short jewelryID)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.JEWELRY_SLOT_EQUIP);
        packet.Write(slot);
        packet.Write(jewelryID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// No payload; the reply carries the new inventory count.
    /// </summary>
    public void RequestJewelryInventoryBuy(RequestInfo requestInfo)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.JEWELRY_INVENTORY_BUY);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    public void RequestJewelryLevelUp(RequestInfo requestInfo, short jewelryID)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.JEWELRY_LEVELUP);

        packet.Write(jewelryID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Writes the mix type byte and then both jewelry ids; OnJewelryMix reads the two inputs and
    /// the result back in that order.
    /// </summary>
    public void RequestJewelryMix(RequestInfo requestInfo, byte mixType, short jewelryID, short jewelry2ID)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.JEWELRY_MIX);
        packet.Write(mixType);

        packet.Write(jewelryID);
        packet.Write(jewelry2ID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Writes the gamble type byte and the retry flag.
    /// </summary>
    public void RequestJewelryGamble(RequestInfo requestInfo, byte gambleType, bool isRetry)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.JEWELRY_GAMBLE);
        packet.Write(gambleType);

        packet.Write(isRetry);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }


    public void RequestJewelryLimitedBuy(RequestInfo requestInfo, short jewelryID)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.JEWELRY_LIMITEDBUY);

        packet.Write(jewelryID);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// Records the cash before the update so the spend can be reported: for example, 100 before and
    /// 70 read gives a purchase of 30. The slot data precedes the cash in the packet.
    /// </summary>
    void OnJewelrySlotBuy(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                {
                    int cash = m_playerInfo.m_cash;

                    receivePacket.Read(m_jewelrys.m_jewelrySlot);
                    m_playerInfo.m_cash = receivePacket.ReadInt32();
                    TalkingDataManager.Instance.OnPurchase("JewelrySlotBuy", 1, (cash - m_playerInfo.m_cash));
                }
                break;
            case Server.NetErrorDefine.AlreadyFullJewelrySlot:
                break;

            case Server.NetErrorDefine.NotEnoughCash:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Only Success carries a payload, the full slot layout.
    /// </summary>
    void OnJewelrySlotEquip(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                {
                    receivePacket.Read(m_jewelrys.m_jewelrySlot);
                }
                break;
        }
    }


    /// <summary>
    /// Only Success carries a payload: the new inventory size as a short.
    /// </summary>
    void OnJewelryInventoryBuy(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                {
                    short inventoryCount = receivePacket.ReadInt16();
                    m_jewelrys.SetInventoryCount(inventoryCount);
                }
                break;
        }
    }

    /// <summary>
    /// On Success reads the coin, the id and the jewelry info, reloads the jewelry manager, then
    /// repaints the jewelry list, the info dialog and the mix result item through their static
    /// instances before logging the new level.
    /// </summary>
    void OnJewelryLevelUp(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                long coin = receivePacket.ReadInt64();
                short jewelryID = receivePacket.ReadInt16();
                m_playerInfo.m_coin = coin;
                Server.JewelryInfo jewelryInfo = m_jewelrys.GetJewelryInfo(jewelryID);
                receivePacket.Read(jewelryInfo);
                JewelryManager.Instance.ReloadJewelry();
                JewerlyDialog.Instance.RepaintItem(jewelryID);
                JewerlyInfoDialog.Instance.Repaint();
                JewerlyMixResultItem.Instance.Repaint();
                Jewelry j = JewelryManager.Instance.GetJewelry(jewelryID);
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "jewelry_level_up", string.Format("{0}_{1}_{2}", j.m_jewelryInfo.m_jewelryData.m_grade, j.m_jewelryType, j.m_level));
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// On Success reads the cash (int32) before the coin (int64), then the two consumed jewels, the
    /// result jewel, the slot layout and a count, in that order. The result's IsActivate value is
    /// taken before its info is overwritten, so the dialog receives the state from before the mix.
    /// m_lastMixType 0 is reported as a coin mix and 1 as a cash mix.
    /// </summary>
    void OnJewelryMix(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                int beforeCash = m_playerInfo.m_cash;
                long beforeCoin = m_playerInfo.m_coin;

                m_playerInfo.m_cash = receivePacket.ReadInt32();
                m_playerInfo.m_coin = receivePacket.ReadInt64();

                // 합성에 사용된 보석1
                short jewelryID = receivePacket.ReadInt16();
                Server.JewelryInfo jewelryInfo = m_jewelrys.GetJewelryInfo(jewelryID);
                receivePacket.Read(jewelryInfo);

                // 합성에 사용된 보석2
                short jewelry2ID = receivePacket.ReadInt16();
                Server.JewelryInfo jewelryInfo2 = m_jewelrys.GetJewelryInfo(jewelry2ID);
                receivePacket.Read(jewelryInfo2);

                // 합성으로 만들어진 보석
                short resultJewelryID = receivePacket.ReadInt16();
                Server.JewelryInfo resultJewelryInfo = m_jewelrys.GetJewelryInfo(resultJewelryID);

                bool resultIsActivate = resultJewelryInfo.IsActivate();
                receivePacket.Read(resultJewelryInfo);
                receivePacket.Read(m_jewelrys.m_jewelrySlot);
                int resultDecreaseCount = receivePacket.ReadInt32();
                JewelryManager.Instance.ReloadJewelry();
                Jewelry jewelry3 = JewelryManager.Instance.GetJewelry(resultJewelryID);
                switch(JewelryManager.Instance.m_lastMixType)
                {
                    case 0:
                        ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "jewelry_mix", string.Format("{0}_{1}", "coin", jewelry3.m_jewelryInfo.m_jewelryData.m_grade));
                        TalkingDataManager.Instance.OnEventMixJewelry("" + jewelryID, "" + jewelry2ID, "" + resultJewelryID, (int)(beforeCoin - m_playerInfo.m_coin));
                        break;
                    case 1:
                        ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "jewelry_mix", string.Format("{0}_{1}", "cash", jewelry3.m_jewelryInfo.m_jewelryData.m_grade));
                        TalkingDataManager.Instance.OnPurchase("JewelryMix", 1, (beforeCash - m_playerInfo.m_cash));
                        break;
                }
                
                PanelManager.Instance.GetGameObjectInHierachy("JewerlyMixDialog").GetComponent<JewerlyMixDialog>().SetResult(resultJewelryID, resultIsActivate);
                break;

            case Server.NetErrorDefine.InvalidJewelry:
                break;

            case Server.NetErrorDefine.MaxGrade:
                break;

            case Server.NetErrorDefine.AlreadyMaxLevelAtGrade:
                PopupDialogManager.Instance.AddModalDialog(
                    new ModalDialogInfo(LocalizationManager.Instance.GetText("다음 등급을 모두 보유하고 있어서\n합성을 할 수 없어요"))
                );
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            case Server.NetErrorDefine.NotEnoughCash:
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// The gamble type and count follow the result on every outcome and are stored before the
    /// result is checked. On Success the cash, coin, a probability value and the jewel follow; the
    /// prior IsActivate value is kept for the result dialog. Several failure results queue a
    /// message dialog whose close action ends the gamble screen.
    /// </summary>
    void OnJewelryGamble(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        byte gambleType = receivePacket.ReadByte();
        int originalDecreaseCount = receivePacket.ReadInt32();
        m_playerInfo.SetJewelryGambleCount(gambleType, originalDecreaseCount);

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                int beforeCash = m_playerInfo.m_cash;
                long beforeCoin = m_playerInfo.m_coin;

                m_playerInfo.m_cash = receivePacket.ReadInt32();
                m_playerInfo.m_coin = receivePacket.ReadInt64();

                long hundredProbe = receivePacket.ReadInt64();

                short jewelryID = receivePacket.ReadInt16();
                Server.JewelryInfo jewelryInfo = m_jewelrys.GetJewelryInfo(jewelryID);
                bool isActivate = jewelryInfo.IsActivate();
                receivePacket.Read(jewelryInfo);
                JewelryManager.Instance.ReloadJewelry();

                GambleResultDialog.GambleType type = JewelryManager.Instance.GetLastGambleType();
                if (type == GambleResultDialog.GambleType.Jewelry0)
                {
                    ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "jewelry_gamble", "coin");
                    TalkingDataManager.Instance.OnEventGambleJewelry(""+jewelryID, (int)(beforeCoin - m_playerInfo.m_coin));
                }
                else if (type == GambleResultDialog.GambleType.Jewelry1)
                {
                    ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "jewelry_gamble", "cash");
                    TalkingDataManager.Instance.OnPurchase("JewelryGamble", 1, (beforeCash - m_playerInfo.m_cash));
                }
                Jewelry j = JewelryManager.Instance.GetJewelry(jewelryID);
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "jewelry_gamble_result", string.Format("{0}_{1}", j.m_jewelryInfo.m_jewelryData.m_grade, j.m_jewelryType));
                PanelManager.Instance.ShowGambleResult(type, j, isActivate, hundredProbe);
                break;
            case Server.NetErrorDefine.NotEnoughInventory:
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("인벤토리가 부족합니다.\n합성을 통해 비워주세요"), PanelManager.Instance.EndGamebleResult));
                break;
            case Server.NetErrorDefine.AlreadyMaxLevelAtGrade:
                // Chooses between the two full-grade messages by comparing the gamble type byte
                // from the packet with Jewelry0.
                if (gambleType == (byte)GambleResultDialog.GambleType.Jewelry0)
                {
                    PopupDialogManager.Instance.AddModalDialog(
                        new ModalDialogInfo(LocalizationManager.Instance.GetText("C등급을 모두 보유하고 있어\n뽑기가 안되요. 합성해주세요"), PanelManager.Instance.EndGamebleResult)
                    );
                }
                else
                {
                    PopupDialogManager.Instance.AddModalDialog(
                        new ModalDialogInfo(LocalizationManager.Instance.GetText("A등급을 모두 보유하고 있어\n뽑기가 안되요. 합성해주세요"), PanelManager.Instance.EndGamebleResult)
                    );
                }
                break;
            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            case Server.NetErrorDefine.NotEnoughCash:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The variable named beforeCash actually receives the balance after the purchase and becomes
    /// m_cash, while cash holds the old balance; for example, 100 before and 70 read reports 30
    /// spent.
    /// </summary>
    void OnJewelryLimitedBuy(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                int cash = m_playerInfo.m_cash;
                int beforeCash = receivePacket.ReadInt32();
                short jewelryID = receivePacket.ReadInt16();

                m_playerInfo.m_cash = beforeCash;
                Server.JewelryInfo jewelryInfo = m_jewelrys.GetJewelryInfo(jewelryID);
                receivePacket.Read(jewelryInfo);
                JewelryManager.Instance.ReloadJewelry();
                Jewelry j = JewelryManager.Instance.GetJewelry(jewelryID);
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "jewelry_limit_buy", string.Format("{0}_{1}", j.m_jewelryInfo.m_jewelryData.m_grade, j.m_jewelryType));
                TalkingDataManager.Instance.OnPurchase("JewelryLimitedBuy", 1, (cash - m_playerInfo.m_cash));
                break;

            case Server.NetErrorDefine.NotEnoughCash:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Updates one static jewelry table entry; an unknown id leaves the rest of the packet unread.
    /// </summary>
    public void OnJewelryData(ReceivePacket packet)
    {
        short jewelryID = packet.ReadInt16();
        Server.JewelryData jewelryData = Server.ServerData.Instance.m_jewelrysData.GetJewelryData(jewelryID);
        if (jewelryData != null)
        {
            packet.Read(jewelryData);
        }
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // LOGIN 관련
    public void RequestLogin(string userDeviceID, string userUID, string userName, int userType, string userGender, short userAge, string userLocale, string userPicture, string pushID)
    {
        // Moves to GETINFO before sending, so OnDeactivate treats a drop from here on as an error.
        // The server reads the fields positionally; the leading int constant, the device fields
        // and the push id must stay in this order.
        m_state = State.GETINFO;

        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.LOGIN);
        packet.Write(5);
        packet.Write(userDeviceID);
        packet.Write(userUID);
        packet.Write(userName);
        packet.Write((byte)userType);
        packet.Write(userGender);
        packet.Write(userAge);
        packet.Write(userLocale);
        packet.Write(userPicture);
        //게임데이터를 받았나 안받았나. 받았다면 GameGuid를 전송해 빠르게 로딩하게 함
        packet.Write(m_receivedLoginInfo);
        packet.Write(m_playGuid);
        packet.Write(SystemInfo.deviceUniqueIdentifier);
        packet.Write(SystemInfo.deviceModel);
        packet.Write(SystemInfo.deviceName);
        packet.Write(SystemInfo.operatingSystem);
        packet.Write(pushID);
        Send(packet);
    }

    /// <summary>
    /// Sends an external account login while already in the game; OnLoginInGame handles the reply.
    /// </summary>
    public void RequestLoginInGame(string userID, string userName, int userType, string userGender, short userAge, string userLocale, string userPicture)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.LOGIN_IN_GAME);
        packet.Write(userID);
        packet.Write(userName);
        packet.Write((byte)userType);
        packet.Write(userGender);
        packet.Write(userAge);
        packet.Write(userLocale);
        packet.Write(userPicture);
        Send(packet);
    }

    /// <summary>
    /// Sends the requested nickname; on Success OnNickname stores the name the server returns.
    /// </summary>
    public void RequestNickname(RequestInfo requestInfo, string Nickname)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.REGISTER_NICKNAME);
        packet.Write(Nickname);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    /// <summary>
    /// When the first UID string is empty, only that string is written. Otherwise the nickname,
    /// token, gender, locale, image URL, friend count and each friend UID follow.
    /// </summary>
    public void RequestUserInfo(string facebookUID, string facebookNickname, string facebookAccessToken, string facebookGender, string facebookLocale, string facebookImageURL, List<string> facebookFriendUIDList)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.USER_INFO);
        packet.Write(facebookUID);
        if (facebookUID.Length > 0)
        {
            packet.Write(facebookNickname);
            packet.Write(facebookAccessToken);
            packet.Write(facebookGender);
            packet.Write(facebookLocale);
            packet.Write(facebookImageURL);
            packet.Write(facebookFriendUIDList.Count);
            foreach (string uid in facebookFriendUIDList)
            {
                packet.Write(uid);
            }
        }
        Send(packet);
    }

    /// <summary>
    /// Disconnects first and then resets the session flags. Because m_receivedLoginInfo returns to
    /// false, the next login waits again for the full set of info packets before reaching COMPLETE.
    /// </summary>
    public void RequestLogout()
    {
        Disconnect();

        m_state = State.WAIT;
        m_isIOSReview = false;
        m_isAndroidReview = false;
        m_lastNetResult = Server.NetErrorDefine.Success;
        m_playGuid = Guid.Empty;
        m_receivedMails = false;
        m_receivedLoginInfo = false;
        m_receivedPresentInfo = false;
        m_receivedDisplayText = false;
        m_isTryAsyncConnect = false;
        m_isReceiveResponse = false;
    }

    /// <summary>
    /// Sends a withdraw request; on a true reply OnWithDraw performs the same reset as
    /// RequestLogout.
    /// </summary>
    public void RequestWithDraw(RequestInfo requestInfo)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.WITHDRAW);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    //페이스북 계정 등록 요청
    public void RequestRegisterFacebookAccount(RequestInfo requestInfo, string facebookUID, string facebookNickname, string facebookAccessToken, string facebookGender, string facebookLocale, string facebookImageURL, LinkedList<string> facebookFriendUIDList)
    {
        // Always writes every field, followed by the friend count and each friend UID; unlike
        // RequestUserInfo there is no short form for an empty UID.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.REGISTER_FACEBOOK_ACCOUNT);
        packet.Write(facebookUID);
        packet.Write(facebookNickname);
        packet.Write(facebookAccessToken);
        packet.Write(facebookGender);
        packet.Write(facebookLocale);
        packet.Write(facebookImageURL);
        packet.Write(facebookFriendUIDList.Count);
        foreach (string uid in facebookFriendUIDList)
            packet.Write(uid);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    public void RequestHacking(string hackingLog)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.HACKING);
        packet.Write(hackingLog);
        Send(packet);
    }

    /// <summary>
    /// Reads the result and the block message string, which is always present. Success and Warning
    /// both count as a login, and Warning also stores the message for the application.
    /// </summary>
    void OnLogin(ReceivePacket receivePacket)
    {
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
        string blockMessage = receivePacket.ReadString();
        Debug.Log("OnLogin Result: " + m_lastNetResult);
        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
            case Server.NetErrorDefine.Warning:
                // Copies the base class's m_differTime into the shared server data.
                Server.ServerData.m_differTime = m_differTime;
                // On a first login the state stays at GETINFO until OnPetInfo; on a relogin after
                // the info was already loaded it goes straight to COMPLETE.
                if (m_receivedLoginInfo == false)
                {
                    if (m_showNetworkMessage != null)
                        m_showNetworkMessage(LocalizationManager.Instance.GetText("인증 성공! 유저 정보 요청 중이다냥"));
                }
                else
                {
                    m_state = State.COMPLETE;
                }

                if (m_lastNetResult == Server.NetErrorDefine.Warning)
                {
                    ApplicationManager.Instance.m_blockMessage = blockMessage;
                }
                break;

            case Server.NetErrorDefine.InvalidProtocolVersion:
                if (m_showNetworkMessage != null)
                    m_showNetworkMessage(LocalizationManager.Instance.GetText("버전이 다릅니다. 최신버전을 이용해 주세요."));
                break;

            case Server.NetErrorDefine.InvalidUserID:
                if (m_showNetworkMessage != null)
                    m_showNetworkMessage(LocalizationManager.Instance.GetText("아이디가 올바르지 않습니다."));
                break;
			case Server.NetErrorDefine.AlreadyConnect:
				break;
            // A blocked account hides the loading panel, sets m_isBlocked so that every later
            // RequestAsync exits at once, and shows a dialog whose buttons quit the application.
            case Server.NetErrorDefine.Block:
                PanelManager.Instance.SetLoadingPanel(false);
                m_isBlocked = true;
                PopupDialogManager.Instance.AddModalDialog(
                    new ModalDialogInfo(
                        blockMessage,
                        ApplicationManager.Instance.OnQuitApplication,
                        ApplicationManager.Instance.OnQuitApplication,
                        ModalDialogInfo.ButtonType.OK_ONLY
                    )
                );
                break;
            default:
                if (m_showNetworkMessage != null)
                    m_showNetworkMessage(LocalizationManager.Instance.GetText("알려지지 않은 오류입니다."));
                break;
        }

        // Every result other than Success or Warning ends in ERROR with a disconnect, which makes
        // ConnectAllAsync stop waiting and report a server error.
        if (
            m_lastNetResult != Server.NetErrorDefine.Success 
            && m_lastNetResult != Server.NetErrorDefine.Warning
        )
        {
            m_state = State.ERROR;
            Disconnect();
        }
    }

	void OnLoginInGame(ReceivePacket receivePacket)
	{
        // On Success reads three strings, requests the mail list and shows a confirmation;
        // LoginInGameFailed shows a dialog whose callback returns to the login scene.
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                string name = receivePacket.ReadString();
	            string uid = receivePacket.ReadString();
	            string imageURL = receivePacket.ReadString();
               
                ApplicationManager.Instance.m_gameNetClient.RequestMailInfo(new RequestInfo(null, true, true));
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("Weibo로그인 성공"), ModalDialogInfo.ButtonType.OK_ONLY));
                break;

            case Server.NetErrorDefine.LoginInGameFailed:
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("등록된 계정이므로 다시 로그인합니다."), ReWeiboLogin));
                break;

            case Server.NetErrorDefine.Unknown:
                Debug.Log("Unknown : ");
                break;
        }

	}

	void OnNickname(ReceivePacket packet)
	{
        // The new nickname string is present only on Success.
        m_lastNetResult = (Server.NetErrorDefine)packet.ReadByte();
        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                string nickname = packet.ReadString();
                m_playerInfo.SetNickname(nickname);
                break;

            case Server.NetErrorDefine.InvalidName:
                break;

            case Server.NetErrorDefine.Unknown:
                break;
        }
	}

    //계정로그인 등록 실패시 실행
    void ReWeiboLogin()
    {
        // Dialog callback for a failed in-game login: it changes to the login scene.
        ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.Login);
    }

    void OnLogout(ReceivePacket receivePacket)
    {
    }

    void OnWithDraw(ReceivePacket receivePacket)
    {
        // A true reply disconnects and clears the same state as RequestLogout; a false reply
        // changes nothing.
        bool result = receivePacket.ReadBoolean();
        if (result == true)
        {
            Disconnect();

            m_state = State.WAIT;
            m_isIOSReview = false;
            m_isAndroidReview = false;
            m_lastNetResult = Server.NetErrorDefine.Success;
            m_playGuid = Guid.Empty;
            m_receivedMails = false;
            m_receivedLoginInfo = false;
            m_receivedPresentInfo = false;
            m_receivedDisplayText = false;
            m_isTryAsyncConnect = false;
            m_isReceiveResponse = false;
        }
    }

	void OnUserInfo(ReceivePacket receivePacket)
	{
        // Part of the first-login sequence: reads the full player info and last week's ranking,
        // then passes the player id to the analytics managers and the Android bridge.
        Debug.Log("OnUserInfo");
	    if( m_showNetworkMessage != null )
            m_showNetworkMessage( LocalizationManager.Instance.GetText( "유저 정보를 받았다옹~" ) );

        receivePacket.Read(m_playerInfo);
        receivePacket.Read(m_lastWeekRankInfo);
		TalkingDataManager.Instance.OnLogin(m_playerInfo.m_id);
        ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.setUserID, m_playerInfo.m_id, string.Empty);
        MAndroidManager.Instance.CallStatic("SetUserID", m_playerInfo.m_id, m_playerInfo.m_guid.ToString(), string.Empty);
	}

	void OnFriendInfo(ReceivePacket receivePacket)
	{
        // Shows progress text and replaces the whole friend list.
        Debug.Log("OnFriendInfo");
        if (m_showNetworkMessage != null)
            m_showNetworkMessage(LocalizationManager.Instance.GetText("친구 정보를 받았다옹~"));

		m_friends.Read(receivePacket);
	}

    void OnFriendRecommandInfo(ReceivePacket packet)
    {
        // Parses the recommended friend list into m_friends.
        Debug.Log("OnFriendRecommandInfo");
        m_friends.RecommandRead(packet);
    }

	void OnJewelryInfo(ReceivePacket receivePacket)
	{
        // The static jewelry table is read before the player's jewelry, matching the server's
        // order.
        Debug.Log("OnJewelryInfo");
	    
        if( m_showNetworkMessage != null )
            m_showNetworkMessage( LocalizationManager.Instance.GetText( "주얼리 정보를 받았다옹~" ) );

        receivePacket.Read (Server.ServerData.Instance.m_jewelrysData);
        receivePacket.Read (m_jewelrys);
	}

	void OnMissionInfo(ReceivePacket receivePacket)
	{
        // The static mission table is read before the player's mission state.
        Debug.Log("OnMissionInfo");
	    if( m_showNetworkMessage != null )
            m_showNetworkMessage( LocalizationManager.Instance.GetText( "미션 정보를 받았다옹~" ) );

        receivePacket.Read (Server.ServerData.Instance.m_missionsData);
        receivePacket.Read (m_missions);
	}

	void OnBoostInfo(ReceivePacket receivePacket)
	{
        // The static boost table is read before the player's boost state.
        Debug.Log("OnBoostInfo");
	    if( m_showNetworkMessage != null )
            m_showNetworkMessage( LocalizationManager.Instance.GetText( "부스트 정보를 받았다옹~" ) );

        receivePacket.Read (Server.ServerData.Instance.m_boostsData);
        receivePacket.Read (m_boosts);
	}


	void OnGuardianAngelInfo(ReceivePacket receivePacket)
	{
        // Replaces the guardian angel collection with the server's copy.
        Debug.Log("OnGuardianAngelInfo");
        receivePacket.Read (m_guardianAngels);
	}

	void OnCharacterInfo(ReceivePacket receivePacket)
	{
        // The static character table is read before the player's characters.
        if (m_showNetworkMessage != null)
            m_showNetworkMessage(LocalizationManager.Instance.GetText("키티 정보를 받았다옹~"));

        receivePacket.Read (Server.ServerData.Instance.m_charactersData);
        receivePacket.Read (m_characters);
	}

	void OnInviteEventInfo(ReceivePacket receivePacket)
	{
        // Replaces the invite event data with the server's copy.
        receivePacket.Read(m_inviteEventData);
	}

    void OnCashShop(ReceivePacket receivePacket)
    {
        //여러 플랫폼의 유저 캐쉬
        Server.ServerData.Instance.m_shopData.CashReadFromPacket(receivePacket);
        // After the cash products come the platform data and then the player's remaining cash; the
        // reads must stay in the server's order.
        Server.ServerData.Instance.m_shopData.PlatformReadFromPacket(receivePacket);
        m_userCashRemain.ReadFromPacket(receivePacket);
        //최초 충전 선물 볼수있는 앱스토어 등록된 캐시 아템
        m_userCash.ReadFromPacket(receivePacket);
        //최초충전 선물을 구매 가능 여부
        m_userBuy.ReadFromPacket(receivePacket); 
    }

    void OnCoinShop(ReceivePacket packet)
    {
        // Reads the coin shop products into the shared shop data.
        Server.ServerData.Instance.m_shopData.CoinReadFromPacket(packet);
    }

    void OnHeartShop(ReceivePacket packet)
    {
        // Reads the heart shop products into the shared shop data.
        Server.ServerData.Instance.m_shopData.HeartReadFromPacket(packet);
    }


	void OnGambleInfo(ReceivePacket receivePacket)
	{
		// Replaces the gamble data with the server's copy.
		receivePacket.Read (m_gamble);
        Debug.Log("OnGambleInfo");
	}

    void OnEventInfo(ReceivePacket receivePacket)
    {
        // The static event table is read before the player's event state.
        receivePacket.Read(Server.ServerData.Instance.m_eventData);
        receivePacket.Read(m_eventInfos);
    }

    void OnAttendInfo(ReceivePacket receivePacket)
    {
        // The attendance reward table is read before the player's attendance state.
        receivePacket.Read(Server.ServerData.Instance.m_attendReward);
        receivePacket.Read(m_attend);
    }

	void OnPetInfo(ReceivePacket receivePacket)
	{
        // Reads the static pet table and the player's pets, then sets COMPLETE; ConnectAllAsync
        // and RequestAsync treat this as the end of the login info sequence.
        receivePacket.Read(Server.ServerData.Instance.m_petsData);
        receivePacket.Read(m_pets);

        Debug.Log("OnPetInfo");
        m_state = State.COMPLETE;
	}

	void OnLastGamePlay(ReceivePacket receivePacket)
	{
        // If a game was left unfinished, the loading panel is hidden, its totals are stored and a
        // dialog leads to the result scene. Otherwise the first login is marked done and the game
        // starts; later calls skip StartGame because the flag is already set.
        Debug.Log("OnLastGamePlay");
        bool isPlaying = receivePacket.ReadBoolean();

        if( isPlaying == true )
        {
            PanelManager.Instance.SetLoadingPanel( false );
            long point = receivePacket.ReadInt64();
            long coin = receivePacket.ReadInt64();
            long experience = receivePacket.ReadInt64();
            int distance = receivePacket.ReadInt32();
            bool isTakeCash = receivePacket.ReadBoolean();

            ApplicationManager.Instance.m_playerInfoEx.SetTakeStatus(distance, point, coin, experience, isTakeCash);
            PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("종료되지 않은 게임이 있습니다.\n결과창으로 이동합니다"), MoveResult));
        }
        else
        {
            if( m_showNetworkMessage != null )
                m_showNetworkMessage( LocalizationManager.Instance.GetText( "로딩 중이다냥~~~" ) );

            if (m_receivedLoginInfo == false)
            {
                m_receivedLoginInfo = true;
                LogInPanel.Instance.StartGame();
            }
        }
	}

    public void MoveResult()
    {
        // Callback for the unfinished game dialog: it switches to the result scene.
        ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.GameResult);
    }

	///////////////////////////////////////////////////////
	// 우편 관련

    void OnRegisterFacebookAccount(ReceivePacket receivePacket)
    {
        // On Success reads the returned game GUID string and stores nothing; other results read
        // nothing further.
        Debug.Log("OnRegisterFacebookAccount");
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                string gameGUID = receivePacket.ReadString(); 
                // 계정 등록 완료!
                break;
            default:
                break;
        }
    }


	/// <summary>
	/// Writes the mail guid and then the acceptFriend flag; OnReadMail removes that mail locally
	/// whatever the result.
	/// </summary>
	public void RequestReadMail(RequestInfo requestInfo, Guid mailGuid, bool acceptFriend = false)
	{
		SendPacket packet = SendPacket.Create();
		packet.SetID((ushort)GameClientProtocol.READ_MAIL);
		packet.Write(mailGuid);

        packet.Write(acceptFriend);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
	}

	/// <summary>
	/// This overload reads all mail under a different protocol id; OnReadAllMail replaces the mail
	/// list on Success.
	/// </summary>
	public void RequestReadMail(RequestInfo requestInfo)
	{
		SendPacket packet = SendPacket.Create();
		packet.SetID((ushort)GameClientProtocol.READ_ALL_MAIL);

		m_coroutines.Start(RequestAsync(requestInfo, packet));
	}

	// 친구초대 보냄
	public void RequestInviteFriend(RequestInfo requestInfo, Guid inviteFriendGuid)
	{
		// Sends a friend invite without waiting or retrying.
		SendPacket packet = SendPacket.Create();
		packet.SetID((ushort)GameClientProtocol.INVITE_FRIEND);
		packet.Write(inviteFriendGuid);

		Send(packet);
	}
    //////////////////////////////////////////////////////////////////////////////////////////////////////

	public void RequestMailInfo(RequestInfo requestInfo)
	{
		// Requests the full mail list; OnMailInfo forces Success and replaces m_mails.
		SendPacket packet = SendPacket.Create();
		packet.SetID((ushort)GameClientProtocol.MAIL_INFO);

		m_coroutines.Start(RequestAsync(requestInfo, packet));
	}

	/// <summary>
	/// The reply has no result byte, so Success is set for the waiting callback before the list is
	/// read.
	/// </summary>
	void OnMailInfo(ReceivePacket receivePacket)
	{
        m_lastNetResult = Server.NetErrorDefine.Success;
		receivePacket.Read (m_mails);
	}

	void OnReadMail(ReceivePacket receivePacket)
	{
		// The mail guid is always present. On Success a flag may be followed by a reward mail,
		// which is added to the list; the read mail is then removed and m_receivedMails is set,
		// whatever the result.
		m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
		Guid mailGuid = receivePacket.ReadGuid();

		switch(m_lastNetResult)
		{
			case Server.NetErrorDefine.Success:
				bool existRewardMail = receivePacket.ReadBoolean();
				if(existRewardMail)
				{
					Server.MailInfo rewardMail = Server.MailInfo.Create();
					receivePacket.Read(rewardMail);
					m_mails.InsertMail(rewardMail);
				}
				break;

			case Server.NetErrorDefine.InvalidMail:
				break;
		}

		m_mails.RemoveMail(mailGuid);
		m_receivedMails = true;
	}

	void OnReadAllMail(ReceivePacket receivePacket)
	{
		// Only Success carries the replacement mail list.
		m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

		switch(m_lastNetResult)
		{
			case Server.NetErrorDefine.Success:
				receivePacket.Read(m_mails);
				break;

			case Server.NetErrorDefine.AlreadyReadMail:
				break;

			default:
				break;
		}
	}


    public void RequestMissionAction(Server.MissionData.Condition missionCondition)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.MISSION_ACTION);
        // The condition is sent as a short.
        packet.Write((short)missionCondition);

        // 미션 액션 날리면 임의로 팩용량을 크게 하기때문에 도중에 게임을 종료하고 다시 시작하면 속도감소 오류남
        // 그래서 일단은 임시변통이므로 펫 관련건은 기존처럼 확인해서 보내도록 해서 패킷 적게 나가게 교정

        if (missionCondition == Server.MissionData.Condition.TUTORIAL_PET_GAMBLE ||
            missionCondition == Server.MissionData.Condition.TUTORIAL_PET_LEVELUP ||
            missionCondition == Server.MissionData.Condition.TUTORIAL_PET_MIX)
        {
            // EmptyDelegate is non-null, so RequestAsync2 registers a pending entry and waits for
            // the reply; the other conditions are sent and not awaited.
            m_coroutines.Start(RequestAsync(new RequestInfo(EmptyDelegate), packet));
        }
        else
        {
            Send(packet);
        }
    }

    /// <summary>
    /// No-op callback, used only so that a request registers and waits for its reply.
    /// </summary>
    void EmptyDelegate(Server.NetErrorDefine dd)
    {
    }

    void OnMissionAction(ReceivePacket receivePacket)
    {
        // The clear flag and the mission id are read first, and the mission info follows only when
        // that id is known locally. MissionManager then receives the looked-up info: ClearMission
        // if cleared, StepMission otherwise.
        bool isClear = receivePacket.ReadBoolean();
        
        short missionID = receivePacket.ReadInt16();
        Server.MissionInfo missionInfo = m_missions.GetMissionInfo(missionID);
        if (missionInfo != null)
        {
            missionInfo.ReadFromPacket(receivePacket);
        }

        if (isClear)
        {
            MissionManager.Instance.ClearMission(missionInfo);
        }
        else
        {
            MissionManager.Instance.StepMission(missionInfo);
        }
    }

	public void RequestPetGamble(RequestInfo requestInfo, byte gambleType, bool isRetry)
	{
		// Writes the gamble type and the retry flag; OnPetGamble parses the reply.
		SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.PET_GAMBLE);
		packet.Write(gambleType);

		packet.Write(isRetry);
		m_coroutines.Start(RequestAsync(requestInfo, packet));
	}

	public void RequestPetLevelUp(RequestInfo requestInfo, short petType)
	{
		// Sends the pet type; OnPetLevelUp writes the new pet info and coin on Success.
		SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.PET_LEVELUP);
		packet.Write(petType);

		m_coroutines.Start(RequestAsync(requestInfo, packet));
	}

	public void RequestPetLimitedBuy(RequestInfo requestInfo, short petType)
	{
		// Sends the pet type; on Success the reply also selects the bought pet.
		SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.PET_LIMITEDBUY);
		packet.Write(petType);

		m_coroutines.Start(RequestAsync(requestInfo, packet));
	}

    public void RequestPetSelect(short petType)
    {
        // Tells the server which pet is selected, without waiting.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.PET_SELECT);
        packet.Write(petType);
        Send(packet);
    }

	public void RequestPetMix(RequestInfo requestInfo, byte mixType, short petType, short pet2Type)
	{
		// Writes the mix type and then both pet types; OnPetMix reads the inputs and the result
		// back.
		SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.PET_MIX);
		packet.Write(mixType);

		packet.Write(petType);
		packet.Write(pet2Type);
		m_coroutines.Start(RequestAsync(requestInfo, packet));
	}

	void OnPetGamble(ReceivePacket receivePacket)
	{
		// The gamble type and count are stored before the result is checked. On Success the cash,
		// coin, a probability value and the pet follow, and the pet's prior IsActivate value is
		// kept for the result dialog. AlreadyMaxLevelAtGrade picks its message from the manager's
		// last gamble type, not from the packet byte.
		m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        byte gambleType = receivePacket.ReadByte();
        int originalDecreaseCount = receivePacket.ReadInt32();
        m_playerInfo.SetPetGambleCount(gambleType, originalDecreaseCount);

		switch (m_lastNetResult)
		{
			case Server.NetErrorDefine.Success:
				int beforeCash = m_playerInfo.m_cash;
				long beforeCoin = m_playerInfo.m_coin;

				m_playerInfo.m_cash = receivePacket.ReadInt32();
				m_playerInfo.m_coin = receivePacket.ReadInt64();

                long hundredProbe = receivePacket.ReadInt64();

				short petType = receivePacket.ReadInt16();
				Server.PetInfo petInfo = m_pets.GetPetInfo(petType);
                bool isActivate = petInfo.IsActivate();
				receivePacket.Read(petInfo);

                PetCharacterManager.Instance.ReloadPet();
                GambleResultDialog.GambleType type = PetCharacterManager.Instance.GetLastGambleType();
                if (type == GambleResultDialog.GambleType.Pet0)
                {
                    ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "pet_gamble", "coin");
                    TalkingDataManager.Instance.OnEventGamblePet("" + petType, (int)(beforeCoin - m_playerInfo.m_coin));
                }
                else if (type == GambleResultDialog.GambleType.Pet1)
                {
                    ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "pet_gamble", "cash");
                    TalkingDataManager.Instance.OnPurchase("PetGamble", 1, (beforeCash - m_playerInfo.m_cash));
                }

                PetCharacter pet = PetCharacterManager.Instance.GetCharacter(petType);
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "pet_gamble_result", string.Format("{0}_{1}", pet.m_petInfo.m_petData.m_grade, pet.m_type));
                PanelManager.Instance.ShowGambleResult(type, pet, isActivate, hundredProbe);
				break;
            case Server.NetErrorDefine.AlreadyMaxLevelAtGrade:
                GambleResultDialog.GambleType type2 = PetCharacterManager.Instance.GetLastGambleType();
                if (type2 == GambleResultDialog.GambleType.Pet0)
                {
                    PopupDialogManager.Instance.AddModalDialog(
                        new ModalDialogInfo(LocalizationManager.Instance.GetText("C등급을 모두 보유하고 있어\n뽑기가 안되요. 합성해주세요"), PanelManager.Instance.EndGamebleResult)
                    );
                }
                else
                {
                    PopupDialogManager.Instance.AddModalDialog(
                        new ModalDialogInfo(LocalizationManager.Instance.GetText("A등급을 모두 보유하고 있어\n뽑기가 안되요. 합성해주세요"), PanelManager.Instance.EndGamebleResult)
                    );
                }
				break;
			case Server.NetErrorDefine.InvalidPet:
				break;

            case Server.NetErrorDefine.NotEnoughCash:
				break;

            case Server.NetErrorDefine.NotEnoughCoin:
				break;

			default:
				break;
		}
	}

	void OnPetLevelUp(ReceivePacket receivePacket)
	{
		// On Success reads the coin and then the pet info, reloads the pet manager and repaints
		// the pet list, the info dialog and the mix result item through their static instances.
		m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

		switch (m_lastNetResult)
		{
			case Server.NetErrorDefine.Success:
				int beforeCash = m_playerInfo.m_cash;
				long coin = receivePacket.ReadInt64();

				short petType = receivePacket.ReadInt16();
				receivePacket.Read(m_pets.GetPetInfo(petType));

				m_playerInfo.m_coin = coin;

                PetCharacterManager.Instance.ReloadPet();
                PetDialog.Instance.RepaintItem(petType);
                PetInfoDialog.Instance.Repaint();
                PetMixResultItem.Instance.Repaint();
                PetCharacter pet = PetCharacterManager.Instance.GetCharacter(petType);
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "pet_level_up", string.Format("{0}_{1}_{2}", pet.m_petInfo.m_petData.m_grade, pet.m_type, pet.m_level));
				break;

            case Server.NetErrorDefine.AlreadyMaxLevelAtGrade:
				break;

			case Server.NetErrorDefine.InvalidPet:
				break;

			case Server.NetErrorDefine.NotEnoughCoin:
				break;

			default:
				break;
		}
	}

	void OnPetMix(ReceivePacket receivePacket)
	{
		// Unlike OnJewelryMix, the coin (int64) comes before the cash (int32) here. On Success
		// both input pets, the result pet and a count are read in order, and the result's prior
		// IsActivate value goes to the mix dialog. The analytics grade is taken from the first
		// input pet.
		m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
        Debug.Log(m_lastNetResult.ToString()); 

		switch (m_lastNetResult)
		{
			case Server.NetErrorDefine.Success:
				int beforeCash = m_playerInfo.m_cash;
				long beforeCoin = m_playerInfo.m_coin;
                short resultPetType = -1;

				// 코인 합성 결과
				long coin = receivePacket.ReadInt64();

				// 캐쉬 합성 결과
				int cash = receivePacket.ReadInt32();

				// 합성에 사용된 펫 1
				short petType = receivePacket.ReadInt16();
				receivePacket.Read(m_pets.GetPetInfo(petType));

				// 합성에 사용된 펫 2
				short pet2Type = receivePacket.ReadInt16();
				receivePacket.Read(m_pets.GetPetInfo(pet2Type));

                // 합성 결과
                resultPetType = receivePacket.ReadInt16();
                Server.PetInfo resultPetInfo = m_pets.GetPetInfo(resultPetType);
                bool resultIsActivate = resultPetInfo.IsActivate();
                receivePacket.Read(resultPetInfo);

				int originalDecreaseCount = receivePacket.ReadInt32();

                m_playerInfo.m_coin = coin;
                m_playerInfo.m_cash = cash;

                PetCharacterManager.Instance.ReloadPet();
                PetCharacter p = PetCharacterManager.Instance.GetCharacter(petType);

                switch (PetCharacterManager.Instance.m_lastMixType)
                {
                    case 0:
                        ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "pet_mix", string.Format("{0}_{1}", "coin", p.m_petInfo.m_petData.m_grade));
                        TalkingDataManager.Instance.OnEventMixPet("" + petType, "" + pet2Type, "" + resultPetType, (int)(beforeCoin - m_playerInfo.m_coin));
                        break;
                    case 1:
                        ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "pet_mix", string.Format("{0}_{1}", "cash", p.m_petInfo.m_petData.m_grade));
                        TalkingDataManager.Instance.OnPurchase("PetMix", 1, (beforeCash - m_playerInfo.m_cash));
                        break;
                }
                PanelManager.Instance.GetGameObjectInHierachy("PetMixDialog").GetComponent<PetMixDialog>().SetResult(resultPetType, resultIsActivate, originalDecreaseCount);
                break;
            case Server.NetErrorDefine.AlreadyMaxLevelAtGrade:
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("다음 등급을 모두 보유하고 있어서\n합성을 할 수 없어요")));
                break;

			case Server.NetErrorDefine.InvalidPet:
				break;

			case Server.NetErrorDefine.NotEnoughCoin:
				break;

			case Server.NetErrorDefine.NotEnoughCash:
				break;

			default:
				break;
		}
	}

	void OnPetLimitedBuy(ReceivePacket receivePacket)
	{
		// The value read into beforeCash is the new balance; cash holds the old one, so cash minus
		// m_cash is the amount spent. The bought pet is then selected.
		m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

		switch (m_lastNetResult)
		{
			case Server.NetErrorDefine.Success:
                int cash = m_playerInfo.m_cash;
				int beforeCash = receivePacket.ReadInt32();
                short petType = receivePacket.ReadInt16();
				receivePacket.Read(m_pets.GetPetInfo(petType));

				m_playerInfo.m_cash = beforeCash;

                PetCharacterManager.Instance.ReloadPet();
                PetCharacterManager.Instance.RequestSelectPet(petType);
                PetCharacter p = PetCharacterManager.Instance.GetCharacter(petType);
                ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "pet_limit_buy", string.Format("{0}_{1}", p.m_petInfo.m_petData.m_grade, p.m_type));
                TalkingDataManager.Instance.OnPurchase("PetLimitedBuy", 1, (cash - m_playerInfo.m_cash));
				break;

			case Server.NetErrorDefine.InvalidPet:
				break;

			case Server.NetErrorDefine.NotEnoughCash:
				break;

			default:
				break;
		}
	}

    /// <summary>
    /// Updates one static pet table entry; an unknown type leaves the rest of the packet unread.
    /// </summary>
    public void OnPetData(ReceivePacket packet)
    {
        short petType = packet.ReadInt16();
        Server.PetData petData = Server.ServerData.Instance.m_petsData.GetPetData(petType);
        if (petData != null)
        {
            packet.Read(petData);
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////
    // 선물 관련
	void OnGivePresent(ReceivePacket receivePacket)
	{
        // A presentation type byte and the present come first, then a payload that depends on the
        // present's m_type. Balances are replaced directly, item entries are reread, and the popup
        // is shown only for certain presentation types per branch. When the target entry is
        // missing, the method returns and leaves that entry's bytes unread.
        Server.PresentInfo.PresentType type;
        Server.PresentInfo presentInfo = new Server.PresentInfo();
		type = (Server.PresentInfo.PresentType)receivePacket.ReadByte ();
		receivePacket.Read (presentInfo);
		switch (presentInfo.m_type)
		{
			case Server.PresentInfo.Type.Coin:
				long userCoin = receivePacket.ReadInt64 ();
				m_playerInfo.m_coin = userCoin;
                if (type == Server.PresentInfo.PresentType.CashReward)
                {
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, presentInfo, false));
                }
				break;

			case Server.PresentInfo.Type.Heart:
				int userHeart = receivePacket.ReadInt32 ();
				m_playerInfo.m_heart = userHeart;
				break;

			case Server.PresentInfo.Type.Cash:
				int userCash = receivePacket.ReadInt32 ();
				m_playerInfo.m_cash = userCash;
				break;

            case Server.PresentInfo.Type.PresentPoint:
                int presentPoint = receivePacket.ReadInt32();
                m_playerInfo.m_presentPoint = presentPoint;
                if(type == Server.PresentInfo.PresentType.CashReward)
                {
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, presentInfo, false));
                }
                break;

            case Server.PresentInfo.Type.Boost:
                short boostType;
                short count;
                // The present supplies the boost id; the count it yields is not needed because the
                // server sends the boost's full updated info.
                presentInfo.GetBoost(out boostType, out count);
                Server.BoostInfo boostInfo = m_boosts.GetBoostInfo(boostType);
                if (boostInfo == null)
                    return;
                receivePacket.Read(boostInfo);
                break;

            case Server.PresentInfo.Type.Character:
                short charType;
                short charCount;
                presentInfo.GetCharacter(out charType, out charCount);
                Server.CharacterInfo ci = m_characters.GetCharInfo(charType);
                if (ci == null)
                    return;
                // The popup for Mail or CashBonus is queued before the character info is
                // overwritten; the character is then selected and, in the Lobby scene, repainted.
                if (type == Server.PresentInfo.PresentType.Mail || type == Server.PresentInfo.PresentType.CashBonus)
                {
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, presentInfo, false));
                }
                receivePacket.Read(ci);
                PlayerCharacterManager.Instance.RequestSelectCharacter(charType);
                if (ApplicationManager.Instance.GetApplicationLoadedLevelName() == "Lobby")
                    CharacterDialog.Instance.RepaintItem(charType);
                break;

            case Server.PresentInfo.Type.Pet:
                short petType;
                short pet2Count;
                presentInfo.GetPet(out petType, out pet2Count);
                Server.PetInfo pet = m_pets.GetPetInfo(petType);
                if (pet == null)
                    return;
                // The popup receives pet.m_activate as it was before the update, because the new
                // pet info is read only afterwards.
                if (type == Server.PresentInfo.PresentType.Mail || type == Server.PresentInfo.PresentType.CashReward)
                {
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, presentInfo, pet.m_activate));
                }
                receivePacket.Read(pet);
                if (ApplicationManager.Instance.GetApplicationLoadedLevelName() == "Lobby")
                    PetDialog.Instance.RepaintItem(petType);
                break;
            case Server.PresentInfo.Type.Jewelry:
                short jewelryType;
                short jewelryCount;
                presentInfo.GetJewelry(out jewelryType, out jewelryCount);
                Server.JewelryInfo jewelry = m_jewelrys.GetJewelryInfo(jewelryType);
                if (jewelry == null)
                    return;
                // As with pets, the popup gets the jewelry's activation state from before the
                // read; only Mail presents show it.
                if (type == Server.PresentInfo.PresentType.Mail)
                {
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, presentInfo, jewelry.m_activate));
                }
                receivePacket.Read(jewelry);
                if (ApplicationManager.Instance.GetApplicationLoadedLevelName() == "Lobby")
                    JewerlyDialog.Instance.RepaintItem(jewelryType);
                break;

            case Server.PresentInfo.Type.OpenCharacter:
                short charType2;
                short charCount2;
                presentInfo.GetOpenCharacter(out charType2, out charCount2);
                Server.CharacterInfo ci2 = m_characters.GetCharInfo(charType2);
                if (ci2 == null)
                    return;
                receivePacket.Read(ci2);
                if (ApplicationManager.Instance.GetApplicationLoadedLevelName() == "Lobby")
                    CharacterDialog.Instance.RepaintItem(charType2);
                break;

            case Server.PresentInfo.Type.PetGamble:
                // The gamble type arrives here as a short, while OnPetGamble reads it as a byte;
                // each read must match the server's layout for that packet.
                short gambleType = receivePacket.ReadInt16();
                int originalDecreaseCount = receivePacket.ReadInt32();
                m_playerInfo.SetPetGambleCount(gambleType, originalDecreaseCount);
                if (type == Server.PresentInfo.PresentType.CashReward)
                {
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, presentInfo, false));
                }
                break;
            case Server.PresentInfo.Type.JewelryGamble:
                short gambleType2 = receivePacket.ReadInt16();
                int originalDecreaseCount2 = receivePacket.ReadInt32();
                m_playerInfo.SetJewelryGambleCount(gambleType2, originalDecreaseCount2);
                if (type == Server.PresentInfo.PresentType.CashReward)
                {
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, presentInfo, false));
                }
                break;
		}
	}

    public void RequestPresentGamble(RequestInfo requestInfo, byte gambleType)
    {
        SendPacket packet = SendPacket.Create();
        // Sends the gamble type; OnPresentGamble shows the won present on Success.
        packet.SetID((ushort)GameClientProtocol.PRESENT_GAMBLE);
        packet.Write(gambleType);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    void OnPresentGamble(ReceivePacket receivePacket)
    {
        // The gamble data follows the result on every outcome. On Success the new present point
        // balance and the won present follow, and the points spent are logged as the old balance
        // minus the new one.
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();
        m_gamble.ReadFromPacket(receivePacket);
        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                int beforePresentPoint = m_playerInfo.m_presentPoint;
                m_playerInfo.m_presentPoint = receivePacket.ReadInt32();

                Server.PresentInfo presentInfo = new Server.PresentInfo();
                receivePacket.Read(presentInfo);

                TalkingDataManager.Instance.OnEventUsePoint((beforePresentPoint - m_playerInfo.m_presentPoint), presentInfo.m_type.ToString() + "_" + presentInfo.m_count + "_" + presentInfo.m_subType);
                PanelManager.Instance.ShowGambleResult(PointChangeDialog.Instance.GetLastGambleType(), presentInfo);
				break;

			case Server.NetErrorDefine.InvalidPet:
				break;

            case Server.NetErrorDefine.NotEnoughCash:
				break;

            case Server.NetErrorDefine.NotEnoughCoin:
				break;

			default:
				break;
		}
    }
    ///////////////////////////////////////////////////////////////////////////
    // 캐시
    public void RequestBuyCoin(RequestInfo requestInfo, byte coinType)
    {
        // Sends the coin product type; OnCoinBuy applies the new cash and coin.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.COIN_BUY);
        packet.Write(coinType);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }
    public void RequestBuyHeart(RequestInfo requestInfo, byte heartType)
    {
        // Sends the heart product type; OnHeartBuy applies the new cash and hearts.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.HEART_BUY);
        packet.Write(heartType);
        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    public void RequestBuyCash(RequestInfo requestInfo, byte productType, Guid sendFriendGuid, string productID, string orderID, string purchaseToken, string signature, string originalJson, byte flatform)
    {
        // The platform byte is written third, right after the friend guid, although it is the last
        // parameter; the server reads these fields positionally.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.CASH_BUY);

        packet.Write(productType);
        packet.Write(sendFriendGuid);
        packet.Write(flatform);
        packet.Write(productID);
        packet.Write(orderID);
        packet.Write(purchaseToken);
        packet.Write(signature);
        packet.Write(originalJson);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    public void RequestCashRemain(RequestInfo requestInfo, byte platform, byte cashType)
    {
        // Writes the platform and then the cash type; OnCashRemain refreshes the shop on Success.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.CASH_REMAIN);

        packet.Write(platform);
        packet.Write(cashType);

        m_coroutines.Start(RequestAsync(requestInfo, packet));
    }

    public void RequestCashMonth()
    {
        // Sends with no payload and no wait.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.CHARGE_MONTH_CASH);

        Send(packet);
    }


    void OnCoinBuy(ReceivePacket receivePacket)
    {
        // The old balances are taken before the reply is read; the new cash and coin replace them
        // whatever the result, and only Success reports the change, computed as old minus new.
        int beforeCash = m_playerInfo.m_cash;
        long beforeCoin = m_playerInfo.m_coin;
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        m_playerInfo.m_cash = receivePacket.ReadInt32();
        m_playerInfo.m_coin = receivePacket.ReadInt64();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                TalkingDataManager.Instance.OnPurchase("CoinBuy", (int)(beforeCoin - m_playerInfo.m_coin), (beforeCash - m_playerInfo.m_cash));
                break;

            case Server.NetErrorDefine.NotEnoughCash:
                break;
        }
    }
    void OnHeartBuy(ReceivePacket receivePacket)
    {
        // Same pattern as OnCoinBuy, with hearts (int32) in place of coin.
        int beforeCash = m_playerInfo.m_cash;
        int beforeHeart = m_playerInfo.m_heart;
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        m_playerInfo.m_cash = receivePacket.ReadInt32();
        m_playerInfo.m_heart = receivePacket.ReadInt32();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                TalkingDataManager.Instance.OnPurchase("HeartBuy", (beforeHeart - m_playerInfo.m_heart), (beforeCash - m_playerInfo.m_cash));
                break;

            case Server.NetErrorDefine.NotEnoughCash:
                break;
        }
    }




    void OnCashBuy(ReceivePacket receivePacket)
    {
        // The reply layout is shared with OnCashRemain: result, cash, a one-time purchase flag,
        // platform and then three user cash blocks, all applied whatever the result.
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        m_playerInfo.m_cash = receivePacket.ReadInt32();
        m_playerInfo.m_cashBuyOnce = receivePacket.ReadBoolean();
        byte platform = receivePacket.ReadByte();
        m_userCashRemain.ReadFromPacket(receivePacket);
        m_userCash.ReadFromPacket(receivePacket);
        m_userBuy.ReadFromPacket(receivePacket);

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                {
                    TalkingDataManager.Instance.OnChargeSuccess();
                }
                break;

            case Server.NetErrorDefine.InvalidPurchaseInfo:
                break;

            case Server.NetErrorDefine.AlreadyPurchaseInfo:
                break;

            default:
                break;
        }
    }

    void OnCashRemain(ReceivePacket receivePacket)
    {
        // Same layout as OnCashBuy; on Success the shop UI is reset for the platform byte from the
        // packet.
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        m_playerInfo.m_cash = receivePacket.ReadInt32();
        m_playerInfo.m_cashBuyOnce = receivePacket.ReadBoolean();
        byte platform = receivePacket.ReadByte();
        m_userCashRemain.ReadFromPacket(receivePacket);
        m_userCash.ReadFromPacket(receivePacket);
        m_userBuy.ReadFromPacket(receivePacket);

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                ShopDialog.Instance.ResetUI(platform);
                break;

            case Server.NetErrorDefine.NoCashRemain:
                break;

            case Server.NetErrorDefine.NotArrived:
                break;

            case Server.NetErrorDefine.AlreadyPayed:
                break;

            case Server.NetErrorDefine.Unknown:
                break;

            default:
                break;
        }
    }

    void OnItemBuy(ReceivePacket receivePacket)
    {        
        m_lastNetResult = (Server.NetErrorDefine)receivePacket.ReadByte();

        switch (m_lastNetResult)
        {
            case Server.NetErrorDefine.Success:
                short itemType = receivePacket.ReadInt16();
                m_playerInfo.m_cash = receivePacket.ReadInt32();
                m_playerInfo.m_coin = receivePacket.ReadInt64();
                m_items.ReadFromPacket(receivePacket);
                break;

            case Server.NetErrorDefine.NotEnoughCoin:
                break;

            case Server.NetErrorDefine.NotEnoughCash:
                break;

            default:
                break;
        }
    }

    public void OnReceiveHeart(ReceivePacket receivePacket)
    {
        // Has no result byte: sets the new heart count and the time of the last heart.
        m_playerInfo.m_heart = receivePacket.ReadInt32();
        m_playerInfo.m_lastHeartDateTime = receivePacket.ReadDateTime();
    }

    public void OnCashPlatformData(ReceivePacket packet)
    {
        // Updates one platform entry in the shared shop data; an unknown platform leaves the rest
        // unread.
        Server.CashPlatform.Platform platform = (Server.CashPlatform.Platform)packet.ReadByte();
        Server.CashPlatform cashPlatform = Server.ServerData.Instance.m_shopData.GetCashPlatform(platform);
        if (cashPlatform != null)
        {
            packet.Read(cashPlatform);
        }
    }

    public void OnCashData(ReceivePacket packet)
    {
        // Looks up the cash product by platform and type; if there is no match, nothing more is
        // read.
        byte platform = packet.ReadByte();
        byte cashType = packet.ReadByte();
        Server.Cash cash = Server.ServerData.Instance.m_shopData.GetCash(platform, cashType);
        if (cash != null)
        {
            packet.Read(cash);
        }
    }
    public void OnCoinData(ReceivePacket packet)
    {
        // Updates one coin product entry by its type byte.
        byte coinType = packet.ReadByte();
        Server.Coin coin = Server.ServerData.Instance.m_shopData.GetCoin(coinType);
        if (coin != null)
        {
            packet.Read(coin);
        }
    }
    public void OnHeartData(ReceivePacket packet)
    {
        // Updates one heart product entry by its type byte.
        byte heartType = packet.ReadByte();
        Server.Heart heart = Server.ServerData.Instance.m_shopData.GetHeart(heartType);
        if (heart != null)
        {
            packet.Read(heart);
        }
    }

    public void Connect()
    {
        // Sets CONNECTING before the base Connect, so a failure reported through OnDeactivate
        // becomes ERROR.
        m_state = State.CONNECTING;
        Connect(m_serverIP);
    }

    public void ConnectAll()
    {
        // A null packet makes RequestAsync only ensure the connection and login, with the loading
        // panel and the failure dialog enabled.
        m_coroutines.Start(RequestAsync(new RequestInfo(null, true, true), null));
    }

    public override void OnActivate()
    {
        Debug.Log("OnActivate");
        // Resets the keep-alive timer, so the first CHECK_ALIVE goes out about ten seconds after
        // connecting.
        m_lastSendAlivePacketTick = DateTime.Now.Ticks;
        if (m_showNetworkMessage != null)
            m_showNetworkMessage(LocalizationManager.Instance.GetText("Connected~! Requesting Authentication"));


        string userDeviceID = SystemInfo.deviceUniqueIdentifier;
        string userUID = string.Empty;
        string userName = string.Empty;
        int userType = (int)0;
        string userGender = String.Empty;
        short userAge = (short)0;
        string userLocale = string.Empty;
        string userPicture = string.Empty;
        string pushID = "" + MAndroidManager.Instance.GetPushID();

        // With no stored external account data, the login sends only the device id and push id
        // with empty strings and type 0; with it, type 1 and that account's fields are used.
        if (WeiboManager.Instance.isHaveWeiboUserData)
        {
            userUID = WeiboManager.Instance.m_id;
            userName = WeiboManager.Instance.m_name;
            userType = 1;
            userGender = WeiboManager.Instance.m_gender;
            userPicture = WeiboManager.Instance.m_image_url;
        }

        RequestLogin(userDeviceID, userUID, userName, userType, userGender, userAge, userLocale, userPicture, pushID);
    }

    public override void OnDeactivate()
    {
        Debug.Log("OnDeactivate");
        // Clearing every pending request empties the delegate table, so any RequestAsync2 loop
        // sees its id gone and, as the connection is no longer active, ends without success.
        ClearRequest(false);

        // A drop during CONNECTING or GETINFO counts as an error; a drop from COMPLETE, WAIT or
        // ERROR goes back to WAIT.
        if (m_state == State.CONNECTING || m_state == State.GETINFO)
            m_state = State.ERROR;
        else
            m_state = State.WAIT;
    }

    public bool IsLogin()
    {
		// True only when the socket is active and the login sequence has reached COMPLETE.
		if (IsActive() == false)
			return false;

        if (m_state == State.COMPLETE)
            return true;

        return false;
    }

    public bool SendCheckAlive()
    {
        // Returns false without sending when not connected; otherwise returns the result of Send.
        if (IsActive() == false)
            return false;

        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.CHECK_ALIVE);
        return Send(packet);
    }

    public void OnCheckAlive(ReceivePacket receivePacket)
    {
    }

    public void RequestReceiveHeart()
    {
        // Asks the server for the current heart count; OnReceiveHeart stores it.
        SendPacket packet = SendPacket.Create();
        packet.SetID((ushort)GameClientProtocol.RECEIVEHEART);

        Send(packet);
    }

    public override void OnUpdate()
    {
        // Advances all running request coroutines once per update; they do not run otherwise.
        m_coroutines.Update();

        long tick = DateTime.Now.Ticks;
        // 100000000 ticks of 100 ns each is 10 seconds, so a keep-alive goes out at most every ten
        // seconds.
        if (m_lastSendAlivePacketTick + 100000000 <= tick)
        {
            m_lastSendAlivePacketTick = tick;
            SendCheckAlive();
        }

        // Sends a heart refresh on every update in which the player's remaining time to the next
        // heart is zero or negative.
        if (m_playerInfo.GetRemainReceiveHeart() <= TimeSpan.Zero)
        {
            RequestReceiveHeart();
        }
    }

    public override void PostProcessReceivePacket(ushort id)
    {
        // Only ids with a pending entry are handled. The callback, if not null, gets
        // m_lastNetResult as it stands when this runs, and the entry is removed afterwards, which
        // is the signal RequestAsync2 polls for.
        RequestDelegate requestDelegate;
        if (m_requestDelegateList.TryGetValue(id, out requestDelegate) == false)
            return;

        if (requestDelegate != null)
            requestDelegate(m_lastNetResult);
        
        m_requestDelegateList.Remove(id);
    }

    public IEnumerator ConnectAllAsync()
    {
        // Does nothing when already logged in. Otherwise it marks a reconnect in progress, drops
        // the game connection and restarts the gateway client, waiting 0.5 s after disconnecting
        // it if it was active.
        if (IsLogin() == false)
        {
            m_isTryAsyncConnect = true;
            Disconnect();
            yield return m_coroutines.WaitForSeconds(0.1f);
            if (ApplicationManager.Instance.m_gatewayNetClient.IsActive() == true)
            {
                ApplicationManager.Instance.m_gatewayNetClient.Disconnect();
                yield return m_coroutines.WaitForSeconds(0.5f);
            }

            ApplicationManager.Instance.m_gatewayNetClient.Connect();
            yield return m_coroutines.WaitForSeconds(0.1f);

            bool succeed = false;
            // Polls the gateway every 0.1 s, up to 100 times (about 10 s), counting COMPLETE or
            // WAIT as done and ERROR as a failure.
            for (int i = 0; i < 100; i++ )
            {
                yield return m_coroutines.WaitForSeconds(0.1f);
                if (ApplicationManager.Instance.m_gatewayNetClient.m_state == GatewayNetClient.State.COMPLETE || ApplicationManager.Instance.m_gatewayNetClient.m_state == GatewayNetClient.State.WAIT)
                {
                    succeed = true;
                    break;
                }
                else if (ApplicationManager.Instance.m_gatewayNetClient.m_state == GatewayNetClient.State.ERROR)
                {
                    Debug.LogError("Gateway Server Error");
                    yield break;
                }
            }

            if (succeed == false)
            {
                Debug.LogError("Gateway Server Timeout");
                yield break;
            }

            Connect();
            // Polls every 0.1 s, up to 150 times (about 15 s), for this client to reach COMPLETE
            // through OnLogin or OnPetInfo; ERROR stops at once.
            for (int i = 0; i < 150; i++)
            {
                yield return m_coroutines.WaitForSeconds(0.1f);
                if (m_state == State.COMPLETE)
                {
                    succeed = true;
                    break;
                }
                else if (m_state == State.ERROR)
                {
                    Debug.LogError("Game Server Error");
                    yield break;
                }
            }

            if (succeed == false)
            {
                Debug.LogError("Game Server Timeout");
                yield break;
            }
        }
    }

    IEnumerator RequestAsync(RequestInfo requestInfo, SendPacket packet)
    {
        // Does nothing once the account is blocked, and does nothing while another request is
        // reconnecting, so concurrent requests do not start a second connection attempt.
        if (m_isBlocked == true)
            yield break;

        Debug.Log("RequestAsync");

        if (m_isTryAsyncConnect )
        {
            Debug.LogError( string.Format( "Already try connecting. {0}", packet != null ? packet.m_id.ToString() : string.Empty ) );
            yield break;
        }

        // The loading panel is not shown in the GamePlay scene, but it is hidden afterwards
        // whenever m_showLoading is set.
        if (requestInfo.m_showLoading && Application.loadedLevelName != "GamePlay")
        {
            PanelManager.Instance.SetLoadingPanel(true);
        }

        m_isReceiveResponse = false;
        if (IsActive() == false)
        {
            Debug.LogWarning("접속이 안되어 있네");
            // Up to two reconnection attempts, each running ConnectAllAsync inline and waiting 0.5
            // s after a failure; m_isTryAsyncConnect is cleared only after this loop.
            for (int i = 0; i < 2; i++)
            {
                IEnumerator connect = ConnectAllAsync();
                while (connect.MoveNext())
                    yield return connect.Current;
                if (m_state == State.COMPLETE)
                    break;
                Disconnect();
                yield return m_coroutines.WaitForSeconds(0.5f);
            }
            m_isTryAsyncConnect = false;
        }

        bool succeed = false;
        if (m_state == State.COMPLETE)
        {
            Debug.Log("접속이 성공되었네");
            // With a packet, success needs a reply within RequestAsync2's wait; without a packet,
            // reaching COMPLETE is the success.
            if (packet != null)
            {
                IEnumerator request = RequestAsync2(requestInfo, packet);
                while (request.MoveNext())
                    yield return request.Current;
                Debug.Log("End RequestAsync");
                if (m_isReceiveResponse == true)
                    succeed = true;
            }
            else
            {
                succeed = true;
            }
        }
        else
        {
            Debug.LogError("Fail to connect server async");
        }

        if (requestInfo.m_showLoading)
        {
            PanelManager.Instance.SetLoadingPanel(false);
        }

        // Failures outside the GamePlay scene prompt the user when m_showMessageAtFail is set. The
        // count starts at 0 and is incremented on each check, and each retry runs with the
        // incremented copy, so five retry prompts are offered (counts 0 to 4); at 5 a final
        // message is shown and the application quits. Declining a retry quits only when the loaded
        // level index is 0 or 1.
        if (succeed == false && requestInfo.m_showMessageAtFail == true && Application.loadedLevelName != "GamePlay")
        {
			if(requestInfo.m_reconnectCount++ < 5)
			{
				ModalDialogInfo modalDialog = new ModalDialogInfo(LocalizationManager.Instance.GetText("서버에 접속할 수 없습니다.\n다시 시도할까요?"), null, null, ModalDialogInfo.ButtonType.NORMAL);
				IEnumerator dialog = PopupDialogManager.Instance.AddModalDialogAsync(modalDialog);
				while (dialog.MoveNext())
					yield return dialog.Current;
				if (modalDialog.m_clickedNoButton == true)
				{
					if( Application.loadedLevel <= 1 )
                        ApplicationManager.Instance.OnQuitApplication();

					yield break;
				}
				else
				{
					IEnumerator retry = RequestAsync(requestInfo, packet);
					while (retry.MoveNext())
						yield return retry.Current;
				}
			}
			else
			{
				IEnumerator dialog = PopupDialogManager.Instance.AddModalDialogAsync(new ModalDialogInfo(LocalizationManager.Instance.GetText("네트워크를 확인해 주시고\n게임을 다시 실행해 주세요.\n게임을 종료합니다."), null, null, ModalDialogInfo.ButtonType.OK_ONLY));
				while (dialog.MoveNext())
					yield return dialog.Current;
                ApplicationManager.Instance.OnQuitApplication();
			}
        }
    }

    IEnumerator RequestAsync2(RequestInfo requestInfo, SendPacket packet)
    {
        // The pending entry is added only when there is a callback; if one is already waiting for
        // this id, the method ends without sending and the caller treats the request as failed.
        if (requestInfo.m_responseFunction != null && AddRequest(packet.m_id, requestInfo.m_responseFunction) == false)
        {
            Debug.LogWarning("이미 리퀘스트 있네");
            yield break;
        }

        // A failed send removes the entry just added and disconnects, so the next request
        // reconnects from scratch.
        if (Send(packet) == false)
        {
            Debug.LogWarning("전송 실패했네");
            RemoveRequest(packet.m_id);
            Disconnect();
            yield break;
        }

        bool succeed = false;
        // Polls every 0.1 s, up to 50 times (about 5 s), for PostProcessReceivePacket to remove
        // the entry. Without a callback no entry exists, so the first poll ends the wait, as long
        // as the connection is still active.
        for (int i = 0; i < 50; i++)
        {
            yield return m_coroutines.WaitForSeconds(0.1f);
            if (m_requestDelegateList.ContainsKey(packet.m_id) == false)
            {
                if (IsActive() == false)
                    break;
                succeed = true;
                break;
            }
        }

        // A timeout removes the pending entry and disconnects, so a late reply no longer triggers
        // the callback.
        if (succeed == false)
        {
            RemoveRequest(packet.m_id);
            Debug.LogWarning("전송 실패했네2");
            Disconnect();
            yield break;
        }
        else
        {
            Debug.Log("전송 성공!");
            m_isReceiveResponse = true;
        }
    }

    public bool AddRequest(ushort gameServerProtocol, RequestDelegate requestDelegate, bool showLoading = true)
    {
        // Refuses a second pending request for the same protocol id and leaves the existing
        // callback in place.
        if( m_requestDelegateList.ContainsKey( gameServerProtocol ) == true )
            return false;
        
        m_requestDelegateList.Add( gameServerProtocol, requestDelegate );

        return true;
    }

    public void ClearRequest( bool showMessage )
    {
        // Drops every pending callback at once; waiting requests then end through their IsActive
        // check instead of receiving a result.
        m_requestDelegateList.Clear();
    }

	public void RemoveRequest(ushort gameServerProtocol)
	{
		RequestDelegate requestDelegate;
		// Removing an id that has no pending entry does nothing.
		if(m_requestDelegateList.TryGetValue(gameServerProtocol, out requestDelegate) == false)
			return;
		m_requestDelegateList.Remove(gameServerProtocol);
	}

	public void SetServerIP(IPEndPoint serverIP)
	{
		// Takes effect on the next Connect(); an open connection is not affected.
		m_serverIP = serverIP;
	}
}
