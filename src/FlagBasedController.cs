/*
 * Virtual hooks around a flag: OnFlagOn sets it and enables the component, while OnFlagOff clears
 * only the flag and leaves enabled as it was.
 */
using UnityEngine;

public class FlagBasedController : MonoBehaviour
{
	protected bool m_flag;
	
	public virtual void Start ()
	{
	}
	
	public virtual void OnFlagOn()
	{
		m_flag = true;
		enabled = true;
	}
	
	public virtual void OnFlagOff()
	{
		m_flag = false;
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void OnDisable()
	{
	}
	
	public virtual void Update ()
	{
	}
}
