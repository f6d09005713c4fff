/*
 * Holds waypoint offsets local to this object and turns them into world positions by adding the
 * object's position, which is cached in Awake. The nearest-point search measures each point in
 * world space and returns its index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinWayPoints : MonoBehaviour {
	Transform mTransform;
	public string _PathName = "Path1";
	public List<Vector3> _WayPointArr = new List<Vector3>();
	public int _WayPointCount;
	[Range(1,20)]
	public int _SmoothAmount = 20;

	void Awake () {
		mTransform = transform;
	}

	public Vector3 GetWayPointAtIndex(int pIndex)
	{
		return _WayPointArr[pIndex]+mTransform.position;
	}
	
	public int GetNearestWayPointIndexTo(Vector3 tPos)
	{
		int WayPointIndex  = 0;
		// An empty list, or every point lying a million units or more away, leaves the result at
		// index 0.
		float DistanceNear = 1000000;
		float TempDistance = 0;
		for (int i=0; i<_WayPointArr.Count; i++)
		{
			TempDistance = Vector3.Distance(tPos, _WayPointArr[i]+mTransform.position);
			if(TempDistance<DistanceNear)
			{
				WayPointIndex = i;
				DistanceNear = TempDistance;
			}
		}
		return WayPointIndex;		
	}
}
