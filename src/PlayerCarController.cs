/*
 * Drives the player car over a grid of paths and junctions using swipe input. While the game is
 * playing, each frame feeds mouse input to InputEvents and then moves the car's parent forward
 * unless a raycast finds an obstacle ahead. ActionAccordingToSwipe compares _SwipeResult with the
 * current heading and picks one of four actions: an immediate junction turn, a turn queued for the
 * junction just ahead, a lane change, or an instant reversal. A turn puts the car in TakingTurn,
 * which idles ControllCar until ResetCarMovementAfterTurn or a revive. Hitting traffic either pays
 * out in god mode or ends the run after a short delay.
 */
using UnityEngine;


/// <summary>
/// ForwardMovement lets ControllCar read input and drive; TakingTurn suspends both.
/// </summary>
public enum eCarMovementState{
	ForwardMovement,
	TakingTurn
}

/// <summary>
/// Each heading maps to a parent yaw: Up 0, Right 90, Down 180, Left 270, as set in
/// ChangeCarDirection and ReverseCarDirection.
/// </summary>
public enum eCarMovementType{
	MovingUp,
	MovingDown,
	MovingLeft,
	MovingRight
}

public enum eCarPositionType{
	InJunction,
	OnPath
}

public enum eSwipeResultType{
	SwipedNone,
	SwipedLeft,
	SwipedRight,
	SwipedUp,
	SwipedDown
}

public enum eLaneState{
	Lane1,
	Lane2,
	None
}

/// <summary>
/// Tuned in the inspector; Awake scales the four speed fields by _MultiplierForSpeed once, before
/// Start.
/// </summary>
[System.Serializable]
public class CarMovementValues{
	
	public Transform _RayCheckingObj;
	
	/// <summary>
	/// When true, an obstacle hit by the forward ray ends the run; when false, the car only stops
	/// in front of it, because MoveCar skips the translate.
	/// </summary>
	public bool _IsCollisionDetected=false;
	
	public float _SpeedOfCar=30.0f;
	public float _SpeedToChangeLane=1.0f;
	public float _SpeedWhileTakingTurn=1.0f;	
	public float _SpeedToMoveInTurningDirection=0.2f;
	
	public float _CheckingDistance=2.0f;
	public LayerMask _DetectableLayers;
	
	/// <summary>
	/// Shorter ray used by CheckAndUpdateInputForJunctions to detect a junction just ahead; unlike
	/// _CheckingDistance, it is cast without a layer mask.
	/// </summary>
	public float _CheckingDistanceForJunction=0.5f;
	
	public float _MultiplierForSpeed=1.0f;
	
	public int _SwipeThreshold=50;	
}

public class PlayerCarController : MonoBehaviour 
{	
	/// <summary>
	/// Assigned in the constructor, so it points at the most recently constructed instance.
	/// </summary>
	public static PlayerCarController instance=null;
	
	public CarMovementValues _CarMovementValues;	
	
	PlayerTurnController sTurnController;
	PlayerLaneController sLaneController;
	
	InputEvents mInputEvents=new InputEvents();	
	public eSwipeResultType _SwipeResult;	
	
	public eCarMovementState _CarMovementState;
	
	public eCarMovementType _CarMovementType;	
	
	public eCarPositionType _CarPositionType;
	
	public eLaneState _LaneState;
	
	public PathHandler _CurrentPathHandler;
	public JunctionHandler _CurrentJunctionHandler;	
	
	public Transform[] _Tyres=new Transform[4];	
	
	public CameraHandler sCameraHandler;
	
	public GameObject _ParticleAtCollision;
	
	public GameObject _ParticleAtMovement;
	
	/// <summary>
	/// mPlayerCar is this object, which the crash animation spins; mPlayerParent is its parent,
	/// which is what actually drives, turns and reverses.
	/// </summary>
	Transform mPlayerCar;
	Transform mPlayerParent;
	
	/// <summary>
	/// Lane position set through SetLaneOffset; SetInitialPosition reads its x on vertical paths
	/// and its z on horizontal ones, and it is also passed to the turn controller.
	/// </summary>
	Vector3 mLaneOffset=new Vector3(0,0,0);
	
	GameHandler sGamehandler;
	
	public PlayerCarController(){
		
		instance=this;
	}
	
	/// <summary>
	/// Scales the speeds in place. With _SpeedOfCar 30 and a multiplier of 1.5, the car drives at
	/// 45 units a second.
	/// </summary>
	void Awake(){
		
		_CarMovementValues._SpeedOfCar*=_CarMovementValues._MultiplierForSpeed;		
		_CarMovementValues._SpeedToChangeLane*=_CarMovementValues._MultiplierForSpeed;
		_CarMovementValues._SpeedWhileTakingTurn*=_CarMovementValues._MultiplierForSpeed;
		_CarMovementValues._SpeedToMoveInTurningDirection*=_CarMovementValues._MultiplierForSpeed;
		
	}
	
	// Use this for initialization
	void Start ()
	{
		_dataHandler = DataHandlerScript.instance;
		sGamehandler=GameHandler.instance;
		mPlayerCar=transform;
		mPlayerParent=transform.parent;
		// The car's local pose is stored so ReviveCarInTuTorial can undo the crash spin and rise.
		mCarLocalPosition=mPlayerCar.localPosition;
		mCarLocalRotation=mPlayerCar.localRotation;
		
		sTurnController=GetComponent<PlayerTurnController>();
		sLaneController=GetComponent<PlayerLaneController>();
		
		sGamehandler.GameStartEvent+=new GameHandler.GameEvents(GameStartEvent);
		
		mInputEvents.AssignController(this,_CarMovementValues._SwipeThreshold);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(sGamehandler._GameState==eGameState.Playing)
			ControllCar();
		
		// Crash animation: the car spins and rises at mSpeed, and mSpeed falls by 60 a second (1 a
		// frame at 60 frames a second), so after 0.3 s the motion reverses and the car drops.
		if( _carCollision ){

			Debug.Log("Car Booooom");

			mPlayerCar.Rotate( Vector3.left * 1000.0f * Time.smoothDeltaTime );
			mPlayerCar.Translate( Vector3.up * mSpeed * Time.smoothDeltaTime,Space.Self ); 
			mSpeed -= 60f * Time.deltaTime;
		}
	}
	
	public float fallSpeed = 8f;
	public float spinSpeed = 10000f;
	
	float mSpeed = 18f;
	Vector3 mCarLocalPosition;
	Quaternion mCarLocalRotation;
	
	private DataHandlerScript _dataHandler;
	public PlayerPowerUpHandler _PlayerPowerUpHandler;
	public GameDataHandler _GameDataHandler;
	
	bool _carCollision;
	/// <summary>
	/// A traffic hit shows _rendrerCamera for 1.9 s before OffCamera hides it. A tutorial trigger
	/// is deactivated, so it fires only once.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
		if (other.CompareTag ("AiCar")) {
			_rendrerCamera.SetActive(true);
			Invoke ("OffCamera" , 1.9f);
			
			GameSoundsScript.instance.CarBlast();
			CollidedWithCar(other.transform);
		}
		else if (other.CompareTag ("Tutorial")) {
			other.gameObject.SetActive (false);

			TutorialHandler.instance.TriggeredTutorial (other.transform);
		}
	}
	
	/// <summary>
	/// While the car is inside a junction, it records that junction. A turn queued by
	/// CheckAndUpdateInputForJunctions is applied on the first physics step inside, then cleared.
	/// </summary>
	void OnTriggerStay(Collider other){
		
		if(other.CompareTag("Junction")){
			
			_CarPositionType=eCarPositionType.InJunction;
			
			_CurrentJunctionHandler=other.GetComponent<JunctionHandler>();
			
			if(mIsInputTaken){
				mIsInputTaken=false;
				ChangeCarDirection(mTargetMovementType);				
			}
			
		}
	}
	
	/// <summary>
	/// Drops any queued turn so it cannot carry over to the next junction. It also re-enables the
	/// turn that ChangeCarDirection or ReverseCarDirection disabled, so the junction works again on
	/// a later pass.
	/// </summary>
	void OnTriggerExit(Collider other){
		
		if(other.CompareTag("Junction")){
			
			mIsInputTaken=false;
			_CarPositionType=eCarPositionType.OnPath;
			
			if(_CurrentJunctionHandler!=null)
				_CurrentJunctionHandler._IsJunctionTurnEnabled=true;
			
			_CurrentJunctionHandler=null;
		}
		
	}
	
	/// <summary>
	/// In god mode the traffic car is destroyed, 10 coins go to the total, current and run counts,
	/// and TimeScale1 restores normal time 0.8 s later. Otherwise the crash animation starts and
	/// the run ends.
	/// </summary>
	void CollidedWithCar(Transform AiCar){
		
		if( _PlayerPowerUpHandler._bIsInGodMode ){
			
			Ai_Car sAi_Car = AiCar.GetComponent<Ai_Car>();
			sAi_Car.OnDestroyCall();
			
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first such kill stores 1.
			PlayerPrefs.SetInt("AICarDestroyedinGodMode", PlayerPrefs.GetInt("AICarDestroyedinGodMode") + 1);
			
			_dataHandler.SetTotalCoins (_dataHandler.GetTotalCoins () + 10);
			_dataHandler.SetCurrentCoins (_dataHandler.GetCurrentCoins () + 10);
			
			_GameDataHandler.LootedCoin (10);

			Instantiate( _PlayerPowerUpHandler._gParticleForGodModeCollision , AiCar.transform.position , Quaternion.identity );

			Invoke ("TimeScale1" , 0.8f);
			
		}
		else{
			
			Debug.Log("Car Collision Boooom");
			
			_carCollision = true;
			GameOverEvent(AiCar);
		}
	}
	void TimeScale1(){

		Time.timeScale = 1;
	}
	
	void CarBlastEffect(){
		
	}
	
	/// <summary>
	/// Returning early during a turn means swipes made mid-turn are neither read nor queued.
	/// </summary>
	void ControllCar(){
		
		if(_CarMovementState==eCarMovementState.TakingTurn)
			return;
		
		CheckInput();
		MoveCar();
	}
	
	bool mIsInputTaken=false;
	eCarMovementType mTargetMovementType;
	
	/// <summary>
	/// The else-if order gives a press frame only MouseButtonDown. On the release frame
	/// GetMouseButton is false, so MouseButtomUp is reached.
	/// </summary>
	void CheckInput(){
		
		if(Input.GetMouseButtonDown(0))
			mInputEvents.MouseButtonDown(Input.mousePosition);
		else if(Input.GetMouseButton(0))
			mInputEvents.MouseButtonSwiping(Input.mousePosition);
		else if(Input.GetMouseButtonUp(0))
			mInputEvents.MouseButtomUp(Input.mousePosition);
		
	}
	
	public void SetLaneOffset(Vector3 mLaneOff){
		mLaneOffset=mLaneOff;
	}
	
	/// <summary>
	/// Lane1 is requested before mLaneOffset is read. The lane sets x on vertical headings and z on
	/// horizontal ones, while the other axis and the height keep the parent's current values.
	/// </summary>
	void SetInitialPosition(){
		
		sLaneController.ChangeLaneOfCar(eLaneState.Lane1);
		
		if(_CarMovementType==eCarMovementType.MovingUp || _CarMovementType==eCarMovementType.MovingDown){
			mPlayerCalcPos.x=mLaneOffset.x;
			mPlayerCalcPos.z=mPlayerParent.position.z;
		}else{			
			mPlayerCalcPos.x=mPlayerParent.position.x;
			mPlayerCalcPos.z=mLaneOffset.z;
		}
		
		mPlayerCalcPos.y=mPlayerParent.position.y;
		mPlayerParent.position=mPlayerCalcPos;
	}
	
	Vector3 mPlayerCalcPos=new Vector3();
	
	/// <summary>
	/// Resyncs the cached position with where the turn left the parent, then lets ControllCar drive
	/// again.
	/// </summary>
	public void ResetCarMovementAfterTurn(){
		
		mPlayerCalcPos=mPlayerParent.position;		
		
		_CarMovementState=eCarMovementState.ForwardMovement;
	}
	
	RaycastHit mForwardHit;
	/// <summary>
	/// Casts along the car's forward on _DetectableLayers up to _CheckingDistance. With no hit the
	/// parent advances speed times frame time in world space; at 30 units a second and 60 fps, that
	/// is 0.5 units a frame.
	/// </summary>
	void MoveCar(){
		
		if (Physics.Raycast(_CarMovementValues._RayCheckingObj.position,mPlayerCar.forward, out mForwardHit, _CarMovementValues._CheckingDistance ,_CarMovementValues._DetectableLayers)){			
		}
		
		if(mForwardHit.transform!=null){
			
			if(_CarMovementValues._IsCollisionDetected){
				GameOverEvent(mForwardHit.transform);
			}
			
		}else{
			mPlayerParent.Translate(mPlayerParent.forward * _CarMovementValues._SpeedOfCar * Time.deltaTime , Space.World);
		}
		
	}
	
	void GameStartEvent(){
		
		SetInitialPosition();
		
		for(int i=0;i<_Tyres.Length;i++){
			_Tyres[i].GetComponent<CRotate>().enabled=true;
		}
		
		_ParticleAtMovement.SetActive(true);
	}
	
	/// <summary>
	/// Once the state is GameOver this does nothing. Disabling the hit collider stops it from
	/// triggering again during the 0.5 s before DelayGOver.
	/// </summary>
	void GameOverEvent(Transform collidedOBj ){

		if (sGamehandler._GameState == eGameState.GameOver) {
			return;	
		}

		collidedOBj.GetComponent<Collider>().enabled=false;

		Invoke ("DelayGOver", 0.5f);

	}
	
	/// <summary>
	/// The collision particle is skipped in tutorial mode. Hiding the parent removes the car from
	/// play before the GUI shows game over.
	/// </summary>
	void DelayGOver(){
		
		if(!sGamehandler._IsTutorialMode)
			Instantiate(_ParticleAtCollision,transform.position,Quaternion.identity);
		
		mPlayerParent.gameObject.SetActive(false);
		
		_ParticleAtMovement.SetActive(false);
  
		GuiHandler.instance.GameOverEvent();
	}
	
	void OffCamera(){
		_rendrerCamera.SetActive(false);
	}
	public GameObject _rendrerCamera;		
	
	/// <summary>
	/// A swipe perpendicular to the heading goes to CarActionDependingOnSwipe. A swipe opposite the
	/// heading reverses the car, and one along the heading does nothing. In tutorial mode, each
	/// swipe direction is also gated by its GameHandler flag. For example, a SwipedRight while
	/// MovingLeft snaps the parent to yaw 90.
	/// </summary>
	public void ActionAccordingToSwipe(){
		
		switch(_SwipeResult){
			
		case eSwipeResultType.SwipedRight:
			
			switch(_CarMovementType){
				
			case eCarMovementType.MovingUp:
			case eCarMovementType.MovingDown:
				
				if(sGamehandler._IsTutorialMode){					
					if(!sGamehandler._IsRightTurnEnabled)
						return;
				}
				
				CarActionDependingOnSwipe(eCarMovementType.MovingRight);
				
				break;
				
			case eCarMovementType.MovingLeft:
				
				if(sGamehandler._IsTutorialMode){					
					if(!sGamehandler._IsRightTurnEnabled)
						return;
				}
				
				ReverseCarDirection(eCarMovementType.MovingRight);
				
				break;
			}
			
			break;
			
		case eSwipeResultType.SwipedLeft:
			
			switch(_CarMovementType){
				
			case eCarMovementType.MovingUp:
			case eCarMovementType.MovingDown:
				
				if(sGamehandler._IsTutorialMode){					
					if(!sGamehandler._IsLeftTurnEnabled)
						return;
				}
				
				CarActionDependingOnSwipe(eCarMovementType.MovingLeft);
				
				break;
				
			case eCarMovementType.MovingRight:
				
				if(sGamehandler._IsTutorialMode){					
					if(!sGamehandler._IsLeftTurnEnabled)
						return;
				}
			
				ReverseCarDirection(eCarMovementType.MovingLeft);
				
				break;
			}
			
			break;
			
		case eSwipeResultType.SwipedUp:
			
			switch(_CarMovementType){
				
			case eCarMovementType.MovingRight:
			case eCarMovementType.MovingLeft:
				
				if(sGamehandler._IsTutorialMode){					
					if(!sGamehandler._IsUpTurnEnabled)
						return;
				}
				
				CarActionDependingOnSwipe(eCarMovementType.MovingUp);
				
				break;
				
			case eCarMovementType.MovingDown:
				
				if(sGamehandler._IsTutorialMode){					
					if(!sGamehandler._IsUpTurnEnabled)
						return;
				}
				
				ReverseCarDirection(eCarMovementType.MovingUp);
				
				break;
			}
			
			break;
			
		case eSwipeResultType.SwipedDown:
			
			switch(_CarMovementType){
				
			case eCarMovementType.MovingRight:
			case eCarMovementType.MovingLeft:
				
				if(sGamehandler._IsTutorialMode){					
					if(!sGamehandler._IsDownTurnEnabled)
						return;
				}
				
				CarActionDependingOnSwipe(eCarMovementType.MovingDown);
				
				break;
				
			case eCarMovementType.MovingUp:
				
				if(sGamehandler._IsTutorialMode){					
					if(!sGamehandler._IsDownTurnEnabled)
						return;
				}
				
				ReverseCarDirection(eCarMovementType.MovingDown);
				
				break;
			}
			
			break;
			
		}
		
	}
	
	/// <summary>
	/// Overwrites the shared mForwardHit. If the first thing within the short range is tagged
	/// Junction, the target is queued for OnTriggerStay and true is returned, so the caller skips
	/// the lane change.
	/// </summary>
	bool CheckAndUpdateInputForJunctions(eCarMovementType TargetType){
		
		if (Physics.Raycast(_CarMovementValues._RayCheckingObj.position,mPlayerCar.forward, out mForwardHit, _CarMovementValues._CheckingDistanceForJunction)){			
		}
		
		if(mForwardHit.transform!=null){
			
			if(mForwardHit.collider.CompareTag("Junction")){
				
				mTargetMovementType=TargetType;
				mIsInputTaken=true;
				
				return true;
			}
			
		}
		
		return false;
	}
	
	/// <summary>
	/// Inside an enabled junction the turn happens at once; otherwise the swipe may queue a turn or
	/// change lanes. In Lane1, a swipe toward the car's right is ignored (for example SwipedRight
	/// while MovingUp) and the opposite swipe moves to Lane2. Lane2 mirrors this.
	/// </summary>
	void CarActionDependingOnSwipe(eCarMovementType TargetType){
		
		if(_CarPositionType==eCarPositionType.InJunction && _CurrentJunctionHandler._IsJunctionTurnEnabled){
			
			ChangeCarDirection(TargetType);
		}
		else{
			
			if(CheckAndUpdateInputForJunctions(TargetType))
				return;
			
			if(_LaneState==eLaneState.Lane1){
				
				if( ( _CarMovementType==eCarMovementType.MovingUp && TargetType==eCarMovementType.MovingRight) ||
					( _CarMovementType==eCarMovementType.MovingDown && TargetType==eCarMovementType.MovingLeft) ||
					( _CarMovementType==eCarMovementType.MovingLeft && TargetType==eCarMovementType.MovingUp) ||
					( _CarMovementType==eCarMovementType.MovingRight && TargetType==eCarMovementType.MovingDown) ){
					return;
				}
				
				sLaneController.ChangeLaneOfCar(eLaneState.Lane2);
				
			}else{
				
				if( (  _CarMovementType==eCarMovementType.MovingUp && TargetType==eCarMovementType.MovingLeft) ||
					(  _CarMovementType==eCarMovementType.MovingDown && TargetType==eCarMovementType.MovingRight) ||
					(  _CarMovementType==eCarMovementType.MovingLeft && TargetType==eCarMovementType.MovingDown) ||
					(  _CarMovementType==eCarMovementType.MovingRight && TargetType==eCarMovementType.MovingUp) ){
					return;
				}
				
				sLaneController.ChangeLaneOfCar(eLaneState.Lane1);					
			}			
		}		
	}
	
	/// <summary>
	/// Each direction needs the junction's own flag. A refused direction returns before the
	/// junction is disabled, so another swipe may still turn there. A successful turn disables the
	/// junction until OnTriggerExit.
	/// </summary>
	void ChangeCarDirection(eCarMovementType TargetType){
		
		switch(TargetType){
			
		case eCarMovementType.MovingUp:			
			
			if(!_CurrentJunctionHandler._IsUpTurnEnabled)
				return;
			
			CarDirectionTo(_CurrentJunctionHandler._UpPath,eCarMovementType.MovingUp,new Vector3(0.0f,0.0f,0.0f));
			
			break;
			
		case eCarMovementType.MovingDown:			
			
			if(!_CurrentJunctionHandler._IsDownTurnEnabled)
				return;
			
			CarDirectionTo(_CurrentJunctionHandler._DownPath,eCarMovementType.MovingDown,new Vector3(0.0f,180.0f,0.0f));
			
			break;
			
		case eCarMovementType.MovingRight:
			
			if(!_CurrentJunctionHandler._IsRightTurnEnabled)
				return;
			
			CarDirectionTo(_CurrentJunctionHandler._RightPath,eCarMovementType.MovingRight,new Vector3(0.0f,90.0f,0.0f));
			
			break;
			
		case eCarMovementType.MovingLeft:
			
			if(!_CurrentJunctionHandler._IsLeftTurnEnabled)
				return;
			
			CarDirectionTo(_CurrentJunctionHandler._LeftPath,eCarMovementType.MovingLeft,new Vector3(0.0f,270.0f,0.0f));
			
			break;
			
		}
		
		_CurrentJunctionHandler._IsJunctionTurnEnabled=false;
	}
	
	/// <summary>
	/// Sets TakingTurn first so ControllCar goes idle. It then reapplies the current lane for the
	/// new path and hands the turn controller the lane offset, the current yaw and the target yaw;
	/// only targetRotation.y is used.
	/// </summary>
	void CarDirectionTo(PathHandler path,eCarMovementType cmt,Vector3 targetRotation){
		
		_CarMovementState=eCarMovementState.TakingTurn;			
		_CurrentPathHandler=path;			
		_CarMovementType=cmt;
		
		sLaneController.ChangeLaneOfCar(_LaneState);				
		sTurnController.StartTurningCar(mLaneOffset,mPlayerParent.eulerAngles.y,targetRotation.y);		
		
	}
	
	/// <summary>
	/// Snaps the parent's yaw instantly without entering TakingTurn, and uses up the junction's
	/// turn if the car is inside one.
	/// </summary>
	void ReverseCarDirection(eCarMovementType TargetType){
		
		if(_CarPositionType==eCarPositionType.InJunction)
			_CurrentJunctionHandler._IsJunctionTurnEnabled=false;
		
		_CarMovementType=TargetType;
		
		switch(TargetType){
			
		case eCarMovementType.MovingUp:			
			mPlayerParent.eulerAngles=new Vector3(0.0f,0.0f,0.0f);			
			break;
			
		case eCarMovementType.MovingDown:			
			mPlayerParent.eulerAngles=new Vector3(0.0f,180.0f,0.0f);			
			break;
			
		case eCarMovementType.MovingRight:			
			mPlayerParent.eulerAngles=new Vector3(0.0f,90.0f,0.0f);			
			break;
			
		case eCarMovementType.MovingLeft:			
			mPlayerParent.eulerAngles=new Vector3(0.0f,270.0f,0.0f);			
			break;
			
		}
	}
	
	/// <summary>
	/// Clears the junction, the turn state and the crash animation, then places the parent at the
	/// stored point and heading and shows the car again.
	/// </summary>
	public void ReviveCarInTuTorial(WavePointToRevive wp){
		
		_CurrentJunctionHandler=null;
		_CarMovementState=eCarMovementState.ForwardMovement;

		// A crash into traffic ends its spin and rise, and the car sits upright on its parent again.
		_carCollision=false;
		mSpeed=18f;
		mPlayerCar.localPosition=mCarLocalPosition;
		mPlayerCar.localRotation=mCarLocalRotation;

		mPlayerParent.position=wp._Position;
		mPlayerParent.eulerAngles=wp._DirAngle;
		_CarMovementType=wp._CarMocementType;
		
		mPlayerParent.gameObject.SetActive(true);

		_ParticleAtMovement.SetActive(true);
	}

	/// <summary>
	/// The position comes from reviveObj with its height forced to 0.75. The heading and movement
	/// type are copied from the car as it is now.
	/// </summary>
	public WavePointToRevive GetRevivePoint(Transform reviveObj){

		_CarPositionType=eCarPositionType.OnPath;	

		WavePointToRevive returningRevivePoint=new WavePointToRevive();
		returningRevivePoint._Position=reviveObj.position;
		returningRevivePoint._Position.y = 0.75f;
		returningRevivePoint._DirAngle=mPlayerParent.eulerAngles;
		returningRevivePoint._CarMocementType=_CarMovementType;		
		
		return returningRevivePoint;
	}

}
