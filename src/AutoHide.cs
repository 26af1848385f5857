/*
 * Each time the object is enabled, it waits m_lifeTime seconds and then deactivates or destroys
 * itself according to m_type. Disabling stops the pending wait, so re-enabling restarts the full
 * countdown.
 */
using UnityEngine;
using System.Collections;

public class AutoHide : MonoBehaviour
{
    public enum Type
    {
        Deactive,
        Destroy,
    }

    public Type m_type = Type.Deactive;
    public float m_lifeTime = 5f;
    void OnEnable()
    {
        StartCoroutine( Begin() );
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator Begin()
    {
        yield return new WaitForSeconds( m_lifeTime );

        switch( m_type )
        {
        case Type.Deactive:
            gameObject.SetActive( false );
            break;

        case Type.Destroy:
            Destroy( gameObject );
            break;
        }
    }
}
