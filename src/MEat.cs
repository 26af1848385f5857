/*
 * A collectible tile covers coins, food, power-up items, fever letters, attack items and tutorial
 * trigger points. OnEat sorts the pickup by its animation library name (Coin, Food or Item) and
 * then by clip or GameObject name. It applies the reward to Player or GameManager with a sound,
 * spawns an eat particle named after the clip and deactivates the object. Glitter calls upgrade a
 * coin or food clip in place. While fast boosting, an item that scrolls off the left edge is
 * collected instead of lost.
 */
using UnityEngine;

public class MEat : Tile
{
    /// <summary>
    /// These are the same four suffixes OnShot looks for in the GameObject name to pick a missile:
    /// clover, heart, skull, star.
    /// </summary>
    public static string[] AttackItemList = new string[] { "attack_clover", "attack_heart", "attack_skull" , "attack_star" };
    /// <summary>
    /// The array index equals the digit later passed to Player.OnTakeFeverFont, so
    /// GetRandomFeverFont must return a value from 0 to 8.
    /// </summary>
    public static string[] m_feverFontClipName = new string[] { "feverfont_0", "feverfont_1", "feverfont_2", "feverfont_3", "feverfont_4", "feverfont_5", "feverfont_6", "feverfont_7", "feverfont_8" };
    public override Tile.Type GetType()
    {
        return Tile.Type.Eat;
    }

    /// <summary>
    /// Fetches an Eat object from ObjectManager at vec3, using the ItemAnimation library and the
    /// attack_star clip (AttackItemList[3]).
    /// </summary>
    public static GameObject MakeAttackItem(Vector3 vec3, int value = -1)
    {
        string attackItemName = string.Empty;
        if (value == -1)
        {
            attackItemName = AttackItemList[3];
        }
        else
        {
            attackItemName = AttackItemList[3];        
        }
        return ObjectManager.Instance.GetGameObject(Tile.Type.Eat, "ItemAnimation", attackItemName, vec3);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Objects whose name contains "need" become fever letters. Each enable picks a random
        // letter clip, so which letter EatItem reports depends on this draw, not on the prefab.
        if (gameObject.name.Contains("need"))
        {
            string _originalName = m_feverFontClipName[Player.Instance.m_playerCharacter.GetRandomFeverFont()];
            m_sprite.Play(_originalName);
        }
    }

    public override void OnDisable()
    {
        // Tile.LateUpdate deactivates tiles that pass x -90. During a fast boost that deactivation
        // collects the item instead. The base cleanup (stopping coroutines, zeroing rotation) runs
        // only when not boosting.
        if (TimeManager.Instance.IsFastBoosting)
        {
            if (transform.position.x < -90)
            {
                OnEat();
            }
        }
        else
        {
            base.OnDisable();
        }
    }

    public override void OnEat()
    {
        // While the map is changing game mode, nothing is collected and the object stays active.
        if (MapManager.Instance.isChangingGameMode)
        {
            return;
        }
        // m_sprite.anim is the animation library, and its name picks the handler (for example
        // "CoinAnimation", as passed by MHurdle); the clip name then picks the exact reward.
        if (m_sprite.anim.name.Contains("Coin"))
        {
            EatCoin();
        }
        else if (m_sprite.anim.name.Contains("Food"))
        {
            EatFood();
        }
        else if (m_sprite.anim.name.Contains("Item"))
        {
            EatItem();
        }
        // The particle is chosen by clip name, so every pickup with a current clip gets an effect,
        // even one no handler matched.
        tk2dSpriteAnimationClip _anime = m_sprite.CurrentClip;
        if (_anime != null)
        {
            Vector3 _pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            ObjectManager.Instance.MakeEatParticle(_pos, _anime.name);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Coin value comes from the clip: silver 1, gold 3, silver_giant 10, gold_giant 30, with this
    /// tile passed along with the amount. Any other clip adds nothing and plays no sound.
    /// </summary>
    private void EatCoin()
    {
        tk2dSpriteAnimationClip _anime = m_sprite.CurrentClip;
        if (null == _anime)
        {
            return;
        }
        string _anime_name = _anime.name;
        if (_anime_name == "silver")
        {
            SoundManager.Instance.PlaySound("take_coin_silver");
            Player.Instance.OnAddCoin(1, this);
        }
        else if (_anime_name == "gold")
        {
            SoundManager.Instance.PlaySound("take_coin_gold");
            Player.Instance.OnAddCoin(3, this);
        }
        else if (_anime_name == "silver_giant")
        {
            SoundManager.Instance.PlaySound("take_coin_silver_big");
            Player.Instance.OnAddCoin(10, this);
        }
        else if (_anime_name == "gold_giant")
        {
            SoundManager.Instance.PlaySound("take_coin_gold_big");
            Player.Instance.OnAddCoin(30, this);
        }
    }

    /// <summary>
    /// The pickup sound plays for any clip, but score is added only for food0 to food19. Values
    /// rise with the index, for example food0 gives 159 and food19 gives 349; OnGlitterFood
    /// produces these same names.
    /// </summary>
    private void EatFood()
    {
        tk2dSpriteAnimationClip _anime = m_sprite.CurrentClip;
        if (null == _anime)
        {
            return;
        }
        string _anime_name = _anime.name;
        SoundManager.Instance.PlaySound("take_food");

        if (_anime_name == "food0")
        {
            Player.Instance.OnAddScore(159);
        }
        else if (_anime_name == "food1")
        {
            Player.Instance.OnAddScore(165);
        }
        else if (_anime_name == "food2")
        {
            Player.Instance.OnAddScore(176);
        }
        else if (_anime_name == "food3")
        {
            Player.Instance.OnAddScore(187);
        }
        else if (_anime_name == "food4")
        {
            Player.Instance.OnAddScore(198);
        }
        else if (_anime_name == "food5")
        {
            Player.Instance.OnAddScore(209);
        }
        else if (_anime_name == "food6")
        {
            Player.Instance.OnAddScore(211);
        }
        else if (_anime_name == "food7")
        {
            Player.Instance.OnAddScore(222);
        }
        else if (_anime_name == "food8")
        {
            Player.Instance.OnAddScore(234);
        }
        else if (_anime_name == "food9")
        {
            Player.Instance.OnAddScore(246);
        }
        else if (_anime_name == "food10")
        {
            Player.Instance.OnAddScore(257);
        }
        else if (_anime_name == "food11")
        {
            Player.Instance.OnAddScore(268);
        }
        else if (_anime_name == "food12")
        {
            Player.Instance.OnAddScore(279);
        }
        else if (_anime_name == "food13")
        {
            Player.Instance.OnAddScore(281);
        }
        else if (_anime_name == "food14")
        {
            Player.Instance.OnAddScore(293);
        }
        else if (_anime_name == "food15")
        {
            Player.Instance.OnAddScore(304);
        }
        else if (_anime_name == "food16")
        {
            Player.Instance.OnAddScore(316);
        }
        else if (_anime_name == "food17")
        {
            Player.Instance.OnAddScore(327);
        }
        else if (_anime_name == "food18")
        {
            Player.Instance.OnAddScore(338);
        }
        else if (_anime_name == "food19")
        {
            Player.Instance.OnAddScore(349);
        }
    }

    /// <summary>
    /// Clip names are tested first, then GameObject names (donut, attack, Point), and the first
    /// match wins. For example, an object named "attack_star" playing the "fever" clip gets the
    /// fever effect and fires no missile. Whatever matched, the object is deactivated at the end.
    /// </summary>
    private void EatItem()
    {
        tk2dSpriteAnimationClip _anime = m_sprite.CurrentClip;
        if (null == _anime)
        {
            return;
        }
        string _anime_name = _anime.name;
        if (_anime_name == "giant")
        {
            Player.Instance.OnGiant();
            SoundManager.Instance.PlaySound("take_item_giant");
        }
        else if (_anime_name == "fast")
        {
            Player.Instance.OnFast();
            SoundManager.Instance.PlaySound("take_item_fast");
        }
        else if (_anime_name == "magnet")
        {
            Player.Instance.OnMagnet();
            SoundManager.Instance.PlaySound("take_item_magnet");
        }
        else if (_anime_name == "rain")
        {
            Player.Instance.OnRain();
            SoundManager.Instance.PlaySound("take_item_rain");
        }
        else if (_anime_name == "potal")
        {
            // A portal changes the background only in Stage maps; in other map types it only plays
            // its sound.
            if (MapManager.Instance.m_currantMapType == MapManager.MapType.Stage)
            {
                BackgroundManager.Instance.OnChangeBackground();
            }
            SoundManager.Instance.PlaySound("take_item_potal");
        }
        else if (_anime_name == "fever")
        {
            Player.Instance.OnFever();
            SoundManager.Instance.PlaySound("take_item_fever");
        }
        else if (_anime_name == "magic_coin")
        {
            Player.Instance.OnMagicCoin();
            SoundManager.Instance.PlaySound("take_item_magic");
        }
        else if (_anime_name == "magic_food")
        {
            Player.Instance.OnMagicFood();
            SoundManager.Instance.PlaySound("take_item_magic");
        }
        else if (_anime_name == "glitter_coin")
        {
            Player.Instance.OnGlitterCoin();
            SoundManager.Instance.PlaySound("take_item_glitter");
        }
        else if (_anime_name == "glitter_food")
        {
            Player.Instance.OnGlitterFood();
            SoundManager.Instance.PlaySound("take_item_glitter");
        }
        else if (_anime_name == "stamina")
        {
            Player.Instance.OnSmallStamina();
            SoundManager.Instance.PlaySound("take_item_stamina");
        }
        else if (_anime_name == "big_stamina")
        {
            Player.Instance.OnBigStamina();
            SoundManager.Instance.PlaySound("take_item_stamina_big");
        }
        else if (_anime_name.Contains("feverfont"))
        {
            // Every fever letter first adds 203 through GameManager. Its digit, 0 to 8 from names
            // such as "feverfont_3", is then passed to the player.
            GameManager.Instance.OnAddScore(203);
            SoundManager.Instance.PlaySound("take_item_fever_font");

            if (_anime_name.Contains("0"))
            {
                Player.Instance.OnTakeFeverFont(0);
            }
            else if (_anime_name.Contains("1"))
            {
                Player.Instance.OnTakeFeverFont(1);
            }
            else if (_anime_name.Contains("2"))
            {
                Player.Instance.OnTakeFeverFont(2);
            }
            else if (_anime_name.Contains("3"))
            {
                Player.Instance.OnTakeFeverFont(3);
            }
            else if (_anime_name.Contains("4"))
            {
                Player.Instance.OnTakeFeverFont(4);
            }
            else if (_anime_name.Contains("5"))
            {
                Player.Instance.OnTakeFeverFont(5);
            }
            else if (_anime_name.Contains("6"))
            {
                Player.Instance.OnTakeFeverFont(6);
            }
            else if (_anime_name.Contains("7"))
            {
                Player.Instance.OnTakeFeverFont(7);
            }
            else if (_anime_name.Contains("8"))
            {
                Player.Instance.OnTakeFeverFont(8);
            }
        }
        else if (gameObject.name.Contains("donut_1"))
        {
            SoundManager.Instance.PlaySound("take_food_big_001");
            GameManager.Instance.OnAddScore(250);
        }
        else if (gameObject.name.Contains("donut_2"))
        {
            SoundManager.Instance.PlaySound("take_food_big_001");
            GameManager.Instance.OnAddScore(350);
        }
        else if (gameObject.name.Contains("donut_3"))
        {
            SoundManager.Instance.PlaySound("take_food_big_001");
            GameManager.Instance.OnAddScore(800);
        }
        else if (gameObject.name.Contains("attack"))
        {
            SoundManager.Instance.PlaySound("take_item_attack");
            OnShot();
        }
        else if(_anime_name.Contains("thunder"))
        {
            SoundManager.Instance.PlaySound("take_item_attack");
            OnShot();
        }
        else if (gameObject.name.Contains("Point"))
        {
            OnTakeTouchPoint(gameObject);
        }
        else if (_anime_name == "cash")
        {
            TalkingDataManager.Instance.OnReward("jew12_ability", 1);
            SoundManager.Instance.PlaySound("take_item_magic");
        }
        else if (_anime_name == "cash_boss")
        {
            TalkingDataManager.Instance.OnReward("bossClear", 1);
            SoundManager.Instance.PlaySound("take_item_magic");
            GameManager.Instance.m_isTakeCash = true;
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads a missile prefab from Resources, chosen by the attack word in the GameObject name, and
    /// instantiates it at this tile's position. Names matching none of the four fall back to the
    /// skull missile. Each call creates a new object with Instantiate, not through ObjectManager.
    /// </summary>
    private void OnShot()
    {
        if (gameObject.name.Contains("star"))
        {
            GameObject hitMark = (GameObject)Instantiate(Resources.Load("AttackItem/StarMissile"), transform.position, Quaternion.identity);
        }
        else if (gameObject.name.Contains("clover"))
        {
            GameObject hitMark = (GameObject)Instantiate(Resources.Load("AttackItem/CloverMissile"), transform.position, Quaternion.identity);
        }
        else if (gameObject.name.Contains("heart"))
        {
            GameObject hitMark = (GameObject)Instantiate(Resources.Load("AttackItem/HeartMissile"), transform.position, Quaternion.identity);
        }
        else if (gameObject.name.Contains("skull"))
        {
            GameObject hitMark = (GameObject)Instantiate(Resources.Load("AttackItem/SkullMissile"), transform.position, Quaternion.identity);
        }
        else
        {
            GameObject hitMark = (GameObject)Instantiate(Resources.Load("AttackItem/SkullMissile"), transform.position, Quaternion.identity);
        }
   }

    /// <summary>
    /// isGliiter, cleared in Tile.OnEnable, allows one upgrade per activation. Assigning name
    /// renames the GameObject itself, so later name checks see "gold". The clip switches to gold,
    /// which EatCoin values at 3.
    /// </summary>
    public override void OnGlitterCoin()
    {
        if (isGliiter)
        {
            return;
        }
        isGliiter = true;
        name = "gold";
        m_sprite.Play("gold");
        ObjectManager.Instance.MakeCoinUpParticle(transform.position);
    }

    public override void OnGlitterFood()
    {
        if (isGliiter)
        {
            return;
        }
        isGliiter = true;
        // Only levels 0 to 19 have a food clip. At 20 or above, the clip and name stay unchanged,
        // but the particle still plays and the glitter flag is still set. At level 7, for example,
        // the clip becomes "food7", worth 222 in EatFood.
        if (GameManager.Instance.GetUserFoodLevel() < 20)
        {
            string now = "food" + GameManager.Instance.GetUserFoodLevel();
            name = now;
            m_sprite.Play(now);
        }
        ObjectManager.Instance.MakeFoodUpParticle(transform.position);
    }

    /// <summary>
    /// Names must match exactly; unknown names do nothing. Tutorial points need a GameTutorial
    /// component on the player object, and fever points need a MiniCatRider.
    /// </summary>
    private void OnTakeTouchPoint(GameObject touchPoint)
    {
        if (touchPoint.name == "JumpPoint")
        {
            Player.Instance.GetComponent<GameTutorial>().OnJumpPoint();
        }
        else if (touchPoint.name == "UnSlidePoint")
        {
            Player.Instance.GetComponent<GameTutorial>().OnUnSlidePoint();
        }
        else if (touchPoint.name == "SlidePoint")
        {
            Player.Instance.GetComponent<GameTutorial>().OnSlidePoint();
        }
        else if (touchPoint.name == "DownPoint")
        {
            Player.Instance.GetComponent<GameTutorial>().OnDownPoint();
        }
        else if (touchPoint.name == "TabPoint")
        {
            Player.Instance.GetComponent<GameTutorial>().OnTabPoint();
        }
        else if (touchPoint.name == "FeverFlyPoint")
        {
            Player.Instance.GetComponent<MiniCatRider>().OnFlyPoint();
        }
        else if (touchPoint.name == "FeverUnFlyPoint")
        {
            Player.Instance.GetComponent<MiniCatRider>().OnUnFlyPoint();
        }
        else if (touchPoint.name == "FeverTabPoint")
        {
            Player.Instance.GetComponent<MiniCatRider>().OnTabPoint();
        }
    }
}
