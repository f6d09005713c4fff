using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The script on each road pattern. Once the pattern stands on its ground it gets its traffic, its
/// coins and a mystery box; it loses them, and the follow cars that started on it, when it goes
/// back to the pool.
/// </summary>
public class SegmentHandler : MonoBehaviour {
	public List<WayPattern> _WayPatterns = new List<WayPattern>();
	public CoinWayPoints _CoinWayPoints;
	public MagicBoxWayPoints _MagicBoxWayPoints;

	List<GameObject> mCreatedObjects = new List<GameObject>();

	/// <summary>
	/// A pattern handed out by the pool lays its routes afresh.
	/// </summary>
	public void CreatedThisPattern () {
		for (int i=0; i<_WayPatterns.Count; i++) {
			_WayPatterns[i]._IsCarGenerated = false;
		}
	}

	public void PlacedThisPattern () {
		AiHandler sAiHandler = AiHandler.instance;
		if (sAiHandler._CreateAi) {
			for (int i=0; i<_WayPatterns.Count; i++) {
				if (!_WayPatterns[i]._IsCarGenerated) {
					CreateAiCar(_WayPatterns[i]);
				}
			}
		}
		if (sAiHandler._CreateCollectables) {
			for (int i=0; i<_CoinWayPoints._WayPointArr.Count; i++) {
				mCreatedObjects.Add(Instantiate(sAiHandler._CoinPrefab, _CoinWayPoints.GetWayPointAtIndex(i), Quaternion.identity));
			}
		}
		if (sAiHandler._CreateMagicBox) {
			int vIndex = Random.Range(0, _MagicBoxWayPoints._WayPointArr.Count);
			GameObject vMagicBox = Instantiate(sAiHandler._MysteryBoxPrefab, _MagicBoxWayPoints.GetWayPointAtIndex(vIndex), Quaternion.identity);
			vMagicBox.GetComponent<PowerScript>().GenerateDifferentPower();
			mCreatedObjects.Add(vMagicBox);
		}
	}

	public void DestroyedThisPattern () {
		for (int i=0; i<mCreatedObjects.Count; i++) {
			Destroy(mCreatedObjects[i]);
		}
		mCreatedObjects.Clear();
		// The follow cars that started on this pattern go with it.
		foreach (Ai_FollowCarHandler vFollowCar in FindObjectsOfType<Ai_FollowCarHandler>()) {
			if (vFollowCar._CurrentSegment == this && vFollowCar._AiCarState != eAiCarState.Destroying) {
				vFollowCar.Leave();
			}
		}
	}

	/// <summary>
	/// A pattern destroyed outright, as the tutorial's are, takes what it made along.
	/// </summary>
	void OnDestroy () {
		DestroyedThisPattern();
	}

	public void CreateAiCarInTutorialEvent (List<WayPattern> pPatterns, int pIndex) {
		CreateAiCar(pPatterns[pIndex]);
	}

	void CreateAiCar (WayPattern pPattern) {
		GameObject vAiCar = Instantiate(AiHandler.instance.GetAiCarType(pPattern._AiType), pPattern._StartPosition.position, Quaternion.identity);
		vAiCar.name = AiHandler.instance.GetAiCarName();
		Ai_CarHandler vAiCarHandler = vAiCar.GetComponent<Ai_CarHandler>();
		vAiCarHandler._CurrentSegment = this;
		vAiCarHandler.SetWayPoints(pPattern._WayPoints, pPattern._InitialTurn, pPattern._FinalPosition);
		pPattern._IsCarGenerated = true;
		mCreatedObjects.Add(vAiCar);
	}
}
