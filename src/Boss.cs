/*
 * Base boss behaviour shared by the guardian subclasses. It holds hit points, fades the sprite in
 * on enable, drives clip changes through tk2d animation callbacks, and tints the sprite red more
 * often as HP drops. Damage comes in through OnDamage, which either plays a damage clip that later
 * returns to the remembered clip, or plays death. The death clip's completion starts OnDie, which
 * awards points, drops reward pickups at the foot position and deactivates the object. Subclasses
 * override LoadBoss, OnAppear and the two animation callbacks to add attack patterns, and they use
 * MakeHurdle to spawn obstacles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Boss : MonoBehaviour
{

    /// <summary>
    /// Reward kinds for the drop; GetEatType picks one at random and MakeFootEat maps it to sprite
    /// names.
    /// </summary>
    public enum EatType { CASH, SILVER, GOLD, DONUT_1, DONUT_2, DONUT_3, }
    
    public enum Name { CastleGuardian, BridgeGuardian, VillageGuardian, JungleGuardian, OctopusGuardian, }
    
    /// <summary>
    /// Starting hit points; Init copies this into m_HP on Awake and again on every OnEnable.
    /// </summary>
    public float m_HP_max;
    public float m_HP;
    public Vector3 m_Position;

    /// <summary>
    /// Nothing here adds to this list; OnDamage only deactivates each entry on every hit.
    /// </summary>
    internal List<GameObject> BodyWeapons = new List<GameObject>();
    List<GameObject> m_attackItemList = new List<GameObject>();

    /// <summary>
    /// Clip names for the six hurdle kinds. Index i pairs with weaponVectorPosition[i], so both
    /// arrays must keep the same length.
    /// </summary>
    string[] m_weaponClipNameList = new string[]{
        "hurdle0", "hurdle1", "hurdle2", "wall0", "wall2", "wall2"
    };

    // 오브젝트는 해당 위치에 생성됨.
    Vector3[] weaponVectorPosition = new Vector3[]{
        new Vector3(1000, 90, -1), new Vector3(1000, 90, -1), new Vector3(1000, 90, -1),
        new Vector3(1000, 135, -1), new Vector3(1000, 135, -1), new Vector3(1000, 135, -1)
    };

    /// <summary>
    /// Anchor point for the reward pickups; MakeFootEat spawns them at offsets from here.
    /// </summary>
    Vector3 m_footPosition = new Vector3(700, 250, 0);

    BoxCollider m_bodyCollider = null;
    
    public int m_bossClearPoint;

    public Name m_name;

    public tk2dAnimatedSprite m_sprite { get; internal set; }

    public void Awake()
    {
        // LoadBoss must run before anything touches m_sprite, because it fetches the sprite
        // component and hooks up the callbacks.
        LoadBoss();

        Init();
    }

    void Init()
    {
        m_HP = m_HP_max;
    }
    
    public virtual void LoadBoss()
    {
        m_sprite = GetComponent<tk2dAnimatedSprite>();
        m_sprite.animationEventDelegate = AnimationEventDelegate;
        m_sprite.animationCompleteDelegate = AnimationCompleteDelegate;
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Restores full HP each time the object is re-enabled, so a reused boss starts fresh.
        Init();
        Transform t = gameObject.transform.FindChild("BodyCollider");
        if (t != null)
            m_bodyCollider = t.gameObject.GetComponent<BoxCollider>();
        // Started by name, which resolves to a subclass override when one exists.
        StartCoroutine("OnAppear");

        // A zero frequency leaves RedEffect idling until OnDamage drops HP to half or below.
        m_redEffectFrequency = 0;
        StartCoroutine(RedEffect());
    }

    public virtual IEnumerator OnAppear()
    {
        // Starts invisible and waits two seconds. Alpha then rises by deltaTime each frame,
        // reaching full opacity in about one second.
        m_sprite.color = new Color(1, 1, 1, 0);

        yield return new WaitForSeconds(2.0f);

        while (true)
        {
            yield return null;
            m_sprite.color = new Color(1, 1, 1, m_sprite.color.a + 1.0f * Time.deltaTime);
            if (m_sprite.color.a >= 1.0f)
                break;
        }
        // Clamps the last step's overshoot before playing appear, whose completion switches to
        // ready.
        m_sprite.color = new Color(1, 1, 1, 1);
        m_sprite.Play("appear");
    }

    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        CheckWeapon();
    }

    public float m_redEffectFrequency { get; set; }

    /// <summary>
    /// Pulses the sprite red and back while m_redEffectFrequency is between 0 and 1. It idles at 0
    /// and ends at 1 or more. Higher values give faster fades and shorter pauses: at 0.8 each fade
    /// lasts 6 frames and the pause is 0.2 s, while at 0.1 the pause is 0.9 s.
    /// </summary>
    IEnumerator RedEffect()
    {
        while (true)
        {
            if (m_redEffectFrequency == 0)
            {
                yield return null;
                continue;
            }
            else if (m_redEffectFrequency >= 1.0f)
                break;

            // Target colours keep the current alpha, so the pulse does not undo a fade-in or
            // fade-out.
            if (m_sprite)
                yield return StartCoroutine(SetFadeColor(new Color(1, 0, 0, m_sprite.color.a)));

            if (m_sprite)
                yield return StartCoroutine(SetFadeColor(new Color(1, 1, 1, m_sprite.color.a)));

            yield return new WaitForSeconds(1 - m_redEffectFrequency);
        }
    }


    /// <summary>
    /// Moves the colour toward the target in equal per-frame steps. FadeDelay = 10 - frequency*5,
    /// so 0.8 gives 6 steps. Each step is then a sixth of the difference, and after six frames the
    /// colour lands on the target.
    /// </summary>
    IEnumerator SetFadeColor(Color color)
    {
        float FadeDelay = 10 - m_redEffectFrequency * 5;
        float r = color.r;
        float g = color.g;
        float b = color.b;

        Color col = (m_sprite.color - color) / FadeDelay;
        do
        {
            FadeDelay--;

            m_sprite.color -= col;
            yield return null;
        }
        while (FadeDelay > 0);
    }

    /// <summary>
    /// An index of -1 picks a random hurdle kind from 0 to 5. An index of -2 places only an attack
    /// item, at the first spawn point with y 135. Indexes 0 to 5 choose a hurdle directly, and
    /// attackItemPosX offsets the item from it.
    /// </summary>
    public void MakeHurdle(int index = -1, float attackItemPosX = 90)
    {
        if (index == -1)
            index = Random.Range(0, m_weaponClipNameList.Length);
        
        if (index == -2){
            Vector3 pos = weaponVectorPosition[0];
            pos.y = 135;
            MEat.MakeAttackItem(pos);
            return;
        }

        int i = index;
        // 벽, 장애물
        GameObject hurdle = GetMakeHurdle(i);

        // Integer Random.Range excludes its upper bound, so this always yields 0 and every hurdle
        // gets an attack item at one of three heights.
        if (Random.Range(0, 1) == 0) {
            MakeAttackItem(hurdle, Random.Range(0, 3), attackItemPosX);
        }

    }

    /// <summary>
    /// Places the item beside the hurdle at a height chosen by value: 0 gives 135, 1 gives 180 and
    /// 2 gives 225. Any other value keeps the hurdle's own y.
    /// </summary>
    void MakeAttackItem(GameObject hurdle, int value, float posX = 90)
    {
        Vector3 v = hurdle.transform.position;
        v.x += posX;

        if (value == 0)         // 지면 형태
            v.y = 135;
        
        else if (value == 1)    // 장애물 반구형태
            v.y = 180;

        else if (value == 2)    // 장애물 높게
            v.y = 225;

        MEat.MakeAttackItem(v);
    }

    GameObject GetMakeHurdle(int value)
    {
        // ObjectManager supplies the hurdle at the paired spawn position with its clip name; value
        // must be 0 to 5.
        GameObject g = ObjectManager.Instance.GetBossWeapon(weaponVectorPosition[value], m_weaponClipNameList[value] );
        
        return g;
    }

    public virtual void CheckWeapon()
    {
    }


    public string m_beforeClipName { get;  set; }

    /// <summary>
    /// Ignores hits when no clip is set or death is playing, so a dying boss cannot be cleared
    /// twice. The player's bonus power is added to each hit. Afterwards the red pulse rate follows
    /// the remaining HP: with a max of 100, HP 40 gives 0.1 and HP 20 gives 0.8.
    /// </summary>
    public virtual void OnDamage(float damage)
    {
        // 현재 객체가 death 인경우엔 계속해서 오면 안됨.
        if (m_sprite.CurrentClip == null)
            return;

        // 예외처리 사망일경우 이 동작안함.
        if (m_sprite.CurrentClip.name == "death")
            return;

        foreach (GameObject g in BodyWeapons) {
            g.SetActive(false);
        }

        damage += Player.Instance.m_playerCharacter.m_bossAttackAddPower;

        m_HP -= damage;

        if (m_HP <= 0 && m_sprite.CurrentClip.name != "death")
        {
            if (m_sprite)
                m_sprite.color = new Color(1, 1, 1, m_sprite.color.a);
            GameManager.Instance.OnBossClear();
            // Stops RedEffect and any appear fade before the death clip, whose completion starts
            // OnDie.
            StopAllCoroutines();
            m_sprite.Play("death");
        }
        else
        {
            // Remembered so the damage clip's completion can resume it.
            m_beforeClipName = m_sprite.CurrentClip.name;
            m_sprite.Play("damage");
            SoundManager.Instance.PlaySound("boss_damage");
        }
        if (m_HP <= m_HP_max * 0.25f)
            m_redEffectFrequency = 0.8f;
        else if(m_HP <= m_HP_max*0.5f)
            m_redEffectFrequency = 0.1f;
        else
            m_redEffectFrequency = 0;
    }

    public void MakePointLabel()
    {
        // A nonzero clear point on the player character replaces the boss's own value.
        int bossClearPoint = m_bossClearPoint;

        if (Player.Instance.m_playerCharacter.m_bossClearPoint != 0)
        {
            bossClearPoint = Player.Instance.m_playerCharacter.m_bossClearPoint;
        }

        // The format shows the points with thousands separators, e.g. 12000 as 12,000.
        GameManager.Instance.ShowMapTitle(string.Format(LocalizationManager.Instance.GetText("보너스 [FFFF00]+{0:#,0}점[-] 획득"), bossClearPoint));
        GameManager.Instance.OnAddScore(bossClearPoint);
    }

    /// <summary>
    /// Variant of OnDie without the fade-out, started by name from BridgeGuardian.
    /// </summary>
    IEnumerator OnDieNow()
    {
        MakePointLabel();
        MakeFootEat();
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Alpha drops by 10 per second, so the sprite vanishes in about a tenth of a second before the
    /// rewards appear. The object is deactivated 1.5 s later.
    /// </summary>
    IEnumerator OnDie()
    {
        MakePointLabel();

        while (true)
        {
            yield return null;
            m_sprite.color = new Color(1, 1, 1, m_sprite.color.a - 10.0f * Time.deltaTime);
            if (m_sprite.color.a <= 0.0f)
                break;
        }

        MakeFootEat();

        yield return new WaitForSeconds(1.5f);
        // 사라짐.
        gameObject.SetActive(false);
    }

    public virtual void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip,
        tk2dSpriteAnimationFrame frame, int frameNum)
    {
    }

    /// <summary>
    /// appear leads to ready, death starts OnDie, and damage returns to the clip that was playing
    /// when hit. If that clip was damage itself, ready is used instead so the boss does not loop in
    /// damage.
    /// </summary>
    public virtual void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (clipId == sprite.GetClipIdByName("appear"))
        {
            sprite.Play("ready");
        }
        // 데스일경우 삭제
        else if (clipId == sprite.GetClipIdByName("death"))
        {
            StartCoroutine("OnDie");
        }
        else if (clipId == sprite.GetClipIdByName("damage"))
        {
            if (m_beforeClipName == "damage")
                m_beforeClipName = "ready";

            m_sprite.Play(m_beforeClipName);
        }
    }

    /// <summary>
    /// Draws 0 to 7 and re-rolls recursively on 6 or 7, and on 0 once m_isTakeCash is set. While
    /// cash is available each of the six kinds has odds of 1/6; afterwards each of the other five
    /// has 1/5.
    /// </summary>
    EatType GetEatType()
    {
        int i = Random.Range(0, 8);
        switch (i)
        {
            case 0:
                if (GameManager.Instance.m_isTakeCash == false)
                    return EatType.CASH;
                return GetEatType();
            case 1: return EatType.SILVER;
            case 2: return EatType.GOLD;
            case 3: return EatType.DONUT_1;
            case 4: return EatType.DONUT_2;
            case 5: return EatType.DONUT_3;
            default: return GetEatType();
        }
    }

    /// <summary>
    /// Drops one main reward and three smaller ones, each with a dust puff. From the foot at (700,
    /// 250), the main item goes to (655, 195) and the others to (655, 265), (615, 245) and (695,
    /// 245). Food sprites follow the user food level, so level 3 yields food2.
    /// </summary>
    void MakeFootEat()
    {
        EatType eat = GetEatType();

        string anim1 = string.Empty;
        string sprite1 = string.Empty;
        string anim2 = string.Empty;
        string sprite2 = string.Empty;

        switch (eat)
        {
            case EatType.CASH:
                anim1 = "ItemAnimation";
                sprite1 = "cash_boss";
                anim2 = "CoinAnimation";
                sprite2 = "gold";
                break;
            case EatType.GOLD:
                anim1 = "CoinAnimation";
                sprite1 = "gold_giant";
                anim2 = "CoinAnimation";
                sprite2 = "gold";
                break;
            case EatType.SILVER:
                anim1 = "CoinAnimation";
                sprite1 = "silver_giant";
                anim2 = "CoinAnimation";
                sprite2 = "silver";
                break;
            case EatType.DONUT_1:
                anim1 = "ItemAnimation";
                sprite1 = "donut_1";
                anim2 = "FoodAnimation";
                sprite2 = string.Format("food{0}", GameManager.Instance.GetUserFoodLevel() - 1);
                break;
            case EatType.DONUT_2:
                anim1 = "ItemAnimation";
                sprite1 = "donut_2";
                anim2 = "FoodAnimation";
                sprite2 = string.Format("food{0}", GameManager.Instance.GetUserFoodLevel() - 1);
                break;
            case EatType.DONUT_3:
                anim1 = "ItemAnimation";
                sprite1 = "donut_3";
                anim2 = "FoodAnimation";
                sprite2 = string.Format("food{0}", GameManager.Instance.GetUserFoodLevel() - 1);
                break;
        }

        Vector3 v = m_footPosition;
        v.x -= 45;
        v.y -= 55;
        ObjectManager.Instance.MakeDustParticle(v);
        GameObject a = ObjectManager.Instance.GetGameObject(Tile.Type.Eat, anim1, sprite1, v);

        v.y += 70;
        ObjectManager.Instance.MakeDustParticle(v);
        GameObject b = ObjectManager.Instance.GetGameObject(Tile.Type.Eat, anim2, sprite2, v);

        v.y -= 20;
        v.x -= 40;
        ObjectManager.Instance.MakeDustParticle(v);
        GameObject c = ObjectManager.Instance.GetGameObject(Tile.Type.Eat, anim2, sprite2, v);

        v.x += 80;
        ObjectManager.Instance.MakeDustParticle(v);
        GameObject d = ObjectManager.Instance.GetGameObject(Tile.Type.Eat, anim2, sprite2, v);
    }
}
