/*
 * Stores offsets relative to this object; a lookup adds the position cached in Awake. The nearest
 * search returns the index of the closest world-space point, defaulting to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicBoxWayPoints : MonoBehaviour {
	Transform mTransform;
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
