/*
 * Builds the scrolling list of pet cards. RepaintList reloads the pets and builds the order:
 * limited-sale pets first when the player is level 15 or above, then the selected pet, then the
 * owned pets. It hands that count and a fill callback to the drag panel. The list is rebuilt on
 * each enable and through PetDialog.Repaint, and it can be emptied on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetPanel : MonoBehaviour
{
    public UIDraggablePanel2 DragPanel;
    public UIGrid Grid;
    public bool isDistroyOnDisable;

    private bool isChanged;
    private bool isRepaint;
    private bool isAwake;

    void Awake()
    {
        // The drag panel is initialised explicitly here, and isAwake lets RepaintList return early
        // if it is called before this point.
        DragPanel.Awake();

        isAwake = true;
    }

	// Use this for initialization
	void Start ()
    {

    }

    void OnEnable()
    {
        RepaintList();
    }

    void OnDisable()
    {
        if (isDistroyOnDisable == true)
        {
            // Items are removed only when the isDistroyOnDisable flag is set in the inspector, so
            // otherwise the built cards stay.
            DragPanel.RemoveAll();
        }
    }

    public void RepaintList()
    {
        if (isAwake == false)
        {
            return;
        }

        // isRepaint blocks a nested call while a rebuild is in progress and is cleared at the end.
        if (isRepaint == true)
        {
            return;
        }

        isRepaint = true;

        List<PetCharacter> petList = new List<PetCharacter>();

        PetCharacterManager.Instance.ReloadPet();

        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level >= 15)
        {
            foreach (PetCharacter character in PetCharacterManager.Instance.m_limitedSaleList)
            {
                petList.Add(character);
            }
        }


        // The selected pet is placed after any sale pets and before the owned list.
        petList.Add(PetCharacterManager.Instance.m_selectCharacter);

        foreach (PetCharacter character in PetCharacterManager.Instance.m_haveList)
        {
            petList.Add(character);
        }


        DragPanel.Init(petList.Count,
            (item, index) =>
            {
                // The callback captures petList and fills the card at a given index with the pet
                // at that position.
                PetItem pet = item.Target.GetComponent<PetItem>();
                pet.SetCharcterInfo(petList[index].m_petInfo.m_petData.m_pet);
            }
        );

        Grid.Reposition();

        DragPanel.ResetPosition();

        isRepaint = false;
    }
}
