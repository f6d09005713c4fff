/*
 * Moves the player car between two lanes. ChangeLaneOfCar takes the lane offset from the current
 * path handler and hands it, with the target lane state, to PlayerCarController. Update1, unless
 * single-lane, steps the car's local x toward 0.25 or -0.25 by up to mSpeedToChangeLane per call.
 */
using UnityEngine;

public class PlayerLaneController : MonoBehaviour
{
	PlayerCarController sPlayerCarController;
	Transform mPlayerCar;

	Vector3 mLaneOffset = new Vector3(0, 0, 0);	
	Vector3 mCalcLocalPosition = new Vector3(0, 0, 0);	

	float mSpeedToChangeLane;

	float mLane1XPosition = 0.25f;
	float mLane2XPosition = -0.25f;

	public bool _IsSingleLane = true;

	void Start ()
	{
		sPlayerCarController = GetComponent<PlayerCarController>();		
		mPlayerCar = this.transform;
		// Starting from the car's own local position keeps its y and z, since only x is rewritten
		// below.
		mCalcLocalPosition = mPlayerCar.localPosition;
		mSpeedToChangeLane = sPlayerCarController._CarMovementValues._SpeedToChangeLane;
	}

	public void ChangeLaneOfCar(eLaneState TargetState)
	{
		mLaneOffset.Set(sPlayerCarController._CurrentPathHandler._LaneXPosition(), 0, sPlayerCarController._CurrentPathHandler._LaneZPosition());
		sPlayerCarController._LaneState = TargetState;
		sPlayerCarController.SetLaneOffset(mLaneOffset);		
	}

	void Update1 ()
	{	
		if (_IsSingleLane)
		{
			return;
		}

		switch(sPlayerCarController._LaneState)
		{		
			case eLaneState.Lane1:
				mCalcLocalPosition.x = Mathf.MoveTowards(mCalcLocalPosition.x, mLane1XPosition, mSpeedToChangeLane);	
				break;

			case eLaneState.Lane2:
				mCalcLocalPosition.x = Mathf.MoveTowards(mCalcLocalPosition.x, mLane2XPosition, mSpeedToChangeLane);
				break;
		}

		mPlayerCar.localPosition = mCalcLocalPosition;
	}	
}
