/*
 * A collectible that drifts left at the player's horizontal speed with random vertical jitter. It
 * deactivates when it passes x = -50, when the player's MiniCatRider component is disabled, or
 * when the player's eat collider touches it. A touch first shows a catch particle. Catch particles
 * are pooled in ObjectManager's list: an inactive one is moved and reactivated, otherwise a new
 * one is instantiated and added to the list.
 */
using UnityEngine;

public class Butterfly : MonoBehaviour
{
    public BoxCollider m_catchCollider { get; set; }
    public GameObject m_catchParticle;


    void Start()
    {
        m_catchCollider = GetComponent<BoxCollider>();
    }

    void Update()
    {
        if (transform.transform.position.x < -50)
        {
            gameObject.SetActive(false);
            return;
        }

        // The vertical jitter is re-rolled every frame within plus or minus 100 units per second.
        transform.Translate(new Vector3(-Player.Instance.GetMoveSpeedX() * Time.deltaTime, Random.Range(-100 * Time.deltaTime, 100 * Time.deltaTime), 0));

        if (m_catchCollider.bounds.Intersects(Player.Instance.m_eatCollider.bounds))
        {
            MakeCatchParticle();
      
            gameObject.SetActive(false);
            return;
        }
        if (Player.Instance.GetComponent<MiniCatRider>().enabled == false)
        {
            gameObject.SetActive(false);
            return;
        }
    }

    /// <summary>
    /// The particle appears 15 units left of the butterfly at z -10. A freshly instantiated
    /// particle is added to the pool so later catches can reuse it.
    /// </summary>
    void MakeCatchParticle()
    {
        Vector3 vec = transform.position;
        vec.x -= 15;
        vec.z = -10;

        GameObject particle = null;
        foreach (var obj in ObjectManager.Instance.m_butterflyCatchParticleList)
        {
            if (obj.activeInHierarchy == false)
            {
                particle = obj;
                particle.transform.position = vec;
                particle.SetActive(true);
                return;
            }
        }
        particle = (GameObject)GameObject.Instantiate(m_catchParticle, vec, Quaternion.identity);
        ObjectManager.Instance.m_butterflyCatchParticleList.Add(particle);
    }
}
