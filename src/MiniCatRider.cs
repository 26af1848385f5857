/*
 * Runs the fever mini-game in which the player's bird flies up while held and drops while
 * released. Enabling it resets the player and camera, swaps in the fever clip set and reactivates
 * the prebuilt star and bubble backdrops. Update reads touches, applies thrust or gravity, clamps
 * and tilts, keeps the bird between the floor and ceiling, and counts down the fever time. When
 * the time runs out, EndFever enters End and DropBird waits for the bird to fall below y = -90
 * before changing stage. In tutorial mode, the trigger methods pause time and arm flags that
 * decide which touches are accepted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniCatRider : MonoBehaviour {

	private TutorialBox m_totorialBox;

	public float m_velocityX { get; set; }
	public float m_velocityY { get; set; }
	public float m_moveSpeedX { get; internal set; }
			
	public float m_angle { get; set; }

	/// <summary>
	/// Ready is only the initial value. Up applies thrust, Down and End apply gravity, and End also
	/// blocks input and stops the fever countdown.
	/// </summary>
	private enum State
	{
		Ready = 0,
		Up,
		Down,
		End

	};
	
	private List<GameObject> backgroundList = new List<GameObject>();
	private List<GameObject> m_butterflyList = new List<GameObject>();
	private List<GameObject> m_cloudList = new List<GameObject>();
	private int m_comboCount = 0;
	private tk2dAnimatedSprite m_sprite;
	
	private float m_maxAngle = 25.0f;
	private float m_MinAngle = 300f;
	private float m_accelateX = 500f;
	private float m_accelateY = 3000f;
	private float m_gravity = 2000f;
	private float m_jumpPowerX = 500f;
	private float m_jumpPowerY = 800f;
	private float m_distance = 0f;
	/// <summary>
	/// This is the vertical speed cap used in Update, in both directions.
	/// </summary>
	private const float m_basicVelocityY = 500f;
	private const float m_basicVelocityYInCloud = -100f;
	/// <summary>
	/// This is the horizontal speed restored by InitPlayer and exposed through m_moveSpeedX.
	/// </summary>
	private const float m_basicVelocityX = 400f;

	private List<GameObject> m_starList = new List<GameObject>();
	public GameObject m_buble;
	private List<GameObject> m_bubleList = new List<GameObject>();
	public List<GameObject> m_stars;
	
	public float m_maxFeverTime { get; set; }
	public float m_feverTime { get; set; }
	private State m_state = State.Ready;
	private bool m_isCanControll = false;
	private float m_particleGab = 0f;
	
	void Awake () 
	{
		m_totorialBox = transform.FindChild("TutorialBox").GetComponent<TutorialBox>();
		// Prebuilds one star per prefab and 10 bubbles, all inactive, at random x 0 to 853 and y
		// 100 to 379. Stars sit at z 50 with scale 0.5 to 1, and bubbles at z 25 with scale 0.3 to
		// 1.
		for(int i = 0; i < m_stars.Count;i++){
			m_starList.Add(MakeObject(m_stars[i],new Vector3(Random.Range(0,854),100 + Random.Range(0,280),50),Random.Range(0.5f,1f)));
		}
		for(int i = 0; i < 10;i++){
			m_bubleList.Add(MakeObject(m_buble,new Vector3(Random.Range(0,854),100 + Random.Range(0,280),25),Random.Range(0.3f,1f)));
		}
	}
	
	void OnDisable(){
		m_state = State.End;
		foreach(GameObject star in m_starList){
			// The null checks skip any backdrop objects that have since been destroyed.
			if(star != null) star.SetActive(false);
		}
		foreach(GameObject buble in m_bubleList){
			if(buble != null) buble.SetActive(false);
		}
		transform.eulerAngles = Vector3.zero;
		m_totorialBox.transform.eulerAngles = Vector3.zero;
		// This undoes the ClipChange("fever", 11) made in InitPlayer.
		Player.Instance.ClipUnLock("fever", 11);
	}
	
	void OnEnable(){
		m_state = State.Down;
		// The first Update clamps this 1000 to 500, so the bird starts rising at full speed even
		// though the state is Down.
		m_velocityY = 1000f;
		LoadStar();
		LoadBubble();
		Camera.main.transform.position = new Vector3(0,0,-100f);
		InitPlayer();
		ObjectManager.Instance.MakeFastRunParticle(transform.position);
		m_particleGab = 0;
	}
	
	public void SetTIme(float time){
		m_maxFeverTime = time;
		m_feverTime = m_maxFeverTime;
	}
	private void ChangeSpriteAni(string aniname)
	{
		// While the fast-run effect is on, every requested clip is replaced by "fast".
		if (Player.Instance.m_effectFastRun.enabled)
		{
			aniname = "fast";
		}
		
		// If the bird has no current clip, nothing is played.
		if(Player.Instance.m_bird.CurrentClip == null)
		{
			return;
		}
		
		if(Player.Instance.m_bird.CurrentClip.name != aniname)
		{
			Player.Instance.m_bird.Play(aniname);			
		}	
	}
	private void LoadStar(){
		// New objects are built only when the list is empty. Otherwise the objects made in Awake,
		// which OnDisable hid, are reactivated.
		if(m_starList.Count == 0){
			for(int i = 0; i < m_stars.Count;i++){
				m_starList.Add(MakeObject(m_stars[i],new Vector3(Random.Range(0,854),100 + Random.Range(0,280),50),Random.Range(0.5f,1f)));
			}
		}
		else{
			foreach(GameObject star in m_starList){
				star.SetActive(true);
			}
		}
	}
	private void LoadBubble(){
		if(m_bubleList.Count == 0){
			for(int i = 0; i < 10;i++){
				m_bubleList.Add(MakeObject(m_buble,new Vector3(Random.Range(0,854),100 + Random.Range(0,280),25),Random.Range(0.3f,1f)));
			}
		}
		else{
			foreach(GameObject buble in m_bubleList){
				buble.SetActive(true);
			}
		}
	}
	private void InitPlayer()
	{
		m_sprite = this.GetComponent<tk2dAnimatedSprite>();
		m_sprite.transform.position = new Vector3(300f, 90f, -1f);
		// InitPlayer must run on each enable because OnDisable restores the normal clips.
		Player.Instance.ClipChange("fever", 11);
		m_velocityX = m_basicVelocityX;
		m_distance = 0f;
		ChangeSpriteAni("drop");
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Input is read before the pause check, so touches still change state while deltaTime is
		// 0.
		UpdateMobileInput();

		if (Time.deltaTime <= 0) return;
		
		m_moveSpeedX = m_velocityX;
		
		float velocityY = m_basicVelocityY;
		float minVelocityY = 10.0f;
		
		if (m_state == State.Up)
		{
			ChangeSpriteAni("fly");
			m_velocityY += m_accelateY * Time.deltaTime;
		}
		
		else if (m_state == State.Down || m_state == State.End)
		{

			ChangeSpriteAni("drop");
			m_velocityY -= m_gravity * Time.deltaTime;
		}

		// For example, with velocity 1200 it clamps to 500, and with -800 it clamps to -500.
		if(m_velocityY >= velocityY){
			m_velocityY = velocityY;
		}
		else if(m_velocityY <= -(velocityY)){
			m_velocityY = -(velocityY);
		}
		
		if(!Player.Instance.m_effectFastRun.enabled)
		{
			if(m_velocityY > 0){
				// The tilt scales with speed. At 250 the angle is 12.5°, and at -250 it is 347.5°,
				// which tilts the nose down by 12.5°.
				m_angle = (m_velocityY / velocityY) * m_maxAngle;
			}else if(m_velocityY < 0){
				m_angle = 360 - (m_velocityY / -(velocityY)) * m_maxAngle;
			}			
			else{
				m_angle = 0;
			}
		}
		else{
			m_angle = 0;
		}
		
		transform.eulerAngles = new Vector3 (0, 0, m_angle);
		// The tutorial box is a child, so it is counter-rotated to stay level while the bird
		// tilts.
		m_totorialBox.transform.eulerAngles = Vector3.zero;
		if(m_state != State.End){
			if(m_velocityY < 0){
				// At the floor, a falling bird doesn't move. Instead it gets four times the thrust
				// until its velocity turns upward, and dust is emitted.
				if(transform.position.y + Player.Instance.m_boardCollider.center.y <= 0){
					m_velocityY += m_accelateY * Time.deltaTime * 4f;
					ObjectManager.Instance.MakeDustParticle(transform.position);
				}else{
					transform.Translate(new Vector3(0,m_velocityY * Time.deltaTime,0),Camera.main.transform);
				}
			}
			else if(m_velocityY > 0){
				// At the ceiling, measured from the eat collider center at 480, a rising bird is
				// held still and pushed down by four times gravity.
				if(transform.position.y + Player.Instance.m_eatCollider.center.y >= 480){
					m_velocityY -= m_gravity * Time.deltaTime * 4f;
				}else{
					transform.Translate(new Vector3(0,m_velocityY * Time.deltaTime,0),Camera.main.transform);
				}
			}
			else{
				transform.Translate(new Vector3(0,m_velocityY * Time.deltaTime,0),Camera.main.transform);
			}
			// The fever timer only runs outside End, so EndFever fires once per run from here.
			m_feverTime -= Time.deltaTime;
			if(m_feverTime <= 0){
				EndFever();
			}
		}
		else{
			// In End there is no floor, so the bird falls off screen. In the tutorial it falls at
			// 30% speed.
			if(GameManager.Instance.m_isTutorial){
				transform.Translate(new Vector3(0,m_velocityY * 0.3f * Time.deltaTime,0),Camera.main.transform);
			}
			else{
				transform.Translate(new Vector3(0,m_velocityY * Time.deltaTime,0),Camera.main.transform);
			}
		}
	}
	
	private void EndFever()
	{
		// Stopping coroutines first keeps two DropBird loops from running at once.
		StopAllCoroutines();
		m_state = State.End;
		StartCoroutine(DropBird());
	}
	
	IEnumerator DropBird()
	{
		if(GameManager.Instance.m_isTutorial){
			m_totorialBox.SetStep(TutorialBox.TutorialType.Show,2.0f);
		}
		while(true)
		{			
			// If fever time was topped up after ending, the bird goes back to Down with a boost.
			// Because the state is then no longer End, the coroutine exits on the next frame.
			if(m_feverTime > 0f)
			{
				m_state = State.Down;
				m_velocityY = 1000f;
			}
			
			yield return null;
			
			if(m_state != State.End)
			{
				yield break;
			}
			
			Vector3 pos = transform.position;
			// The stage changes only once the bird has fallen to y = -90 or below while still in
			// End.
			if(pos.y <= -90f){
				break;
			}
		}
		if(m_state == State.End)
		{
			MapManager.Instance.ChangeStage(MapManager.MiniGameType.CatRider);
		}
	}
	
	
	private void CheckController()
	{
		if(m_state == State.End){
			return;
		}
		// Outside the tutorial, the state is Down unless the touch state is DOWN or PRESS.
		if(!GameManager.Instance.m_isTutorial){
			m_state = State.Down;
			switch(ControllerPanel.Instance.GetTouchState())
			{
			case ControllerPanel.State.DOWN:
				m_state = State.Up;
				break;
			case ControllerPanel.State.PRESS:
				m_state = State.Up;
				break;
			case ControllerPanel.State.UP:
				break;
			case ControllerPanel.State.NONE:
				break;
			}
		}
		else{
			switch(ControllerPanel.Instance.GetTouchState())
			{
			// In the tutorial, a press first clears any tab prompt. It then flies only if control
			// is free or a fly point has armed isCanFly, and in that case it resumes time.
			case ControllerPanel.State.DOWN:
				OnTab();
				if(isCanControl){
					m_state = State.Up;
				}
				else if(isCanFly){
					TimeManager.Instance.OnTutorialResume();
					m_state = State.Up;
				}
				break;
			// In the tutorial, PRESS is handled like a release. It drops when control is free,
			// consumes isCanUnFly, or re-shows the fly prompt while a fly point is waiting.
			case ControllerPanel.State.PRESS:
				if(isCanControl){
					m_state = State.Down;
				}
				else if(isCanUnFly){
					isCanUnFly = false;
					TimeManager.Instance.OnTutorialResume();
					m_state = State.Down;
				}
				else if(isCanFly){
					ReFlyPoint();
				}
				break;
			case ControllerPanel.State.UP:
				break;
			case ControllerPanel.State.NONE:
				break;
			}
		}
	}
	
	/// <summary>
	/// This is the mouse equivalent: button 0 down and up map to Up and Down, with the same
	/// tutorial gating as touches.
	/// </summary>
	private void UpdateEditerInput()
	{
		if(m_state == State.End){
			return;
		}
		if(!GameManager.Instance.m_isTutorial){
			if (Input.GetMouseButtonDown(0))
			{
				m_state = State.Up;
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				m_state = State.Down;
			}
			if (Input.GetMouseButtonDown(1))
			{
			}
		}
		else{
			if (Input.GetMouseButtonDown(0))
			{
				OnTab();
				if(isCanControl){
					m_state = State.Up;
				}
				else if(isCanFly){
					TimeManager.Instance.OnTutorialResume();
					m_state = State.Up;
				}
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				if(isCanControl){
					m_state = State.Down;
				}
				else if(isCanUnFly){
					isCanUnFly = false;
					TimeManager.Instance.OnTutorialResume();
					m_state = State.Down;
				}
				else if(isCanFly){
					ReFlyPoint();
				}
			}
			if (Input.GetMouseButtonDown(1))
			{
			}
		}
	}
	 
	private void UpdateMobileInput()
	{
		if(m_state == State.End){
			return;
		}
		if(!GameManager.Instance.m_isTutorial){
			foreach(Touch touch in Input.touches)
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				// Only touches whose ray origin x is below 854 steer the bird. A touch beginning
				// sets Up, and a touch ending or being canceled sets Down.
				if(ray.origin.x < 854){
					if(touch.phase == TouchPhase.Began)
					{
						m_state = State.Up;
					}
					else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						m_state = State.Down;
					}	
				}
				else{
					if(ray.origin.y < 240){
						if(touch.phase == TouchPhase.Began){
							
						}
						else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
							
						}
					}
				}
			}
		}
		else{
			foreach(Touch touch in Input.touches)
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				// The tutorial branch accepts the same touches but follows the fly and unfly flags
				// set by the trigger methods.
				if(ray.origin.x < 854){
					if(touch.phase == TouchPhase.Began)
					{
						OnTab();
						if(isCanControl){
							m_state = State.Up;
						}
						else if(isCanFly){
							TimeManager.Instance.OnTutorialResume();
							m_state = State.Up;
						}
					}
					else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						if(isCanControl){
							m_state = State.Down;
						}
						else if(isCanUnFly){
							isCanUnFly = false;
							TimeManager.Instance.OnTutorialResume();
							m_state = State.Down;
						}
						else if(isCanFly){
							ReFlyPoint();
						}
					}	
				}
			}
		}
	}
	/// <summary>
	/// Clones the prefab with a uniform x/y scale and returns it inactive, so LoadStar and
	/// LoadBubble decide when it shows.
	/// </summary>
	public GameObject MakeObject(GameObject star,Vector3 pos,float scale)
	{
		GameObject obj = (GameObject)Instantiate(star,pos,Quaternion.identity);
		obj.transform.localScale = new Vector3(scale,scale,1);
		obj.SetActive(false);
		return obj;
	}
	/// <summary>
	/// While this is true, tutorial presses and releases steer freely without waiting for trigger
	/// points.
	/// </summary>
	public void SetControll(bool value){
		isCanControl = value;
	}
	
	int tutorlaiIndex = 0;
	/// <summary>
	/// Arms a fly prompt and pauses time. The next press resumes time and flies, while a release in
	/// the meantime only re-shows the prompt.
	/// </summary>
	public void OnFlyPoint(){
		if(!GameManager.Instance.m_isTutorial){
			return ;
		}
		isCanFly = true;
		isCanUnFly = false;
		m_totorialBox.SetStep(TutorialBox.TutorialType.Jump, 100f);
		TimeManager.Instance.OnTutorialPause();
		tutorlaiIndex++;
		
	}
	/// <summary>
	/// Arms a release prompt. The first release resumes time, drops, and clears the flag so later
	/// releases don't resume again.
	/// </summary>
	public void OnUnFlyPoint(){
		if(!GameManager.Instance.m_isTutorial){
			return ;
		}
		isCanFly = false;
		isCanUnFly = true;
		m_totorialBox.SetStep(TutorialBox.TutorialType.Jump, 100f);
		TimeManager.Instance.OnTutorialPause();
		tutorlaiIndex++;
	}
	private void ReFlyPoint(){
		if(!GameManager.Instance.m_isTutorial){
			return ;
		}
		
		// Re-shows the jump prompt with localized text and pauses again until the player presses.
		m_totorialBox.SetText(LocalizationManager.Instance.GetGameTutorial("101"),TutorialBox.TutorialType.Jump, 100f);
		TimeManager.Instance.OnTutorialPause();
	}
	
	/// <summary>
	/// Shows the tab prompt and pauses time. OnTab, called on the next press, resumes it.
	/// </summary>
	public void OnTabPoint(){
		if(!GameManager.Instance.m_isTutorial){
			return ;
		}
		ShowOnTabText ();
		TimeManager.Instance.OnTutorialPause();
	}
	bool isCanControl;
	bool isCanTab;
	bool isCanFly;
	bool isCanUnFly;
	
	public void ShowOnTabText ()
	{
		isCanTab = true;
		m_totorialBox.SetStep(TutorialBox.TutorialType.Tab, 100f);
	}
	
	/// <summary>
	/// The flag is consumed once, so presses when no tab prompt is showing do nothing.
	/// </summary>
	public void OnTab(){
		if(!isCanTab){
			return ;
		}
		isCanTab = false;
		TimeManager.Instance.OnTutorialResume();
		m_totorialBox.OnEndShow();
	}
}
