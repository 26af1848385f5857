/*
 * Fills a drag list with pets for one line-up. SetLineUp rebuilds m_petList from
 * PetCharacterManager, sets the title, and redraws the count and the list. Each cell is bound by
 * pet id, so InventoryPetItem looks the character up again. The Inventory base supplies DragPanel,
 * Grid and m_currentLineUp.
 */
using System.Collections.Generic;

public class InventoryPetPanel : Inventory
{
    public UILabel m_titleLabel;

    public UILabel m_countLabel;

    /// <summary>
    /// When set, disabling the panel removes all drag list items.
    /// </summary>
    public bool isDistroyOnDisable;

    List<PetCharacter> m_petList;

    /// <summary>
    /// The empty override means nothing is shown until SetLineUp runs.
    /// </summary>
    public override void Start()
    {
    }

    void OnDisable()
    {
        if (isDistroyOnDisable)
        {
            DragPanel.RemoveAll();
        }
    }

    /// <summary>
    /// 라인업을 설정한다.
    /// </summary>
    /// <param name="type"></param>
    public void SetLineUp(LineUP type, PetCharacter mixSelected = null, bool isforce = false)
    {
        m_currentLineUp = type;

        // A new list is made on each call, so a line-up value the switch does not handle shows an
        // empty list.
        m_petList = new List<PetCharacter>();

        switch (m_currentLineUp)
        {
            case LineUP.ALL:

                m_titleLabel.text = LocalizationManager.Instance.GetText("펫 앨범");

                foreach (PetCharacter character in PetCharacterManager.Instance.m_characterList)
                {
                    // The album shows pets whose data is enabled, plus any already activated.
                    if (character.m_petInfo.m_petData.m_enable || character.m_petInfo.m_activate)
                    {
                        m_petList.Add(character);
                    }
                }

                break;
            case LineUP.HAVE:
                m_titleLabel.text = LocalizationManager.Instance.GetText("펫 관리");



                // The managed view lists activated pets in the manager's order.
                foreach (PetCharacter character in PetCharacterManager.Instance.m_characterList)
                {
                    if (character.m_petInfo.m_activate && !m_petList.Contains(character))
                    {
                        m_petList.Add(character);
                    }
                }


                break;
            case LineUP.MIX:
                m_titleLabel.text = LocalizationManager.Instance.GetText("펫 합성 목록");
                foreach (PetCharacter petCharacter in PetCharacterManager.Instance.m_canMixList)
                {
                    // With no selection every mixable pet is shown; otherwise only other pets of
                    // the same grade.
                    if (mixSelected == null)
                    {
                        m_petList.Add(petCharacter);
                    }
                    else
                    {
                        if (mixSelected != petCharacter && mixSelected.m_petInfo.m_petData.m_grade == petCharacter.m_petInfo.m_petData.m_grade)
                        {
                            m_petList.Add(petCharacter);
                        }

                    }

                }
                break;

        }

        RepaintCount();
        RepaintList();
    }

    void RepaintCount()
    {
        // Counts activated pets among those shown against the manager's total, for example "5/30".
        int count = 0;
        foreach (PetCharacter character in m_petList)
        {
            if (character.m_petInfo.IsActivate())
            {
                count++;
            }
        }
        m_countLabel.text = string.Format("{0}/{1}", count, PetCharacterManager.Instance.GetTotalCount());
    }

    public void RepaintList()
    {
        DragPanel.Init(m_petList.Count, delegate(UIListItem item, int index)
        {
            InventoryPetItem pet = item.Target.GetComponent<InventoryPetItem>();

            // Cells receive the pet id rather than the character object.
            pet.SetPetCharacter(m_petList[index].m_petInfo.m_petData.m_pet);

           
        }
        );

        Grid.Reposition();

        // Resets the scroll position after the grid is laid out, so a new line-up starts at the
        // top.
        DragPanel.ResetPosition();
    }
}
