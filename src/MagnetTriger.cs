/*
 * Logs its lifecycle calls and, while a Coin-tagged collider stays inside its trigger, pulls that
 * coin toward the player.
 */
using UnityEngine;

public class MagnetTriger : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("MagnetTriger Awake");
    }
    void Start()
    {
        Debug.Log("MagnetTriger Start");
    }
    void Update()
    {
        Debug.Log("MagnetTriger Update");
    }

    void Enable()
    {
        Debug.Log("MagnetTriger Enable");
    }

    void Disable()
    {
        Debug.Log("MagnetTriger Disable");
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Coin")
        {
            Debug.Log("Coin Enter!!!!");
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "Coin")
        {
			float force = 3;
			collider.transform.LookAt(Player.Instance.transform );
			float dis = Vector3.Distance(collider.transform.position, Player.Instance.transform.position);
			// After turning the coin to face the player, moves it forward at 3 units per second,
			// and snaps it onto the player once closer than 0.03 units.
			if(dis>=force*0.01)
			{
				collider.transform.Translate(Vector3.forward * Time.deltaTime * force);
			}
			else
			{
				collider.transform.position = Player.Instance.transform.position;
			}
        }
    }
}
