using UnityEngine;
using System.Collections.Generic;

public enum eAiType{
	Ai1,
	Ai2,
	Ai3
}

/// <summary>
/// One AI route on a pattern: its car starts at _StartPosition heading _InitialTurn and follows the
/// waypoints; _IsCarGenerated is set once the car is made.
/// </summary>
[System.Serializable]
public class WayPattern {
	public List<WayPoint> _WayPoints = new List<WayPoint>();
	public eTurnToTake    _InitialTurn;
	public Transform      _StartPosition;
	public Transform      _FinalPosition;
	public eAiType        _AiType;
	public bool           _IsCarGenerated;
}
