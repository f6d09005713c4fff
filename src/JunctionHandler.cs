/*
 * Inspector data for a junction: the paths leading off in four directions, its segment, and flags
 * for which turns are allowed there, all of them on by default.
 */
using UnityEngine;

public class JunctionHandler : MonoBehaviour {
	public PathHandler _UpPath;
	public PathHandler _DownPath;
	public PathHandler _RightPath;
	public PathHandler _LeftPath;
	public SegmentHandler _CurrentSegment;
	[HideInInspector]
	public bool _IsJunctionTurnEnabled = true;
	public bool _IsUpTurnEnabled    = true;
	public bool _IsDownTurnEnabled  = true;
	public bool _IsRightTurnEnabled = true;
	public bool _IsLeftTurnEnabled  = true;
}
