/*
 * Only declares the AtlasType categories; Update does nothing.
 */
using UnityEngine;

public class AtlasManager : MonoBehaviour
{
	public enum AtlasType
	{
		JEWELRY,
		ICON,
		BOOST,
		CHARACTER,
		PET
	}

	void Update()
	{
	}
}
