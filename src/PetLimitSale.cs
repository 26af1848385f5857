/*
 * Refreshes the PetDialog found by name through PanelManager, and does nothing when it is not
 * found.
 */
using UnityEngine;

public class PetLimitSale : LimitSale
{
    public virtual void RepaintList()
    {
        GameObject obj = PanelManager.Instance
                .GetGameObjectInHierachy("PetDialog");
        if (obj != null)
        {
            obj.GetComponent<PetDialog>().Repaint();
        }
    }
}
