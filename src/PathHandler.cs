/*
 * Marks a lane as vertical or horizontal, and reports its X and Z world coordinates from the
 * transform cached in Start.
 */
using UnityEngine;

public enum ePathType{
	Vertical,
	Horizontal
}

public class PathHandler : MonoBehaviour {
	public ePathType _PathType = ePathType.Vertical;
	public bool 	 _IsGenerationPoint;
	public SegmentHandler _CurrentSegmentHandler;

	 Transform mPath;

	void Start () {
		mPath = transform;
	}

	public float _LaneXPosition () {
		return mPath.position.x;
	}

	public float _LaneZPosition () {
		return mPath.position.z;
	}
}
