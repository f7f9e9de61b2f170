/*
 * Drives the player character: arrow keys, the on-screen buttons and touches all lead to Attack,
 * which flips the sprite, plays the attack animation and a combo sound, sets a horizontal dash
 * velocity and reports the new direction to the AI controller. Update advances the sound-combo and
 * smoke timers, and returns to idle once the Attack clip has played through. Collision callbacks
 * track grounding: leaving the ground snaps y back to the last grounded height unless Jump or
 * HitDie has cleared isPullBack. Hit strips one random remaining equipment piece, while HitDie,
 * Die, Game_Over and Game_Win disable input and physics and start end-of-level animations. Skill
 * poses are counted per role, so nested begin/end pairs switch the girl or fairy only at the
 * outermost level.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour, IPlayController {

	private const int SI_PLAYER = 0;
	private const int SI_GIRL = 1;
	private const int SI_FAIRY = 2;

	public Animator animator;
	public ChangeBodyPart change_body_part;
	public GameObject moveEffect;
	public ShadowController shadow ;

	/// <summary>
	/// Upward speed that Jump gives the body.
	/// </summary>
	public float jumpHit;

	private Rigidbody2D rigid ;
	/// <summary>
	/// Starting x scale; FlipX multiplies it by -1 or 1, so each flip sets facing outright instead
	/// of toggling it.
	/// </summary>
	private float initlocalScaleX ;
	/// <summary>
	/// Set by Attack and cleared when the Attack clip finishes; both AttackForce overloads push
	/// back only while it is true.
	/// </summary>
	public bool isAttack = false;

	public ValueRange moveRange ;

	public float speed;

	/// <summary>
	/// Dash velocities, filled in Start from speed; for example speed 8 gives speedL (-8,0) and
	/// speedR (8,0).
	/// </summary>
	private Vector2 speedL = Vector2.zero ,  speedR = Vector2.zero ;
	/// <summary>
	/// Recoil velocities at half speed; speed 8 gives (4,0) and (-4,0).
	/// </summary>
	private Vector2 speed_backL = Vector2.zero ,  speed_backR = Vector2.zero ;

	/// <summary>
	/// Velocity sampled at the end of each Update, which AttackDeathForce writes back.
	/// </summary>
	private Vector2 tempForce;
	private bool isDie = false;

	//////////////////////////////////
	// GAME BALANACE ///

	public float damage = 10f ;

	public float thump = 20f ;

	public float thumpRate = 0.1f ;

	private bool isPlay = true ;

	/// <summary>
	/// currentAttackState cycles through 0 to maxAttackState-1 to pick the attack sound.
	/// </summary>
	private int maxAttackState = 2 ;

	private int currentAttackState = 0 ;

	float deltaAttackTime = 0.5f ;

	/// <summary>
	/// Starting equal to deltaAttackTime puts the first attack outside the combo window, so it
	/// plays the first clip.
	/// </summary>
	float currentAttackTime = 0.5f ;

	/// <summary>
	/// Last screen position from the mouse or a touch, which ClickEffect turns into world space.
	/// </summary>
	Vector3 touchPos;

	float smokeShowTime = 0.5f;

	float curSmokeTime = 0;

	/// <summary>
	/// Height that PullBack restores; it is refreshed on each ground contact.
	/// </summary>
	float initY ;

	bool isGround = false;

	/// <summary>
	/// Cleared by Jump and HitDie so that leaving the ground does not snap the player back down.
	/// </summary>
	bool isPullBack = true;

	Transform transf;

	/// <summary>
	/// Gravity scale saved in Start and Jump and restored on landing.
	/// </summary>
	float tempGra ;

	AudioSource audio ;

	/// <summary>
	/// Launch velocities used by HitDie; LHit for a positive hit direction, RHit otherwise.
	/// </summary>
	public Vector2 LHit ;
	public Vector2 RHit ;

	public float gra ;

	/// <summary>
	/// Equipment still worn; Hit removes one at random, and EquieNum reports how many are left.
	/// </summary>
	List<PlayerEquieType> hitTimes ;
	enum PlayerEquieType{E_ARMOR , E_SWORD , E_SHIELD}

	/// <summary>
	/// Facing: 1 for right and -1 for left. It is set from the scale sign in Start and then by each
	/// attack.
	/// </summary>
	public int direction {
		get {
			return dir ;
		}
	}

	int dir = 0 ;

	// 动画播放计数器
	int[] skillActionCounter;

	// 动画播放速度交换暂存
	float tempAnimationSpeed;

	void Start () 
	{

		isDie = false;

		// A positive x scale means facing right, matching FlipX(false).
		dir = transform.localScale.x > 0 ? 1 : -1 ; 

		rigid = gameObject.GetComponent<Rigidbody2D>();
		audio = gameObject.GetComponent<AudioSource>();
		initlocalScaleX = transform.localScale.x ;

		transf = transform ;

		speedL.x = speed * -1 ;
		speedR.x = speed ;

		speed_backR.x = speed * 0.5f ;
		speed_backL.x = speed_backR.x * -1 ;

		isGround = true ;

		// Saved before any jump changes it, so the first landing restores the scene's gravity.
		tempGra = rigid.gravityScale ;

		InitPlayerVars();
		InitHitTimes() ;
		initY = transform.position.y ;

		// Slot 1 counts girl skill poses and slot 2 counts fairy poses.
		skillActionCounter = new int[3];
	}

	// 初始化与游戏平衡性相关参数
	private void InitPlayerVars()
	{
		// Level data replaces the inspector values of damage, thump and thumpRate.
		damage 		= LevelDataInit.playerDamage ;
		thump 		= LevelDataInit.playerThump ;
		thumpRate 	= LevelDataInit.playerThumpRatio ;

		if(change_body_part) change_body_part.Init();
	}


	/// <summary>
	/// Clamps x into moveRange; when a clamp happens during an attack, AttackForce also bounces the
	/// player back at half speed.
	/// </summary>
	void LimitMove ()
	{

		Vector3 pos =  transf.position ;

		if (pos.x < moveRange.min)
		{
			pos.x = moveRange.min;
			transf.position = pos ; 
			AttackForce();
		
		}else if (pos.x > moveRange.max){

			pos.x = moveRange.max;
			transf.position = pos ; 
			AttackForce();
		}

	}

	void AttackSound ()
	{
		
		// With effect sound off, the method returns before the combo state advances.
		if(!LevelDataInit.isFxSound) return ;

		audio.Stop();

		// An attack within deltaAttackTime of the previous one moves to the next clip, wrapping by
		// maxAttackState: quick presses with two states play attack1, attack2, attack1.
		if (currentAttackTime < deltaAttackTime) 
		{
			currentAttackState ++ ;

			currentAttackState %= maxAttackState ;
		}

		// Restarts the combo window that Update counts down.
		currentAttackTime = 0 ;

		switch (currentAttackState){

		case 0 :

			audio.clip = GameGlobal.res_manager.Load("sndfx/attack1") as AudioClip ;
			break ;
		case 1 :

			audio.clip = GameGlobal.res_manager.Load("sndfx/attack2") as AudioClip ;
			break ;

		}

		audio.Play();
	}


	void Update () 
	{

		// Keyboard attacks pass false, so no click effect is spawned.
		if (Input.GetKeyDown (KeyCode.LeftArrow)) 
		{
			LeftAttack (false);
		
		}else if (Input.GetKeyDown (KeyCode.RightArrow)) {
		
			RightAttack (false);
		}

		if(Input.GetMouseButtonDown(0))
		{

			touchPos = Input.mousePosition;

		}

		// IOS
		if (Input.touchCount > 0) 
		{
			// With several touches, the most recent one sets the position.
			touchPos = Input.GetTouch(Input.touchCount - 1).position ;
		}

		// When the window runs out without a new attack, the next attack starts again from the
		// first clip.
		if(currentAttackTime < deltaAttackTime)
		{
			currentAttackTime += Time.deltaTime ;
			if(currentAttackTime >= deltaAttackTime){
				currentAttackState = 0 ;
			}

		}

		AnimatorStateInfo tempAnimatorSt  = animator.GetCurrentAnimatorStateInfo (0);

		// normalizedTime above 1 means the Attack clip has played through at least once.
		if (tempAnimatorSt.IsName ("Attack") && tempAnimatorSt.normalizedTime > 1 ) {

			ani_idle();
			isAttack = false ;
		}


		// The smoke is hidden smokeShowTime seconds after the last attack, which resets
		// curSmokeTime.
		if(curSmokeTime < smokeShowTime)
		{

			curSmokeTime += Time.deltaTime ;

			if(curSmokeTime >= smokeShowTime){
			
				moveEffect.SetActive(false);

			}

		}

		tempForce = rigid.velocity ;

	}


	/// <summary>
	/// Recoil pushes opposite to the facing at half speed: with dir 1 the body gets speed_backL.
	/// </summary>
	public void AttackForce()
	{
		if(!isAttack) return ;

		if(dir < 0){
			rigid.velocity = speed_backR;
		}else{
			rigid.velocity = speed_backL;
		}
	}

	/// <summary>
	/// Scaled recoil; percent 0.5 with speed 8 gives a velocity of 2.
	/// </summary>
	public void AttackForce(float percent)
	{
		if(!isAttack) return ;

		if(dir < 0){
			rigid.velocity = speed_backR * percent;
		}else{
			rigid.velocity = speed_backL * percent;
		}
	}

	/// <summary>
	/// Full-speed push against the facing.
	/// </summary>
	public void EnemyHitForce()
	{
		Vector2 vec2 = Vector2.zero ;

		if(dir < 0){
			vec2.x = speed;
		}else{
			vec2.x = speed * -1;
		}
		rigid.velocity = vec2 ;
	}

	/// <summary>
	/// Full-speed push along the facing.
	/// </summary>
	public void EnemyHitBack()
	{
		Vector2 vec2 = Vector2.zero ;

		if(dir > 0){
			vec2.x = speed;
		}else{
			vec2.x = speed * -1;
		}
		rigid.velocity = vec2 ;
	}

	/// <summary>
	/// Unless the game is won, writes back the velocity recorded in the last Update, undoing any
	/// velocity change made since then.
	/// </summary>
	public void AttackDeathForce()
	{
		if (GameUtils.isGameWin)
			return ;
		rigid.velocity = tempForce ;

	}

	/// <summary>
	/// Only the y position changes; velocity is left as it is.
	/// </summary>
	void PullBack()
	{
		Vector3 pos =  transf.position ;
		pos.y = initY ;

		transf.position = pos ;
	}



	/// <summary>
	/// Puts the object back on the Player layer after Jump or HitDie moved it to Temp.
	/// </summary>
	public void LayerPlayer(){
		
		gameObject.layer = LayerMask.NameToLayer ("Player");
		
	}

	void OnCollisionEnter2D (Collision2D collision){

		// Landing re-arms the pull-back, shows the shadow, restores the gravity that Jump raised,
		// and records the new ground height.
		if (collision.gameObject.CompareTag("ground"))
		{
			isPullBack = true;
			isGround = true ;
			shadow.gameObject.SetActive(true);
			rigid.gravityScale = tempGra;
			initY = transf.position.y ;
		}

	}


	void OnCollisionStay2D (Collision2D collision){
		
		// While touching a wall, sets velocity toward x = 0 at 60% speed; at x = -3 with speed 10
		// it becomes (6,0), which also zeroes vertical speed.
		if (collision.gameObject.CompareTag("wall"))
		{
			Vector2 vec2 = Vector2.zero ;
			
			if(transf.position.x <= 0){
				vec2.x = speed * 0.6f ;
			}else{
				vec2.x = speed * -0.6f ;
			}
			
			
			rigid.velocity = vec2 ;
		}
		
	}


	void OnCollisionExit2D (Collision2D collision){
		
		// Leaving the ground without a jump or death snaps the player back to initY.
		if (collision.gameObject.CompareTag("ground"))
		{
			isGround = false;
			if(isPullBack) {
				
				PullBack();
				
			}
			
		}

	}


	void ClickEffect()
	{
		// The touch point is moved into the click effect's space by adding the coin camera
		// position and subtracting the main camera's x.
		Vector3 pos = Camera.main.ScreenToWorldPoint( touchPos)  + GameGlobal.coinCamera.position ;
		pos.x -= GameGlobal.mainCamera.position.x ;
		pos.z = 80 ;

		Transform fx = GameGlobal.pool_fx.Spawn("fx_click") ;
		fx.position = pos ;

		// The pooled effect is despawned after its own play time multiplied by timeScale.
		GameGlobal.pool_fx.Despawn(fx ,GameUtils.GetEffectTime(fx.gameObject) * Time.timeScale );

	}

	/// <summary>
	/// The parameterless overloads are the ones wired to the UI buttons, and they show the click
	/// effect.
	/// </summary>
	public void LeftAttack ()
	{
		LeftAttack (true) ;
	}

	/// <summary>
	/// true makes the scale negative relative to the start, which faces left.
	/// </summary>
	private void FlipX(bool value)
	{
		Vector3 ll = transform.localScale ;
		ll.x = initlocalScaleX * (value ? -1 : 1) ;
		transform.localScale = ll  ;
	}

	public void LeftAttack (bool isEffect) 
	{

		// The caller sets dir before Attack checks isPlay, so facing changes even when input is
		// disabled.
		dir = -1 ;

		Attack (true  , isEffect , speedL) ;
	}


	public void RightAttack ()
	{
		RightAttack (true);
	}

	public void RightAttack (bool isEffect) 
	{
		dir = 1 ;

		Attack (false , isEffect , speedR) ;
	}

	private void Attack(bool isFlip , bool isEffect , Vector2 speedVec2)
	{

		// Input is ignored while paused or after ActionEnable(false).
		if(!isPlay) return ;

		if(isEffect)
			ClickEffect();

		GameGlobal.clickCount ++ ;

		AttackSound();

		FlipX(isFlip);

		ani_attack();

		// Replaces the velocity instead of adding to it, so each press starts a fresh dash.
		rigid .velocity = speedVec2 ;

		isAttack = true ;

		moveEffect.SetActive (true);
		curSmokeTime = 0 ;

		// The AI controller is told of the move only when one exists.
		if(AIData.GetAI_Control()){
			AIData.GetAI_Control().PlayerMove(dir);
		}
		
	}

	public void Jump()
	{

		// Only works from the ground. Gravity is saved and then raised, the shadow is hidden, and
		// the layer moves to Temp; isPullBack is cleared so leaving the ground does not snap back.
		if(isGround){
			isPullBack = false ;

			tempGra = rigid.gravityScale;
			rigid.gravityScale = 100 ;

			shadow.gameObject.SetActive(false);

			rigid.velocity = Vector2.up * jumpHit;

			gameObject.layer = LayerMask.NameToLayer ("Temp");
		}
	}

	public void ActionEnable(bool value)
	{
		isPlay = value ;
	}

	public void ani_attack()
	{
		// Playing from time 0 restarts the clip even in the middle of an attack.
		animator.PlayInFixedTime("Attack" , 0 , 0 );
		if(change_body_part) 
			change_body_part.ani_attack() ;
	}
	
	public void ani_dizzy()
	{
		animator.Play("idle");
		if(change_body_part) change_body_part.ani_dizzy() ;
	}
	
	public void ani_dizzy_move()
	{
		animator.Play("Dizzy");
		if(change_body_part) change_body_part.ani_dizzy() ;
	}
	
	public void ani_die()
	{
		animator.Play("Die");
		if(change_body_part) change_body_part.ani_die() ;
	}

	public void ani_idle()
	{
		animator.Play("Idle");
		if(change_body_part) change_body_part.ani_idle() ;
	}

	/// <summary>
	/// Game_Win calls this every 0.2 s through InvokeRepeating; once the Win state is current, the
	/// repeat is cancelled.
	/// </summary>
	public void ani_win()
	{
		
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Win")){
			CancelInvoke("ani_win");
			return ;
		}

		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Win")){
			return ;
		}
		
		animator.PlayInFixedTime("Win" , 0 , 0 );
		if(change_body_part) change_body_part.ani_win() ;
	}
	
	public void ani_lose()
	{
		// Repeats like ani_win: it stops repeating once the Lose state is current.
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Lose")){
			CancelInvoke("ani_lose");
			return ;
		}
		
		animator.PlayInFixedTime("Lose" , 0 , 0 );
		if(change_body_part) change_body_part.ani_lose() ;
	}
	
	public void PlayStopMove()
	{
		
		rigid.velocity = Vector2.zero;
		rigid.Sleep();
		
	}

	/// <summary>
	/// Does nothing if the death prefab fails to load. Otherwise it drops a mirrored death object
	/// at y 0, hides the player, and lets Game_Over wait for its clip before LevelCover runs.
	/// </summary>
	public void Die()
	{
		GameObject go = GameGlobal.res_manager.Load("items/player_die") as GameObject;

		if(go != null)
		{
			// stop
			ActionEnable(false);

			GameObject hit = (GameObject)GameObject.Instantiate(go);
			Vector3 pos = transform.position ;

			pos.y = 0 ;
			hit.transform.position = pos ; 

			hit.transform.SetParent(transform.parent);
			Vector3 thitScale = hit.transform.localScale ;
			
			thitScale.x *= dir  ;
			
			hit.transform.localScale = thitScale ;

			// hide player
			gameObject.SetActive(false);

			GameUtils.Game_Over(delegate(AudioClip aclip) {
				DelayRun.GameOverDelay(aclip.length,()=>{GameUtils.LevelCover();});
			},false ); 

		}
	}	




	public void HitDie(int hitdir)
	{
		
		// Only the first hit counts, and only while grounded.
		if (isDie)
			return;

		if(!isGround) return ;
		
		isDie = true ;
		ActionEnable(false);
		
		isPullBack = false;

		gameObject.layer = LayerMask.NameToLayer ("Temp");

		shadow.gameObject.SetActive(false);

		rigid.gravityScale = gra ;

		// A positive hitdir faces the player right and launches it with LHit.
		if(hitdir > 0){
			FlipX(false);
			rigid.velocity = LHit ;
		}else{
			FlipX(true);
			rigid.velocity = RHit ;
		}

		// One frame later, a one-second timer starts; when it ends, CleanPhysic freezes the body
		// where it fell.
		GameUtils.DelayFrameRun (this , ()=>{
			
			GameUtils.DelayRun (this , 1.0f , ()=>{
				CleanPhysic() ;

			});

		} );

		ani_die();

		GameUtils.Game_Over(delegate(AudioClip aclip) {

			DelayRun.GameOverDelay(aclip.length,()=>{GameUtils.LevelCover();});

		} ,false );
		
	}

	void InitHitTimes()
	{
		hitTimes = new List<PlayerEquieType>();
		hitTimes.Add(PlayerEquieType.E_ARMOR);
		hitTimes.Add(PlayerEquieType.E_SWORD);
		hitTimes.Add(PlayerEquieType.E_SHIELD);
	}

	public int EquieNum()
	{
		return hitTimes.Count ;
	}

	public void Hit()
	{

		if(hitTimes.Count <= 0) return ;

		int size = hitTimes.Count ;

		// The int overload of Random.Range excludes the maximum, so three pieces give an index of
		// 0, 1 or 2.
		int index = UnityEngine.Random.Range(0,size);
		PlayerEquieType type = hitTimes[index];

		string res = string.Empty ;
		string body_state = string.Empty ;
		
		Sprite sp = null;
		
		// Keeps the sprite of the chosen part for the dropped item and records that slot's path in
		// LevelDataInit before ReLoad redraws the body.
		switch(type)
		{
		case PlayerEquieType.E_ARMOR :
			sp = change_body_part.body.sprite ;
			LevelDataInit.equie_clothing = "player_part/p_bai/" ; 
			
			break;
		case PlayerEquieType.E_SWORD :
			sp = change_body_part.weapon.sprite ;
			
			LevelDataInit.equie_weapon = "player_part/p_bai/" ; 
			
			break;
		case PlayerEquieType.E_SHIELD :
			sp = change_body_part.shield.sprite ;
			
			LevelDataInit.equie_shield = "player_part/p_bai/" ; 
			break;
		}
		
		GameObject hit = GameGlobal.res_manager.Load("players/player_item") as GameObject ; ;
		if(hit != null)
		{
			// The dropped item appears 5 units above the player; the piece leaves hitTimes only if
			// the prefab loaded.
			GameObject go = (GameObject)GameObject.Instantiate(hit,transform.position+ Vector3.up*5 ,Quaternion.identity);
			PlayerItem playerItem = go.GetComponent<PlayerItem>();
			playerItem.sp = sp ;
			playerItem.Run();
			hitTimes.RemoveAt(index);

			// update ui

			change_body_part.ReLoad();


		}
		
	}

	void CleanPhysic()
	{
		// A kinematic body ignores gravity and forces.
		rigid.isKinematic = true ;
	}
	
	/// <summary>
	/// Each call raises the role's counter. The first girl pose plays her skill animation and later
	/// ones only turn her to the player; the first fairy pose pauses her and plays her skill.
	/// Counters change only while that role's switch is on.
	/// </summary>
	public void BeginSkillPose(SkillRole owner)
	{
		switch(owner)
		{
		case SkillRole.Player:
			break ;
		case SkillRole.Girl:
			if(!LevelDataInit.towerSwitch) break;

			GirlScript girl = GameUtils.GetGirl();
			if( skillActionCounter[1] > 0 )
				girl.DirPlayer();
			else
				girl.ani_skill();
			skillActionCounter[1]++;
			break ;
		case SkillRole.Fairy:
			if( !LevelDataInit.fairySwitch) break;

			FairyBulletCreater fairyBC = (FairyBulletCreater)GameUtils.GetFairy() ;
			if( skillActionCounter[2] > 0 )
			{
			}
			else
			{
				fairyBC.Game_Pause() ;
				fairyBC.ani_skill();
			}
			skillActionCounter[2]++;
			break ;
		default:
			break;
		}
	}
	
	public void EndSkillPose(SkillRole owner)
	{
		switch(owner)
		{
		case SkillRole.Player:
			break ;
		case SkillRole.Girl:
			if(!LevelDataInit.towerSwitch) break;

			// An End without a matching Begin is ignored.
			if( skillActionCounter[1] <= 0 ) break;
			skillActionCounter[1]--;
			// Only the End that brings the count back to zero returns the role to idle; two Begins
			// and then two Ends act on the second End.
			if( skillActionCounter[1] <= 0 )
			{
				GirlScript girl = GameUtils.GetGirl() ;
				girl.ani_idle();
				skillActionCounter[1] = 0;
			}
			break ;
		case SkillRole.Fairy:
			if(!LevelDataInit.fairySwitch) break;

			if( skillActionCounter[2] <= 0 ) break;
			skillActionCounter[2]--;
			if( skillActionCounter[2] <= 0 )
			{
				FairyBulletCreater fairyBC = (FairyBulletCreater)GameUtils.GetFairy() ;
				fairyBC.ani_idle();
				skillActionCounter[2] = 0;
				if(GameUtils.isGameOver || GameUtils.isGameWin)
				{
					fairyBC.Game_Over() ;
				}
				else
				{
					fairyBC.Game_Resume() ;
				}
			}
			break ;
		default:
			break;
		}
	}

	public void Game_Pause()
	{
		isPlay = false ;
		rigid.isKinematic = true ;
		// Stores the animator speed so Game_Resume can restore it.
		tempAnimationSpeed = animator.speed;
		animator.speed = 0;
	}

	public void Game_Resume()
	{
		isPlay = true ;
		rigid.isKinematic = false ;
		animator.speed = tempAnimationSpeed;
	}

	public void Game_Over()
	{
		PullBack();
		
		ActionEnable(false);
		CleanPhysic();
		
		transf.position = transf.position ;
		
		gameObject.layer = LayerMask.NameToLayer ("Enemy");
		
		rigid.velocity = Vector2.zero;
		rigid.Sleep();
		
		// After Die has hidden the player, the lose animation is skipped.
		if(!gameObject.activeSelf) return ;

		GameUtils.DelayFrameRun(this , ()=>{
			InvokeRepeating("ani_lose",0.2f , 0.2f);
		});
	}
	
	public void Game_Win()
	{
		Debuger.Log("---- * Player Game Win! * ----");

		PullBack();
		
		ActionEnable(false);
		CleanPhysic();
		
		transf.position = transf.position ;
		
	    rigid.velocity = Vector2.zero;
		rigid.Sleep();
		

		GameUtils.DelayFrameRun(this, ()=>{

			InvokeRepeating("ani_win",0.2f , 0.2f);

		});

	}
	
	
}
