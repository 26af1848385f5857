/*
 * Extension methods turn a PresentInfo into display data for the UI. getName produces a localized
 * label and getSpriteName produces a sprite name. Both switch on m_type, and some types also look
 * at m_subType or m_count. Boost, character, jewelry and pet names are looked up through their
 * manager singletons, using m_subType cast to short as the id, so those managers must already hold
 * that id. Any type without a matching case leaves the result as an empty string.
 */
using UnityEngine;
using Server;

public static class PresentInfoSupport
{
    /// <summary>
    /// Currency types map to fixed localization keys. Item types resolve the entry whose id is
    /// m_subType and localize its name. OpenCharacter and Character produce the same character
    /// name.
    /// </summary>
    public static string getName(this PresentInfo present)
    {
        string stringReturn = string.Empty;
        switch( present.m_type)
        {
        case PresentInfo.Type.Coin:
            stringReturn = LocalizationManager.Instance.GetText("코인");
            break;
        case PresentInfo.Type.Cash:
            stringReturn = LocalizationManager.Instance.GetText("사파이어");
            break;
        case PresentInfo.Type.Heart:
            stringReturn = LocalizationManager.Instance.GetText("하트");
            break;
        case PresentInfo.Type.PresentPoint:
            stringReturn = LocalizationManager.Instance.GetText("선물포인트");
            break;
        case PresentInfo.Type.Boost:
            stringReturn = LocalizationManager.Instance.GetText(BoostManager.Instance.GetBoost( (short)present.m_subType).m_name);
            break;
        case PresentInfo.Type.OpenCharacter:
            stringReturn = LocalizationManager.Instance.GetCharacterName(PlayerCharacterManager.Instance.GetCharacter((short)present.m_subType).m_characterType);
            break;
        case PresentInfo.Type.Character:
            stringReturn = LocalizationManager.Instance.GetCharacterName(PlayerCharacterManager.Instance.GetCharacter((short)present.m_subType).m_characterType);
            break;
        case PresentInfo.Type.Jewelry:
            stringReturn = LocalizationManager.Instance.GetJewerlyName(JewelryManager.Instance.GetJewelry((short)present.m_subType).m_jewelryType);
            break;
        case PresentInfo.Type.Pet:
            stringReturn = LocalizationManager.Instance.GetPetName(PetCharacterManager.Instance.GetCharacter((short)present.m_subType).m_type);
            break;
        case PresentInfo.Type.JewelryGamble:
            // Only sub-types 0 and 1 of the gamble tickets have a label; any other sub-type
            // returns the empty string. The pet gamble case below follows the same rule.
            if(present.m_subType == 0)
            {
                stringReturn = LocalizationManager.Instance.GetText("고급 주얼리 뽑기권");
            }
            else if(present.m_subType == 1)
            {
                stringReturn = LocalizationManager.Instance.GetText("최고급 주얼리 뽑기권");
            }
            break;
        case PresentInfo.Type.PetGamble:
            if(present.m_subType == 0)
            {
                stringReturn = LocalizationManager.Instance.GetText("고급 펫 뽑기권");
            }
            else if(present.m_subType == 1)
            {
                stringReturn = LocalizationManager.Instance.GetText("최고급 펫 뽑기권");
            }
            break;
        }
        
        return stringReturn;
    }
    
    /// <summary>
    /// Returns an empty string for characters, jewelry and pets. It also returns an empty string
    /// for any type or sub-type that no case matches.
    /// </summary>
    public static string getSpriteName(this PresentInfo present)
    {
        string stringReturn = string.Empty;
        switch( present.m_type)
        {
        case PresentInfo.Type.Coin:
            // Amounts up to 1500 pick the first sprite. For example, a count of 1500 gives "coin"
            // and a count of 1501 gives "gold". Present points below use the same threshold.
            if( present.m_count <= 1500)
                stringReturn = "coin";
            else
                stringReturn = "gold";
            break;
        case PresentInfo.Type.Cash:
            stringReturn = "cash";
            break;
        case PresentInfo.Type.Heart:
            stringReturn = "heart";
            break;
        case PresentInfo.Type.PresentPoint:
            if( present.m_count <= 1500)
                stringReturn = "point_normal";
            else
                stringReturn = "point_special";
            break;
        case PresentInfo.Type.Boost:
            // The boost sprite name is built from the sub-type, so sub-type 3 gives "boost_3".
            stringReturn = string.Format("boost_{0}", present.m_subType);
            break;
        case PresentInfo.Type.Character:
            stringReturn = string.Empty;
            break;
        case PresentInfo.Type.OpenCharacter:
            stringReturn = string.Empty;
            break;
        case PresentInfo.Type.Jewelry:
            stringReturn = string.Empty;
            break;
        case PresentInfo.Type.Pet:
            stringReturn = string.Empty;
            break;
        case PresentInfo.Type.PetGamble:
            // As in getName, only sub-types 0 and 1 get a sprite name.
            if(present.m_subType == 0)
            {
                stringReturn = "pet_normal";
            }
            else if(present.m_subType == 1)
            {
                stringReturn = "pet_special";
            }
            break;
        case PresentInfo.Type.JewelryGamble:
            if(present.m_subType == 0)
            {
                stringReturn = "jewelry_normal";
            }
            else if(present.m_subType == 1)
            {
                stringReturn = "jewelry_special";
            }
            break;
        }
        
        return stringReturn;
    }
}
