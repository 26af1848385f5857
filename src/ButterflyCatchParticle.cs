using UnityEngine;

public class ButterflyCatchParticle : MonoBehaviour
{
    ParticleSystem particle;
    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Returns to the pool by deactivating once the particle has finished.
        if (particle.isStopped)
        {
            gameObject.SetActive(false);
            return;
        }
    }
}
