/*
 * Fills the scrolling character list. RepaintList reloads the characters, puts the selected one
 * first followed by the rest, and lets the drag panel build one CharacterItem per entry by id. It
 * runs each time the panel is enabled, and on disable the list items are removed when
 * isDistroyOnDisable is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Server;

public class CharacterPanel : MonoBehaviour
{
    public UIDraggablePanel2 DragPanel;
    public UIGrid Grid;
    public bool isDistroyOnDisable = false;

    bool isRepaint = false;

    bool isAwake = false;

    void Awake()
    {
        DragPanel.Awake();
        
        isAwake = true;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        RepaintList();
    }

    void OnDisable()
    {
        if (isDistroyOnDisable)
        {
            DragPanel.RemoveAll();
        }
    }

    public void RepaintList()
    {
        // The call is ignored before Awake has prepared the drag panel and while a repaint is
        // already running.
        if (!isAwake)
            return;

        if (isRepaint)
            return;

        isRepaint = true;

        List<PlayerCharacter> characterList = new List<PlayerCharacter>();

        PlayerCharacterManager.Instance.ReloadCharacter();
        characterList.Add(PlayerCharacterManager.Instance.m_selectCharacter);

        foreach(PlayerCharacter character in PlayerCharacterManager.Instance.m_otherList)
        {
            characterList.Add(character);
        }
        
        DragPanel.Init(characterList.Count, delegate(UIListItem item, int index)
        {
            var lobbyCharacterItem = item.Target.GetComponent<CharacterItem>();

            lobbyCharacterItem.SetCharcterInfo(characterList[index].m_characterInfo.m_characterData.m_character);

        });

        Grid.Reposition();
        DragPanel.ResetPosition();
        isRepaint = false;
    }
}
