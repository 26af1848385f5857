/*
 * Character list dialog that exposes itself through a static Instance set in its constructor, so
 * cards and the info dialog can fetch atlases and look up cards. It picks a sprite atlas per
 * character index and finds a card by character id in the panel's drag list to refresh it. Its
 * exit button goes back through PanelManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Server;

public class CharacterDialog : ButtonClickHandler
{        
    public GameObject m_exitButton;

    public CharacterPanel m_characterPanel;

    public List<UIAtlas> m_atlasList;

    public CharacterDialog()
    {
        s_instance = this;
    }

    private static CharacterDialog s_instance;

    public static CharacterDialog Instance
    {
        get
        {
            return s_instance;
        }
    }

    void Start()
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
    }

    void Update()
    {        
    }

    public UIAtlas GetAtlas(PlayerCharacter character)
    {
        int index = character.m_characterInfo.m_characterData.m_character;

        // An index past the end of the atlas list falls back to a random atlas; with 5 atlases and
        // index 7, any of atlases 0 to 4 may be returned.
        if (index >= m_atlasList.Count)
        {
            index = Random.Range(0, m_atlasList.Count);
        }

        return m_atlasList[index];
    }

    public UIAtlas GetAtlas(short id)
    {
        int index = id;
        return m_atlasList[index];
    }

    public void RepaintItem(short id)
    {
        CharacterItem item = GetCharacterItem(id);

        if (item == null)
        {
            return;
        }
        else
        {
            item.SetCharcterInfo(id);
        }
    }

    public CharacterItem GetCharacterItem(short id)
    {
        foreach (UIListItem ui in m_characterPanel.DragPanel.List)
        {
            var item = ui.Target.GetComponent<CharacterItem>();

            if (item.m_data.m_character == id)
            {
                return item;
            }
        }

        return null;
    }

    public void RepaintList()
    {
        m_characterPanel.RepaintList();
    }

    void OnClickExitButton()
    {
        PanelManager.Instance.backPanel();
    }
}
