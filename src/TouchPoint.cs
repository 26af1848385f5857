/*
 * Tags an object with a touch action: jump, slide or unslide.
 */
using UnityEngine;

public class TouchPoint : MonoBehaviour
{
	public enum TouchType
	{
		Jump,
		Slide,
		UnSlide
	}
	
	public TouchType m_type{get;set;}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
