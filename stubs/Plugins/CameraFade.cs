// Stand-in for the CameraFade script (fades the screen to a colour).
using UnityEngine;

// Nothing is drawn: the fade keeps its target colour and time.
public class CameraFade : MonoBehaviour
{
	public Color fadeColor;
	public float fadeTime;

	public void StartFade(Color color, float time) { fadeColor = color; fadeTime = time; }
}
