using UnityEngine;

/// <summary>
/// The big wave that carries the bridge guardian in (OnAppear) and out (death): it plays its clip once,
/// and when the clip ends the boss is shown, or hidden and killed (BridgeGuardian.OnTop), and the wave
/// hides.
/// </summary>
public class WaveBig : MonoBehaviour
{
	private BridgeGuardian m_bridgeGuardian;
	private tk2dAnimatedSprite m_sprite;

	void Awake()
	{
		m_sprite = GetComponent<tk2dAnimatedSprite>();
		m_sprite.animationCompleteDelegate = AnimationCompleteDelegate;
	}

	public void SetBridgeGuardian(BridgeGuardian bridgeGuardian)
	{
		m_bridgeGuardian = bridgeGuardian;
	}

	public void StartAni()
	{
		gameObject.SetActive(true);
		m_sprite.Play();
	}

	void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		m_bridgeGuardian.OnTop();
		gameObject.SetActive(false);
	}
}
