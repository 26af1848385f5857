using UnityEngine;

public class StartUpLobbyManager : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }                      
}
