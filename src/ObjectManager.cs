/*
 * Pools and configures the game's sprite objects: tiles, effect particles and a few friend boxes.
 * Awake loads a base tile prefab and a set of tk2d sprite animations, indexes the animations by
 * name hash, and pre-instantiates a block of base objects that GetGameObject() hands out by
 * advancing an index. The tile overloads first reuse an object from the inactive list for its
 * Tile.Type, otherwise they take a base object and attach a tile component; either way ResetObject
 * registers it in the active lists. Each frame Update moves objects that have been deactivated
 * elsewhere back to their type's inactive list, so callers give an object back simply by
 * deactivating it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ObjectManager : MonoBehaviour
{
	/// <summary>
	/// Filled lazily by Instance; every static access goes through that getter.
	/// </summary>
	private static ObjectManager m_instance = null;

	public static ObjectManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				// Prefers an existing manager in the scene; otherwise a new GameObject carrying
				// this component is created, and its Awake builds the pools before the getter
				// returns.
				m_instance = FindObjectOfType(typeof(ObjectManager)) as ObjectManager;
				if (m_instance == null)
				{
					m_instance = new GameObject("ObjectManager", typeof(ObjectManager)).GetComponent<ObjectManager>();
				}
			}
			return m_instance;
		}
	}

	public bool m_isLoadFood
	{
		get;
		internal set;
	}

	public bool m_isLoadCoin
	{
		get;
		internal set;
	}

	public bool m_isLoadItem
	{
		get;
		internal set;
	}

	public bool m_isLoadGround
	{
		get;
		internal set;
	}

	public bool m_isLoadHurdle
	{
		get;
		internal set;
	}

	public bool m_isLoadEatParticle
	{
		get;
		internal set;
	}

	/// <summary>
	/// Template cloned for every pooled object; LoadAllObject must set it before LoadAllgameObject
	/// or GetGameObject() run.
	/// </summary>
	private GameObject m_tileBasePrefab = null;

	/// <summary>
	/// Particle lists start empty in Awake and grow on demand in the Get*Particle methods up to
	/// their caps.
	/// </summary>
	public List<GameObject> m_butterflyCatchParticleList
	{
		get;
		set;
	}

	public List<GameObject> m_eatParticleList
	{
		get;
		set;
	}

	public List<GameObject> m_dustParticleList
	{
		get;
		set;
	}

	/// <summary>
	/// Pre-built base objects handed out in order by GetGameObject(); each handed-out slot is set
	/// to null, so the count never shrinks but entries before m_gameObjectIndex are null.
	/// </summary>
	private List<GameObject> m_gameObjectList = new List<GameObject>();

	/// <summary>
	/// Number of base objects built in Awake, default 300, and the bound that m_gameObjectIndex is
	/// compared against.
	/// </summary>
	public int m_maxGameObject = 300;

	public int m_gameObjectIndex;

	/// <summary>
	/// Every object registered through ResetObject, in registration order; ReleaseGameObject scans
	/// it each frame for deactivated entries.
	/// </summary>
	public LinkedList<GameObject> m_activeGameObject = new LinkedList<GameObject>();

	/// <summary>
	/// Per-type reuse queues: getters take the first entry, and released objects are appended at
	/// the end. Keys appear only after CheckTileType has run for that type.
	/// </summary>
	public Dictionary<Tile.Type, LinkedList<GameObject>> m_inactiveGameObjectDictionary = new Dictionary<Tile.Type, LinkedList<GameObject>>();

	/// <summary>
	/// Per-type lists of handed-out objects; ChangeTile walks the Board and Hurdle lists.
	/// </summary>
	public Dictionary<Tile.Type, LinkedList<GameObject>> m_activeGameObjectDictionary = new Dictionary<Tile.Type, LinkedList<GameObject>>();

	private List<tk2dSpriteAnimation> m_spriteAnimation;

	private int m_recount;

	/// <summary>
	/// Animations keyed by string.GetHashCode of their name, and every lookup hashes a name the
	/// same way. A name that is not present throws KeyNotFoundException, and two animations with
	/// the same name make Add throw.
	/// </summary>
	public Dictionary<int, tk2dSpriteAnimation> m_animationDictionary = new Dictionary<int, tk2dSpriteAnimation>();

	private void Awake()
	{
		// Order matters: LoadAllObject fills m_tileBasePrefab and m_spriteAnimation, which
		// LoadObjectList and LoadAllgameObject then read.
		LoadAllObject();
		LoadObjectList();
		m_butterflyCatchParticleList = new List<GameObject>();
		m_eatParticleList = new List<GameObject>();
		m_dustParticleList = new List<GameObject>();
		LoadAllgameObject();
		// Instantiated at the manager's position and deactivated at once; no reference to it is
		// kept here.
		GameObject obj = (GameObject)Instantiate(Resources.Load("AttackItem/StarMissile"), transform.position, Quaternion.identity);
		obj.SetActive(false);
	}

	public GameObject GetBoss(int index)
	{
        // Looks up a direct child named "Boss" plus the index, e.g. 2 gives "Boss2"; if no such
        // child exists, FindChild returns null and reading gameObject throws.
        return transform.FindChild("Boss" + index).gameObject;
	}

	private void LoadAllgameObject()
	{
		// Builds m_maxGameObject clones of the base prefab, 300 by default, so early requests
		// avoid instantiating at runtime.
		for (int i = 0; i < m_maxGameObject; i++)
		{
			m_gameObjectList.Add((GameObject)Instantiate(m_tileBasePrefab));
		}
		m_gameObjectIndex = 0;
	}

	public void ReleaseGameObejct(BossWeapon bossWeapon)
	{
		if (m_gameObjectList.Count == 0)
		{
			return;
		}
	}

    /// <summary>
    /// Friend boxes are pooled separately and capped at three.
    /// </summary>
    private List<GameObject> m_friendBoxList = new List<GameObject>();

    /// <summary>
    /// Returns the first inactive eat particle. Otherwise, while fewer than 50 exist, it converts a
    /// base object into a new particle. Once 50 exist and all are active, it returns a random
    /// existing one, which may still be playing, so the caller restarts it with a new clip and
    /// position.
    /// </summary>
    public GameObject GetEatParticle()
    {
        foreach (GameObject item in m_eatParticleList)
        {
            if (item.activeInHierarchy == false)
            {
                return item;
            }
        }
        if (m_eatParticleList.Count < 50)
        {
            GameObject gameObject = GetGameObject();
            // Returned inactive, so a second call before the caller activates it finds and returns
            // the same object; callers activate it right away.
            gameObject.SetActive(false);
            gameObject.AddComponent<Particle>();
            // Every new particle gets the "EffectBlendAnimation" set, so the clip names that
            // Make*Particle callers play must exist in it.
            gameObject.GetComponent<tk2dAnimatedSprite>().anim = m_animationDictionary["EffectBlendAnimation".GetHashCode()];
            m_eatParticleList.Add(gameObject);
            return gameObject;
        }
        return m_eatParticleList[Random.Range(0, m_eatParticleList.Count)];
    }

    public GameObject GetDustParticle()
    {
        foreach (GameObject item in m_dustParticleList)
        {
            if (item.activeInHierarchy == false)
            {
                return item;
            }
        }
        // Same scheme as GetEatParticle, with a cap of 100 dust particles.
        if (m_dustParticleList.Count < 100)
        {
            GameObject gameObject = GetGameObject();
            gameObject.SetActive(false);
            gameObject.AddComponent<Particle>();
            gameObject.GetComponent<tk2dAnimatedSprite>().anim = m_animationDictionary["EffectBlendAnimation".GetHashCode()];
            m_dustParticleList.Add(gameObject);
            return gameObject;
        }
        return m_dustParticleList[Random.Range(0, m_dustParticleList.Count)];
    }

    public GameObject GetFriendBox()
    {
        foreach (GameObject item in m_friendBoxList)
        {
            if (item.activeInHierarchy == false)
            {
                return item;
            }
        }
        // With three boxes all active, there is nothing to reuse and no room to grow, so callers
        // receive null.
        if (m_friendBoxList.Count >= 3)
        {
            return null;
        }
        // The prefab is loaded from Resources each time a new box is created; new boxes are
        // returned in whatever active state the prefab has.
        GameObject prefab = Resources.Load("Object/IngameFriendBox") as GameObject;
        GameObject tmpEatParticle = (GameObject)Instantiate(prefab);
        m_friendBoxList.Add(tmpEatParticle);
        return tmpEatParticle;
    }

	public void MakeBrokenHurdleEffect(Vector3 vec3)
	{
		// Broken hurdles reuse the dust effect.
		MakeDustParticle(vec3);
	}

	public void MakeEatParticle(Vector3 vec3, string type)
	{
		GameObject eatParticle = GetEatParticle();
		// Depth is reset to 0 for all eat effects; only the potion types move to -1.1.
		vec3.z = 0f;
		// Chooses the clip by item type: "donut_2" plays "big_eat" at z 0, "stamina" plays
		// "small_potion" at z -1.1, and any unlisted type plays "eat".
		switch (type)
		{
		case "big_stamina":
			eatParticle.GetComponent<tk2dAnimatedSprite>().Play("big_potion");
			vec3.z = -1.1f;
			break;
		case "stamina":
			eatParticle.GetComponent<tk2dAnimatedSprite>().Play("small_potion");
			vec3.z = -1.1f;
			break;
		case "giant_coin":
		case "nuclear_coin":
		case "donut_1":
		case "donut_2":
		case "donut_3":
			eatParticle.GetComponent<tk2dAnimatedSprite>().Play("big_eat");
			break;
		default:
			eatParticle.GetComponent<tk2dAnimatedSprite>().Play("eat");
			break;
		}
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
	}

	public void MakeDustParticle(Vector3 vec3)
	{
		GameObject dustParticle = GetDustParticle();
		dustParticle.GetComponent<tk2dAnimatedSprite>().Play("dust");
		// Shifts the effect by 0.1 along z from the given point, keeping x and y.
		vec3.z -= 0.1f;
		dustParticle.transform.position = vec3;
		dustParticle.SetActive(true);
	}

	public void MakeFastRunParticle(Vector3 vec3)
	{
		// These helpers share the eat-particle pool and differ only in clip name and whether z is
		// shifted by 0.1.
		GameObject eatParticle = GetEatParticle();
		eatParticle.GetComponent<tk2dAnimatedSprite>().Play("fast");
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
	}

	public void MakeFastRun1Particle(Vector3 vec3)
	{
		GameObject eatParticle = GetEatParticle();
		eatParticle.GetComponent<tk2dAnimatedSprite>().Play("fast_1");
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
	}

	/// <summary>
	/// Plays any clip by name on the pooled particle's current animation set; the name must exist
	/// in that set.
	/// </summary>
	public void MakeParticle(string clip, Vector3 vec3)
	{
		GameObject eatParticle = GetEatParticle();
		eatParticle.GetComponent<tk2dAnimatedSprite>().Play(clip);
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
	}

	/// <summary>
	/// Returns the particle so the caller can move or deactivate it; the pool can hand the same
	/// object out again once it is inactive or the pool is full.
	/// </summary>
	public GameObject MakeRiderParticle(Vector3 vec3)
	{
		GameObject result = null;
		GameObject eatParticle = GetEatParticle();
		eatParticle.GetComponent<tk2dAnimatedSprite>().Play("eat");
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
		result = eatParticle;
		return result;
	}

	public GameObject MakeMoveParticle(Vector3 vec3)
	{
		GameObject result = null;
		GameObject eatParticle = GetEatParticle();
		eatParticle.GetComponent<tk2dAnimatedSprite>().Play("move");
		vec3.z -= 0.1f;
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
		result = eatParticle;
		return result;
	}

	public GameObject MakeLandingParticle(Vector3 vec3)
	{
		GameObject result = null;
		GameObject eatParticle = GetEatParticle();
		eatParticle.GetComponent<tk2dAnimatedSprite>().Play("landing");
		vec3.z -= 0.1f;
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
		result = eatParticle;
		return result;
	}

	public GameObject MakeSlideParticle(Vector3 vec3)
	{
		GameObject result = null;
		GameObject eatParticle = GetEatParticle();
		eatParticle.GetComponent<tk2dAnimatedSprite>().Play("slide");
		vec3.z -= 0.1f;
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
		result = eatParticle;
		return result;
	}

    public GameObject MakeJumpParticle(Vector3 vec3)
    {
        GameObject result = null;
        GameObject eatParticle = GetEatParticle();
        eatParticle.GetComponent<tk2dAnimatedSprite>().Play("jump");
        eatParticle.transform.position = vec3;
        eatParticle.SetActive(true);
        result = eatParticle;
        return result;
    }

	public GameObject MakeExplosionParticle(Vector3 vec3)
	{
		GameObject result = null;
		GameObject eatParticle = GetEatParticle();
		eatParticle.GetComponent<tk2dAnimatedSprite>().Play("explosion");
		vec3.z -= 0.1f;
		eatParticle.transform.position = vec3;
		eatParticle.SetActive(true);
		result = eatParticle;
		return result;
	}

    public GameObject MakePetMoveParticle(Vector3 vec3)
    {
        GameObject result = null;
        GameObject eatParticle = GetEatParticle();
        eatParticle.GetComponent<tk2dAnimatedSprite>().Play("pet_move");
        eatParticle.transform.position = vec3;
        eatParticle.SetActive(true);
        result = eatParticle;
        return result;
    }

    public GameObject MakeFoodUpParticle(Vector3 vec3)
    {
        GameObject result = null;
        GameObject eatParticle = GetEatParticle();
        eatParticle.GetComponent<tk2dAnimatedSprite>().Play("food_up");
        vec3.z -= 0.1f;
        eatParticle.transform.position = vec3;
        eatParticle.SetActive(true);
        result = eatParticle;
        return result;
    }

    public GameObject MakeCoinUpParticle(Vector3 vec3)
    {
        GameObject result = null;
        GameObject eatParticle = GetEatParticle();
        eatParticle.GetComponent<tk2dAnimatedSprite>().Play("coin_up");
        vec3.z -= 0.1f;
        eatParticle.transform.position = vec3;
        eatParticle.SetActive(true);
        result = eatParticle;
        return result;
    }

	public void LoadAllObject()
	{
		m_tileBasePrefab = (GameObject)Resources.Load("Object/TileBasePrefab");
		m_spriteAnimation = new List<tk2dSpriteAnimation>();
		// Reads the animation list straight from the loaded prefab's component without
		// instantiating it.
		ObjectManagerSupport component = ((GameObject)Resources.Load("Object/ObjectManagerSupport")).GetComponent<ObjectManagerSupport>();
		foreach (tk2dSpriteAnimation objectSpriteAnimation in component.m_objectSpriteAnimationList)
		{
			m_spriteAnimation.Add(objectSpriteAnimation);
		}
	}

	/// <summary>
	/// Calling this a second time would throw on the duplicate keys already added.
	/// </summary>
	public void LoadObjectList()
	{
		foreach (tk2dSpriteAnimation sprite in m_spriteAnimation)
		{
			m_animationDictionary.Add(sprite.name.GetHashCode(), sprite);
		}
	}

	/// <summary>
	/// Hands out base objects in order. When the list is empty or used up, it raises both
	/// m_maxGameObject and the index and instantiates a new clone. Example: after 300 hand-outs,
	/// index and max are both 300, so the next call instantiates and both become 301; every later
	/// call also instantiates.
	/// </summary>
	public GameObject GetGameObject()
	{
		if (m_gameObjectList.Count == 0 || m_gameObjectIndex >= m_maxGameObject)
		{
			m_maxGameObject++;
			m_gameObjectIndex++;
			return Instantiate(m_tileBasePrefab) as GameObject;
		}
		GameObject result = m_gameObjectList[m_gameObjectIndex];
		// Clears the slot so the list no longer refers to an object that is now owned by a caller.
		m_gameObjectList[m_gameObjectIndex] = null;
		m_gameObjectIndex++;
		return result;
	}

	public GameObject GetGameObject(Tile.Type type, GameObject obj, Vector3 vec3)
	{
		// Takes the animation set name from the template's sprite and uses the template's object
		// name as the clip name.
		return GetGameObject(type, obj.GetComponent<tk2dAnimatedSprite>().anim.name, obj.name, vec3);
	}

	public GameObject GetGameObject(Tile.Type type, string animationName, string clipName, Vector3 vec3)
	{
		LinkedList<GameObject> value = null;
		// Reuse applies only when this type already has a queue with at least one object;
		// otherwise a base object gets a new tile component.
		if (m_inactiveGameObjectDictionary.TryGetValue(type, out value) && value.Count > 0)
		{
			GameObject value2 = value.First.Value;
			value.Remove(value2);
			value2.name = clipName;
			value2.transform.position = vec3;
			// Reused objects keep transform and color from their last use, so scale and tint are
			// reset here.
			value2.transform.localScale = new Vector3(1f, 1f, 1f);
			string name = clipName;
			tk2dAnimatedSprite component = value2.GetComponent<tk2dAnimatedSprite>();
			component.anim = m_animationDictionary[animationName.GetHashCode()];
			component.color = new Color(1f, 1f, 1f, 1f);
			component.Play(name);
			value2.SetActive(true);
			// Registers the object as active; a reused one is also removed again from its inactive
			// list there.
			ResetObject(value2);
			return value2;
		}
		GameObject gameObject = GetGameObject();
		gameObject.name = clipName;
		gameObject.transform.position = vec3;
		AddTileComponent(gameObject, type);
		tk2dAnimatedSprite component2 = gameObject.GetComponent<tk2dAnimatedSprite>();
		component2.anim = m_animationDictionary[animationName.GetHashCode()];
		component2.Play(clipName);
		ResetObject(gameObject);
		return gameObject;
	}

	public void Blink()
	{
	}

	public GameObject GetBossGround(Vector3 vec3)
	{
		// Animation set name for the current stage: the background enum is cast to short, so a
		// value of 3 gives "Stage3ObjectAnimation". That set must have been loaded.
		string text = "Stage" + (short)BackgroundManager.Instance.m_currentBackgroundName + "ObjectAnimation";
		LinkedList<GameObject> value = null;
		if (m_inactiveGameObjectDictionary.TryGetValue(Tile.Type.Board, out value) && value.Count > 0)
		{
			GameObject value2 = value.First.Value;
			value.Remove(value2);
			value2.name = "ground_center";
			value2.transform.position = vec3;
			value2.transform.localScale = new Vector3(1f, 1f, 1f);
			tk2dAnimatedSprite component = value2.GetComponent<tk2dAnimatedSprite>();
			if (component != null)
			{
				component.color = new Color(1f, 1f, 1f, 1f);
				// Reassigns the animation only when it differs from the stage set, then always
				// plays "ground_center".
				if (component.anim != m_animationDictionary[text.GetHashCode()])
				{
					component.anim = m_animationDictionary[text.GetHashCode()];
				}
				component.Play("ground_center");
			}
			value2.SetActive(true);
			ResetObject(value2);
			return value2;
		}
		GameObject gameObject = GetGameObject();
		gameObject.transform.position = vec3;
		tk2dAnimatedSprite component2 = gameObject.GetComponent<tk2dAnimatedSprite>();
		component2.anim = m_animationDictionary[text.GetHashCode()];
		component2.Play("ground_center");
		AddTileComponent(gameObject, Tile.Type.Board);
		ResetObject(gameObject);
		return gameObject;
	}

	public GameObject GetBossWeapon(Vector3 vec3, string clipName)
	{
		// Same flow as GetBossGround, but draws from the Hurdle pool and plays the caller's clip
		// from the current stage set.
		string text = "Stage" + (short)BackgroundManager.Instance.m_currentBackgroundName + "ObjectAnimation";
		LinkedList<GameObject> value = null;
		if (m_inactiveGameObjectDictionary.TryGetValue(Tile.Type.Hurdle, out value) && value.Count > 0)
		{
			GameObject value2 = value.First.Value;
			value.Remove(value2);
			value2.name = clipName;
			value2.transform.position = vec3;
			value2.transform.localScale = new Vector3(1f, 1f, 1f);
			tk2dAnimatedSprite component = value2.GetComponent<tk2dAnimatedSprite>();
			if (component != null)
			{
				component.color = new Color(1f, 1f, 1f, 1f);
				if (component.anim != m_animationDictionary[text.GetHashCode()])
				{
					component.anim = m_animationDictionary[text.GetHashCode()];
				}
				component.Play(clipName);
			}
			value2.SetActive(true);
			ResetObject(value2);
			return value2;
		}
		GameObject gameObject = GetGameObject();
		gameObject.transform.position = vec3;
		tk2dAnimatedSprite component2 = gameObject.GetComponent<tk2dAnimatedSprite>();
		component2.anim = m_animationDictionary[text.GetHashCode()];
		component2.Play(clipName);
		AddTileComponent(gameObject, Tile.Type.Hurdle);
		ResetObject(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Switches all active board and hurdle tiles to the current stage's animation set, for example
	/// after the background changes.
	/// </summary>
	public void ChangeTile()
	{
		ChangeTile(Tile.Type.Board);
		ChangeTile(Tile.Type.Hurdle);
	}

	private void ChangeTile(Tile.Type type)
	{
		string name = "Stage" + (short)BackgroundManager.Instance.m_currentBackgroundName + "ObjectAnimation";
		// Does nothing for a type that has never been registered.
		if (!Instance.m_activeGameObjectDictionary.ContainsKey(type))
		{
			return;
		}
		LinkedList<GameObject> linkedList = Instance.m_activeGameObjectDictionary[type];
		foreach (GameObject item in linkedList)
		{
			if (item.activeInHierarchy)
			{
				tk2dAnimatedSprite component = item.GetComponent<tk2dAnimatedSprite>();
				// Skips tiles already on the stage set and those whose animation name contains
				// "JuGGuMi". Others keep their current clip name and replay it from the new set,
				// so that set needs a clip with the same name.
				if (component.anim.name != name && !component.anim.name.Contains("JuGGuMi"))
				{
					string name2 = component.CurrentClip.name;
					bool playing = component.Playing;
					component.anim = m_animationDictionary[name.GetHashCode()];
					component.Play(name2);
					// Lets the tile component decide whether the replayed clip should keep
					// playing.
					item.GetComponent<Tile>().CheckAutoPlay();
				}
			}
		}
	}

	/// <summary>
	/// Places a tile from level data relative to stagePos. Depth follows layer: ground boards 0.04,
	/// other boards 0.03, hurdles 0.02, eat items 0.01; other types keep the z from the
	/// subtraction. Example: m_pos (10,2,5) with stagePos (4,0,0) gives a hurdle at (6,2,0.02).
	/// </summary>
	public GameObject GetGameObject(TileObjectInfo tileObjectInfo, Vector3 stagePos)
	{
		LinkedList<GameObject> value = null;
		if (m_inactiveGameObjectDictionary.TryGetValue(tileObjectInfo.m_tileType, out value) && value.Count > 0)
		{
			GameObject value2 = value.First.Value;
			value.Remove(value2);
			value2.name = tileObjectInfo.m_name;
			Vector3 pos = tileObjectInfo.m_pos - stagePos;
			switch (tileObjectInfo.m_tileType)
			{
			case Tile.Type.Board:
				if (tileObjectInfo.m_clipName.Contains("ground"))
				{
					pos.z = 0.04f;
				}
				else
				{
					pos.z = 0.03f;
				}
				break;
			case Tile.Type.Hurdle:
				pos.z = 0.02f;
				break;
			case Tile.Type.Eat:
				pos.z = 0.01f;
				break;
			}
			value2.transform.position = pos;
			value2.transform.localScale = tileObjectInfo.m_scale;
			tk2dAnimatedSprite component = value2.GetComponent<tk2dAnimatedSprite>();
			if (component != null)
			{
				component.color = new Color(1f, 1f, 1f, 1f);
				// Boards and hurdles, unless their clip is "run", take the stage animation set by
				// clip name. Everything else uses the stored animation hash and clip id.
				if (tileObjectInfo.m_clipName != "run" && (tileObjectInfo.m_tileType == Tile.Type.Board || tileObjectInfo.m_tileType == Tile.Type.Hurdle))
				{
					string text = "Stage" + (short)BackgroundManager.Instance.m_currentBackgroundName + "ObjectAnimation";
					if (component.anim != m_animationDictionary[text.GetHashCode()])
					{
						component.anim = m_animationDictionary[text.GetHashCode()];
					}
					component.Play(tileObjectInfo.m_clipName);
				}
				else
				{
					component.anim = m_animationDictionary[tileObjectInfo.m_animationNameHash];
					// Outside mini maps, food items play a clip chosen by the user's food level:
					// level 3 plays "food2".
					if (component.anim.name.Contains("Food") && MapManager.Instance.m_currantMapType != MapManager.MapType.Mini)
					{
						component.Play("food" + (GameManager.Instance.GetUserFoodLevel() - 1));
					}
					else
					{
						component.Play(tileObjectInfo.m_clipID);
					}
				}
			}
			value2.SetActive(true);
			ResetObject(value2);
			return value2;
		}
		// The fresh path sets the sprite before position and scale, then adds the tile component
		// matching the type.
		GameObject gameObject = GetGameObject();
		tk2dAnimatedSprite component2 = gameObject.GetComponent<tk2dAnimatedSprite>();
		if (component2 != null)
		{
			component2.color = new Color(1f, 1f, 1f, 1f);
			if (tileObjectInfo.m_clipName != "run" && (tileObjectInfo.m_tileType == Tile.Type.Board || tileObjectInfo.m_tileType == Tile.Type.Hurdle))
			{
				string text2 = "Stage" + (short)BackgroundManager.Instance.m_currentBackgroundName + "ObjectAnimation";
				component2.anim = m_animationDictionary[text2.GetHashCode()];
				component2.Play(tileObjectInfo.m_clipName);
			}
			else
			{
				component2.anim = m_animationDictionary[tileObjectInfo.m_animationNameHash];
				if (component2.anim.name.Contains("Food") && MapManager.Instance.m_currantMapType != MapManager.MapType.Mini)
				{
					component2.Play("food" + (GameManager.Instance.GetUserFoodLevel() - 1));
				}
				else
				{
					component2.Play(tileObjectInfo.m_clipID);
				}
			}
		}
		gameObject.name = tileObjectInfo.m_name;
		Vector3 pos2 = tileObjectInfo.m_pos - stagePos;
		switch (tileObjectInfo.m_tileType)
		{
		case Tile.Type.Board:
			if (tileObjectInfo.m_clipName.Contains("ground"))
			{
				pos2.z = 0.04f;
			}
			else
			{
				pos2.z = 0.03f;
			}
			break;
		case Tile.Type.Hurdle:
			pos2.z = 0.02f;
			break;
		case Tile.Type.Eat:
			pos2.z = 0.01f;
			break;
		}
		gameObject.transform.position = pos2;
		gameObject.transform.localScale = tileObjectInfo.m_scale;
		AddTileComponent(gameObject, tileObjectInfo.m_tileType);
		ResetObject(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Same as the TileObjectInfo overload, but the caller supplies the animation hash and boards
	/// always sit at z 0.03 whether or not their clip is ground.
	/// </summary>
	public GameObject GetGameObject(TileObjectInfo tileObjectInfo, int animationHash, Vector3 stagePos)
	{
		LinkedList<GameObject> value = null;
		if (m_inactiveGameObjectDictionary.TryGetValue(tileObjectInfo.m_tileType, out value) && value.Count > 0)
		{
			GameObject value2 = value.First.Value;
			value.Remove(value2);
			value2.name = tileObjectInfo.m_name;
			Vector3 pos = tileObjectInfo.m_pos - stagePos;
			switch (tileObjectInfo.m_tileType)
			{
			case Tile.Type.Board:
				pos.z = 0.03f;
				break;
			case Tile.Type.Hurdle:
				pos.z = 0.02f;
				break;
			case Tile.Type.Eat:
				pos.z = 0.01f;
				break;
			}
			value2.transform.position = pos;
			value2.transform.localScale = tileObjectInfo.m_scale;
			tk2dAnimatedSprite component = value2.GetComponent<tk2dAnimatedSprite>();
			if (component != null)
			{
				component.color = new Color(1f, 1f, 1f, 1f);
				component.anim = m_animationDictionary[animationHash];
				component.Play(tileObjectInfo.m_clipID);
			}
			value2.SetActive(true);
			ResetObject(value2);
			return value2;
		}
		GameObject gameObject = GetGameObject();
		tk2dAnimatedSprite component2 = gameObject.GetComponent<tk2dAnimatedSprite>();
		if (component2 != null)
		{
			component2.anim = m_animationDictionary[animationHash];
			component2.Play(tileObjectInfo.m_clipID);
		}
		gameObject.name = tileObjectInfo.m_name;
		Vector3 pos2 = tileObjectInfo.m_pos - stagePos;
		switch (tileObjectInfo.m_tileType)
		{
		case Tile.Type.Board:
			pos2.z = 0.03f;
			break;
		case Tile.Type.Hurdle:
			pos2.z = 0.02f;
			break;
		case Tile.Type.Eat:
			pos2.z = 0.01f;
			break;
		}
		gameObject.transform.position = pos2;
		gameObject.transform.localScale = tileObjectInfo.m_scale;
		AddTileComponent(gameObject, tileObjectInfo.m_tileType);
		ResetObject(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Attaches the behaviour for Board, Hurdle or Eat; other types get no component here.
	/// </summary>
	private void AddTileComponent(GameObject newObj, Tile.Type type)
	{
		switch (type)
		{
		case Tile.Type.Board:
			newObj.AddComponent<MBoard>();
			break;
		case Tile.Type.Hurdle:
			newObj.AddComponent<MHurdle>();
			break;
		case Tile.Type.Eat:
			newObj.AddComponent<MEat>();
			break;
		}
	}

	/// <summary>
	/// Copies name and animation set from the template and plays the clip named after it. The
	/// object is not registered in the active lists, so Update never releases it.
	/// </summary>
	public GameObject GetGameObject(GameObject obj)
	{
		GameObject gameObject = GetGameObject();
		gameObject.name = obj.name;
		gameObject.GetComponent<tk2dAnimatedSprite>().anim = obj.GetComponent<tk2dAnimatedSprite>().anim;
		gameObject.GetComponent<tk2dAnimatedSprite>().Play(obj.name);
		return gameObject;
	}

	/// <summary>
	/// Returns null when the template has no animated sprite. Otherwise it reuses a pooled object
	/// of the template's tile type, or clones the template itself.
	/// </summary>
	public GameObject GetGameObject(GameObject obj, Vector3 inItPos)
	{
		tk2dAnimatedSprite component = obj.GetComponent<tk2dAnimatedSprite>();
		if (component == null)
		{
			return null;
		}
		LinkedList<GameObject> value = null;
		Tile.Type key = obj.GetComponent<Tile>().GetType();
		if (m_inactiveGameObjectDictionary.TryGetValue(key, out value) && value.Count > 0)
		{
			// The object is not removed from the queue here; ResetObject's registration removes it
			// from the inactive list.
			GameObject value2 = value.First.Value;
			value2.transform.position = inItPos;
			value2.transform.localRotation = obj.transform.localRotation;
			value2.transform.localScale = obj.transform.localScale;
			value2.name = obj.name;
			// Reads the template's current clip name through its clipId so the copy shows the same
			// frame sequence.
			string name = component.anim.clips[component.clipId].name;
			string name2 = component.anim.name;
			tk2dAnimatedSprite component2 = value2.GetComponent<tk2dAnimatedSprite>();
			component2.anim = m_animationDictionary[name2.GetHashCode()];
			component2.color = new Color(1f, 1f, 1f, 1f);
			component2.Play(name);
			value2.SetActive(true);
			ResetObject(value2);
			return value2;
		}
		// With nothing to reuse, the whole template is cloned, components included, at the
		// requested position.
		GameObject gameObject = (GameObject)Instantiate(obj, inItPos, Quaternion.identity);
		ResetObject(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Creates empty active and inactive lists for a type the first time it is seen; later calls
	/// change nothing.
	/// </summary>
	public void CheckTileType(Tile.Type type)
	{
		if (!m_inactiveGameObjectDictionary.ContainsKey(type))
		{
			m_inactiveGameObjectDictionary.Add(type, new LinkedList<GameObject>());
		}
		if (!m_activeGameObjectDictionary.ContainsKey(type))
		{
			m_activeGameObjectDictionary.Add(type, new LinkedList<GameObject>());
		}
	}

	/// <summary>
	/// LinkedList.Remove returns false rather than throwing when the object is absent, so fresh
	/// objects register fine. The active lists have no duplicate check, so each object should be
	/// registered once per hand-out.
	/// </summary>
	public void AddActivieGameObject(GameObject obj)
	{
		CheckTileType(obj.GetComponent<Tile>().GetType());
		m_inactiveGameObjectDictionary[obj.GetComponent<Tile>().GetType()].Remove(obj);
		m_activeGameObjectDictionary[obj.GetComponent<Tile>().GetType()].AddLast(obj);
		m_activeGameObject.AddLast(obj);
	}

	/// <summary>
	/// Assumes the object was registered earlier; for an unseen type the dictionary indexer throws
	/// KeyNotFoundException.
	/// </summary>
	public void RemoveActivieGameObject(GameObject obj)
	{
		m_activeGameObjectDictionary[obj.GetComponent<Tile>().GetType()].Remove(obj);
		m_inactiveGameObjectDictionary[obj.GetComponent<Tile>().GetType()].AddLast(obj);
		m_activeGameObject.Remove(obj);
	}

	private void Update()
	{
		ReleaseGameObject();
	}

	/// <summary>
	/// Finds the first deactivated object, moves it to its inactive list, then restarts the scan by
	/// calling itself. The break stops the old loop because its enumerator is no longer valid once
	/// the list has changed. Each frame all deactivated objects are moved.
	/// </summary>
	private void ReleaseGameObject()
	{
		foreach (GameObject item in m_activeGameObject)
		{
			if (!item.activeInHierarchy)
			{
				Tile.Type type = item.GetComponent<Tile>().GetType();
				RemoveActivieGameObject(item);
				ReleaseGameObject();
				break;
			}
		}
	}

	/// <summary>
	/// Registration comes before activation, so the object is already in the active lists when it
	/// becomes active.
	/// </summary>
	private void ResetObject(GameObject obj)
	{
		AddActivieGameObject(obj);
		obj.SetActive(true);
	}

	/// <summary>
	/// Only deactivates; the objects return to their inactive queues on the next Update.
	/// </summary>
	public void CleanObjectManager()
	{
		foreach (GameObject item in m_activeGameObject)
		{
			item.SetActive(false);
		}
	}

	public int GetInactiveGameObjectCount()
	{
		int num = 0;
		// Counts only the Board, Hurdle and Eat queues; other types are not included.
		return num + GetInactiveGameObjectCountFromTileType(Tile.Type.Board) + GetInactiveGameObjectCountFromTileType(Tile.Type.Hurdle) + GetInactiveGameObjectCountFromTileType(Tile.Type.Eat);
	}

	public int GetInactiveGameObjectCountFromTileType(Tile.Type type)
	{
		LinkedList<GameObject> value = null;
		if (m_inactiveGameObjectDictionary.TryGetValue(type, out value))
		{
			return value.Count;
		}
		return 0;
	}

	public int GetActiveGameObjectCount()
	{
		int num = 0;
		return num + GetActiveGameObjectCountFromTileType(Tile.Type.Board) + GetActiveGameObjectCountFromTileType(Tile.Type.Hurdle) + GetActiveGameObjectCountFromTileType(Tile.Type.Eat);
	}

	public int GetActiveGameObjectCountFromTileType(Tile.Type type)
	{
		LinkedList<GameObject> value = null;
		if (m_activeGameObjectDictionary.TryGetValue(type, out value))
		{
			return value.Count;
		}
		return 0;
	}

	public GameObject GetChild(string name)
	{
        // Same lookup as GetBoss: a missing child makes reading gameObject throw.
        return transform.FindChild(name).gameObject;
	}

	public void MakeResource(string path, float delay = 0f)
	{
		// Runs on this manager, so stopping its coroutines or destroying it cancels pending
		// spawns.
		StartCoroutine(MakeResourceCoroutine(path, delay));
	}

	private IEnumerator MakeResourceCoroutine(string path, float delay)
	{
		yield return new WaitForSeconds(delay);
		// The path goes through string.Format with no arguments, so braces in it are read as
		// format syntax. The spawned instance is not kept.
		Instantiate(Resources.Load(string.Format(path)) as GameObject);
	}
}
