/*
 * Defines list nodes. ListItemBase links to the previous and next nodes, and UIListItem adds an
 * index starting at -1 and a target GameObject starting at null.
 */
using UnityEngine;

#region LIST_ITEM_BASE

    public class ListItemBase {

	public ListItemBase Prev;
	public ListItemBase Next;

	public ListItemBase( )
	    {
		    Prev = Next = null;
	    }
	
}

#region UI_LIST_ITEM

    public class UIListItem : ListItemBase
    {
        public int Index;
        public GameObject Target;

	    public UIListItem( )
	    {
		    Index  = -1;
		    Target = null;
	    }

	    public void SetIndex(int index)
	    {
		    if( Index != index )
		    {
			    Index = index;

			    if (Target != null)
			    {
			    }
		    }
	    }
}

#endregion

#endregion
