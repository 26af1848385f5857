/*
 * Boss that pairs its motion sequence with a monkey helper and three rainbow objects fetched in
 * Awake. APPEAR activates the monkey, and the MONKEY motion starts a monkey attack without picking
 * a next motion. The next pick comes from the delegate handed to the monkey in InitMonkey. Other
 * motions follow levelDegine the same way, and death also ends the monkey.
 */
using UnityEngine;
using System.Collections.Generic;

public class GorilaBoss : BossSkeleton 
{
	public enum Motion
	{
		APPEAR,
		IDLE,
		DAMAGE,
		DEAD,
		HURDLE,
		RAINBOW,
		MONKEY,
	}

    public enum MonkeyPattern
    {
        RUN,
        RUN_FAKE,
        JUMP,
        JUMP_FAKE,
    }
	
	private Motion currentMotion;
	private Motion nextMotion;
	
	public Motion[] levelDegine;
    public MonkeyPattern[] monkeyPatternList;
    private int monkeyPatternIndex;
    
	
    public override void Awake()
    {
        base.Awake();
        // The monkey and the three rainbows are looked up once here and reused for every attack.
        m_monkey = ObjectManager.Instance.GetChild("Monkey").GetComponent<Monkey>();
		
        m_rainbowList.Add(ObjectManager.Instance.GetChild("Rainbow0"));
        m_rainbowList.Add(ObjectManager.Instance.GetChild("Rainbow1"));
        m_rainbowList.Add(ObjectManager.Instance.GetChild("Rainbow2"));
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
        if (motion == Motion.APPEAR)
        {
            InitMonkey();
        }

        if (motion == Motion.RAINBOW)
        {
            // Columns 4, 6 and 9 put rainbows at x 360, 540 and 810.
            MakeRainbow(4);
            MakeRainbow(6);
            MakeRainbow(9);
        }

        if (motion == Motion.HURDLE)
        {
            MakeHurdle();
        }

        if (motion == Motion.DEAD)
        {
            m_monkey.OnDeath();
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
			if (m_HP <= 0)
			{
				animator.SetBool(Motion.DEAD.ToString(), true);
			}
			break;

		case Motion.DEAD:
			break;

        case Motion.MONKEY:
                // No SetNextMotion here; the sequence resumes from the monkey's end-of-attack
                // delegate.
                if (m_monkey.m_isAttacking == false)
                    m_monkey.OnAttack();

                break;

        default:
			SetNextMotion();
			break;
		}
	}

	private void SetNextMotion()
	{
		if (GameManager.Instance.m_relyDialog.activeInHierarchy == true)
        {
            animator.SetBool(Motion.IDLE.ToString(), true);
            return;
        }

		if (motionIndex >= levelDegine.Length)
		{
			motionIndex = 0;
		}
		if (motionIndex < 0)
		{
			motionIndex = levelDegine.Length + motionIndex;
		}
		Motion nextMotion = levelDegine[motionIndex++];
		this.nextMotion = nextMotion;

		animator.SetBool(nextMotion.ToString(), true);

        // The monkey's attack pattern is set as soon as MONKEY is queued, cycling through
        // monkeyPatternList with wraparound.
        if (nextMotion == Motion.MONKEY)
        {
            if (monkeyPatternIndex >= monkeyPatternList.Length)
            {
                monkeyPatternIndex = 0;
            }
            m_monkey.SetNextAttack((int) monkeyPatternList[monkeyPatternIndex++]);
        }
	}

	public void OnEndMotion(Motion motion) 
	{
	}
	
	public override void OnDamage(float damage)
	{
		if (animator.GetBool(Motion.DEAD.ToString()) == true)
		{
			return;
		}
		
        // A hit during MONKEY drops the queued next motion and re-arms MONKEY, so it plays again
        // after the damage motion.
        if (currentMotion == Motion.MONKEY)
        {
            animator.SetBool(nextMotion.ToString(), false);
            animator.SetBool(currentMotion.ToString(), true);
        }

        animator.SetBool(Motion.DAMAGE.ToString(), true);
        SoundManager.Instance.PlaySound("boss_damage");
        damage += Player.Instance.m_playerCharacter.m_bossAttackAddPower;
		m_HP -= damage;
	}

    public void OnFinishMonkeyAttack()
    {
        SetNextMotion();
    }

	// 몬키
	#region MONKEY

    public void InitMonkey()
	{
        // Hooking the delegate here lets the monkey hand control back to SetNextMotion.
        m_monkey.m_onEndAttackDelegate = OnFinishMonkeyAttack;
        m_monkey.gameObject.SetActive(true);

		m_monkey.animation.Play("BossApearAni");
	}

    private void MakeRainbow(int low)
    {
        // Takes the first inactive rainbow; if all three are active, the call does nothing.
        foreach (GameObject rainbow in m_rainbowList)
        {
            if (rainbow.activeInHierarchy == true)
                continue;

            // Keeps the make point's y and z and replaces x with 90 per column.
            Vector3 v = rainbow.GetComponent<BossWeapon>().m_makePoint;
            v.x = 90 * low;
            rainbow.transform.position = v;
            rainbow.transform.parent = gameObject.transform;
            rainbow.SetActive(true);
            return;
        }
    }

    private Monkey m_monkey;

    List<GameObject> m_rainbowList = new List<GameObject>();
	#endregion
}
