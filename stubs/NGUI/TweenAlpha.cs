// Stand-in for NGUI's TweenAlpha (the alpha its owner fades).
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float alpha = 1f;
}
