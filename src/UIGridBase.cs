/*
 * Removes child items from a grid object: all of them, one given object, or the last child, each
 * through NGUITools.Destroy. Only RemoveItem asks the attached UIGrid to reposition afterward.
 */
using UnityEngine;

public class UIGridBase : MonoBehaviour {

	// Use this for initialization
	virtual public void Start () 
    {
    }
	
	// Update is called once per frame
	virtual public void Update () 
    {
	}

    virtual public void RemoveAllItems()
    {
        int count = transform.GetChildCount();

        if( count <= 0 )
        {
            return;
        }

        // Walking from the last index down means a removal never shifts an index that is still to
        // be visited.
        for( int i = count-1; i >= 0 ; i-- )
        {
            Transform tr = transform.GetChild( i );
            
            if( tr == null )
            {
                continue;
            }
            
            GameObject go = tr.gameObject;
            
            if( go == null )
            {
                continue;
            }
            
            NGUITools.Destroy( go );
        }
    }

    virtual public void RemoveItem( GameObject obj )
    {
        int count = transform.GetChildCount();

        // The count check only skips an empty grid. obj is not checked to be a child of this grid.
        if (count <= 0)
        {
            return;
        }

        NGUITools.Destroy(obj);
        // This needs a UIGrid on the same object. The other removals leave the layout as it is.
        GetComponent<UIGrid>().Reposition();
    }

    virtual public void RemoveLastItem()
    {
        int count = transform.GetChildCount();

        if (count <= 0)
        {
            return;
        }

        Transform tr = transform.GetChild(count - 1);

        if (tr == null)
        {
            return;
        }

        GameObject go = tr.gameObject;

        if (go == null)
        {
            return;
        }

        NGUITools.Destroy(go);
    }

}
