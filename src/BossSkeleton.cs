/*
 * Shared boss behaviour: spawns hurdles and attack items on request. On death it awards bonus
 * points, drops a cluster of pickups and hides the boss after a delay. Subclasses supply the
 * motion logic, lower HP, and call MakeHurdle and OnDie from their own handlers; animator is
 * fetched in Awake for them.
 */
using UnityEngine;
using System.Collections;

public class BossSkeleton : MonoBehaviour
{

    /// <summary>
    /// Kind of drop chosen by GetEatType; each value maps to one big item and a matching small item
    /// in MakeFootEat.
    /// </summary>
    public enum EatType
    {
        CASH,
        SILVER,
        GOLD,
        DONUT_1,
        DONUT_2,
        DONUT_3,
    }

    // Animation Component
    protected Animator animator;
	
	// 보스 몹의 체력
	public float m_HP;
	
	/// <summary>
	/// Cursor into the subclass motion sequence; subclasses wrap it to the sequence length.
	/// </summary>
	public int motionIndex;

    /// <summary>
    /// Bonus awarded on death unless the player character carries its own nonzero value.
    /// </summary>
    public int m_bossClearPoint;

    /// <summary>
    /// Anchor for the death drops; MakeFootEat offsets every item from it.
    /// </summary>
    Vector3 m_footPosition = new Vector3(700f, 250f, 0f);


	// 보스몹이 소환하면 낼 수 있는 공격 아이템 배열
    string[] m_weaponClipNameList = new string[] 
    {
        "hurdle0", "hurdle1", "hurdle2", "wall0", "wall2", "wall2" , 
    };

    /// <summary>
    /// Spawn points paired with m_weaponClipNameList by index, so both arrays must keep the same
    /// length. Walls sit higher than hurdles.
    /// </summary>
    Vector3[] weaponVectorPosition = new Vector3[]
    {
        new Vector3(1000, 90, -1), new Vector3(1000, 90, -1), new Vector3(1000, 90, -1), new Vector3(1000, 135, -1), new Vector3(1000, 135, -1), new Vector3(1000, 135, -1),
    };

	
	// Awake
    public virtual void Awake()
    {
        animator = GetComponent<Animator>();
    }
	
	// Start
	void Start ()
	{
	}
	
	// Update
	void Update ()
	{
	}
	
	/// <summary>
	/// An index of -1 picks a random clip, and -2 spawns only an attack item at the first spawn
	/// point raised to y 135. Any other value must be a valid index into both arrays.
	/// </summary>
	public void MakeHurdle(int index = -1, float attackItemPosX = 90f)
	{
		if (index == -1)
		{
			index = Random.Range(0, m_weaponClipNameList.Length);
		}

        if (index == -2)
        {
            Vector3 position = weaponVectorPosition[0];
            position.y = 135;
            MEat.MakeAttackItem(position);
            return;
        }

		
		int value = index;
		GameObject hurdle = GetMakeHurdle(value);       

		// 몹 위에 아이템
        if (UnityEngine.Random.Range(0, 1) == 0)
            MakeAttackItem(hurdle, UnityEngine.Random.Range(0, 3), attackItemPosX);
	}

	/// <summary>
	/// A value of 0, 1 or 2 puts the item at y 135, 180 or 225, shifted right by posX. Any other
	/// value keeps the hurdle's own y.
	/// </summary>
	private void MakeAttackItem(GameObject hurdle, int value, float posX = 90f)
	{
		Vector3 makePosition = hurdle.transform.position;
		makePosition.x += posX;
		if (value == 0)
		{
			makePosition.y = 135;
		}
		else if (value == 1)
		{
			makePosition.y = 180;
		}
		else if (value == 2)
		{
			makePosition.y = 225;
		}
		
		MEat.MakeAttackItem(makePosition);
	}
	
	private GameObject GetMakeHurdle(int value)
	{
		GameObject hurdle = ObjectManager.Instance.GetBossWeapon(weaponVectorPosition[value], m_weaponClipNameList[value]);
		return hurdle; 
	}
	
	public virtual void OnDamage(float damage)
	{
	}

    /// <summary>
    /// Coroutine: score and drops appear at once, and the boss object is deactivated 1.5 seconds
    /// later.
    /// </summary>
    protected IEnumerator OnDie()
    {
        MakePointLabel();

        MakeFootEat();

        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }

    public void MakePointLabel()
    {
        int bossPoint = m_bossClearPoint;
        if (Player.Instance.m_playerCharacter.m_bossClearPoint != 0)
        {
            bossPoint = Player.Instance.m_playerCharacter.m_bossClearPoint;
        }

        // Shows the formatted bonus as a map title and adds the same amount to the score.
        GameManager.Instance.ShowMapTitle(string.Format(LocalizationManager.Instance.GetText("보너스 [FFFF00]+{0:#,0}점[-] 획득"), bossPoint));
        GameManager.Instance.OnAddScore(bossPoint);
    }

    private void MakeFootEat()
    {
        EatType foodType = GetEatType();
        string item1ClipName = string.Empty;
        string item1SpriteName = string.Empty;
        string item2ClipName = string.Empty;
        string item2SpriteName = string.Empty;

        switch (foodType)
        {
            case EatType.CASH:
                item1ClipName = "ItemAnimation";
                item1SpriteName = "cash_boss";
                item2ClipName = "CoinAnimation";
                item2SpriteName = "gold";
                break;

            case EatType.GOLD:
                item1ClipName = "CoinAnimation";
                item1SpriteName = "gold_giant";
                item2ClipName = "CoinAnimation";
                item2SpriteName = "gold";
                break;

            case EatType.SILVER:
                item1ClipName = "CoinAnimation";
                item1SpriteName = "silver_giant";
                item2ClipName = "CoinAnimation";
                item2SpriteName = "silver";
                break;

            case EatType.DONUT_1:
                item1ClipName = "ItemAnimation";
                item1SpriteName = "donut_1";
                item2ClipName = "FoodAnimation";
                // Small items use the food sprite one below the user's food level.
                item2SpriteName = string.Format("food{0}", GameManager.Instance.GetUserFoodLevel() - 1);
                break;

            case EatType.DONUT_2:
                item1ClipName = "ItemAnimation";
                item1SpriteName = "donut_2";
                item2ClipName = "FoodAnimation";
                item2SpriteName = string.Format("food{0}", GameManager.Instance.GetUserFoodLevel() - 1);
                break;

            case EatType.DONUT_3:
                item1ClipName = "ItemAnimation";
                item1SpriteName = "donut_3";
                item2ClipName = "FoodAnimation";
                item2SpriteName = string.Format("food{0}", GameManager.Instance.GetUserFoodLevel() - 1);
                break;
        }


        // Trace from (700, 250): the big item lands at (655, 195), then small items at (655, 265),
        // (615, 245) and (695, 245), each with a dust puff.
        Vector3 eatPosition = m_footPosition;
        eatPosition.x -= 45;
        eatPosition.y -= 55;

        ObjectManager.Instance.MakeDustParticle(eatPosition);

        GameObject eat = ObjectManager.Instance.GetGameObject(
            Tile.Type.Eat, 
            item1ClipName,
            item1SpriteName,
            eatPosition);

        eatPosition.y += 70;
        ObjectManager.Instance.MakeDustParticle(eatPosition);

        GameObject eat2 = ObjectManager.Instance.GetGameObject(
            Tile.Type.Eat,
            item2ClipName,
            item2SpriteName,
            eatPosition);

        eatPosition.y -= 20;
        eatPosition.x -= 40;

        ObjectManager.Instance.MakeDustParticle(eatPosition);
        GameObject eat3 = ObjectManager.Instance.GetGameObject(
            Tile.Type.Eat,
            item2ClipName,
            item2SpriteName,
            eatPosition);

        eatPosition.x += 80;
        ObjectManager.Instance.MakeDustParticle(eatPosition);
        GameObject eat4 = ObjectManager.Instance.GetGameObject(
            Tile.Type.Eat,
            item2ClipName,
            item2SpriteName,
            eatPosition);
    }

    private EatType GetEatType()
    {
        // Integer Range excludes 8, so ran is 0 to 7. Draws of 6 and 7 try again, and 0 tries
        // again once cash is taken. That leaves six equal outcomes, or five without cash.
        int ran = Random.Range(0, 8);

        switch (ran)
        {
            case 0:
                if(GameManager.Instance.m_isTakeCash == false)
                    return EatType.CASH;
                else
                    return GetEatType();

            case 1:
                return EatType.SILVER;

            case 2:
                return EatType.GOLD;

            case 3:
                return EatType.DONUT_1;

            case 4:
                return EatType.DONUT_2;

            case 5:
                return EatType.DONUT_3;

            default:
                return GetEatType();
        }
    }
}
