/*
 * Moves the runner each frame while the game is in GAME or TUTORIAL state and not paused.
 * UpdateControl picks a lane from touch, mouse or the tutorial lane and slides toward it, then
 * UpdatePhysics sets forward velocity from the speed level. Lanes are numbered 1 to 3 with 2 as
 * the centre. Lane, life, speed level and stage counters live on GameController. InitPlayer resets
 * each run from the current ninja's NinjaInfo. Trigger hits cost a life and lead either to a
 * damage state or to Lose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Player : Singleton<Player>
{
	[SerializeField]
	private GameObject m_PlayerLoseObject;
	private List<SpriteRenderer> m_LoseSprites = new List<SpriteRenderer>();

	[SerializeField]
	private GameObject m_PlayerSprite;
	private ParticleSystem m_PlayerParticle;
	private ParticleSystem m_WarningParticle;

	[SerializeField]
	private float m_Speed;
	[SerializeField]
	public float m_SpeedX;
	public float MaxSpeed;
	public float AddSpeed;
	/// <summary>
	/// Forward speed applied by UpdatePhysics. It is zero during the appear effect.
	/// </summary>
	private float m_AddPower;

	public Camera GameCamera;
	private Animator m_PlayerAnimator;

	/// <summary>
	/// Last speed level applied, so speed is recalculated only when the level rises.
	/// </summary>
	private int m_beforeSpeedIndex;
	private bool m_PushFlag;
	private Vector3 m_NextPushPoint = Vector3.zero;
	private float m_TraceAdd;

	private float m_BeforeRollTime;
	private bool m_IsLose;
	private int m_moveTargetLane = 2;

	private LANE m_CanMoveLane = LANE.ALL;

	private bool m_PlayingApperEffect;

	private int m_TutorialLane;
	private bool m_IsSuperArmor;
	private GameObject m_ExplosionEffect;

	private GameObject m_PlayerColliderObject;

	public int TutorialLane { 
		get {
			return m_TutorialLane;
		} 
		set {
			m_TutorialLane = value;
		}
	}

	public bool IsSuperArmor { 
		get {
			return m_IsSuperArmor;
		} 
		set {
			m_IsSuperArmor = value;
		}
	}

	public LANE CanMoveLane { 
		get {
			return m_CanMoveLane;
		} 
		set {
			m_CanMoveLane = value;
		}
	}

	
	protected override void Init(){
		base.Init();
		Transform loseSprites = transform.FindChild("PlayerLose");
		foreach (Transform child in loseSprites){
			m_LoseSprites.Add(child.GetComponent<SpriteRenderer>());
		}
		m_PlayerAnimator = GetComponent<Animator>();

		m_PlayerParticle = gameObject.transform.FindChild("PlayerTrail").GetComponent<ParticleSystem>();
		m_ExplosionEffect = transform.FindChild("ExplosionEffect").gameObject;

		m_WarningParticle = transform.FindChild("WarningEffect").GetComponent<ParticleSystem>();

		m_PlayerColliderObject = transform.FindChild("PlayerCollider").gameObject;
	}

	public void InitPlayer(bool isTutorial = false){
		NinjaInfo info = NinjaManager.I.NinjaInfoMap[GameController.I.CurrentNinjaType];

		m_AddPower = m_Speed;
		m_beforeSpeedIndex = 0;
		transform.position = Vector3.zero;
		PlayerCamera.I.CameraPositionX = 0.0f;
		m_PlayerAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

		m_IsLose = false;
		m_moveTargetLane = 2;

		GameController.I.PlayerLife = info.MaxPlayerLife;
		GameController.I.UICamera.InitPlayerLife(GameController.I.PlayerLife);

		DamageInk.I.InitDamageInk();
		m_IsSuperArmor = false;
		m_PlayingApperEffect = false;

		m_PlayerSprite.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1.0f);
		m_PlayerParticle.emissionRate = 20.0f;
		
		// Runs before the RUN trigger, so the trigger lands on the newly assigned controller and
		// speed and collider radii match the current ninja.
		ChangeAnimatorAndParticle();

		// The tutorial hides the sprite until ShowPlayer is called and blocks lane changes until
		// CanMoveLane is changed.
		if(isTutorial){
			m_PlayerSprite.SetActive(false);
			m_CanMoveLane = LANE.NONE;
		}else{
			m_CanMoveLane = LANE.ALL;
			m_PlayerAnimator.SetTrigger("RUN");
		}
	}

	public void ShowPlayer(){
		m_PlayerSprite.SetActive (true);
	}

	public void ResetLoseSprites(){
		m_LoseSprites.ForEach(s => s.enabled = false);
	}

	void Start(){
	}

	private void Update()
	{
		if(GameController.I.GetCurrentStateNo() == GameController.STATE.GAME || GameController.I.GetCurrentStateNo() == GameController.STATE.TUTORIAL){
			if(!GameController.IsPause){
				UpdateControl();
				UpdatePhysics();
				GameController.I.CurrentStageCount = GetCurrentStageCount();
				GameController.I.CurrentBackgroundCount = GetCurrentBackgroundCount();
			}
		}
	}

	private void FixedUpdate()
	{
	}
	
	void OnTriggerEnter2D(Collider2D collision){
		// Hits are ignored for Gimmick_CLEAR, GimmickPassing, names containing BambooSplash and
		// objects tagged Item. They are also ignored after losing, in ultimate mode and under
		// super armor. With 3 lives the first hit calls Damage, and later hits count only after
		// EndSuperArmor.
		if(!m_IsLose && collision.name != "Gimmick_CLEAR" && collision.name != "GimmickPassing" && collision.name.IndexOf("BambooSplash") < 0 && collision.tag != "Item" && !GameController.I.IsUltimate && !m_IsSuperArmor){
			GameController.I.PlayerLife--;
			GameController.I.UICamera.SubPlayerLife();
			if (GameController.I.PlayerLife <= 0) {
				Lose ();
			} else {
				Damage ();
			}
		}
	}

	private void Damage(){
		SoundPlayer.I.PlayDamageSE();
		// Emission goes from 20 to 100 while super armor lasts. EndSuperArmor restores both.
		m_PlayerParticle.emissionRate = 100.0f;
		m_IsSuperArmor = true;
		m_PlayerAnimator.SetTrigger ("SUPERARMOR");
		DamageInk.I.Damage ();
	}

	public void Lose(){
		LoseAction();
		GameController.I.ChangeState(GameController.STATE.RESULT);
		// Set last. It keeps later collisions from costing life until InitPlayer clears it.
		m_IsLose = true;
	}

	
	public void UpdatePhysics() {
		int playerSpeedIndex = GameController.I.PlayerSpeedIndex;
		// スピードレベルが変化した時の処理
		if(m_beforeSpeedIndex < playerSpeedIndex){
			m_beforeSpeedIndex = playerSpeedIndex;
			m_AddPower = m_Speed + playerSpeedIndex*AddSpeed;
			// スピードレベルが最大になった時の処理
			if(m_AddPower > MaxSpeed){
				m_AddPower = MaxSpeed;
				GameController.I.IsMaxSpeed = true;
			}
		}
		rigidbody2D.velocity = Vector2.up * m_AddPower ;
	}

	public int GetScore(){
		// Height rounded up, e.g. y 12.1 gives 13.
		int distance = (int)Math.Ceiling(transform.position.y);
		return distance;
	}
	
	private GameObject getTargetPositionUI(Vector3 position){
		// A 3D raycast hit from the UI camera means the press landed on UI and must not steer.
		Ray ray = GameController.I.UICamera.GetCamera().ScreenPointToRay(position);
		
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit)){
			return hit.collider.gameObject;
		}
		return null;
	}
		
	public void UpdateControl(){
		if(GameController.I.GetCurrentStateNo() != GameController.STATE.TUTORIAL){
			m_TraceAdd = 0.0f;
			m_PushFlag = true;
			
			// Reset to the centre every frame, so releasing input returns the player to lane 2.
			m_moveTargetLane = 2;
			Vector3 touchPosition = Vector3.zero;
			if(Input.touchCount > 0){
				touchPosition = Input.touches[0].position;
			}else if(Input.GetMouseButton(0)){
				touchPosition = Input.mousePosition;
			}
			// Touch takes priority over the mouse. A press at exactly the screen origin counts as
			// no input.
			if(touchPosition!= Vector3.zero){
				GameObject target = getTargetPositionUI(touchPosition);
				if(target == null){
					m_NextPushPoint = touchPosition;

					m_TraceAdd = 0.0f;
					m_PushFlag = true;
				
					m_moveTargetLane = GetTargetLane(m_NextPushPoint);
				}
			}
		}

		// In the tutorial, input is not read, and only a positive TutorialLane sets the target.
		if (GameController.I.GetCurrentStateNo () == GameController.STATE.TUTORIAL && m_TutorialLane > 0) {
			m_TraceAdd = 0.0f;
			m_PushFlag = true;
			m_moveTargetLane = m_TutorialLane;
		}
		
		if(m_PushFlag){
			if(CanMove(m_moveTargetLane)){
				UpdateCurrentLane(m_moveTargetLane);
			}
			Vector3 targetPosition = transform.position;
			float nextPositionX = RoadCommon.I.GetTargetLaneWorldPositionX(GameController.I.CurrentLane) ;
			if(transform.position.x != nextPositionX){
				// The step is clamped so it never passes the lane's x. The Lerp then moves by that
				// step scaled by the step itself: m_SpeedX 30 and a 0.02 s frame give a 0.6 step
				// and a 0.36 move.
				m_TraceAdd = m_SpeedX * Time.deltaTime;
				if(transform.position.x > nextPositionX){
					targetPosition.x = targetPosition.x - m_TraceAdd;
					if(targetPosition.x <= nextPositionX){
						targetPosition.x = nextPositionX;
					}
				}else{
					targetPosition.x = targetPosition.x + m_TraceAdd;
					if(targetPosition.x >= nextPositionX){
						targetPosition.x = nextPositionX;
					}
				}
				transform.position = new Vector3(Mathf.Lerp(transform.position.x,targetPosition.x, m_TraceAdd),transform.position.y,transform.position.z);
			}
		}
	}

	private bool CanMove(int targetLane){

		// LEFT, CENTER and RIGHT allow only the lane whose number equals the enum's integer value.
		switch (m_CanMoveLane) {
			case LANE.NONE:
				return false;
			case LANE.LEFT:
			case LANE.CENTER:
			case LANE.RIGHT:
				if ((int)m_CanMoveLane != targetLane) {
					return false;
				}
				break;
			case LANE.ALL:
			default:
				break;	
		}
		return true;
	}

	public int GetTargetLane(Vector3 targetPosition){
		float x = GameCamera.ScreenToWorldPoint(targetPosition).x;
		// Only a point exactly at world x 0 uses the distance from RoadLeftX divided by LaneWidth,
		// rounded up.
		int lane = 1;
		if(x < 0){
			lane = 1;
		}else if(x > 0){
			lane = 3;
		}else{
			float distanceCenter = Math.Abs(x - RoadCommon.I.RoadLeftX);
			lane = (int)Math.Ceiling(distanceCenter/RoadCommon.I.LaneWidth);
		}
		return lane;
	}

	public void UpdateCurrentLane(int targetLane){
		// Ignored during the appear effect. BeforeLane sets the roll direction, and returning to
		// lane 2 plays no roll.
		if(GameController.I.CurrentLane != targetLane && !m_PlayingApperEffect){
			GameController.I.BeforeLane = GameController.I.CurrentLane;
			GameController.I.CurrentLane = targetLane;

			if(targetLane != 2){
				AnimateRoll();
			}
		}
	}

	private void LoseAction(){
		SoundPlayer.I.PlayLoseSE();
		// The child named Lose2 gets the front colour and the rest get the back colour, each with
		// a random z rotation between 0 and 360 degrees.
		m_PlayerLoseObject.transform.position = GameController.I.GameCamera.transform.position;
		NinjaInfo info = NinjaManager.I.NinjaInfoMap[GameController.I.CurrentNinjaType];
		foreach (Transform child in m_PlayerLoseObject.transform){
			if(child.name == "Lose2"){
				child.GetComponent<SpriteRenderer>().color = info.ResultColorFront;
			}else{
				child.GetComponent<SpriteRenderer>().color = info.ResultColorBack;
			}
			child.rotation = Quaternion.Euler(new Vector3(0.0f,0.0f,UnityEngine.Random.Range(0.0f,360f)));
		}
		m_PlayerAnimator.SetTrigger("LOSE");

		DisableTrail();
	}

	private void AnimateRoll(){
		// Rolls closer than 0.12 s apart are skipped. The roll goes right when the lane number
		// increased.
		if(Time.time - m_BeforeRollTime > 0.12f){
			if(GameController.I.BeforeLane < GameController.I.CurrentLane){
				m_PlayerAnimator.SetTrigger("ROLL_RIGHT");
			}else{
				m_PlayerAnimator.SetTrigger("ROLL_LEFT");
			}
			m_BeforeRollTime = Time.time;
		}
	}
	public void AnimateCut(){
		m_PlayerAnimator.SetTrigger("CUT");
		if(GameController.I.UICamera.ShowBonusNotification){
			GameController.I.UICamera.ShowBonusNotification = false;
		}
	}

	private int GetCurrentStageCount(){
		// Rounded up, e.g. y 25 with RoadHeight 10 gives stage 3.
		return (int)Math.Ceiling(transform.position.y/RoadCommon.I.RoadHeight);
	}
	private int GetCurrentBackgroundCount(){
		return (int)Math.Ceiling(transform.position.y/BackgroundManager.I.BackgroundHeight);
	}

	public void Pause(){
		// Normal mode makes the animator follow Time.timeScale. PauseClose switches it back to
		// unscaled time.
		m_PlayerAnimator.updateMode = AnimatorUpdateMode.Normal;
	}

	public void PauseClose(){
		m_PlayerAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
	}

	public void PlayRoll(){
		SoundPlayer.I.PlayMoveSE();
	}

	public void PlayApperEffect(Action callback){
		// Forward speed stays zero and lane changes are blocked for 1.25 s. After that, RUN and
		// base speed return and the callback, which must not be null, is invoked.
		m_AddPower = 0.0f;
		m_PlayingApperEffect = true;
		m_PlayerAnimator.SetTrigger("APPEAR");
		NinjaUtil.I.SetTimeOut(1.25f,()=>{
			m_PlayingApperEffect = false;
			m_PlayerAnimator.SetTrigger("RUN");
			m_AddPower = m_Speed;

			callback();
		});
	}

	public void EnableTrail(){
		m_PlayerParticle.enableEmission = true;
		m_PlayerParticle.Play(true);
	}
	public void DisableTrail(){
		m_PlayerParticle.enableEmission = false;
	}

	public void PlaySpeedUpEffect(){
		m_ExplosionEffect.SetActive(true);
		m_ExplosionEffect.GetComponent<ParticleSystem>().Play();
	}

	public void StopSpeedUpEffect(){
		m_ExplosionEffect.GetComponent<ParticleSystem>().Stop();
		m_ExplosionEffect.SetActive(false);
	}

	public void ChangeAnimatorAndParticle(){
		NinjaInfo info = NinjaManager.I.NinjaInfoMap[GameController.I.CurrentNinjaType];

		m_PlayerParticle.startColor = info.TrailColor;
		m_ExplosionEffect.GetComponent<ParticleSystem>().startColor = info.TrailColor;

		m_PlayerAnimator.runtimeAnimatorController = null;
		m_PlayerAnimator.runtimeAnimatorController = info.AnimatorObject;

		m_Speed = info.InitialSpeed;
		MaxSpeed = info.MaxSpeed;

		// Radii are assigned by index, so the collider object must hold no more CircleCollider2D
		// components than ColliderSizes' two entries.
		CircleCollider2D[] colliders = m_PlayerColliderObject.GetComponents<CircleCollider2D>();
		for(int i = 0 ;i < colliders.Length ; ++i ){
			colliders[i].radius = info.ColliderSizes[i];
		}
	}

	public void EnableWarning(){
		m_WarningParticle.enableEmission = true;
		m_WarningParticle.Play(true);
	}
	public void DisableWarning(){
		m_WarningParticle.enableEmission = false;
	}

	public void EndSuperArmor(){
		// Undoes Damage, restoring the normal emission rate of 20 and letting hits count again.
		m_PlayerParticle.emissionRate = 20.0f;
		m_IsSuperArmor = false;
	}
}
