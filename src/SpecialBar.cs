/*
 * Shows the pet's special-skill text for the given player character, and hides the bar when that
 * text is null or empty.
 */
using UnityEngine;

public class SpecialBar : MonoBehaviour {

    public UILabel m_label;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CheckPetCharacter(PlayerCharacter player, PetCharacter pet)
    {
        string str = pet.GetSpecialSkillToCharacter(player);

        if (str == null || str == string.Empty)
        {
            gameObject.SetActive(false);
        }
        else
        {
            m_label.text = str;
            gameObject.SetActive(true);
        }
    }
    
}
