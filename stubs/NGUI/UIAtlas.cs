// Stand-in for NGUI's UIAtlas and UIFont (assets that sprites and labels point at).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
	public int size = 16;
}
