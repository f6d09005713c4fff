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

	void TurnTo(eTurnToTake pTurn)
	{
		_CaTurnType = pTurn;
		switch (pTurn)
		{
		case eTurnToTake.IsUp:
			_CarMovementType = eCarMovementType.MovingUp;
			mCarTransform.eulerAngles = new Vector3(0, 0, 0);
			break;
		case eTurnToTake.IsDown:
			_CarMovementType = eCarMovementType.MovingDown;
			mCarTransform.eulerAngles = new Vector3(0, 180, 0);
			break;
		case eTurnToTake.IsRight:
			_CarMovementType = eCarMovementType.MovingRight;
			mCarTransform.eulerAngles = new Vector3(0, 90, 0);
			break;
		case eTurnToTake.IsLeft:
			_CarMovementType = eCarMovementType.MovingLeft;
			mCarTransform.eulerAngles = new Vector3(0, 270, 0);
			break;
		}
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

	/// <summary>
	/// Blows up and leaves AiHandler through DestroyFollowAI, so its follow-car count stays right.
	/// </summary>
	public override void OnDestroyCall()
	{
		base.OnDestroyCall();
		AiHandler.instance.SpeedUp -= SpeedUpEvent;
		AiHandler.instance.SpeedDown -= SpeedDownEvent;
		AiHandler.instance.EnemyFreez -= EnemyFreezEvent;
		AiHandler.instance.Normal -= NormalEvent;
		_AiCarState = eAiCarState.Destroying;
		Instantiate(_ParticleAtCollision, transform.position, Quaternion.identity);
		AiHandler.instance.DestroyFollowAI(gameObject);
	}
}
