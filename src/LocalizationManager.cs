/*
 * Loads per-language text tables from XML TextAssets once in Awake and answers lookups from them
 * for the rest of the session. Awake fixes the country first. Each Load method then builds its
 * dictionary by reading, for every entry, the XML attribute named after the country enum, so the
 * country must be set before any loader runs. Flat tables map a key to one string. The character,
 * pet, jewelry and mission tables map a numeric id to a small record of name and info texts. Every
 * getter falls back to the key, the enum name or mission data when no translation exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

public class LocalizationManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton, filled lazily by Instance and not by Awake.
    /// </summary>
    private static LocalizationManager m_instance;


    // 텍스트로딩
    public TextAsset languageBasic;
    /// <summary>
    /// Each TextAsset left unassigned yields an empty dictionary, so lookups on that table return
    /// their fallback instead of failing.
    /// </summary>
    public TextAsset languageFacebook;
    public TextAsset languageTip;
    public TextAsset languageFood;
    public TextAsset languageTutorialGame;
    public TextAsset languageTutorialLobby0;
    public TextAsset languageTutorialLobby1;
    public TextAsset languageCharacter;
    public TextAsset languagePet;
    public TextAsset languageJewelry;
    public TextAsset languageMission;

    /// <summary>
    /// Language column used by every loader, read as an XML attribute name through ToString().
    /// </summary>
    Country m_country;

    /// <summary>
    /// Country chosen in the inspector. In Awake it becomes the final value of m_country, and its
    /// default is kr, the enum's first member.
    /// </summary>
    public Country m_editorContry;

    

    /// <summary>
    /// Returns the scene's LocalizationManager, or creates one on a new GameObject when none
    /// exists. A component created here runs Awake at once with no TextAssets assigned, so all its
    /// tables are empty and every getter returns its fallback.
    /// </summary>
    public static LocalizationManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                // The scene is searched only while the cache is empty; later calls return the same
                // object without searching again.
                m_instance = FindObjectOfType(typeof(LocalizationManager)) as LocalizationManager;

                if (m_instance == null)
                {
                    m_instance = new GameObject("LocalizationManager", typeof(LocalizationManager)).GetComponent<LocalizationManager>();
                }
            }

            return m_instance;
        }
    }



    /// <summary>
    /// Member names must match the language attribute names in the XML files exactly; for example,
    /// jp makes the loaders read the jp attribute.
    /// </summary>
    public enum Country
    {
        kr,
        en,
        jp,
        ch,
    };

    /// <summary>
    /// Basic UI strings filled by LoadWord, and the only table read by GetText and SetText.
    /// </summary>
    public Dictionary<string, string> m_languageDictionary { get; internal set; }
    public Dictionary<string, ObjectBaseLocalization> m_languageDictionaryCharacter { get; internal set; }
    public Dictionary<string, PetLocalization> m_languageDictionaryPet { get; internal set; }
    public Dictionary<string, PetLocalization> m_languageDictionaryJewelry { get; internal set; }// 악세사리
    public Dictionary<string, ObjectBaseLocalization> m_languageDictionaryMission { get; internal set; }
    public Dictionary<string, string> m_languageDictionaryFacebook { get; internal set; }
    public Dictionary<string, string> m_languageDictionaryTip { get; internal set; }
    public Dictionary<string, string> m_languageDictionaryFood { get; internal set; }
    public Dictionary<string, string> m_languageDictionaryTutorialGame { get; internal set; }
    public Dictionary<string, string> m_languageDictionaryTutorialLobby0 { get; internal set; }
    public Dictionary<string, string> m_languageDictionaryTutorialLobby1 { get; internal set; }

    /// <summary>
    /// Maps the four listed system languages; any other language leaves m_country unchanged.
    /// </summary>
    void SetCountry(SystemLanguage language)
    {
        if (language == SystemLanguage.Korean)
            m_country = Country.kr;
        else if (language == SystemLanguage.English)
            m_country = Country.en;
        else if (language == SystemLanguage.Japanese)
            m_country = Country.jp;
        else if (language == SystemLanguage.Chinese)
            m_country = Country.ch;
    }

    /// <summary>
    /// Returns the enum member name, such as "kr" or "jp", not a display name.
    /// </summary>
    public string GetContry()
    {
        return m_country.ToString();
    }

    void Awake()
    {
        // Keeps the object across scene loads, so the tables are parsed once per instance.
        DontDestroyOnLoad(gameObject);


        SetCountry(Application.systemLanguage);
        // m_country ends up equal to m_editorContry whatever SetCountry chose, and every loader
        // below reads this value.
        m_country = m_editorContry;


        // Each loader first replaces its dictionary with an empty one, so a missing TextAsset
        // still leaves a non-null table for the getters.
        LoadWord();
        LoadFacebook();
        LoadCharacter();
        LoadPet();
        LoadJewelry();
        LoadMission();
        LoadTip();
        LoadFood();
        LoadTutorialGame();
        LoadTutorialLobby0();
        LoadTutorialLobby1();

    }

    /// <summary>
    /// Uses the same word-table format as LoadWord but without the duplicate check, so a repeated
    /// key makes Dictionary.Add throw and stops this load.
    /// </summary>
    void LoadTutorialGame()
    {
        {
            m_languageDictionaryTutorialGame = new Dictionary<string, string>();

            if (languageTutorialGame == null)
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            // Stops the parser from resolving external DTDs or entities.
            doc.XmlResolver = null;

            doc.LoadXml(languageTutorialGame.text);

            // Expects a root element named language; without it, root is null and the loop throws.
            XmlNode root = doc.SelectSingleNode("language");

            // Each word element needs a key attribute plus one attribute per country, e.g. <word
            // key="ok" kr="..." en="OK"/>.
            foreach (XmlNode word in root.SelectNodes("word"))
            {
                string key = word.Attributes.GetNamedItem("key").InnerText;

                // A word that lacks the current country's attribute makes GetNamedItem return
                // null, and reading InnerText then throws.
                m_languageDictionaryTutorialGame.Add(word.Attributes.GetNamedItem("key").InnerText, word.Attributes.GetNamedItem(m_country.ToString()).InnerText);
            }
        }
    }

    /// <summary>
    /// Same parse as LoadTutorialGame, filling the table that GetLobbyTutorialText uses for level
    /// 0.
    /// </summary>
    void LoadTutorialLobby0()
    {
        {
            m_languageDictionaryTutorialLobby0 = new Dictionary<string, string>();

            if (languageTutorialLobby0 == null)
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            doc.LoadXml(languageTutorialLobby0.text);

            XmlNode root = doc.SelectSingleNode("language");

            foreach (XmlNode word in root.SelectNodes("word"))
            {
                string key = word.Attributes.GetNamedItem("key").InnerText;

                m_languageDictionaryTutorialLobby0.Add(word.Attributes.GetNamedItem("key").InnerText, word.Attributes.GetNamedItem(m_country.ToString()).InnerText);
            }
        }
    }

    /// <summary>
    /// Same parse as LoadTutorialGame, filling the table that GetLobbyTutorialText uses for level
    /// 1.
    /// </summary>
    void LoadTutorialLobby1()
    {
        {
            m_languageDictionaryTutorialLobby1 = new Dictionary<string, string>();

            if (languageTutorialLobby1 == null)
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            doc.LoadXml(languageTutorialLobby1.text);

            XmlNode root = doc.SelectSingleNode("language");

            foreach (XmlNode word in root.SelectNodes("word"))
            {
                string key = word.Attributes.GetNamedItem("key").InnerText;

                m_languageDictionaryTutorialLobby1.Add(word.Attributes.GetNamedItem("key").InnerText, word.Attributes.GetNamedItem(m_country.ToString()).InnerText);
            }
        }
    }

    /// <summary>
    /// Same word format and duplicate behaviour as LoadTutorialGame, filling the table used by
    /// GetFacebook.
    /// </summary>
    void LoadFacebook()
    {
        m_languageDictionaryFacebook = new Dictionary<string, string>();

        if (languageFacebook == null)
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        doc.LoadXml(languageFacebook.text);

        XmlNode root = doc.SelectSingleNode("language");

        foreach (XmlNode word in root.SelectNodes("word"))
        {
            string key = word.Attributes.GetNamedItem("key").InnerText;

            m_languageDictionaryFacebook.Add(word.Attributes.GetNamedItem("key").InnerText, word.Attributes.GetNamedItem(m_country.ToString()).InnerText);
        }
    }

    /// <summary>
    /// Same word format as LoadTutorialGame, filling the table used by GetTip.
    /// </summary>
    void LoadTip()
    {
        m_languageDictionaryTip = new Dictionary<string, string>();

        if (languageTip == null)
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        doc.LoadXml(languageTip.text);

        XmlNode root = doc.SelectSingleNode("language");

        foreach (XmlNode word in root.SelectNodes("word"))
        {
            string key = word.Attributes.GetNamedItem("key").InnerText;

            m_languageDictionaryTip.Add(word.Attributes.GetNamedItem("key").InnerText, word.Attributes.GetNamedItem(m_country.ToString()).InnerText);
        }
    }

    /// <summary>
    /// Same word format as LoadTutorialGame, filling the table used by GetFoodInfo.
    /// </summary>
    void LoadFood()
    {
        m_languageDictionaryFood = new Dictionary<string, string>();

        if (languageFood == null)
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        doc.LoadXml(languageFood.text);

        XmlNode root = doc.SelectSingleNode("language");

        foreach (XmlNode word in root.SelectNodes("word"))
        {
            string key = word.Attributes.GetNamedItem("key").InnerText;

            m_languageDictionaryFood.Add(word.Attributes.GetNamedItem("key").InnerText, word.Attributes.GetNamedItem(m_country.ToString()).InnerText);
        }
    }

    /// <summary>
    /// Parses the record format: key elements with an id attribute and child name and info
    /// elements, each child holding one attribute per country.
    /// </summary>
    void LoadMission()
    {
        m_languageDictionaryMission = new Dictionary<string, ObjectBaseLocalization>();

        if (languageMission == null)
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        doc.LoadXml(languageMission.text);

        XmlNode root = doc.SelectSingleNode("language");

        // Selects key elements, not word elements, so a file in the flat format yields an empty
        // table.
        foreach (XmlNode word in root.SelectNodes("key"))
        {
            // The id is stored as text, e.g. "12", to match the string that GetMissionInfo and
            // GetMissionTitle build from the short id.
            m_languageDictionaryMission.Add(word.Attributes.GetNamedItem("id").InnerText, new ObjectBaseLocalization(word.SelectSingleNode("name").Attributes.GetNamedItem(m_country.ToString()).InnerText, word.SelectSingleNode("info").Attributes.GetNamedItem(m_country.ToString()).InnerText));
        }
    }

    /// <summary>
    /// Same record format as LoadMission, with info1 and info2 children in place of info, stored as
    /// PetLocalization records.
    /// </summary>
    void LoadJewelry()
    {
        m_languageDictionaryJewelry = new Dictionary<string, PetLocalization>();

        if(languageJewelry == null)
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        doc.LoadXml(languageJewelry.text);

        XmlNode root = doc.SelectSingleNode("language");

        foreach (XmlNode word in root.SelectNodes("key"))
        {
            // Each key element needs all three children; if any one is missing, SelectSingleNode
            // returns null and the load throws.
            m_languageDictionaryJewelry.Add(word.Attributes.GetNamedItem("id").InnerText, new PetLocalization(word.SelectSingleNode("name").Attributes.GetNamedItem(m_country.ToString()).InnerText, word.SelectSingleNode("info1").Attributes.GetNamedItem(m_country.ToString()).InnerText, word.SelectSingleNode("info2").Attributes.GetNamedItem(m_country.ToString()).InnerText));
        }
    }

    /// <summary>
    /// Same format as LoadJewelry; ids must be the numeric values of PetCharacter.Type written as
    /// decimal text.
    /// </summary>
    void LoadPet()
    {
        m_languageDictionaryPet = new Dictionary<string, PetLocalization>();

        if(languagePet == null)
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        doc.LoadXml(languagePet.text);

        XmlNode root = doc.SelectSingleNode("language");

        foreach (XmlNode word in root.SelectNodes("key"))
        {
            m_languageDictionaryPet.Add(word.Attributes.GetNamedItem("id").InnerText, new PetLocalization(word.SelectSingleNode("name").Attributes.GetNamedItem(m_country.ToString()).InnerText, word.SelectSingleNode("info1").Attributes.GetNamedItem(m_country.ToString()).InnerText, word.SelectSingleNode("info2").Attributes.GetNamedItem(m_country.ToString()).InnerText));
        }
    }

    /// <summary>
    /// Same record format as LoadMission; ids must be the numeric values of
    /// PlayerCharacter.CharacterType written as decimal text.
    /// </summary>
    void LoadCharacter()
    {
        m_languageDictionaryCharacter = new Dictionary<string, ObjectBaseLocalization>();

        if(languageCharacter == null)
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        doc.LoadXml(languageCharacter.text);

        XmlNode root = doc.SelectSingleNode("language");

        foreach(XmlNode word in root.SelectNodes("key"))
        {
            m_languageDictionaryCharacter.Add(word.Attributes.GetNamedItem("id").InnerText, new ObjectBaseLocalization(word.SelectSingleNode("name").Attributes.GetNamedItem(m_country.ToString()).InnerText, word.SelectSingleNode("info").Attributes.GetNamedItem(m_country.ToString()).InnerText));
        }
    }

    /// <summary>
    /// Builds the basic table and is the only loader that tolerates repeated keys.
    /// </summary>
    void LoadWord()
    {
        m_languageDictionary = new Dictionary<string, string>();

        if (languageBasic == null)
        {
            return;
        }
        
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        doc.LoadXml(languageBasic.text);

        XmlNode root = doc.SelectSingleNode("language");

        foreach (XmlNode word in root.SelectNodes("word"))
        {
            string key = word.Attributes.GetNamedItem("key").InnerText;

            // Keeps the first occurrence of a key and logs each later duplicate, so the Add below
            // cannot throw on repeats.
            if (m_languageDictionary.ContainsKey(key))
            {
                Debug.Log("중복되었습니다. : " + key);
                continue;
            }

            m_languageDictionary.Add(word.Attributes.GetNamedItem("key").InnerText, word.Attributes.GetNamedItem(m_country.ToString()).InnerText);
        }
    }
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    /// <summary>
    /// Returns the translation for key, or key itself, so an untranslated key shows as raw text
    /// instead of failing.
    /// </summary>
    public string GetText(string key)
    {
        // Null only before Awake has run on this instance.
        if (m_languageDictionary == null)
        {
            return key;
        }

        if (m_languageDictionary.ContainsKey(key))
        {
            return m_languageDictionary[key];
        }
        else
        {
            return key;
        }
    }

    /// <summary>
    /// Treats the label's current text as the key and overwrites it in place; a missing key leaves
    /// the label untouched. A second call on the same label uses the already translated text as the
    /// key.
    /// </summary>
    public void SetText(UILabel label)
    {
        if(m_languageDictionary == null)
        {
            return;
        }

        string key = label.text;

        if (m_languageDictionary.ContainsKey(key))
        {
            label.text = m_languageDictionary[key];
        }
    }

    /// <summary>
    /// Builds the key from the enum's numeric value cast to short, so a member with value 3 gives
    /// "3". Falls back to the member name when no record exists. Unlike GetText, it has no null
    /// check and needs Awake to have run first.
    /// </summary>
    public string GetCharacterInfo(PlayerCharacter.CharacterType characterType)
    {
        string key = string.Format("{0}", (short)characterType);

        if(m_languageDictionaryCharacter.ContainsKey(key))
        {
            return m_languageDictionaryCharacter[key].m_info;
        }

        return characterType.ToString();
    }

    public string GetCharacterName(PlayerCharacter.CharacterType characterType)
    {
        string key = string.Format("{0}", (short)characterType);

        if (m_languageDictionaryCharacter.ContainsKey(key))
        {
            return m_languageDictionaryCharacter[key].m_name;
        }

        return characterType.ToString();
    }

    /// <summary>
    /// The pet and jewelry getters follow the same pattern as GetCharacterInfo, each reading one
    /// field of a PetLocalization record.
    /// </summary>
    public string GetPetInfo1(PetCharacter.Type petType)
    {
        string key = string.Format("{0}", (short)petType);

        if (m_languageDictionaryPet.ContainsKey(key))
        {
            return m_languageDictionaryPet[key].m_info1;
        }

        return petType.ToString();
    }

    public string GetPetInfo2(PetCharacter.Type petType)
    {
        string key = string.Format("{0}", (short)petType);

        if (m_languageDictionaryPet.ContainsKey(key))
        {
            return m_languageDictionaryPet[key].m_info2;
        }

        return petType.ToString();
    }

    public string GetPetName(PetCharacter.Type petType)
    {
        string key = string.Format("{0}", (short)petType);

        if (m_languageDictionaryPet.ContainsKey(key))
        {
            return m_languageDictionaryPet[key].m_name;
        }

        return petType.ToString();
    }

    public string GetJewerlyInfo1(Jewelry.JewelryType jewelryType)
    {
        string key = string.Format("{0}", (short)jewelryType);

        if (m_languageDictionaryJewelry.ContainsKey(key))
        {
            return m_languageDictionaryJewelry[key].m_info1;
        }

        return jewelryType.ToString();
    }

    public string GetJewerlyInfo2(Jewelry.JewelryType jewelryType)
    {
        string key = string.Format("{0}", (short)jewelryType);

        if (m_languageDictionaryJewelry.ContainsKey(key))
        {
            return m_languageDictionaryJewelry[key].m_info2;
        }

        return jewelryType.ToString();
    }

    public string GetJewerlyName(Jewelry.JewelryType jewelryType)
    {
        string key = string.Format("{0}", (short)jewelryType);

        if (m_languageDictionaryJewelry.ContainsKey(key))
        {
            return m_languageDictionaryJewelry[key].m_name;
        }

        return jewelryType.ToString();
    }

    /// <summary>
    /// Looks up by the decimal mission id. When the id is missing, it takes the description from
    /// the network client's mission data instead of returning the id.
    /// </summary>
    public string GetMissionInfo(short missionID)
    {
        string key = string.Format("{0}", missionID);

        if (m_languageDictionaryMission.ContainsKey(key))
        {
            return m_languageDictionaryMission[key].m_info;
        }

        // This fallback needs ApplicationManager's mission list to hold missionID.
        return ApplicationManager.Instance.m_gameNetClient.m_missions.GetMissionInfo(missionID).m_missionData.m_description;
    }

    public string GetMissionTitle(short missionID)
    {
        string key = string.Format("{0}", missionID);

        if (m_languageDictionaryMission.ContainsKey(key))
        {
            return m_languageDictionaryMission[key].m_name;
        }

        return ApplicationManager.Instance.m_gameNetClient.m_missions.GetMissionInfo(missionID).m_missionData.m_name;
    }


    /// <summary>
    /// Keyed by the level string as given; returns that string unchanged when it is absent or
    /// before loading.
    /// </summary>
    public string GetFoodInfo(string level)
    {
        
        if (m_languageDictionaryFood == null)
        {
            return level;
        }

        if (m_languageDictionaryFood.ContainsKey(level))
        {
            return m_languageDictionaryFood[level];
        }

        return level;
    }


    /// <summary>
    /// tutorialLevel selects the table: 0 and 1 map to the two lobby tables, and any other value
    /// returns step unchanged without a lookup.
    /// </summary>
    public string GetLobbyTutorialText(int tutorialLevel, string step)
    {
        switch(tutorialLevel)
        {
            case 0:
                if (m_languageDictionaryTutorialLobby0.ContainsKey(step))
                {
                    return m_languageDictionaryTutorialLobby0[step];
                }
                // Only level 0 logs a missing step; level 1 falls back silently.
                Debug.Log("해당 tutorial string 데이터가 없습니다\n" + step);
                return step;
            case 1:
                if (m_languageDictionaryTutorialLobby1.ContainsKey(step))
                {
                    return m_languageDictionaryTutorialLobby1[step];
                }

                return step;
            default:
                break;
        }


        return step;
    }

    /// <summary>
    /// Returns the step key itself when the game tutorial table lacks it.
    /// </summary>
    public string GetGameTutorial(string step)
    {
        if(m_languageDictionaryTutorialGame.ContainsKey(step))
        {
            return m_languageDictionaryTutorialGame[step];
        }

        return step;
    }

    /// <summary>
    /// GetTip and GetFacebook use the given string as the key and return it unchanged when no entry
    /// exists.
    /// </summary>
    public string GetTip(string index)
    {
        if (m_languageDictionaryTip.ContainsKey(index))
        {
            return m_languageDictionaryTip[index];
        }

        return index;
    }

    public string GetFacebook(string index)
    {
        if (m_languageDictionaryFacebook.ContainsKey(index))
        {
            return m_languageDictionaryFacebook[index];
        }

        return index;
    }
}
