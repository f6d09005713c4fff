/*
 * Spawns follow AIs near the player as game time passes. A coroutine wakes every 7 seconds and
 * sets the wanted count from the game timer. If fewer follow AIs are alive, it sphere-casts toward
 * the player's left for junctions. It picks one at random and creates a follow AI there, heading
 * along the junction's first enabled turn.
 */
using UnityEngine;
using System.Collections ;
using System.Collections.Generic ;

public class Ai_Generator : MonoBehaviour {

	public GameDataHandler sGameDataHandler;
	private AiHandler sAiHandler ;
	private int mGameTimer;
	private GameObject mFollowAi;
	private JunctionHandler mCreatedJunction;
	[SerializeField]
	private List<Transform> _JunctionsAroundPlayer ;
	[SerializeField]
	private LayerMask mJunctionLayer;
	private float mDistanceFromCar;
	private RaycastHit[] mHitInfo;
	private Transform mHitTransformRef;
	private int mNeededFollowAiCount = 1;
	private Vector3 mCarPosition = new Vector3(0 , 0 , 0);
	private Vector3 mCarDirection = new Vector3(0 , 0 , 0);
	// Use this for initialization
	void Start () {
		sAiHandler = AiHandler.instance ;
		StartCoroutine( CustomUpdate() ) ;
	}
	private void CheckTheTimer()
	{
		mGameTimer = sGameDataHandler.GetGameTimer;
		// Example: timer 25 gives 3. Below 5 or at 80 and above, the previous value stays (1 at
		// the start, 7 after 80).
		if(mGameTimer >= 5 && mGameTimer < 20)
		{
			mNeededFollowAiCount = 2;
		}
		else if(mGameTimer >= 20 && mGameTimer < 40)
		{
			mNeededFollowAiCount = 3;
		}
        else if (mGameTimer >= 40 && mGameTimer < 60)
        {
            mNeededFollowAiCount = 5;
        }
        else if (mGameTimer >= 60 && mGameTimer < 80)
        {
            mNeededFollowAiCount = 7;
        }

	}
	private IEnumerator CustomUpdate()
	{
		// Starts a fresh copy of itself after each pass, so the check repeats every 7 seconds.
		yield return new WaitForSeconds(7f);
		CheckTheTimer();
		if(sAiHandler._FollowAiCount < mNeededFollowAiCount)
		{
			CheckJunctionsToCreate();
		}
		StartCoroutine( CustomUpdate() ) ;
	}
	public void CreateAiCars () {

		if(_JunctionsAroundPlayer.Count == 0)
		{
			return;
		}
		CheckForFollowAiCreation(_JunctionsAroundPlayer[Random.Range(0 , _JunctionsAroundPlayer.Count)]);
	}
	private void CheckForFollowAiCreation(Transform junction)
	{
		// AiHandler's cap _NoOfFollowAi also applies, so a wanted count above it has no effect. At
		// most one follow AI is created per pass.
		mFollowAi = sAiHandler.CreateFollowAI();
		if(mFollowAi == null)
		{
			return;
		}
		WayPoint mPointInfo = new WayPoint();
		mPointInfo._WayPoint = junction;
        mCreatedJunction = junction.GetComponent<JunctionHandler>();
		// Turns are tried in this order: right, left, up, down.
		if(mCreatedJunction._IsRightTurnEnabled)
		{
			
			mPointInfo._TurnToTake = eTurnToTake.IsRight;
		}
		else if(mCreatedJunction._IsLeftTurnEnabled)
		{
			mPointInfo._TurnToTake = eTurnToTake.IsLeft;
		}
		else if(mCreatedJunction._IsUpTurnEnabled)
		{
			mPointInfo._TurnToTake = eTurnToTake.IsUp;
		}
		else if(mCreatedJunction._IsDownTurnEnabled)
		{
			mPointInfo._TurnToTake = eTurnToTake.IsDown;
		}
        mFollowAi.GetComponent<Ai_Car>().SetInitialPositionAndDir(mPointInfo , mCreatedJunction._CurrentSegment) ;
	}

	private void CheckJunctionsToCreate()
	{
		_JunctionsAroundPlayer = new List<Transform>();
		mCarPosition = PlayerCarController.instance.transform.position ;
		mCarDirection = -PlayerCarController.instance.transform.right ;
		// The cast has a radius of 13 and a length of 15. Hits within 13 units of the player's
		// centre are then dropped, keeping only junctions farther away.
		mHitInfo = Physics.SphereCastAll(mCarPosition , 13f , mCarDirection , 15f , mJunctionLayer , QueryTriggerInteraction.Collide);
		for(int i = 0 ; i < mHitInfo.Length; i++)
		{
			mHitTransformRef = mHitInfo[i].transform;
			mDistanceFromCar = (mHitTransformRef .position -  mCarPosition).magnitude ;
			if(mDistanceFromCar > 13f)
			{
				_JunctionsAroundPlayer.Add(mHitInfo[i].transform);
			}
		}
		CreateAiCars () ;
	}
}
