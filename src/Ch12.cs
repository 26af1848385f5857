/*
 * Defines a playable character whose cooldown skill plays a skill clip, turns on fast running and
 * magnet for actionTime seconds, and hands vertical movement to the touch panel. InitBasicState
 * registers MakeZ as the callback of a CoolTimeBaseSkill whose cooldown shrinks with level. While
 * the skill runs, OnUpdateInSkill steers the player each frame. OnEndSkill then unlocks the clip
 * and resets the run effect.
 */
using UnityEngine;

public class Ch12 : PlayerCharacter
{
	CoolTimeBaseSkill m_makeZ;

	float actionTime = 7f;
	/// <summary>
	/// Vertical speed per second used by CheckController; it is multiplied by Time.deltaTime, so at
	/// 60 frames per second (deltaTime about 0.0167) each frame sets velocity.y to about 417.
	/// </summary>
	float m_gravity = 25000;
	
	public Ch12()
	{
		m_characterType = PlayerCharacter.CharacterType.Ch12;
		
		int[] stamina = new int[]{135, 138, 142, 146, 150, 154, 158, 162, 166, 170};
		SetStaminaList( stamina );
		
		int[] animationTable = new int[]{0,1,2,3,2,3,4,5,2,3,4,5,2,3,6,7,6,8,9,10,9,11,12,13,12,13,12,13,0,14,15,14,15,14};
		float[] timingTable = new float[]{0.1f,0.1f,0.1f,0.3f,0.1f,0.3f,0.1f,0.3f,0.1f,0.3f,0.1f,0.3f,0.1f,0.3f,0.1f,0.1f,0.1f,0.2f,0.1f,0.1f,0.1f,0.5f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f};
		
		m_aniData= new MNGUIAnimationData( m_characterType.ToString(), animationTable, timingTable);
	}
	public override void InitBasicState ()
	{
		base.InitBasicState();		
		
		// Cooldown is 40 seconds at level 1 and drops 0.5 per level, e.g. 35.5 at level 10;
		// GetSkillInfo repeats this formula, so change both together.
		m_makeZ = new CoolTimeBaseSkill(40 - (m_level-1)*0.5f, actionTime, MakeZ);		
		m_coolTimeBaseSkillList.Add( m_makeZ );
	}
	
	public void MakeZ()
	{
		Player.Instance.OnSkill( PlayerMove.ControllType.NORMAL );
		Player.Instance.ClipChange("skill0", 2);	
		Player.Instance.SetEndSkillTime( actionTime );		
		
		
		
		Player.Instance.m_effectFastRun.ChangeEffect("fast_1");
		Player.Instance.OnJuGGuMiJump();
		Player.Instance.OnFast( actionTime );
		Player.Instance.OnMagnet( actionTime );	
	}
	
	public override void OnEndSkill()
	{
		// Undoes MakeZ: unlocks the clip it locked and resets the run effect, and calls
		// OnJuGGuMiJump again just as MakeZ does.
		Player.Instance.ClipUnLock("skill0", 2);	
		Player.Instance.m_effectFastRun.ResetEffect();		
		Player.Instance.OnJuGGuMiJump();
		
	}
	public override string GetSkillInfo(int level = 0)
	{
		if( level == 0 ){
			level = m_level;
		}
		return string.Format(LocalizationManager.Instance.GetCharacterInfo(m_characterType),  40 - (level-1)*0.5f , actionTime);
	}
	
	public override void OnRemoveAbility ()
	{
	}
	public override void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		base.AnimationEventDelegate(sprite, clip, frame, frameNum);		
		if( clip == sprite.GetClipByName("skill0")){
			SoundManager.Instance.PlaySound("ch12_skill");
		}		
		
	}
	
	public override void OnCompleteAnimation(tk2dAnimatedSprite sprite, int clipId)
	{
		base.OnCompleteAnimation (sprite, clipId);
		
	}
	public override void OnUpdateInSkill ()
	{
		CheckController();
		
	}
	
	private void CheckController()
	{
		PlayerMove playerMove = Player.Instance.m_playerMove;
		Vector2 characterVelocity = playerMove.GetVelocity();
		
		
		// The y velocity is replaced each frame, not accumulated: a touch (DOWN or PRESS) pushes
		// up, while release or no touch pulls down, and x keeps its current value.
		switch(ControllerPanel.Instance.GetTouchState())
		{
		case ControllerPanel.State.DOWN:	
			characterVelocity.y =  m_gravity * Time.deltaTime;			
			break;
		case ControllerPanel.State.PRESS:	
			characterVelocity.y =  m_gravity * Time.deltaTime;			
			break;	
			
		case ControllerPanel.State.UP:	
			characterVelocity.y =  -m_gravity * Time.deltaTime;			
			break;	
			
			
		case ControllerPanel.State.NONE:	
			characterVelocity.y =  -m_gravity * Time.deltaTime;			
			break;			
			
		}
		
		// Keeps the player in a band: downward motion stops once y is at or below 90, and upward
		// motion stops once y reaches 400.
		if( characterVelocity.y < 0 ){
			if( Player.Instance.transform.position.y <= 90 ){			
				characterVelocity.y = 0f;
			}
		}

		if( characterVelocity.y > 0 ){
			if( Player.Instance.transform.position.y >= 400){			
				characterVelocity.y = 0f;
			}
		}
		
		
		
		playerMove.SetVelocity(characterVelocity);
	}
	
}
