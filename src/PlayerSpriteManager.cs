/*
 * Chooses tk2d animation clips by priority, where each caller registers a clip under a lock level.
 * ChangeClip records the clip for its level and plays it only if that level is at least the
 * current lock. UnLockClip drops a level and, if it was the active one, falls back to the clip of
 * the highest remaining level.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSpriteManager : MonoBehaviour
{
		private tk2dAnimatedSprite m_sprite;
		private int m_lockLevel = 0;
		/// <summary>
		/// Holds one remembered clip per lock level, and a new clip at the same level replaces the
		/// old one.
		/// </summary>
		private Dictionary<int, string> m_beforeClipDictionary = new Dictionary<int, string> ();

		void Awake ()
		{
	
		}

		// Use this for initialization
		void Start ()
		{

				m_sprite = GetComponent<tk2dAnimatedSprite> ();

		}

		// Update is called once per frame
		void Update ()
		{
	
		}

		/// <summary>
		/// ClipのLockを解除します。
		/// </summary>
		/// <param name="clip">Clip.</param>
		/// <param name="lockLevel">Lock level.</param>
		public void UnLockClip (string clip, int lockLevel)
		{
		
				m_beforeClipDictionary.Remove (lockLevel);

				if (m_lockLevel == lockLevel) {
			
						int max = 0;
						string str = string.Empty;

						foreach (KeyValuePair<int, string> kvp in m_beforeClipDictionary) {
				
								// Because max starts at 0, an entry at level 0 can still win, but
								// a negative level never does.
								if (kvp.Key >= max) {
										max = kvp.Key;
										str = kvp.Value;
								}
						}

						if (str == string.Empty) {
								m_lockLevel = max;
						} else {
								m_lockLevel = max;
								ChangeClip (str, max);
						}
				} else {
						//処理無し
				}
		
		}

		/// <summary>
		/// Clipを変更する。
		/// </summary>
		/// <param name="clip">変更するClip.</param>
		/// <param name="lockLevel">Lockレベル(0が低優先)</param>
		public void ChangeClip (string clip, int lockLevel = 0)
		{

				if (m_beforeClipDictionary.ContainsKey (lockLevel)) {
						m_beforeClipDictionary.Remove (lockLevel);
				}

				m_beforeClipDictionary.Add (lockLevel, clip);

				if (lockLevel < m_lockLevel) {
						//引数のlockLevelが今のlockLevelより低ければ処理を行わない

				} else if (lockLevel >= m_lockLevel) {
						// lockLevelが同じか、lockLevelが今のlockLevelより大きい場合、引数のclipを播く
						m_lockLevel = lockLevel;
						m_sprite.Play (clip);
				}
		}

}
