/*
 * Sizes a dialog backdrop against its parent and, when isClose is set, closes the dialog on click.
 */
using UnityEngine;

public class DialogBackground : MonoBehaviour
{

    public bool isClose = false;

    // Use this for initialization
    void Start()
    {

    }

    Vector3 m_basicScale = new Vector3(2000, 1000, 1);

    void OnClick()
    {
        if (isClose)
            transform.parent.gameObject.SetActive(false);
    }

    void LateUpdate()
    {
        // Dividing by the parent scale keeps the combined size at 2000 by 1000; a parent x scale
        // of 0.5 gives a local x of 4000. Only x is checked for zero.
        if (transform.parent.localScale.x != 0)
            transform.localScale = new Vector3(m_basicScale.x / transform.parent.localScale.x, m_basicScale.y / transform.parent.localScale.y, 1);
    }
}
