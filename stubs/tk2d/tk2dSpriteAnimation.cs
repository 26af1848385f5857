// Stand-in for 2D Toolkit's tk2dSpriteAnimation library, its clips and their frames.
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// The clip's index in clips, or -1 when there is none of that name.
	public int GetClipIdByName(string name)
	{
		for (int i = 0; i < clips.Length; ++i)
			if (clips[i] != null && clips[i].name == name) return i;
		return -1;
	}
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimationFrame
{
}
