/*
 * Stores offsets relative to this object, starting as two zero entries, and adds the position
 * cached in Awake to give world points. The nearest-point lookup scans every offset and returns
 * the closest index.
 */
using UnityEngine;
using System.Collections.Generic;

public class WayPoints : MonoBehaviour {
	Transform mTransform;
	public string _PathName = "Path1";
	public List<Vector3> _WayPointArr = new List<Vector3>{ Vector3.zero, Vector3.zero};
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
		// With an empty list, or every point a million units or more away, the method returns 0.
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
