/*
 * When the inherited countdown ends, this looks up the JewerlyDialog object in the panel hierarchy
 * and repaints its list. Nothing happens when that object isn't found.
 */
using UnityEngine;

    public class JewerlyLimitSale : LimitSale
    {
        public JewerlyLimitSale()
        {
        }

        public override void RepaintList()
        {
            GameObject dialog = PanelManager.Instance.GetGameObjectInHierachy("JewerlyDialog");
            if (dialog != null)
            {
                dialog.GetComponent<JewerlyDialog>().Repaint();
            }
        }
    }
