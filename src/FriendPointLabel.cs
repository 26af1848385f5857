using UnityEngine;

public class FriendPointLabel : PointLabel
{
    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        // Pushes the current friend point total every frame, so the label stays in step with the
        // player info.
        base.OnChangeValue(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_presentPoint);
        base.Update();
    }

    public override void DrawValue(long value)
    {
        base.DrawValue(value);
    }
}
