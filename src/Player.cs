/*
 * Unity component that acts as the hub for the running character. Awake caches child colliders and
 * sibling components, and SetPlayer then attaches a PlayerCharacter, which most other methods use.
 * Each frame Update tests the eat and hurdle boxes against the active tiles listed by
 * ObjectManager and sends each overlap to a Tile reaction. Timed power-ups are sibling components
 * that start when enabled. Score, coin, stamina and damage calls pass through the character's
 * buffs and state before reaching GameManager. Awake must run before SetPlayer, and SetPlayer
 * before the first Update, because both use these cached references without null checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {
    public GameObject	m_shieldMagnet;
	public GameObject	m_shield;
    public GameObject	m_deadAni;

    private tk2dAnimatedSprite  m_sprite;
    private PlayerSpriteManager m_spriteManager;
    public GameObject           m_damageEffect;

    private string[]            m_angelClipName;
    
    public GameObject           m_targetedPet { get; internal set; }

    public PlayerCharacter      m_playerCharacter { get; internal set; }
    public PlayerMove	        m_playerMove { get; internal set; }
    public MiniCatRider         m_feverMove { get; internal set; }
    public GameTutorial         m_tutorialMove { get; internal set; }
    public bool                 m_isTakedBelt { get; internal set; }

    public PlayerEffectGiant    m_effectGiant { get; internal set; }
    public PlayerEffectFastRun	m_effectFastRun { get; internal set; }
    public PlayerEffectMagnet	m_effectMagnet { get; internal set; }
    public PlayerEffectAvoid	m_effectAvoid { get; internal set; }
    public PlayerEffectCoin		m_effectCoin { get; internal set; }
    public PlayerEffectRain		m_effectRain { get; internal set; }

    public MagnetCollider		m_magnetCollider;
    public MagicCoinCollider    m_magicCoinCollider;
    public MagicFoodCollider    m_magicFoodCollider;
    public GlitterCoinCollider  m_glitterCoinCollider;
    public GlitterFoodCollider  m_glitterFoodCollider;

    public float                m_feverModeTime { get; internal set; }
    public GameObject	        m_damagePanel { get; internal set; }

    
    public PlayerSkillGage      m_skillGage;

    public tk2dAnimatedSprite	m_bird;
    
    public Flip m_currentFlip;
    
    public float                m_feverInitPos { get; internal set; }

    public UnityEngine.BoxCollider m_eatCollider { get; set; }
    public UnityEngine.BoxCollider m_hurdleCollider { get; set; }
    public UnityEngine.BoxCollider m_hurdleSideCollider { get; set; }
    public UnityEngine.BoxCollider m_boardCollider { get; set; }

    /// <summary>
    /// Backing field for Instance. It is assigned in the constructor, not in Awake, so Instance
    /// returns whichever Player was constructed last.
    /// </summary>
    private static Player m_instance;
    public static Player Instance { get { return m_instance; } }

    public Player() {
        m_instance = this;
    }

    public enum Flip {
        Right,
        Left,
    }

    public State m_state;
    public enum State {
        Ready,
        Play,
    }

    /// <summary>
    /// Adds the current character's pet offset to this transform's world position.
    /// </summary>
    public Vector3 GetPetPosition() {
        return transform.position + GameManager.Instance.m_player.m_playerCharacter.m_petPosition;
    }

    /// <summary>
    /// Horizontal speed used for movement, particle spacing and other consumers. It is 0 while the
    /// character is dead or the state is still Ready.
    /// </summary>
    public float GetMoveSpeedX()
    {
        if (m_playerCharacter.IsDead() || m_state == State.Ready) {
            return 0f;
        }

        float fMoveSpeedX = 0f;

        // Only the first enabled mover supplies the base speed, checked in the order normal,
        // fever, tutorial. If none is enabled the speed stays 0.
        if ( m_playerMove.enabled) {
            fMoveSpeedX = m_playerMove.m_moveSpeedX;
        }
        else if ( m_feverMove.enabled) {
            fMoveSpeedX = m_feverMove.m_moveSpeedX;
            // Fever riding runs 1.5 times faster than the rider's own speed; for example, 10
            // becomes 15.
            fMoveSpeedX *= 1.5f;

        } else if ( m_tutorialMove.enabled) {
            fMoveSpeedX = m_tutorialMove.m_moveSpeedX;
        }
        
        // The belt and fast-run doublings stack: base 10 on a belt gives 20, and fast run at
        // timeScale 1 then gives 40 before the character's add-speed factor is applied.
        if (m_isTakedBelt) {
            fMoveSpeedX *= 2.0f;
        }

        if (m_effectFastRun.enabled) {
			// Dividing by timeScale cancels the slowdown of a reduced time scale. For example, 20
			// at timeScale 0.5 becomes 20 × 2 / 0.5 = 80. A timeScale of 0, which would divide by
			// zero, and the fast-boost scale both fall through to a plain doubling.
			if (Time.timeScale != 0f && Time.timeScale != TimeManager.Instance.m_fastBoostTimeScale ) {
				fMoveSpeedX *= 2.0f / Time.timeScale;
			} else {
				fMoveSpeedX *= 2.0f;
			}
            fMoveSpeedX *= m_playerCharacter.m_effectFastRunAddSpeed;
        }

        return fMoveSpeedX;
    }

    /// <summary>
    /// Finds each hit box by child name. A missing child leaves its property null, but
    /// SetNormalCollider, SetSlideCollider and OnCheckCollider use these boxes without checks, so
    /// the EatCollider, HurdleCollider and HurdleSideCollider children must exist.
    /// </summary>
    void LoadCollider() {
        Transform eatCollider = gameObject.transform.FindChild("EatCollider");
        if (eatCollider != null) {
            m_eatCollider = eatCollider.gameObject.GetComponent<BoxCollider>();
        }

        Transform hurdleCollider = gameObject.transform.FindChild("HurdleCollider");
        if (hurdleCollider != null) {
            m_hurdleCollider = hurdleCollider.gameObject.GetComponent<BoxCollider>();
        }

        Transform hurdleSideCollider = gameObject.transform.FindChild("HurdleSideCollider");
        if (hurdleSideCollider != null) {
            m_hurdleSideCollider = hurdleSideCollider.gameObject.GetComponent<BoxCollider>();
        }

        Transform boardCollider = gameObject.transform.FindChild("BoardCollider");
        if (boardCollider != null) {
            m_boardCollider = boardCollider.gameObject.GetComponent<BoxCollider>();
        }

    }

    /// <summary>
    /// Looks up the scene object named DamagePanel and hides it. OnDamage shows it again, and that
    /// call does not check for null.
    /// </summary>
    void LoadResource() {
        m_damagePanel = GameObject.Find("DamagePanel");
        if (m_damagePanel != null) {
            m_damagePanel.SetActive(false);
        }
    }

    void Awake() {
        m_state = State.Ready;

        LoadCollider();
        LoadResource();
        
        m_spriteManager = GetComponent<PlayerSpriteManager>();
        
        m_playerMove = GetComponent<PlayerMove>();
        m_feverMove = GetComponent<MiniCatRider>();
        m_tutorialMove = GetComponent<GameTutorial>();

        m_sprite = GetComponent<tk2dAnimatedSprite>();
        // Forwards tk2d animation events and clip completion to the current PlayerCharacter. An
        // event that fires before SetPlayer would reach a null character.
        tk2dAnimatedSprite.AnimationCompleteDelegate completeDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(OnCompleteAnimation);
        m_sprite.animationCompleteDelegate = completeDelegate;
        tk2dAnimatedSprite.AnimationEventDelegate animEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(this.AnimationEventDelegate);
        m_sprite.animationEventDelegate = animEventDelegate;
        
        m_effectGiant = GetComponent<PlayerEffectGiant>();
        m_effectFastRun = GetComponent<PlayerEffectFastRun>();
        m_effectMagnet = GetComponent<PlayerEffectMagnet>();
        m_effectAvoid = GetComponent<PlayerEffectAvoid>();
        m_effectCoin = GetComponent<PlayerEffectCoin>();
        m_effectRain = GetComponent<PlayerEffectRain>();
    }

    void Start () {
    }

    #region change character
    /// <summary>
    /// Attaches a character and starts it at full stamina. It also fills the skill gauge and loads
    /// the character's animation library.
    /// </summary>
    public void SetPlayer(PlayerCharacter character) {
        character.Init();
        m_playerCharacter = character;

        m_playerCharacter.m_stamina = m_playerCharacter.m_maxStamina;

        // The skill gauge is shown only when the character has cooldown skills, and each of those
        // skills is registered with it.
        if (m_playerCharacter.m_coolTimeBaseSkillList.Count <= 0) {
            m_skillGage.gameObject.SetActive(false);
        }
        else {
            m_skillGage.gameObject.SetActive(true);
            
            foreach (CoolTimeBaseSkill skill in m_playerCharacter.m_coolTimeBaseSkillList) {
                m_skillGage.AddSkill(skill);
            }
        }

        // The animation prefab is loaded from Resources by the pattern "Character/Ani/" +
        // character type + "Animation". The sprite then starts on the "ready" clip.
        m_sprite.anim =  ((GameObject)Resources.Load("Character/Ani/" + character.m_characterType.ToString() + "Animation")).GetComponent<tk2dSpriteAnimation>();
        m_sprite.Play("ready");
    }

    /// <summary>
    /// SetPlayer first refills stamina to the maximum, and that value is then scaled. For example,
    /// a max of 100 with staminaPercent 0.5 leaves 50.
    /// </summary>
    public void ChangePlayer(PlayerCharacter character, float staminaPercent) {
        SetPlayer(character);
        m_playerCharacter.m_stamina *= staminaPercent;
        
        // Moves the character back to the fixed spawn point. OnFast(0) then starts a fast run of
        // the character's default length.
        transform.position = new Vector3(190f, 228f, -1f);
        OnFast(0f);
    }

    public void OnReviver(Reviver reviver) {
        // Detaches from any parent transform before repositioning, so the fixed position is in
        // world space.
        transform.parent = null;
        transform.position = new Vector3(190f, 228f, -1f);
        m_playerCharacter.OnHeal(reviver.GetHealStamina(m_playerCharacter));
        OnFast(0f);
    }
    #endregion

    /// <summary>
    /// Nothing is checked once the character is dead.
    /// </summary>
    void Update() {
        if (m_playerCharacter.IsDead()) {
            return;
        }

        // Touch points are tested only while the tutorial mover is enabled. Eat and hurdle tiles
        // are tested every frame.
        if (GetComponent<GameTutorial>().enabled) {
            OnCheckCollider(Tile.Type.TouchPoint, m_eatCollider);
        }

        OnCheckCollider(Tile.Type.Eat, m_eatCollider);
        OnCheckCollider(Tile.Type.Hurdle, m_hurdleCollider);
    }

    /// <summary>
    /// Tests overlap by comparing world-space bounds, without physics callbacks. It relies on every
    /// listed object having a BoxCollider and a Tile.
    /// </summary>
    void OnCheckCollider(Tile.Type type, BoxCollider collider) {

        // A tile type with no active list is skipped.
        if (!ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(type)){
            return;
        }

        LinkedList<GameObject> checkList = ObjectManager.Instance.m_activeGameObjectDictionary[type];

        foreach (GameObject go in checkList)
        {
            // Objects that are inactive in the hierarchy stay in the list but are ignored.
            if ( !go.activeInHierarchy) {
                continue;
            }

            if ( go.GetComponent<BoxCollider>().bounds.Intersects(collider.bounds)) {

                if ( type == Tile.Type.Eat) {
                    go.GetComponent<Tile>().OnEat();
                }
                else if ( type == Tile.Type.Hurdle) {
                    // Landing on a treadable hurdle while dropping treads on it and ends the whole
                    // scan for this frame, so no other hurdle can hit in the same frame.
                    if ( m_playerMove.m_moveType == PlayerMove.MoveType.Drop && go.GetComponent<Tile>().IsCanTread()) {
                        go.GetComponent<Tile>().OnTread();
                        return;
                    }

                    // Protection is checked in a fixed order: avoid, then fast run, then giant,
                    // then shield, then shield magnet. Only the first active one reacts. With none
                    // active the tile crashes into the player.
                    if (m_effectAvoid.enabled) {
                        go.GetComponent<Tile>().OnAvoid();
                    }
                    else if (m_effectFastRun.enabled) {
                        go.GetComponent<Tile>().OnBroken();
                    }
                    else if (m_effectGiant.enabled) {
                        go.GetComponent<Tile>().OnKick();
                    }
                    else if (m_shield.activeInHierarchy) {
                        GameManager.Instance.m_player.m_shield.GetComponent<Shield>().OnBreakShield();
                    }
                    else if (m_shieldMagnet.activeInHierarchy) {
                        m_shieldMagnet.GetComponent<ShieldMagnet>().OnBreakShieldMagnet();
                    }
                    else {
                        go.GetComponent<Tile>().OnCrash(this);
                    }
                }
                else if ( type == Tile.Type.TouchPoint) {
                    go.GetComponent<Tile>().OnCrash(this);
                }
                else if (type == Tile.Type.Board) {
                    go.GetComponent<Tile>().OnTakeBoard();
                    return;
                }
            }
        }
    }

    void OnTakeAttackItem(GameObject itemObject) {
		SoundManager.Instance.PlaySound("get_item");
        itemObject.GetComponent<AttackItem>().OnShot();
        itemObject.SetActive(false);
    }

    public void OnCoolTimeSkillActive(CoolTimeBaseSkill skill) {
        if ( m_playerCharacter != null ) {
            m_playerCharacter.OnCoolTimeSkillActive(skill);
        }
    }

    public void OnEnterBoard() {
        m_playerCharacter.OnEnterBoard();
    }

    public void OnDrop() {
        m_playerCharacter.OnDrop();
    }

    public void OnCrash(MHurdle hurdle) {
        m_playerCharacter.OnCrash(hurdle);
    }

    /// <summary>
    /// Maps the touch point's type to the matching tutorial callback, then hides the point so it
    /// cannot fire again.
    /// </summary>
    void OnTakeTouchPoint(GameObject touchPoint) {
        if ( touchPoint.GetComponent<TouchPoint>().m_type == TouchPoint.TouchType.Jump) {
            Player.Instance.GetComponent<GameTutorial>().OnJumpPoint();
        }
        else if ( touchPoint.GetComponent<TouchPoint>().m_type == TouchPoint.TouchType.Slide) {
            Player.Instance.GetComponent<GameTutorial>().OnSlidePoint();
        }
        else if ( touchPoint.GetComponent<TouchPoint>().m_type == TouchPoint.TouchType.UnSlide) {
            Player.Instance.GetComponent<GameTutorial>().OnUnSlidePoint();
        }
        Debug.Log(touchPoint.GetComponent<TouchPoint>().m_type);
        touchPoint.SetActive(false);
    }

    void FixedUpdate() {
    }

    #region over feet
    /// <summary>
    /// In every timed effect below, time 0 means the character's configured duration and any other
    /// value overrides it. Enabling the component starts the effect, and calling again while it is
    /// running only resets the remaining time.
    /// </summary>
    public void OnAvoid(float time = 0) {
        if (time == 0) {
            m_effectAvoid.SetRemainTime(m_playerCharacter.m_effectAvoidTime);
        }
        else {
            m_effectAvoid.SetRemainTime(time);
        }

        m_effectAvoid.enabled = true;
    }

    public void OnGiant(float time = 0) {
        // Reports the giant-item mission action before the effect starts.
        MissionManager.Instance.RequestMissionAction(Server.MissionData.Condition.TAKE_ITEM_GAINT);

        if (time == 0) {
            m_effectGiant.SetRemainTime(m_playerCharacter.m_effectGiantTime);
        }
        else {
            m_effectGiant.SetRemainTime(time);
        }

        m_effectGiant.enabled = true;
    }

    public void OnFast(float time = 0) {

        // Notifies the character before the timer is set.
        m_playerCharacter.OnFast();

        if (time == 0) {
            m_effectFastRun.SetRemainTime(m_playerCharacter.m_effectFastRunTime);
        }
        else {
            m_effectFastRun.SetRemainTime(time);
        }

        m_effectFastRun.enabled = true;
    }

    public void OnMagnet(float time = 0) {
        m_playerCharacter.OnMagnet();

        if (time == 0) {
          m_effectMagnet.SetRemainTime(m_playerCharacter.m_effectMagnetTime);
        }
        else {
            m_effectMagnet.SetRemainTime(time);
        }

        m_effectMagnet.enabled = true;
    }

    public void OnRain(float time = 0) {
        if (time == 0) {
            m_effectRain.SetRemainTime(m_playerCharacter.m_effectRainTime);
        }
        else {
            m_effectRain.SetRemainTime(time);
        }

        m_effectRain.enabled = true;
    }
    #endregion

    #region non over fit 
    public void OnMagicCoin(float time = 0) {
        if (time == 0) {
          m_magicCoinCollider.SetRemainTime(m_playerCharacter.m_effectMagicCoinTime);
        }
        else {
            m_magicCoinCollider.SetRemainTime(time);
        }

        // These effects need both the collider component enabled and its own game object
        // activated.
        m_magicCoinCollider.enabled = true;
        m_magicCoinCollider.gameObject.SetActive(true);
    }

    public void OnMagicFood(float time = 0) {
        if ( time == 0 ) {
          m_magicFoodCollider.SetRemainTime(m_playerCharacter.m_effectMagicFoodTime);
        }
        else {
            m_magicFoodCollider.SetRemainTime(time);
        }

        m_magicFoodCollider.enabled = true;
        m_magicFoodCollider.gameObject.SetActive(true);
    }

    public void OnGlitterCoin(float time = 0) {
        if ( time == 0) {
          m_glitterCoinCollider.SetRemainTime(m_playerCharacter.m_effectGlitterCoinTime);
        }
        else {
            m_glitterCoinCollider.SetRemainTime(time);
        }

        m_glitterCoinCollider.enabled = true;
        m_glitterCoinCollider.gameObject.SetActive(true);
    }

    public void OnGlitterFood(float time = 0) {
        if ( time == 0) {
          m_glitterFoodCollider.SetRemainTime(m_playerCharacter.m_effectGlitterFoodTime);
        }
        else {
            m_glitterFoodCollider.SetRemainTime(time);
        }

        m_glitterFoodCollider.enabled = true;
        m_glitterFoodCollider.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Flat stamina pickups: big adds 30 and small adds 10.
    /// </summary>
    public void OnBigStamina() {
        AddStamina(30);
    }

    public void OnSmallStamina() {
        AddStamina(10);
    }

    /// <summary>
    /// Only the first call in the Ready state switches to Play and triggers the opening jump; later
    /// calls do nothing. Because GetMoveSpeedX returns 0 in Ready, this first jump is also what
    /// starts horizontal movement.
    /// </summary>
    public void OnStartJump() {
        if ( m_state == State.Ready ) {
            m_state = State.Play;
            // The jump goes to the normal mover if it is enabled, otherwise to the tutorial.
            if (Player.Instance.GetComponent<PlayerMove>().enabled) {
			    Player.Instance.GetComponent<PlayerMove>().OnJuGGuMiJump();
		    } 
            else if ( Player.Instance.GetComponent<GameTutorial>().enabled ) {
			    Player.Instance.GetComponent<GameTutorial>().OnJuGGuMiJump();
		    }
        }
    }

    #region skill
    public void OnSkill(PlayerMove.ControllType type) {
        m_playerMove.OnStartSkill(type);
    }

    /// <summary>
    /// Ends the active skill after delayTime seconds of scaled game time. The character's
    /// OnEndSkill runs before the mover's.
    /// </summary>
    public void SetEndSkillTime(float delayTime)
    {
        StartCoroutine(EndSkill(delayTime));
    }

    private IEnumerator EndSkill(float delayTime) {
        yield return new WaitForSeconds(delayTime);
        m_playerCharacter.OnEndSkill();
        m_playerMove.OnEndSkill();
    }
    #endregion

    public void OnSpringJump() {
        m_playerMove.OnSpringJump();
    }

    public void OnJuGGuMiJump() {
        m_playerMove.OnJuGGuMiJump();
    }

    public void OnBeltMove() {
        m_playerMove.OnBeltMove();
    }

    #region fever
    /// <summary>
    /// Collects a randomly chosen fever letter.
    /// </summary>
    public void OnTakeFeverFont() {
        OnTakeFeverFont(m_playerCharacter.GetRandomFeverFont());
    }

    public void OnTakeFeverFont(int number) {
        m_playerCharacter.OnTakeFeverFont(number);

        // Fever starts as soon as the last missing letter is collected.
        if (m_playerCharacter.IsAllTakeFeverFont()) {
            OnFever();
        }
    }

    public void OnFever() {
        // Fever is ignored on the boss map. ClearAngel comes after this return, so the collected
        // letters are kept there.
        if ( MapManager.Instance.m_currantMapType == MapManager.MapType.Boss ) {
            return;
        }
        
        ClearAngel();
        
        // During a fast boost, fever becomes points: 100000 × the fever time truncated to a long.
        // For example, 5.5 s gives 5 × 100000 = 500000.
        if (TimeManager.Instance.IsFastBoosting) {
            GameManager.Instance.OnAddScore(100000L * (long)m_playerCharacter.m_feverModeTime);
        }
        else {
            // When already in a mini game, only the rider's timer is refreshed. Otherwise the map
            // switches to the CatRider mini game.
            if ( MapManager.Instance.m_currantMapType == MapManager.MapType.Mini ) {
                m_feverMove.SetTIme(Instance.m_playerCharacter.m_feverModeTime);
            }
            else {
                MapManager.Instance.ChangeMiniGame(MapManager.MiniGameType.CatRider);
            }
        }
    }

    public void OnEnterFever() {
        m_playerCharacter.OnEnterFever();
    }

    public void ClearAngel() {
        m_playerCharacter.OnClearFeverFont();
    }
    #endregion

    #region stamina
    private void AddStamina(int value) {
        m_playerCharacter.AddStamina(value);
    }

    /// <summary>
    /// After each drain, a dead character plays the game-over sound and goes through OnDead.
    /// </summary>
    private void DecreaseStamina(float value) {
        m_playerCharacter.DecreaseStamina(value);

        if (m_playerCharacter.IsDead()) {
            SoundManager.Instance.PlaySound("game_over");
            OnDead();
        }
    }
    #endregion

    #region damage
    /// <summary>
    /// Shakes the camera, plays the damage clip at lock level 5, and shows the damage panel and
    /// effect. This overload does not lower stamina; it only checks whether the character is
    /// already dead.
    /// </summary>
    public void OnDamage() {
        Camera.mainCamera.GetComponent<Quake>().OnQuake(0.1f, 4.0f);
		SoundManager.Instance.PlaySound(string.Format("ch_damage", (short)m_playerCharacter.m_characterType));

		ClipChange("damage", 5);
        m_damagePanel.SetActive(true);

        m_damageEffect.SetActive(true);
        // OnAvoid() gives a default-length avoid period after every hit.
        OnAvoid();

        if ( m_playerCharacter.IsDead()) {
            SoundManager.Instance.PlaySound("game_over");
            OnDead();
        }
    }

    /// <summary>
    /// Boss weapons do nothing while fast run, giant or avoid is active. An active shield, then an
    /// active shield magnet, absorbs the hit. Otherwise the character takes a fixed 20 damage.
    /// </summary>
    public void OnDamage(BossWeapon weapon) {
		if (m_effectFastRun.enabled) {
        }
		else if (m_effectGiant.enabled) {
        }
		else if (m_effectAvoid.enabled) {
        }
		else if (m_shield.activeInHierarchy) {
            GameManager.Instance.m_player.m_shield.GetComponent<Shield>().OnBreakShield();
        }
		else if (m_shieldMagnet.activeInHierarchy) {
            m_shieldMagnet.GetComponent<ShieldMagnet>().OnBreakShieldMagnet();
        }
		else {
            m_playerCharacter.OnDamage(20f);
        }
    }
    #endregion

    #region status method
    /// <summary>
    /// Each state check compares the current animation clip with clips looked up by name. A null
    /// clip means false.
    /// </summary>
    public bool IsAir() {
        if (m_sprite.CurrentClip != null) {
            if (m_sprite.CurrentClip == m_sprite.GetClipByName("jump") || 
                m_sprite.CurrentClip == m_sprite.GetClipByName("jump2") || 
                m_sprite.CurrentClip == m_sprite.GetClipByName("down")) {
                return true;
            }
        }
        return false;
    }

    public bool IsRun() {
        if (m_sprite.CurrentClip != null) {
            if (m_sprite.CurrentClip == m_sprite.GetClipByName("run") || 
                m_sprite.CurrentClip == m_sprite.GetClipByName("fast")) {
                return true;
            }
        }
        return false;
    }

    public bool IsSlide() {
        if (m_sprite.CurrentClip != null) {
            if (m_sprite.CurrentClip == m_sprite.GetClipByName("slide")) {
                return true;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Adds each nonzero per-state bonus straight to GameManager while the player is in that state:
    /// sliding, airborne, giant, fast or magnet. For example, a slide bonus of 5 while sliding adds
    /// 5 on every OnAddScore call.
    /// </summary>
    void CheckScoreBuff() {
        if ( m_playerCharacter.m_scoreSlideTakePoint != 0) {
            if (IsSlide()) {
                GameManager.Instance.OnAddScore(m_playerCharacter.m_scoreSlideTakePoint);
            }
        }

        if ( m_playerCharacter.m_scoreAirTakePoint != 0) {
            if ( IsAir()) {
                GameManager.Instance.OnAddScore(m_playerCharacter.m_scoreAirTakePoint);
            }
        }

        if ( m_playerCharacter.m_scoreGiantTakePoint != 0 ) {
            if ( m_effectGiant.enabled) {
                GameManager.Instance.OnAddScore(m_playerCharacter.m_scoreGiantTakePoint);
            }
        }

        if ( m_playerCharacter.m_scoreFastTakePoint != 0 ) {
            if ( m_effectFastRun.enabled) {
                GameManager.Instance.OnAddScore(m_playerCharacter.m_scoreFastTakePoint);
            }
        }

        if ( m_playerCharacter.m_scoreMagnetTakePoint != 0 ) {
            if ( m_effectMagnet.enabled) {
                GameManager.Instance.OnAddScore(m_playerCharacter.m_scoreMagnetTakePoint);
            }
        }
    }

    /// <summary>
    /// The state bonuses from CheckScoreBuff are added on their own and never doubled. Only the
    /// passed score is doubled under the DoubleScore buff; for example, 50 becomes 100.
    /// </summary>
    public void OnAddScore(long score) {
        long onAddScore = 0;
        onAddScore += score;
        CheckScoreBuff();

        if (m_playerCharacter.IsActiveBuff(BuffBaseSkill.BuffType.DoubleScore)) {
            onAddScore *= 2;
        }

        GameManager.Instance.OnAddScore(onAddScore);
    }

	/// <summary>
	/// Coins are doubled under the DoubleCoin buff, and mEat is passed through unchanged.
	/// </summary>
	public void OnAddCoin(long coin, MEat mEat = null)
	{
		long onAddCoin = 0;
		onAddCoin += coin;

		if (m_playerCharacter.IsActiveBuff(BuffBaseSkill.BuffType.DoubleCoin)) {
			onAddCoin *= 2;
		}
		GameManager.Instance.OnAddCoin(onAddCoin, mEat);
	}

    /// <summary>
    /// Any shield or shield magnet is broken before the background fades and the character's death
    /// is handled, then the death animation object is shown.
    /// </summary>
    public void OnDead() {
        if (m_shield.activeInHierarchy) {
            GameManager.Instance.m_player.m_shield.GetComponent<Shield>().OnBreakShield();
        }
        
        if (m_shieldMagnet.activeInHierarchy) {
            m_shieldMagnet.GetComponent<ShieldMagnet>().OnBreakShieldMagnet();
        }

        GameManager.Instance.OnBackgroundFadeOut();
        m_playerCharacter.OnDead();
        m_deadAni.SetActive(true);
    }

    /// <summary>
    /// Plays "cry" only when it is not already the current clip, so repeated calls do not restart
    /// it. It assumes a clip is playing.
    /// </summary>
    void OnCry() {
        if( m_sprite.CurrentClip.name != "cry") {
            m_sprite.Play("cry");
        }
    }

    public void OnFinishDeadAnimation() {
        GameManager.Instance.OnDead();
    }

    /// <summary>
    /// Drains stamina in proportion to the distance covered. There is no drain while dead or during
    /// fast run, and none on map types other than Stage and Boss.
    /// </summary>
    public void OnDecreaseStamina(float distance) {
        if ( m_playerCharacter.IsDead() || m_effectFastRun.enabled) {
            return;
        }

        if ( MapManager.Instance.m_currantMapType == MapManager.MapType.Stage ) {
            // For example, a distance of 90 drains 90 × 0.3 / 90 = 0.3 stamina.
            float staminaValue = ((distance * 0.3f) / 90f);
            DecreaseStamina(staminaValue);
        }
        else if ( MapManager.Instance.m_currantMapType == MapManager.MapType.Boss ) {
            // Boss maps drain half the stage rate, so 90 units drain 0.15.
            float staminaValue = ((distance * 0.3f) / 90f) * 0.5f;
            DecreaseStamina(staminaValue);
        }
    }

    #region animation event
    public void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
        m_playerCharacter.AnimationEventDelegate(sprite, clip, frame, frameNum);
    }

    public void OnCompleteAnimation(tk2dAnimatedSprite sprite, int clipId) {
        m_playerCharacter.OnCompleteAnimation(sprite, clipId);
    }
    #endregion

    #region Restart
    /// <summary>
    /// Waits 2 seconds, then asks MapManager to restart the game.
    /// </summary>
    private IEnumerator Restart() {
        yield return new WaitForSeconds(2.0f);

        MapManager.Instance.RestartGame();
    }
    #endregion

    /// <summary>
    /// FlipX is called only when the direction actually changes, which keeps m_currentFlip in step
    /// with the sprite. The hit boxes are then set to the normal shape.
    /// </summary>
    public void OnFlip(Flip flip) {

        if (m_currentFlip == flip) {
            return;
        }
        
        m_currentFlip = flip;
        m_sprite.FlipX();
        SetNormalCollider();
    }

    #region collider
    /// <summary>
    /// Picks the slide boxes while the mover is sliding and the normal boxes otherwise.
    /// </summary>
    public void SetCollider() {
        if (m_playerMove.m_moveType == PlayerMove.MoveType.Slide) {
            SetSlideCollider();
        }
        else {
            SetNormalCollider();
        }
    }

    /// <summary>
    /// The lock level goes to PlayerSpriteManager. OnDamage uses 5 and fast run uses 1.
    /// </summary>
    public void ClipChange(string clip, int lockLevel = 0) {
        m_spriteManager.ChangeClip(clip, lockLevel);
    }

    public void ClipUnLock(string clip, int lockLevel) {
        m_spriteManager.UnLockClip(clip, lockLevel);
    }

    /// <summary>
    /// Each box's center y is half its height, so its bottom stays at the transform's origin as the
    /// sprite's y scale changes. For example, scale.y 2 gives an eat box 200 high centered at 100.
    /// </summary>
    public void SetNormalCollider() {
        m_eatCollider.center = new Vector3(0f, 50f * m_sprite.scale.y, 0f);
        m_eatCollider.size = new Vector3(100f, 100f * m_sprite.scale.y, 100f);

        m_hurdleCollider.center = new Vector3(10f, 40f * m_sprite.scale.y, 0f);
        m_hurdleCollider.size = new Vector3(20f, 80f * m_sprite.scale.y, 100f);

        m_hurdleSideCollider.center = new Vector3(8f, 40f * m_sprite.scale.y, 0f);
        m_hurdleSideCollider.size = new Vector3(106f, 80f * m_sprite.scale.y, 100f);
    }

    /// <summary>
    /// Slide halves every box height while keeping each bottom at the origin. For example, the eat
    /// box becomes 50 high centered at 25 at scale 1.
    /// </summary>
    public void SetSlideCollider() {
        m_eatCollider.center = new Vector3(10f, 25f * m_sprite.scale.y, 0f);
        m_eatCollider.size = new Vector3(100f, 50f * m_sprite.scale.y, 100f);

        m_hurdleCollider.center = new Vector3(10f, 20f * m_sprite.scale.y, 0f);
        m_hurdleCollider.size = new Vector3(20f, 40f * m_sprite.scale.y, 100f);

        m_hurdleSideCollider.center = new Vector3(8f, 20f * m_sprite.scale.y, 0f);
        m_hurdleSideCollider.size = new Vector3(106f, 40f * m_sprite.scale.y, 100f);
    }
    #endregion
}
