/*
 * Exposes a public UIListItem field for other code to set, with no behavior of its own.
 */
using UnityEngine;

public class cUIScrollListBase : MonoBehaviour
{
    public UIListItem ListItem;

    public cUIScrollListBase()
        : base()
    {
    }
}
