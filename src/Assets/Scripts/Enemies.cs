/*
 * Runs one enemy through a small state machine: asleep and hidden, walking its target along x one
 * step per Move call, swinging beside the player, then either punched and knocked down or
 * attacking. CreateAnimatedMesh must run before Wakeup, because every method that animates or
 * positions the mesh returns early while no Animation component exists. Move sets the logical
 * target in whole steps, while Update glides the visible mesh toward it each frame and runs the
 * fall motion. TryToPunch and CollisionsWithFallingPlayer decide between knockdown and player
 * death, and a bonus rolled in Wakeup is applied when the enemy is punched.
 */
using UnityEngine;

[System.Serializable]
public class Enemies {
	
	private enum State {
		Walk,
		Swing,
		Attack,
		Punched,
		Falldown,
		Fallground,
		Sleep
	}
	
	private State state;
	private Vector3 positionOfSleep;
	private Vector3 position;
	/// <summary>
	/// Move sets this target, and Update eases the drawn position toward it.
	/// </summary>
	private Vector3 positionOfTarget;
	/// <summary>
	/// Set by RandomFalling and integrated each frame by Update while in Falldown or Fallground.
	/// </summary>
	private Vector3 velocityOfFalling;
	private int direction;
	
	/// <summary>
	/// Scales the Lerp factor: at 60 fps, 10/60 ≈ 0.17, so the mesh closes about a sixth of the
	/// remaining gap each frame.
	/// </summary>
	private int speedOfMovement = 10;
	private float minimalDistanceOfPosition = 0.2f;
	
	/// <summary>
	/// Wakeup sets these to 0.03 s and 1 s; Update counts them down in the Punched and falling
	/// states.
	/// </summary>
	private float timerOfMoveBeforeFall;
	private float timerOfSleeping;
	
	private GameObject animatedMeshObject;
	private GameObject animatedShadowObject;
	private Animation animatedMeshComponent;
	public EnemyCharacterController characterController;
	private Vector3 initialScaleOfMesh;
	
	/// <summary>
	/// Toggles between 0 and 1 on each walking step, and also picks the left or right attack set.
	/// </summary>
	private int indexOfStep;
	private string definedSwingAnimation;
	private string definedAttackAnimation;
	/// <summary>
	/// -1 means no bonus; 0, 1 and 2 match the red, yellow and blue rings set in Wakeup and the
	/// bonuses applied in TryToPunch.
	/// </summary>
	public int bonus=-1;
	
	public string[] animation_walking = {"walk_0", "walk_1"};
	/// <summary>
	/// Both attack arrays must keep swing/attack pairs at even/odd indices, because
	/// SwingForAttackAnimation picks an even index and reads the next one as the attack.
	/// </summary>
	public string[] animation_left_attack = {"leftSwing_0", "leftAttack_0", "leftSwing_1", "leftAttack_1"};
	public string[] animation_right_attack = {"rightSwing_0", "rightAttack_0", "rightSwing_1", "rightAttack_1", "rightSwing_2", "rightAttack_2"};
	public string[] animation_fallgrounds = {"fallground_0", "fallground_1", "fallground_2", "fallground_3", "fallground_4", "fallground_5", "fallground_6"};
	public string[] animation_falldowns = {"falldown_0", "falldown_1", "falldown_2", "falldown_3"};
	
	public Enemies(GameObject animatedSpriteOfCurrentEnemy) {
		state = State.Sleep; 
		positionOfSleep = new Vector3(Random.Range(-4f, 4f), 3f, 0f);
		// Target is copied from position before position is assigned, so it holds the zero vector
		// until Wakeup resets it.
		positionOfTarget = position;
		position = positionOfSleep;
		animatedMeshObject = animatedSpriteOfCurrentEnemy;
	}
	
	public Vector3 Position {
		get {
			return position;
		}
		set {
			position = value;

			SyncAnimatedSpritePosition();
		}
	}
	
	public Vector3 Target {
		get {
			return positionOfTarget;
		}
		set {
			positionOfTarget = value;
		}
	}
	
	public int Direction {
		get {
			return direction;
		}
	}
	
	public void CreateAnimatedMesh() {
		if(null==animatedMeshObject) return;
		
		// The clone is created hidden and stays that way until Wakeup.
		GameObject animatedClone = MonoBehaviour.Instantiate(animatedMeshObject, position, Quaternion.identity);

		animatedMeshComponent = animatedClone.GetComponent<Animation>();
		initialScaleOfMesh = animatedMeshComponent.transform.lossyScale;
		animatedShadowObject = animatedClone.transform.Find("Player002/enemy_Shadow").gameObject;
		characterController = animatedClone.GetComponent<EnemyCharacterController>();
		
		animatedMeshComponent.gameObject.SetActive(false);
		animatedShadowObject.SetActive(false);
	}
	
	public void DeleteAnimatedMesh() {
		if(animatedMeshComponent!=null) {
			MonoBehaviour.Destroy(animatedMeshComponent.gameObject);
			animatedMeshObject = null;
			animatedShadowObject = null;
		}
	}
	
	/// <summary>
	/// Stops easing once within 0.2 units, so the mesh may rest up to that far short of the target.
	/// </summary>
	private void ReachingTargetPosition() {
		if(null==animatedMeshComponent) 
			return;
		
		if(Vector3.Distance(positionOfTarget, position)>minimalDistanceOfPosition) {
			position = Vector3.Lerp(position, positionOfTarget, Time.deltaTime*speedOfMovement);
			animatedMeshComponent.transform.position = position;
 		}
	}
	
	private void SyncAnimatedSpritePosition() {
		if(null==animatedMeshComponent)
			return;
			
		animatedMeshComponent.transform.position = position;
	}
	
	public void CollisionsWithFallingPlayer(Vector3 positionOfFallingPlayer, int _direction) {
		if(state==State.Walk || state==State.Swing) {
			// Knocks the enemy down only when it is within one unit of the falling player and
			// faces a different direction.
			if(Vector3.Distance(position, positionOfFallingPlayer)<1f && direction!=_direction) {
				RandomFalling();
			}
		}
	}
	
	public void Update() {
		switch(state) {
		case State.Walk:

			ReachingTargetPosition();

			break;
		case State.Swing:

			ReachingTargetPosition();

			break;
		case State.Attack:

			ReachingTargetPosition();

			break;
		case State.Punched:
			// The 0.03 s delay from Wakeup keeps the punched enemy sliding toward x = 0 for a
			// moment before it falls.
			timerOfMoveBeforeFall-=Time.deltaTime;

			ReachingTargetPosition();

			if(timerOfMoveBeforeFall<=0) {
				RandomFalling();
			}
			break;
		case State.Falldown:
			// Falldown applies gravity of 20 units/s² to y; starting at (-4·direction, 4, -2), the
			// enemy rises about 0.4 units before it drops.
			velocityOfFalling.y-=20f*Time.deltaTime;
			position+=velocityOfFalling*Time.deltaTime;
			SyncAnimatedSpritePosition();
			
			timerOfSleeping-=Time.deltaTime;
			if(timerOfSleeping<0) {
				Sleep();
			}
			break;
		case State.Fallground:
			// Fallground damps the slide each frame; at 60 fps the factor is 0.95, and Sleep
			// follows once timerOfSleeping drops below zero.
			velocityOfFalling*=(1f-Time.deltaTime*3f);
			position+=velocityOfFalling*Time.deltaTime;
			SyncAnimatedSpritePosition();
			
			timerOfSleeping-=Time.deltaTime;
			if(timerOfSleeping<0) {
				Sleep();
			}
			break;
			}
	}
	
	private void RandomFalling() {
		if(null==animatedMeshComponent) return;
		
		characterController.HideCycle();
		bonus = -1;
		
		// Random.Range(0,3) gives 0, 1 or 2, so a ground slide happens one time in three; the
		// slide speed is 7 to 10, since the integer maximum is exclusive.
		if(Random.Range(0,3)==0) {
			state = State.Fallground;
			velocityOfFalling = new Vector3(-direction*Random.Range(7,11), 0f, 0f);
			animatedMeshComponent.Play(animation_fallgrounds[Random.Range(0,animation_fallgrounds.Length)]);
		} else {
			state = State.Falldown;
			velocityOfFalling = new Vector3(-direction*4, 4f, -2f);
			animatedMeshComponent.Play(animation_falldowns[Random.Range(0,animation_falldowns.Length)]);

			animatedShadowObject.SetActive(false);
		}
		
	}
	
	public bool GetSwingState() {
		if(state==State.Swing)
			return true;
		else
			return false;
	}
	
	private void WalkingAnimation() {
		if(null==animatedMeshComponent) return;
		
		animatedMeshComponent.Play(animation_walking[indexOfStep]);
		indexOfStep = 1-indexOfStep;
	}
	
	private void SwingForAttackAnimation() {
		if(null==animatedMeshComponent) return;
		
		if(indexOfStep==0) {
			// Left has 4 entries, so the pair index is 0 or 2; right has 6, so it is 0, 2 or 4.
			int indexOfAttack = Random.Range(0,animation_left_attack.Length/2)*2;
			definedSwingAnimation = animation_left_attack[indexOfAttack];
			definedAttackAnimation = animation_left_attack[indexOfAttack+1];
		} else {
			int indexOfAttack = Random.Range(0,animation_right_attack.Length/2)*2;
			definedSwingAnimation = animation_right_attack[indexOfAttack];
			definedAttackAnimation = animation_right_attack[indexOfAttack+1];
		}
		
		animatedMeshComponent.Play(definedSwingAnimation);
	}
	
	private void AttackAnimation() {
		if(null==animatedMeshComponent) return;
		
		animatedMeshComponent.Play(definedAttackAnimation);
	}
	
	public void Move() {
		switch(state) {
		case State.Walk:
			// Example with direction 1: a target x of -3 becomes -2 and keeps walking, then -1,
			// where (int)1 is not greater than 1, so the enemy switches to Swing. Truncation to
			// int makes any |x| below 2 count as 1 or 0.
			positionOfTarget.x += direction;
			if((int)Mathf.Abs(positionOfTarget.x) > 1) {
				state = State.Walk;
				WalkingAnimation();
 			} else {
				state = State.Swing;
				SwingForAttackAnimation(); 
			}
			break;
		// Swing has no case here, so the enemy waits in Swing until TryToPunch moves it to Punched
		// or Attack.
		case State.Attack:
			positionOfTarget.x = 0;
			AttackAnimation();
			break;
		}
	}
	
	public void TryToPunch(int directionOfPunch, bool isAdrenalinEnds) {
		
		if(state==State.Swing) {
			// A punch counts only if its direction differs from the enemy's and adrenalin has not
			// run out; otherwise the player dies and this enemy attacks on the next Move.
			if(direction!=directionOfPunch && !isAdrenalinEnds)
			{
				if(bonus>-1) {
					switch(bonus) {
					case 0: 
					ActivateBonus_StaminaUp();
					break;
					case 1:
					ActivateBonus_Combo();
					break;
					case 2:
					ActivateBonus_StaminaFreeze();
					break;
					default:
					break;
					}
 
				}
 
			state = State.Punched;
			Collector.playerComponent.Procedure_Of_Rules();
			positionOfTarget.x = 0;

			} else {
				Collector.playerComponent.Initiate_Player_Death(this.direction);
				Collector.GameplayComponent.OnPlayerDeath();
				state = State.Attack;
			}
		}
	}

		

	void ActivateBonus_Combo() {
		Collector.soundComponent.Play_Bonus_Combo();
		Debug.Log("Bonus Combo");
		Collector.GameplayComponent.playerComponent.Start_Bonus_Combo();
	}

	void ActivateBonus_StaminaUp() {
		Collector.soundComponent.Play_Bonus_Adrenalin();
		Debug.Log("Bonus Stamina Up");
		Collector.GameplayComponent.playerComponent.Start_Bonus_StaminaAdd();
	}

	void ActivateBonus_StaminaFreeze() {
		Collector.soundComponent.Play_Bonus_Freeze();
		Debug.Log("Bonus Stamina Freeze");
		Collector.GameplayComponent.playerComponent.Start_Bonus_StaminaFreeze();
	}

	public int GetEnemyDirection() {
		return this.direction;
	}

	public bool IsClosestEnemy() {
		if(state==State.Swing) 
			return true;
		else 
			return false;
	}
	
	/// <summary>
	/// Sets up a walk from the given point, flips the mesh on x by -direction so it faces its
	/// walking direction, and rolls a bonus that decides the ring colour.
	/// </summary>
	public void Wakeup(Vector3 positionOfAwake, int directionOfAwake) {
		if(null==animatedMeshComponent) 
			return;
		
		indexOfStep = Random.Range(0,2);
		state = State.Walk;
		direction = directionOfAwake;
		position = positionOfAwake;
		SyncAnimatedSpritePosition();
		positionOfTarget = position;
		timerOfMoveBeforeFall = 0.03f;
		timerOfSleeping = 1;
		
		animatedMeshComponent.transform.localScale = new Vector3(initialScaleOfMesh.x*-directionOfAwake, initialScaleOfMesh.y, initialScaleOfMesh.z);
		animatedMeshComponent.gameObject.SetActive(true);
		animatedShadowObject.SetActive(true);
		
		int evaluateIndex = Collector.BonusComponent.Evaluate();
		if(evaluateIndex>-1) {

			bonus = evaluateIndex;
			switch(evaluateIndex) {
			case 0: characterController.ShowCycleRed();
			break;
			case 1: characterController.ShowCycleYellow();
			break;
			case 2: characterController.ShowCycleBlue();
			break;
			default:
			break;
			}
		} else {
			characterController.HideCycle();
			bonus = -1;

		}
		// Runs on every wake-up, whether or not a bonus was rolled.
		characterController.OnRespawn();
	}
	
	public void Sleep() {
		if(null==animatedMeshComponent) 
			return;
			
		animatedMeshComponent.gameObject.SetActive(false);
		state = State.Sleep;
	}
	
	public void Draw() {
		switch(state) {
			case State.Walk:
			Gizmos.color = Color.white;
 			break;
			case State.Swing:
			Gizmos.color = Color.yellow;
 			break;
			case State.Sleep:
			Gizmos.color = Color.black;
 			break;
			case State.Attack:
			Gizmos.color = Color.red;
 			break;
			case State.Punched:
			Gizmos.color = Color.green;
 			break;
			case State.Falldown:
			Gizmos.color = Color.blue;
 			break;
			case State.Fallground:
			Gizmos.color = Color.blue;
			break;
		}
		
		// Draws a 0.2-unit wire cube at the logical position, coloured by state; the two falling
		// states share blue.
		Gizmos.DrawWireCube(position, new Vector3(0.2f,0.2f,0.2f));
		 
	}
	
}
