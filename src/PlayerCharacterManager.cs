/*
 * Keeps the playable characters and sorts them for the character screens. Instance finds the
 * manager in the scene or creates it. Awake loads the player prefab, then ReloadCharacter builds
 * the full list of thirteen characters, initializes each one from server info, and splits them
 * into the selected character, owned ones, shop ones and currently obtainable event ones. The
 * request methods check the player's currency, send the matching request through the game net
 * client and repaint the character dialogs from their callbacks. An event-character id chosen
 * before a scene change is carried across it in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using VallaDor;
using System;

public class PlayerCharacterManager : MonoBehaviour
{
    private static PlayerCharacterManager m_instance;
    private GameObject m_playerCharacterBasePrepab;

    private int chIndex;

    /// <summary>
    /// Set only for an activated character whose id equals the player's selected id; a reload that
    /// finds no match keeps the previous value.
    /// </summary>
    public PlayerCharacter m_selectCharacter { get; private set; }
    public List<PlayerCharacter> m_haveCharacterList { get; private set; }
    public List<PlayerCharacter> m_eventList { get; private set; }

    /// <summary>
    /// Owned characters other than the selected one, plus every unowned character sold in the shop.
    /// </summary>
    public List<PlayerCharacter> m_otherList { get; private set; }


    /// <summary>
    /// Kept from the request so LevelUpRequestDelegate knows which item to repaint.
    /// </summary>
    private short m_levelUpId;
    /// <summary>
    /// Holds the id between the confirmation dialog and BuyCharacater.
    /// </summary>
    private short m_buyCharacterID;

    public static PlayerCharacterManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                // A scene instance is preferred; a new GameObject with this component is created
                // only when none exists.
                m_instance = FindObjectOfType(typeof(PlayerCharacterManager)) as PlayerCharacterManager;

                if (m_instance == null)
                {
                    m_instance = new GameObject("PlayerCharacterManager",
                        typeof(PlayerCharacterManager)).GetComponent<PlayerCharacterManager>();
                }
            }
            return m_instance;
        }
    }

    public void Blank()
    {
    }

    void Awake()
    {
        AddDictionary();
        // Needs m_gameNetClient's character data to be present, since LoadAllCharacters reads it.
        ReloadCharacter();
    }

    void Start()
    {
    }

    void Update()
    {
        if ( Input.GetKeyDown( KeyCode.M ) )
        {
            GameObject prepab = PanelManager.Instance.GetGameObjectInHierachy( "ClearMissionToast" );
            prepab.GetComponent<ClearMissionToast>().SetMissinInfo( null );
        }
    }

    public void ReloadCharacter()
    {
        // The full list must exist before the sublists are built from it.
        LoadAllCharacters();
        ReloadCharacterList();
    }

    private void ReloadCharacterList()
    {
        // New lists are made on each reload, so references taken from the old lists do not see
        // later changes.
        m_haveCharacterList = new List<PlayerCharacter>();
        m_eventList = new List<PlayerCharacter>();
        m_otherList = new List<PlayerCharacter>();


        foreach( PlayerCharacter character in m_characterList )
        {
            //보유만
            if( character.m_characterInfo.m_activate )
            {
                if( ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_character
                    == character.m_characterInfo.m_characterData.m_character )
                {
                    m_selectCharacter = character;
                }
                else
                {
                    m_haveCharacterList.Add( character );
                    m_otherList.Add( character );
                }
            }
            else
            {
                //상점 판매 중이 아닌 캐릭터는 지나간다
                if( character.m_characterInfo.m_characterData.m_shop == false )
                {
                    // Unowned characters that are not sold in the shop go into no list.
                    continue;
                }

                m_otherList.Add( character );

                //Event에서 현재 획득 가능한가?
                Server.CharacterInfo info = character.m_characterInfo;

                // Needs both an active event and the cash point type, so coin-priced event
                // characters are left out.
                if( info.IsUseEventCharacter() == true && info.GetPossiblePointType() == Server.PointType.Cash )
                {
                    m_eventList.Add( character );
                }
            }
        }
    }

    /// <summary>
    /// イベントキャラクターをランダムに取得
    /// </summary>
    /// <returns></returns>
    public PlayerCharacter GetEventCharacter()
    {
        //イベント中ではない場合
        if( m_eventList == null || m_eventList.Count <= 0 )
        {
            return null;
        }

        // The int overload excludes the upper bound, so any index from 0 to Count - 1 can be
        // picked.
        int index = UnityEngine.Random.Range( 0, m_eventList.Count );

        return m_eventList[ index ];
    }




    void AddDictionary()
    {
        m_playerCharacterBasePrepab =
            (GameObject)Resources.Load( string.Format( "Character/{0}", "PlayerCharacterBasePrepab" ) );
    }

    /// <summary>
    /// Holds thirteen entries in a fixed order once loaded, and is null before the first load.
    /// </summary>
    public List<PlayerCharacter> m_characterList { get; private set; }
    public void LoadAllCharacters()
    {
        m_characterList = new List<PlayerCharacter>();
        m_characterList.Add( new Ch0() );
        m_characterList.Add( new Ch1() );
        m_characterList.Add( new Ch2() );
        m_characterList.Add( new Ch3() );
        m_characterList.Add( new Ch4() );
        m_characterList.Add( new Ch5() );
        m_characterList.Add( new Ch6() );
        m_characterList.Add( new Ch7() );
        m_characterList.Add( new Ch8() );
        m_characterList.Add( new Ch9() );
        m_characterList.Add( new Ch10() );
        m_characterList.Add( new Ch11() );
        m_characterList.Add( new Ch12() );

        foreach( PlayerCharacter character in m_characterList )
        {
            // Each character is matched to its server info by its type cast to short.
            character.Init( ApplicationManager.Instance.m_gameNetClient.m_characters.GetCharInfo( (short)character.m_characterType ) );
        }
    }

    public Player CreatePlayer( PlayerCharacter character )
    {
        string name = character.GetName();
        // Every player spawns at (190, 90, -1). The Player component is then set up with the
        // character, and the object is named after it.
        Vector3 playerInitPosition = new Vector3( 190, 90, -1 );
        GameObject go = (GameObject)Instantiate( m_playerCharacterBasePrepab, playerInitPosition, Quaternion.identity );
        go.GetComponent<Player>().SetPlayer( character );
        go.name = name;
        return go.GetComponent<Player>();
    }

    public bool isSelected( PlayerCharacter character )
    {
        // Compares object references, not character ids.
        if( m_selectCharacter == character )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public PlayerCharacter GetCharacter( short characterID )
    {
        // Linear search by server id that returns null when no character has the id, so callers
        // that read the result, such as GetLevelUpCost and RequestCharacterBuy, need an existing
        // id.
        foreach( PlayerCharacter c in m_characterList )
        {
            if( c.m_characterInfo.m_characterData.m_character == characterID )
            {
                return c;
            }
        }

        return null;
    }


    public PlayerCharacter GetEventCharacter( short characterID )
    {
        if( m_characterList == null )
        {
            ReloadCharacter();
        }

        // Uses characterID as a list position from 0 to 12, not as the server id that GetCharacter
        // matches. The list is loaded first if it does not exist yet.
        return m_characterList[characterID];
    }

    public void SelectEventCharacter( short characterID )
    {
        // The choice survives the scene change through PlayerPrefs and is read by
        // GetEventCharacterID.
        PlayerPrefs.SetInt( "EVENT_CHARACTER", (int)characterID );
        ApplicationManager.Instance.ChangeScene( ApplicationManager.SceneType.GameLoading );
    }


    public int GetEventCharacterID()
    {
        int result = PlayerPrefs.GetInt( "EVENT_CHARACTER", -1 );
        // Can be read only once: after SelectEventCharacter(3), the first call returns 3 and later
        // calls return -1.
        PlayerPrefs.SetInt( "EVENT_CHARACTER", -1 );
        return result;
    }


    private void RequestDelegate( Server.NetErrorDefine netErrorDefine )
    {
        // The error code is not checked; the list is repainted either way.
        RepaintCharacterDialog();
    }

    private void LevelUpRequestDelegate( Server.NetErrorDefine netErrorDefine )
    {
        CharacterInfoDialog.Instance.Repaint();

        //lvup 레벨을 위해 이렇게 처리한다.
        CharacterDialog.Instance.RepaintItem( m_levelUpId );
    }


    public void RequestSelectCharacter( short characterID )
    {
        // The local selection changes right after the request is sent, without waiting for a
        // reply. The lists are then rebuilt, so the new character becomes m_selectCharacter.
        ApplicationManager.Instance.m_gameNetClient.RequestCharacterSelect( characterID );
        ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_character = characterID;
        PlayerCharacterManager.Instance.ReloadCharacter();
        RepaintCharacterDialog();
    }

    public void RequestCharacterLevelUp( short characterID )
    {
        // Stops before sending any request when the player does not have enough coins.
        if( !PopupDialogManager.Instance.CheckEnoughProperty( ShopInfo.ShopType.coin, GetLevelUpCost( characterID ) ) )
        {
            return;
        }

        m_levelUpId = characterID;
        ApplicationManager.Instance.m_gameNetClient.RequestCharacterLevelUp(
            new GameNetClient.RequestInfo( LevelUpRequestDelegate, true, true ), characterID );
    }

    public void RequestCharacterRemine( short characterID )
    {
        byte cashType;
        int cashCount;

        BillingManager.Instance.GetCashRemine( characterID, out cashType, out cashCount );
        // cashCount is narrowed to a byte, keeping only its low 8 bits; for example, 300 becomes
        // 44.
        ApplicationManager.Instance.m_gameNetClient.RequestCashRemain(
            new GameNetClient.RequestInfo( RequestDelegate, true, false ), cashType, (byte)cashCount
        );
    }

    public void RequestCharacterBuy( short characterID )
    {
        // The currency checked depends on the character's point type; any other type is logged and
        // the purchase is dropped.
        if( GetCharacter( characterID ).m_characterInfo.GetPossiblePointType() == Server.PointType.Cash )
        {
            if( !PopupDialogManager.Instance.CheckEnoughProperty( ShopInfo.ShopType.cash, GetBuyCost( ShopInfo.ShopType.cash, characterID ) ) )
            {
                return;
            }
        }
        else if( GetCharacter( characterID ).m_characterInfo.GetPossiblePointType() == Server.PointType.Coin )
        {
            if( !PopupDialogManager.Instance.CheckEnoughProperty( ShopInfo.ShopType.coin, GetBuyCost( ShopInfo.ShopType.coin, characterID ) ) )
            {
                return;
            }
        }
        else
        {
            Debug.Log( "정의되지 않은 케릭터입니다" );
            return;
        }

        m_buyCharacterID = characterID;


        // The purchase is sent only when Yes is chosen; a second buy request before then replaces
        // m_buyCharacterID.
        ModalDialogInfo modalInfo = new ModalDialogInfo(
            LocalizationManager.Instance.GetText( "정말 구매할까요?" ),
            new ModalDialog.OnYesFunction( BuyCharacater ),
            null, ModalDialogInfo.ButtonType.NORMAL );

        PopupDialogManager.Instance.AddModalDialog( modalInfo );
    }

    private void BuyCharacater()
    {
        ApplicationManager.Instance.m_gameNetClient.RequestCharacterBuy( new GameNetClient.RequestInfo( RequestDelegate, true, true ), m_buyCharacterID );
    }

    public void RequestCharacterName( short characterID, string name )
    {
        ApplicationManager.Instance.m_gameNetClient.RequestCharacterName(
            new GameNetClient.RequestInfo( RequestDelegate, true, true ), characterID, name );
    }

    private void RepaintCharacterDialog()
    {
        GameObject prepab = PanelManager.Instance.GetGameObjectInHierachy( "CharacterDialog" );

        // Nothing is repainted while the character dialog is absent.
        if( prepab != null )
        {
            prepab.GetComponent<CharacterDialog>().RepaintList();
        }
    }


    //Get
    public int GetLevelUpCost( short characterID )
    {
        Server.CharacterInfo info = GetCharacter( characterID ).m_characterInfo;
        return info.GetCoinForLevelUp();
    }

    //-1: 타입 지정 버그
    public int GetBuyCost( ShopInfo.ShopType type, short characterID )
    {
        if( type == ShopInfo.ShopType.cash )
        {
            return GetCharacter( characterID ).m_characterInfo.m_characterData.GetCashCostApplyDiscount();
        }
        else if( type == ShopInfo.ShopType.coin )
        {
            return (int)GetCharacter( characterID ).m_characterInfo.m_characterData.GetCoinCostApplyDiscount();
        }
        else
        {
            return -1;
        }
    }
}
