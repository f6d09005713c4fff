using UnityEngine;

/// <summary>
/// A car that chases the player: placed on a junction, it drives forward, and at each junction it
/// reaches it takes the enabled exit that leads toward the player's car.
/// </summary>
public class Ai_FollowCarHandler : Ai_Car
{
	public GameObject _ParticleAtCollision;
	private Transform mCarTransform;
	private Transform mLastJunction;
	private static readonly float[] mHeadings = { 0, 180, 270, 90 };

	void Start()
	{
		Init();
	}

	public override void Init()
	{
		base.Init();
		AiHandler.instance.SpeedUp += SpeedUpEvent;
		AiHandler.instance.SpeedDown += SpeedDownEvent;
		AiHandler.instance.EnemyFreez += EnemyFreezEvent;
		AiHandler.instance.Normal += NormalEvent;
	}

	public override void SetInitialPositionAndDir(WayPoint point, SegmentHandler mSegment)
	{
		mCarTransform = transform;
		_CurrentSegment = mSegment;
		mLastJunction = point._WayPoint;
		mCarTransform.position = new Vector3(point._WayPoint.position.x, mCarTransform.position.y, point._WayPoint.position.z);
		TurnTo(point._TurnToTake);
		_AiCarState = eAiCarState.Moving;
	}

	void Update()
	{
		if (_AiCarState == eAiCarState.Moving)
		{
			mCarTransform.Translate(mCarTransform.forward * _CarMovementValues._SpeedOfCar * Time.deltaTime, Space.World);
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (!other.CompareTag("Junction") || other.transform == mLastJunction)
		{
			return;
		}
		// The turn is taken once the car has reached the junction's centre.
		if (Vector3.Dot(other.transform.position - mCarTransform.position, mCarTransform.forward) > 0.0f)
		{
			return;
		}
		mLastJunction = other.transform;
		mCarTransform.position = new Vector3(mLastJunction.position.x, mCarTransform.position.y, mLastJunction.position.z);
		TurnTo(ExitTowardPlayer(other.GetComponent<JunctionHandler>()));
	}

	/// <summary>
	/// Of the enabled exits, the one that gains most toward the player; up, down, left and right are
	/// +z, -z, -x and +x.
	/// </summary>
	eTurnToTake ExitTowardPlayer(JunctionHandler pJunction)
	{
		Vector3 vToPlayer = PlayerCarController.instance.transform.position - pJunction.transform.position;
		float[] vGains = { vToPlayer.z, -vToPlayer.z, -vToPlayer.x, vToPlayer.x };
		bool[] vEnabled = { pJunction._IsUpTurnEnabled, pJunction._IsDownTurnEnabled, pJunction._IsLeftTurnEnabled, pJunction._IsRightTurnEnabled };
		eTurnToTake vExit = _CaTurnType;
		float vBestGain = float.MinValue;
		for (int i = 0; i < vGains.Length; i++)
		{
			if (vEnabled[i] && vGains[i] > vBestGain)
			{
				vExit = (eTurnToTake)i;
				vBestGain = vGains[i];
			}
		}
		return vExit;
	}

	/// <summary>
	/// eTurnToTake and eCarMovementType list the directions in the same order: up, down, left, right.
	/// </summary>
	void TurnTo(eTurnToTake pTurn)
	{
		_CaTurnType = pTurn;
		_CarMovementType = (eCarMovementType)pTurn;
		mCarTransform.eulerAngles = new Vector3(0, mHeadings[(int)pTurn], 0);
	}

	void SpeedUpEvent()
	{
		_CarMovementValues._SpeedOfCar = 6;
	}

	void SpeedDownEvent()
	{
		_CarMovementValues._SpeedOfCar = 1;
	}

	void EnemyFreezEvent()
	{
		_CarMovementValues._SpeedOfCar = 0;
	}

	void NormalEvent()
	{
		_CarMovementValues._SpeedOfCar = 3;
	}

	public override void OnDestroyCall()
	{
		Instantiate(_ParticleAtCollision, transform.position, Quaternion.identity);
		Leave();
	}

	/// <summary>
	/// Drops its AiHandler subscriptions and leaves through DestroyFollowAI, so the follow-car count
	/// stays right: when it blows up, or when the pattern it started on goes.
	/// </summary>
	public void Leave()
	{
		base.OnDestroyCall();
		AiHandler.instance.SpeedUp -= SpeedUpEvent;
		AiHandler.instance.SpeedDown -= SpeedDownEvent;
		AiHandler.instance.EnemyFreez -= EnemyFreezEvent;
		AiHandler.instance.Normal -= NormalEvent;
		_AiCarState = eAiCarState.Destroying;
		AiHandler.instance.DestroyFollowAI(gameObject);
	}
}
