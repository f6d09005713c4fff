/*
 * Pools the road patterns. CreatePool instantiates the configured number of copies of each prefab
 * entry under this object, one entry every 0.2 seconds, and then starts the game counter. Placing
 * a pattern moves it from _PatternsInPool to _PatternsPlaced and positions it on a ground tile.
 * Replacing a tile's pattern deactivates the old one and returns it to the pool. Initial-ground
 * patterns are fresh instances that join the pool only once they are replaced.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PatternPoolHandler : MonoBehaviour {
	public static PatternPoolHandler instance;
	public List<PatternObj> _PlatformToGeneratePrefab = new List<PatternObj>();
	public List<PatternObj> _InitGrounds = new List<PatternObj>();

	public List<GameObject> _TutorialPrefabs = new List<GameObject>();

	public List<GameObject> _PatternsPlaced = new List<GameObject>();
	public List<GameObject> _PatternsInPool = new List<GameObject>();

	GameObject mGeneratedPlatform;
	GameObject PatternToReturn;

	int PatternCounter = 0;

	/// <summary>
	/// The static instance is set in the constructor, so it exists before Awake; the last instance
	/// constructed overwrites it.
	/// </summary>
	public PatternPoolHandler () {
		instance = this;
	}

	public void StartCreatingPool () {
		StartCoroutine("CreatePool");
	}

	IEnumerator CreatePool () {
		yield return new WaitForSeconds (0.2f);
		// PatternCounter starts at 0, so every entry of _PlatformToGeneratePrefab goes into the
		// pool in turn.
		CreatePoolPatterns (_PlatformToGeneratePrefab [PatternCounter]);
		PatternCounter++;
		// Each run handles one entry and restarts the coroutine until every entry is done, so the
		// prefab list needs at least one entry.
		if (PatternCounter < _PlatformToGeneratePrefab.Count) {
			StartCoroutine("CreatePool");
		}
		else {
			GuiHandler.instance.StartGameCounter();
		}
	}

	void CreatePoolPatterns (PatternObj obj) {
		for (int i=0; i<obj._NoOfPatternsToBeCreated; i++) {
			GameObject gObj = Instantiate (obj._PatternObj);
			gObj.transform.parent = transform;
			_PatternsInPool.Add (gObj);
		}
	}

	/****** Methodes used for generation of next way patterns ******/

	public void CreateNewPatterns (GroundPart gp) {
		if (gp._GeneratedPattern != null) {
			DestoryPattern (gp._GeneratedPattern);
		}

		if (gp._IsInitialGround) {
			gp._IsInitialGround = false;
			// The integer Random.Range excludes its upper bound, so any _InitGrounds entry can be
			// chosen.
			mGeneratedPlatform = Instantiate(_InitGrounds[Random.Range(0,_InitGrounds.Count)]._PatternObj);
		}
		else {
			mGeneratedPlatform = PlaceNewPattern(0);
		}

		mGeneratedPlatform.transform.position = gp._Ground.position;
		mGeneratedPlatform.SetActive (true);
		// The pattern just placed, whether drawn from the pool or made for an initial ground.
		mGeneratedPlatform.GetComponent<SegmentHandler> ().PlacedThisPattern ();
		gp._GeneratedPattern = mGeneratedPlatform;
	}
	
	GameObject PlaceNewPattern (int PatternIndex = 0) {
		// Index 0 picks a random pooled pattern, and any other value takes the first one in the
		// pool; the pool must not be empty.
		if (PatternIndex == 0) {
			PatternToReturn = _PatternsInPool [Random.Range (0, _PatternsInPool.Count)];
		} else {
			PatternToReturn = _PatternsInPool[0];
		}
		_PatternsInPool.Remove (PatternToReturn);
		_PatternsPlaced.Add (PatternToReturn);
		PatternToReturn.GetComponent<SegmentHandler> ().CreatedThisPattern ();
		return PatternToReturn;
	}
	
	void DestoryPattern (GameObject pattern) {
		pattern.SetActive (false);
		pattern.GetComponent<SegmentHandler> ().DestroyedThisPattern ();
		_PatternsPlaced.Remove (pattern);
		_PatternsInPool.Add (pattern);
		// The pattern is reset to its local origin while it waits in the pool.
		pattern.transform.localPosition = new Vector3 (0, 0, 0);
	}

	public void CreateNormalTutorialPatterns (GroundPart gp) {
		// Only the tile named GroundSegment2 takes the first pooled pattern and skips
		// PlacedThisPattern; every other tile goes through CreateNewPatterns.
		if (gp._Ground.name == "GroundSegment2") {
			// A tile laid again first hands its old pattern back to the pool, as CreateNewPatterns does.
			if (gp._GeneratedPattern != null) {
				DestoryPattern (gp._GeneratedPattern);
			}
			mGeneratedPlatform = PlaceNewPattern(1);
			mGeneratedPlatform.transform.position = gp._Ground.position;
			mGeneratedPlatform.SetActive (true);
			gp._GeneratedPattern = mGeneratedPlatform;
		}
		else {
			CreateNewPatterns(gp);
		}
	}
}

[System.Serializable]
public class PatternObj {
	public GameObject _PatternObj;
	[Range(1,3)]
	public int  _NoOfPatternsToBeCreated = 1;
}
