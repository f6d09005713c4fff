using UnityEngine;

public class Ai_Car : MonoBehaviour {

	public eAiCarState _AiCarState;
	public CarMovementValues _CarMovementValues;
	public eCarMovementType _CarMovementType;
    public eTurnToTake _CaTurnType;
	/// <summary>
	/// Eases the turn; default linear curve maps time 0..1 to progress 0..1 unchanged.
	/// </summary>
	public AnimationCurve _TurningCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    public SegmentHandler _CurrentSegment;

	public virtual void Init()
	{

	}
	/// <summary>
	/// Base does nothing; subclasses place the car at its first waypoint.
	/// </summary>
	public virtual void SetInitialPositionAndDir(WayPoint point , SegmentHandler mSegment)
	{
		
	}
	public virtual void OnDestroyCall()
	{
		
	}
}
