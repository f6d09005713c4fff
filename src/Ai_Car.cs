/*
 * Base for AI cars. The component subscribes to AiHandler's car-destroy event in Init and
 * unsubscribes when that event fires and when Unity destroys the object.
 */
using UnityEngine;

public enum eAiCarState{
	Created,
	Moving,
	Turning,
	Destroying
}

public class Ai_Car : MonoBehaviour {

	public eAiCarState _AiCarState;
	public CarMovementValues _CarMovementValues;
	public eCarMovementType _CarMovementType;
    public eTurnToTake _CaTurnType;
	public AnimationCurve _TurningCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    public SegmentHandler _CurrentSegment;

	/// <summary>
	/// The car joins AiHandler's car-destroy event, so the power-up blows it up.
	/// </summary>
	public virtual void Init()
	{
		AiHandler.instance.AiCarDestroy += OnDestroyCall;
	}
	/// <summary>
	/// Does nothing in this class; Ai_Generator calls it on each new follow AI.
	/// </summary>
	public virtual void SetInitialPositionAndDir(WayPoint point , SegmentHandler mSegment)
	{
		
	}
	public virtual void OnDestroyCall()
	{
		AiHandler.instance.AiCarDestroy -= OnDestroyCall;
	}
	void OnDestroy()
	{
		AiHandler.instance.AiCarDestroy -= OnDestroyCall;
	}
}
