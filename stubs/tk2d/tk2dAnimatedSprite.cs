// Stand-in for 2D Toolkit 1.x's tk2dAnimatedSprite (a sprite that plays clips from its library).
using System.Collections.Generic;
using UnityEngine;

// Rules of the stand-in:
// - A clip played by a name its library (anim) lacks, or with no library at all (placeholder assets
//   have none), gets an empty clip of that name kept by this sprite, with id -2, -3, ... (-1 stays
//   "no such clip"), so CurrentClip.name, GetClipByName and GetClipIdByName agree with what was played.
// - No frames are shown, so a played clip ends at this sprite's next Update: Playing turns false and
//   animationCompleteDelegate(sprite, clipId) is called once. Every clip is treated as one-shot; the
//   callers' completion handlers act only on one-shot clips (damage, appear, death, Broken, effects).
// - animationEventDelegate is kept but never called, since no frame (and so no frame event) is shown.
public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public tk2dSpriteAnimation anim;
	public int clipId;
	public AnimationCompleteDelegate animationCompleteDelegate;
	public AnimationEventDelegate animationEventDelegate;

	tk2dSpriteAnimationClip m_currentClip;
	bool m_playing;
	List<tk2dSpriteAnimationClip> m_placeholders = new List<tk2dSpriteAnimationClip>();

	public tk2dSpriteAnimationClip CurrentClip { get { return m_currentClip; } }
	public bool Playing { get { return m_playing; } }

	public int GetClipIdByName(string name)
	{
		int id = anim != null ? anim.GetClipIdByName(name) : -1;
		if (id >= 0) return id;
		for (int i = 0; i < m_placeholders.Count; ++i)
			if (m_placeholders[i].name == name) return -2 - i;
		return -1;
	}

	public tk2dSpriteAnimationClip GetClipByName(string name) { return ClipById(GetClipIdByName(name)); }

	tk2dSpriteAnimationClip ClipById(int id)
	{
		if (id >= 0) return anim != null && id < anim.clips.Length ? anim.clips[id] : null;
		return id <= -2 && -2 - id < m_placeholders.Count ? m_placeholders[-2 - id] : null;
	}

	public void Play(string name)
	{
		if (GetClipIdByName(name) == -1)
		{
			tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
			clip.name = name;
			m_placeholders.Add(clip);
		}
		Play(GetClipIdByName(name));
	}

	// Plays the clip with this id; an id with no clip plays nothing.
	public void Play(int id)
	{
		clipId = id;
		tk2dSpriteAnimationClip clip = ClipById(id);
		if (clip == null) return;
		m_currentClip = clip;
		m_playing = true;
	}

	// Plays the clip at clipId (from a start time or a frame: there are no frames to skip).
	public void Play() { Play(clipId); }
	public void Play(float clipStartTime) { Play(clipId); }
	public void PlayFromFrame(int frame) { Play(clipId); }

	public void Stop() { m_playing = false; }
	public void StopAndResetFrame() { m_playing = false; }

	void Update()
	{
		if (!m_playing) return;
		m_playing = false;
		if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
	}
}
