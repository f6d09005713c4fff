using UnityEngine;

public enum eTurnToTake{
	IsUp,
	IsDown,
	IsLeft,
	IsRight
}

/// <summary>
/// A junction on an AI route and the way the car leaves it.
/// </summary>
[System.Serializable]
public class WayPoint {
	public Transform   _WayPoint;
	public eTurnToTake _TurnToTake;
}
