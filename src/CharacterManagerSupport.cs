using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds sprite animation assets assigned in the inspector for use by other managers.
/// </summary>
public class CharacterManagerSupport : MonoBehaviour
{
    public List<tk2dSpriteAnimation> m_characterSpriteAnimationList;

    // Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
