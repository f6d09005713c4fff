/*
 * Drives an AI car along a list of waypoints. SetWayPoints sets the first target and heading. Each
 * time the car's trigger overlaps the target, ChangeWayPoint aims at the next waypoint and turns
 * the car according to the waypoint it just reached. A turn is either animated through a
 * CActionSet or, when the car is off screen, snapped in one step. Update moves the car forward
 * while it is Moving and sets its speed from the player's active power-ups. The destroy event
 * makes the car tumble, then replaces it with a particle effect.
 */
using UnityEngine;
using System.Collections.Generic ;
using TorlaDex.CAction;
	
public class Ai_CarHandler : Ai_Car
{
	[SerializeField]
    private Renderer mCarRenderer;
	/// <summary>
	/// Index of the waypoint being approached; the turn comes from the entry before it.
	/// </summary>
	private int mWayPointIndex;
	private Transform mTargetWayPointToReach;
	private Transform mCarTransform ;
	public List<WayPoint> _WayPoints= new List<WayPoint>();
	private Transform mDestinationPosition;
    private Vector3 mTargetPosAfterTurn = new Vector3(0 , 0 , 0) ;
    private bool CarCollision;
    private float mSpeed = 25f;
    public GameObject _ParticleAtCollision;
    private Vector3 mTargetRotationAfterTurn = new Vector3(0 , 0 , 0) ;
	private Vector3 mTargetPos;
	private Vector3 mTargetRot;
	private float mTimetoTurn ;
	private CActionSet mTurnActionSet = null ;
	// Use this for initialization
    void Start()
    {
        base.Init();
        CarCollision = false;
       
        mCarTransform = transform;
    }

	/// <summary>
	/// Must run before the car moves: it fills mCarTransform, which Start may not have set yet. An
	/// empty list throws at _WayPoints[0].
	/// </summary>
	public void SetWayPoints(List<WayPoint> _way , eTurnToTake _InitialTurn , Transform finalPos)
	{
        mCarTransform = transform;
		_WayPoints = new List<WayPoint>();
		for(int i = 0 ; i < _way.Count ; i++)
		{
			_WayPoints.Add(_way[i]);
		}
		mTargetWayPointToReach = _WayPoints[0]._WayPoint;
		switch (_InitialTurn)
		{
		case eTurnToTake.IsUp:
			_CarMovementType = eCarMovementType.MovingUp ;
			mCarTransform.eulerAngles = new Vector3(0 , 0 , 0);
			break;
		case eTurnToTake.IsDown:
			_CarMovementType = eCarMovementType.MovingDown ;
			mCarTransform.eulerAngles = new Vector3(0 , 180 , 0) ;
			break;
		case eTurnToTake.IsRight:
			_CarMovementType = eCarMovementType.MovingRight ;
			mCarTransform.eulerAngles = new Vector3(0 , 90 , 0) ;
			break;
		case eTurnToTake.IsLeft:
			_CarMovementType = eCarMovementType.MovingLeft ;
			mCarTransform.eulerAngles = new Vector3(0 , 270 , 0);
			break;
		}
		mDestinationPosition = finalPos;
	}

	/// <summary>
	/// Reaching the last waypoint sends the car to DestroyCall, which restarts the path.
	/// </summary>
	private void ChangeWayPoint()
	{
	
		mWayPointIndex++;
		
		if(mWayPointIndex >= _WayPoints.Count)
		{
			ChangeToDestroyingPoint() ;
			return;
		}

		mTargetWayPointToReach = _WayPoints[mWayPointIndex]._WayPoint;
		// The target lies one unit past the car, lined up with the reached waypoint. Example: a
		// car at (10,0,5) reaches a waypoint at z=7 marked IsRight, so the target is (11,0,7) with
		// a yaw of 90.
		switch (_WayPoints[mWayPointIndex - 1]._TurnToTake)
		{
		case eTurnToTake.IsUp:
			mTargetPos.Set( _WayPoints[mWayPointIndex - 1]._WayPoint.position.x ,mCarTransform.position.y , mCarTransform.position.z + 1f ) ;
			mTargetRot.Set( 0f , 0f , 0f );
			break;
		case eTurnToTake.IsDown:
			mTargetPos.Set(_WayPoints[mWayPointIndex - 1]._WayPoint.position.x , mCarTransform.position.y , mCarTransform.position.z - 1f) ;
			mTargetRot.Set(0f , 180f , 0f) ;
			break;
		case eTurnToTake.IsRight:
			mTargetPos.Set( mCarTransform.position.x + 1f , mCarTransform.position.y , _WayPoints[mWayPointIndex - 1]._WayPoint.position.z);
			mTargetRot.Set( 0f , 90f , 0f);
			break;
		case eTurnToTake.IsLeft:
			mTargetPos.Set( mCarTransform.position.x - 1f , mCarTransform.position.y , _WayPoints[mWayPointIndex - 1]._WayPoint.position.z);
			mTargetRot.Set( 0f , 270f , 0f) ;
			break;
		}
		SetTargetPositionAndRotation(mTargetPos , mTargetRot , _WayPoints[mWayPointIndex - 1]._TurnToTake) ;
		DecideTurn() ;
        	}

	private void SetTargetPositionAndRotation(Vector3 pTargetPos , Vector3 pTargetRot , eTurnToTake TurnToTake)
	{
		mTargetPosAfterTurn = pTargetPos;
		mTargetRotationAfterTurn = pTargetRot;
        _CaTurnType = TurnToTake;
        // Keeps the gap between the start and target yaw at 90 degrees. Facing up (0) and turning
        // left targets -90, not 270. Facing left (270) and turning up targets 360, not 0.
        if (_CaTurnType == eTurnToTake.IsLeft)
        {
            if (_CarMovementType == eCarMovementType.MovingUp)
            {
                mTargetRotationAfterTurn.y -= 360;
            }
        }
        if (_CaTurnType == eTurnToTake.IsUp)
        {
            if (_CarMovementType == eCarMovementType.MovingLeft)
            {
                mTargetRotationAfterTurn.y = 360;
            }
        }
	}
	/// <summary>
	/// A turn in the direction the car already faces needs no animation: the car stays Moving.
	/// Otherwise it turns.
	/// </summary>
	private void DecideTurn()
	{
		_AiCarState = eAiCarState.Turning;
		switch (_CaTurnType)
		{
		case eTurnToTake.IsUp:
			if(_CarMovementType == eCarMovementType.MovingUp)
			{
				_AiCarState = eAiCarState.Moving;
			}
			break;
		case eTurnToTake.IsDown:
			if(_CarMovementType == eCarMovementType.MovingDown)
			{
				_AiCarState = eAiCarState.Moving;
			}
			break;
		case eTurnToTake.IsLeft:
			if(_CarMovementType == eCarMovementType.MovingLeft)
			{
				_AiCarState = eAiCarState.Moving;
			}
			break;
		case eTurnToTake.IsRight:
			if(_CarMovementType == eCarMovementType.MovingRight)
			{
				_AiCarState = eAiCarState.Moving;
			}
			break;
		}
		if(_AiCarState == eAiCarState.Turning)
		{
			StartTurningCar();
		}
	}
	void Update () {
		switch (_AiCarState)
		{
		// Created falls through to Moving, so a new car drives at once. Turning and Destroying do
		// no translation here.
		case eAiCarState.Created:

		case eAiCarState.Moving:

			mCarTransform.Translate(mCarTransform.forward * _CarMovementValues._SpeedOfCar * Time.deltaTime, Space.World);
			break;


		}
        //Collision physics
        if (CarCollision == true)
        {
            // Tumble after a hit: fast spin plus upward push that weakens by 60 a second (1 a frame
            // at 60 frames a second) and goes negative, pulling the car down.
            mCarTransform.Rotate(Vector3.left * 50000 * Time.smoothDeltaTime);
            mCarTransform.Translate(Vector3.up * mSpeed * Time.smoothDeltaTime, Space.World);
            mSpeed -= 60f * Time.deltaTime;
        }

        // Sets the speed for the next frame. Freeze wins over slow, and slow wins over fast: 0, 1,
        // 6, otherwise 3.
        if (PlayerPowerUpHandler.instance.FreezePwrActive)
		{
			_CarMovementValues._SpeedOfCar = 0 ;
		}
		else if (PlayerPowerUpHandler.instance.SpeedDwnPwrActive)
		{
			_CarMovementValues._SpeedOfCar = 1;
		}
		else if (PlayerPowerUpHandler.instance.SpeedUpPwrActive)
		{
			_CarMovementValues._SpeedOfCar = 6;
		}
		else
		{
			_CarMovementValues._SpeedOfCar = 3;
		}
	}

	/// <summary>
	/// Fires on every physics step while the colliders overlap. Once ChangeWayPoint moves the
	/// target on, the same waypoint no longer matches.
	/// </summary>
	void OnTriggerStay(Collider other)
	{

		if(other.transform == mTargetWayPointToReach)
		{
			ChangeWayPoint();
		}
	}

	private void ChangeToDestroyingPoint()
	{
		_AiCarState = eAiCarState.Destroying;
		mTargetWayPointToReach = mDestinationPosition ;
		DestroyCall();
	}

	private void  DestroyCall (){
		// Restarts the path from index 0 via ChangeWayPoint, which moves to index 1, so the car
		// loops its waypoints instead of stopping. A path of one waypoint has no index 1: its car
		// drives straight on toward the destination.
		mWayPointIndex = 0 ;
		_AiCarState = eAiCarState.Moving ;
		if (_WayPoints.Count > 1)
			ChangeWayPoint() ;
	}


	public override void OnDestroyCall ()
	{
		base.OnDestroyCall ();
        CarCollision = true;

        // This slows the whole game, and nothing here restores it. Invoke runs on scaled time, so
        // the 0.2 second wait lasts 0.5 real seconds at 0.4.
        Time.timeScale = 0.4f;

		_AiCarState = eAiCarState.Destroying;
		if(mTurnActionSet != null)
		{
			Destroy(mTurnActionSet.gameObject) ;
			mTurnActionSet = null ;
		}
        Invoke("DestroyyCar", 0.2f);
        
	}

    private void DestroyyCar()
    {
        CarCollision = false;
        Debug.Log("Blast Particle effect");

        Instantiate(_ParticleAtCollision , transform.position , Quaternion.identity);
        Destroy(gameObject);
    }

	private void StartTurningCar()
	{
        // isVisible is true while any camera renders the car. An unseen car skips the animation.
        if (this.mCarRenderer.isVisible)
        {
            if (mTurnActionSet != null)
            {
                Destroy(mTurnActionSet.gameObject) ;
                mTurnActionSet = null ;
            }
            // The turn lasts 1.5 divided by the turn speed: a turn speed of 3 gives 0.5 seconds.
            // Move and rotate run together, eased by _TurningCurve.
            mTimetoTurn = 1.5f/ _CarMovementValues._SpeedWhileTakingTurn;

            CMoveTo  mMove = CMoveTo.MoveGlobal( mCarTransform , mTargetPosAfterTurn  , mTimetoTurn );
            CRotateFromTo  mRotate = CRotateFromTo.Rotate( mCarTransform ,   mCarTransform.eulerAngles ,  mTargetRotationAfterTurn ,  mTimetoTurn );
            CSpawnAction  mSpawn   = CSpawnAction.SpawnWithActions(mMove ,  mRotate);
            CEaseWRTCurve  mEase    = CEaseWRTCurve.EaseWith(mSpawn ,  _TurningCurve);
            mTurnActionSet = CActionSet.CreateAndRunWithMainAction( mEase ,  AfterTurnCallBack , eActionUpdateMode.Update_FPSDependant ) ;
        }
        else
        {
            // Places the car at the turn's end state at once, then finishes through the same
            // callback.
            mCarTransform.position = mTargetPosAfterTurn;
            mCarTransform.eulerAngles = mTargetRotationAfterTurn;
            AfterTurnCallBack();
        }
        
	}

    private void AfterTurnCallBack()
    {
       StopTurning();
    }

	/// <summary>
	/// Sets the heading to the turn taken, resumes Moving, and removes the finished action set.
	/// </summary>
	private void StopTurning()
	{

        
		switch (_CaTurnType)
		{
		case eTurnToTake.IsUp:
			_CarMovementType = eCarMovementType.MovingUp ;
			break;
		case eTurnToTake.IsDown:
			_CarMovementType = eCarMovementType.MovingDown ;
			break;
		case eTurnToTake.IsRight:
			_CarMovementType = eCarMovementType.MovingRight ;
			break;
		case eTurnToTake.IsLeft:
			_CarMovementType = eCarMovementType.MovingLeft ;
			break;
		}
		_AiCarState = eAiCarState.Moving;
		
		if(mTurnActionSet != null)
		{
			Destroy(mTurnActionSet.gameObject) ;
			mTurnActionSet = null ;
		}

	}
}
