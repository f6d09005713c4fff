/*
 * Steers the car's parent round a corner. StartTurningCar records the start position, the
 * destination and the start and target yaw, then enables the component. Each frame, TurnVehicle
 * closes the gap to the destination along one axis, carries the car along its travel direction,
 * and sets the yaw in proportion to how much of that gap is covered. When that axis reaches the
 * destination, the car is snapped onto it, the component disables itself and
 * PlayerCarController.ResetCarMovementAfterTurn is called.
 */
using UnityEngine;

public class PlayerTurnController : MonoBehaviour
{
    bool mIsTurning = false;

    Vector3 mCalcAngles = new Vector3(0, 0, 0);
    Vector3 mCurrentCarPosition = new Vector3(0, 0, 0);
    Vector3 mDestinationCarPosition = new Vector3(0, 0, 0);
    Vector3 mInitPositionAtTurning = new Vector3(0, 0, 0);
    /// <summary>
    /// Default only; Start replaces it, as it does the turning speed, from PlayerCarController's
    /// movement values.
    /// </summary>
    float mSpeedToMoveInTurningDirection = 0.2f;

    Transform mCarParent;
    float mCurrentRotation = 0;
    float mTargetRotation = 0;
    float mDiffereceInRotation = 0;
    float mTurningSpeed;
    float mCalcIndividualAngle = 0;
    PlayerCarController sPlayerCarController;

    void Start()
    {
        mCarParent = this.transform.parent;
        sPlayerCarController = GetComponent<PlayerCarController>();
        mTurningSpeed = sPlayerCarController._CarMovementValues._SpeedWhileTakingTurn;
        mSpeedToMoveInTurningDirection = sPlayerCarController._CarMovementValues._SpeedToMoveInTurningDirection;
        // Keeps the parent's starting x and z angles; only y is rewritten during a turn.
        mCalcAngles = mCarParent.eulerAngles;
    }

    /// <summary>
    /// Rotations are in degrees. The destination matters only on the axis the turn closes: z while
    /// moving right or left, x otherwise.
    /// </summary>
    public void StartTurningCar(Vector3 destination, float currentRotation, float targetRotation)
    {
        mCurrentCarPosition = mCarParent.position;
        mInitPositionAtTurning = mCurrentCarPosition;
        mDestinationCarPosition = destination;
        mCurrentRotation = currentRotation;
        mTargetRotation = targetRotation;
        mDiffereceInRotation = Mathf.Abs(mTargetRotation - mCurrentRotation);

        // Between 200 and 300 degrees apart, the target is moved down by 360 so the car turns the
        // short way, e.g. 0 to 270 becomes 0 to -90. The turn up from the left (270 to 0, with
        // _CarMovementType already MovingUp) targets 360 instead, a 90 degree turn.
        if (mDiffereceInRotation > 200 && mDiffereceInRotation < 300)
        {
            mTargetRotation = mTargetRotation - 360;
            if (sPlayerCarController._CarMovementType == eCarMovementType.MovingUp)
            {
                mTargetRotation = 360;
            }
        }
        // Enabling the component lets Update run; StopTurning disables it again.
        this.enabled = true;
        mIsTurning = true;
    }

    void Update()
    {
        if (mIsTurning)
        {
            TurnVehicle();
        }
    }

    void TurnVehicle()
    {
        // Moving right or left, the turn closes the z gap; moving up or down, it closes the x gap.
        // The movement type is read every frame, so changing it mid-turn switches the axis.
        if (sPlayerCarController._CarMovementType == eCarMovementType.MovingRight || sPlayerCarController._CarMovementType == eCarMovementType.MovingLeft)
        {
            // Speeds are per frame at 60 frames a second, scaled by Time.deltaTime, so a turn takes
            // the same time at any frame rate.
            mCurrentCarPosition.z = Mathf.MoveTowards(mCurrentCarPosition.z, mDestinationCarPosition.z, mTurningSpeed * 60f * Time.deltaTime);
            MoveCarInTurningDirection();
            mCarParent.position = mCurrentCarPosition;
            // The yaw follows a straight line from start to target over the z distance. Going from
            // z 0 at 90 degrees to z 10 at 0, the car at z 5 faces 45.
            mCalcIndividualAngle = LinearRelationValue(mInitPositionAtTurning.z, mCurrentRotation, mDestinationCarPosition.z, mTargetRotation, mCarParent.position.z);
            mCalcAngles.y = mCalcIndividualAngle;
            mCarParent.eulerAngles = mCalcAngles;

            // MoveTowards lands exactly on the destination, so this fires on the frame the gap
            // closes; the position is then set again from the destination value.
            if (Mathf.Approximately(mCarParent.position.z, mDestinationCarPosition.z))
            {
                StopTurning();
                mCurrentCarPosition.z = mDestinationCarPosition.z;
                mCarParent.position = mCurrentCarPosition;
            }

        }
        else
        {
            mCurrentCarPosition.x = Mathf.MoveTowards(mCurrentCarPosition.x, mDestinationCarPosition.x, mTurningSpeed * 60f * Time.deltaTime);
            MoveCarInTurningDirection();
            mCarParent.position = mCurrentCarPosition;
            mCalcIndividualAngle = LinearRelationValue(mInitPositionAtTurning.x, mCurrentRotation, mDestinationCarPosition.x, mTargetRotation, mCarParent.position.x);
            mCalcAngles.y = mCalcIndividualAngle;
            mCarParent.eulerAngles = mCalcAngles;

            if (Mathf.Approximately(mCarParent.position.x, mDestinationCarPosition.x))
            {
                StopTurning();
                mCurrentCarPosition.x = mDestinationCarPosition.x;
                mCarParent.position = mCurrentCarPosition;
            }
        }
    }

    /// <summary>
    /// Carries the car forward along its pre-turn direction while it turns, so the path curves
    /// rather than sliding sideways.
    /// </summary>
    void MoveCarInTurningDirection()
    {
        switch (sPlayerCarController._CarMovementType)
        {
            case eCarMovementType.MovingRight:
                // Stepping toward x + 1 moves exactly this frame's share of
                // mSpeedToMoveInTurningDirection, as long as that share is at most 1.
                mCurrentCarPosition.x = Mathf.MoveTowards(mCurrentCarPosition.x, mCurrentCarPosition.x + 1, mSpeedToMoveInTurningDirection * 60f * Time.deltaTime);
                break;

            case eCarMovementType.MovingLeft:
                mCurrentCarPosition.x = Mathf.MoveTowards(mCurrentCarPosition.x, mCurrentCarPosition.x - 1, mSpeedToMoveInTurningDirection * 60f * Time.deltaTime);
                break;

            case eCarMovementType.MovingUp:
                mCurrentCarPosition.z = Mathf.MoveTowards(mCurrentCarPosition.z, mCurrentCarPosition.z + 1, mSpeedToMoveInTurningDirection * 60f * Time.deltaTime);
                break;

            case eCarMovementType.MovingDown:
                mCurrentCarPosition.z = Mathf.MoveTowards(mCurrentCarPosition.z, mCurrentCarPosition.z - 1, mSpeedToMoveInTurningDirection * 60f * Time.deltaTime);
                break;
        }
    }

    void StopTurning()
    {
        this.enabled = false;
        mIsTurning = false;
        sPlayerCarController.ResetCarMovementAfterTurn();
    }
    /// <summary>
    /// Evaluates the straight line through (initXValue, initYValue) and (finalXValue, finalYValue)
    /// at CurrentXValue.
    /// </summary>
    float LinearRelationValue(float initXValue, float initYValue, float finalXValue, float finalYValue, float CurrentXValue)
    {
        float slope = (finalYValue - initYValue) / (finalXValue - initXValue);
        return slope * (CurrentXValue - initXValue) + initYValue;
    }
}
