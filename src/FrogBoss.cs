/*
 * Boss driven by motion callbacks: OnStartMotion clears the started motion's animator bool and
 * picks the next one from levelDegine. OnAction spawns bubbles or hurdles from their own cycling
 * pattern lists, or runs death. Enum names double as animator parameter names, so renaming one
 * breaks its bool.
 */
using UnityEngine;

public class FrogBoss : BossSkeleton
{
	public enum Motion
	{
		APPEAR,
		IDLE,
		DAMAGE,
		DEAD,
		HURDLE,
		TONGUE,
		BUBBLE,
	}
	
    public enum BubblePattern
    {
        JUMP,
        DOUBLE_JUMP,
        SLIDE,
    }

    public enum HurdlePattern
    {
        /// <summary>
        /// -1 reaches MakeHurdle as its random-clip choice; the rest match clip indices 0 to 5.
        /// </summary>
        RANDOM = -1,
        HURDLE_0,
        HURDLE_1,
        HURDLE_2,
        WALL_0,
        WALL_1,
        WALL_2,
    }

    public GameObject[] m_bubbles;

	private Motion currentMotion;
	private Motion nextMotion;
	
	public Motion[] levelDegine;
    public BubblePattern[] bubblePatternList;
    private int bubblePatternIndex;

    public HurdlePattern[] hurdlePatternList;
    private int hurdlePatternIndex;

    public override void Awake()
    {
        base.Awake();
    }

	void Start ()
	{
	}
	
	void Update ()
	{
	}

    void OnEnable()
    {
    }
	
	public void OnAction(Motion motion)
	{
        if (motion == Motion.BUBBLE)
        {
            // Pattern lists wrap to their start, so they repeat endlessly.
            if (bubblePatternIndex >= bubblePatternList.Length)
            {
                bubblePatternIndex = 0;
            }

            MakeBubble((int)bubblePatternList[bubblePatternIndex++]);
        }

        if (motion == Motion.HURDLE)
        {
            if (hurdlePatternIndex >= hurdlePatternList.Length)
            {
                hurdlePatternIndex = 0;
            }

            MakeHurdle((int) hurdlePatternList[hurdlePatternIndex++], 90);
        }

        if (motion == Motion.DEAD)
        {
            GameManager.Instance.OnBossClear();
            StartCoroutine(OnDie());
        }
    }
	
	public void OnStartMotion(Motion motion)
	{
		currentMotion = motion;
		animator.SetBool(motion.ToString(), false);

		switch (motion)
		{
		case Motion.APPEAR:
			break;

		case Motion.DAMAGE:
			// Damage past zero HP queues death. DAMAGE and DEAD never pick a next motion here.
			if (m_HP <= 0)
			{				
				animator.SetBool(Motion.DEAD.ToString(), true);
			}
			break;

		case Motion.DEAD:
			break;

        default:
			SetNextMotion();
			break;
		}
	}

	private void SetNextMotion()
	{
        // While the relay dialog is open, the boss idles and the sequence does not advance.
        if (GameManager.Instance.m_relyDialog.activeInHierarchy == true)
        {
            animator.SetBool(Motion.IDLE.ToString(), true);
            return;
        }

		if (motionIndex >= levelDegine.Length)
		{
			motionIndex = 0;
		}
		// A negative index counts from the end: a length of 5 with -1 gives 4.
		if (motionIndex < 0)
		{
			motionIndex = levelDegine.Length + motionIndex;
		}
		Motion nextMotion = levelDegine[motionIndex++];
		this.nextMotion = nextMotion;

		animator.SetBool(nextMotion.ToString(), true);
	}

	public void OnEndMotion(Motion motion) 
	{
	}
	
	public override void OnDamage(float damage)
	{
		// Once DEAD is set, further hits are ignored.
		if (animator.GetBool(Motion.DEAD.ToString()) == true)
		{
			return;
		}
		
		animator.SetBool(Motion.DAMAGE.ToString(), true);
        SoundManager.Instance.PlaySound("boss_damage");
        // The player's bonus is added to every hit before HP drops.
        damage += Player.Instance.m_playerCharacter.m_bossAttackAddPower;
		m_HP -= damage;
	}
    public void OnFinishMonkeyAttack()
    {
        SetNextMotion();
    }

    private void MakeBubble(int type)
    {
        // Spawns the bubble prefab at its own Bubble make point and parents it to the boss.
        GameObject bubble = (GameObject)GameObject.Instantiate(m_bubbles[type], m_bubbles[type].GetComponent<Bubble>().m_makePoint, Quaternion.identity);
        bubble.transform.parent = gameObject.transform;
    }
}
