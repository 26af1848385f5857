/*
 * Timed effect that grows the player's transform to a giant scale and shrinks it back near the end
 * of the effect. OnEnable starts the ChangeBig state, and Update then changes the scale by m_speed
 * per second until the giant or base size is reached, calls Player.SetCollider and returns to
 * None. From None, ChangeSmall begins once m_remainTime falls to 1/m_speed or below, and OnDisable
 * snaps the scale straight to base size. The sign of the x scale carries the facing, so each step
 * is mirrored for Left.
 */
using UnityEngine;

public class PlayerEffectGiant : TimeBasedController
{
		public enum State
		{
				None,
				ChangeBig,
				ChangeSmall,
		}

		private tk2dAnimatedSprite m_sprite;
		private float m_speed = 1;
		private float m_giantScale = 1.5f;
		private float m_baseSize = 0.8f;

		public State m_state{ get; protected set; }

		public override void Start ()
		{
				base.Start ();
				m_sprite = GetComponent<tk2dAnimatedSprite>();
		}

		public override void OnEnable()
		{
				base.OnEnable();
				m_state = State.ChangeBig;
				Player.Instance.m_effectAvoid.enabled = false;
		}

		public override void OnDisable()
		{
				base.OnDisable();
				// Restores base size, with x negative when facing left, whatever state the effect
				// was in.
				if(Player.Instance.m_currentFlip == Player.Flip.Right)
						transform.localScale = new Vector3(m_baseSize,m_baseSize,1);
				else
						transform.localScale = new Vector3(-m_baseSize,m_baseSize,1);
				Player.Instance.SetCollider();
				m_state = State.None;
		}

		public override void Update ()
		{
				base.Update ();

				if(m_state == State.ChangeBig)
				{
						if(Player.Instance.m_currentFlip == Player.Flip.Right)
						{
								if(transform.localScale.x < m_giantScale)
								{
										transform.localScale = new Vector3 (transform.localScale.x + m_speed*Time.deltaTime, transform.localScale.y + m_speed*Time.deltaTime, 1);
								}
								else
								{
										Player.Instance.SetCollider();
										m_state = State.None;
								}
						}
						else if (Player.Instance.m_currentFlip == Player.Flip.Left)
						{
								if(transform.localScale.x > -m_giantScale)
								{
										transform.localScale = new Vector3 (transform.localScale.x - m_speed*Time.deltaTime, transform.localScale.y + m_speed*Time.deltaTime, 1); 
								}
								else
								{
										Player.Instance.SetCollider();
										m_state = State.None;
								}
						}
				}
				else if(m_state == State.ChangeSmall)
				{
						// If m_remainTime is above the threshold again, the effect grows back
						// instead of shrinking.
						if(m_remainTime > 1 / m_speed)
						{
								m_state = State.ChangeBig;
								return;
						}
						if(Player.Instance.m_currentFlip == Player.Flip.Right)
						{
								if(transform.localScale.x > m_baseSize)
								{
										transform.localScale = new Vector3 (transform.localScale.x - m_speed*Time.deltaTime, transform.localScale.y - m_speed*Time.deltaTime, 1);
								}
								else
								{
										Player.Instance.SetCollider();
										m_state = State.None;
								}
						}
						else if (Player.Instance.m_currentFlip == Player.Flip.Left)
						{
								if(transform.localScale.x < -m_baseSize)
								{
										transform.localScale = new Vector3 (transform.localScale.x + m_speed*Time.deltaTime, transform.localScale.y - m_speed*Time.deltaTime, 1); 
								}
								else
								{
										Player.Instance.SetCollider();
										m_state = State.None;
								}
						}

				}
				else if(m_remainTime <= 1 / m_speed && Mathf.Abs(transform.localScale.x) > m_baseSize)
				{
						// With m_speed 1 the threshold is 1, and shrinking from 1.5 to 0.8 at 1
						// per second takes about 0.7 of it.
						m_state = State.ChangeSmall;
						SoundManager.Instance.PlaySound("giant_die");
				}
		}
}
