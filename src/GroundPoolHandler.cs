/*
 * Keeps a set of ground tiles laid out around whichever tile the player is on, and asks the
 * pattern pool for a new pattern on each tile that moved. GameHandler's commence event starts the
 * first placement. After that, SetGroundPositionsForBase makes the given tile current and lays its
 * adjacent tiles at offsets of _PositionMultipliers times _DistanceMagnitude. It then compares
 * each tile's position with the one stored on the previous pass. In tutorial mode, fixed tutorial
 * prefabs are instantiated by tutorial index instead, and SetGroundPosFromTutorial hands control
 * back to normal placement, filling only tiles that have no pattern.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundPoolHandler : MonoBehaviour {
	/// <summary>
	/// This is the tile last reported under the player; both SetGround methods assign it before
	/// setBasePositions reads it.
	/// </summary>
	public GroundPart _CurrentGround;
	public List<GroundPart> _Grounds = new List<GroundPart>();
	[HideInInspector]
	public List<Vector2> _PositionMultipliers = new List<Vector2>();
	public int   _DistanceMagnitude = 20;

	/// <summary>
	/// Scratch vector that setBasePositions fills before each assignment.
	/// </summary>
	private Vector3 mCalcPos = new Vector3 (0, 0, 0);

	private PatternPoolHandler sPatternPoolHandler;

	void Start () {
		GameHandler.instance.GameCommenceEvent += GameCommenceEvent;
		sPatternPoolHandler = PatternPoolHandler.instance;
	}

	void GameCommenceEvent () {
		StartPlacingPatterns ();
	}

	/**** Methodes to set ground and its adjacent ground and assigning patterns to dynamic ground segments ****/
	void StartPlacingPatterns () {
		if (GameHandler.instance._IsTutorialMode) {
			CreateTutorialPattern();
		}
		else {
			for (int i=0; i<_Grounds.Count; i++)
			{
				// Recording the starting position first means ChangePatternForGrounds leaves tiles
				// that have not moved with their pattern on the next comparison.
				_Grounds[i]._PreviousPosition = _Grounds[i]._Ground.position;
				sPatternPoolHandler.CreateNewPatterns(_Grounds[i]);
			}
		}
	}

	public void SetGroundPositionsForBase (Transform mGround) {
		for (int i=0; i<_Grounds.Count; i++)
		{
			// There is no break, so every entry whose _Ground matches is processed; if nothing
			// matches, no tile moves and no pattern changes.
			if (_Grounds[i]._Ground == mGround) {
				_CurrentGround = _Grounds[i];
				setBasePositions();
				ChangePatternForGrounds();
			}
		}
	}

	void ChangePatternForGrounds () {
		if (!GameHandler.instance._IsTutorialMode) {
			for (int i=0; i<_Grounds.Count; i++) {
				_Grounds[i]._CurrentPosition = _Grounds[i]._Ground.position;
				// Only tiles that setBasePositions actually moved get a new pattern; a tile
				// already at its target keeps the one it has.
				if(_Grounds[i]._CurrentPosition != _Grounds[i]._PreviousPosition)
				{
					sPatternPoolHandler.CreateNewPatterns(_Grounds[i]);
				}
				// This is stored after the comparison, so the next call compares against the
				// position seen now.
				_Grounds[i]._PreviousPosition = _Grounds[i]._CurrentPosition;
			}
		}
	}

	void setBasePositions () {
		for (int i=0; i<_CurrentGround._AdjacentGrounds.Count; i++) {
			// Example: a current tile at (40,0,60) with multiplier (1,-1) and magnitude 20 gives
			// (60,0,40); the height always copies the current tile's y.
			mCalcPos.Set((_CurrentGround._Ground.position.x + (_PositionMultipliers[i].x * _DistanceMagnitude)),
						 (_CurrentGround._Ground.position.y), 
						 (_CurrentGround._Ground.position.z + (_PositionMultipliers[i].y * _DistanceMagnitude)));
			_CurrentGround._AdjacentGrounds[i].position = mCalcPos;
		}
	}

	// Tutorial Handling

	[HideInInspector]
	public Transform mTutGround1;
	[HideInInspector]
	public Transform mTutGround2;
	[HideInInspector]
	public Transform mTutGround3;
	[HideInInspector]
	public Transform mTutGround4;
	[HideInInspector]
	public Transform mTutGround5;


	GameObject mTutPattern1;
	GameObject mTutPattern2;
	GameObject mTutPattern3;
	GameObject mTutPattern4;
	GameObject mTutPattern5;

	/// <summary>
	/// Each case replaces its own pattern. Cases 2 to 4 also destroy the pattern from two indexes
	/// back, and case 5 only destroys the last two. Indexes outside 0 to 5 do nothing.
	/// </summary>
	public void CreateTutorialPattern () {
		switch (GameHandler.instance._TutorialIndex) {
		case 0:
			if (mTutPattern1 != null) {
				Destroy(mTutPattern1);
			}
			mTutPattern1 = Instantiate(sPatternPoolHandler._TutorialPrefabs[0]);
			mTutPattern1.transform.position = mTutGround1.position;
			break;
		case 1:
			if (mTutPattern2 != null) {
				Destroy(mTutPattern2);
			}
			mTutPattern2 = Instantiate(sPatternPoolHandler._TutorialPrefabs[1]);
			mTutPattern2.transform.position = mTutGround2.position;
			break;
		case 2:
			Destroy(mTutPattern1);
			if (mTutPattern3 != null) {
				Destroy(mTutPattern3);
			}
			mTutPattern3 = Instantiate(sPatternPoolHandler._TutorialPrefabs[2]);
			mTutPattern3.transform.position = mTutGround3.position;
			break;
		case 3:
			Destroy(mTutPattern2);
			if (mTutPattern4 != null) {
				Destroy(mTutPattern4);
			}
			mTutPattern4 = Instantiate(sPatternPoolHandler._TutorialPrefabs[3]);
			mTutPattern4.transform.position = mTutGround4.position;
			// The children named Tutorial14 and Tutorial12 are handed to TutorialHandler so that
			// each can be switched on by the other's trigger.
			TutorialHandler.instance.SetTutorialElementDisabledForEvent(mTutPattern4.transform.FindChild("Tutorial14"));
			TutorialHandler.instance.SetTutorialElementDisabledForEvent(mTutPattern4.transform.FindChild("Tutorial12"));
			break;
		case 4:
			Destroy(mTutPattern3);
			if (mTutPattern5 != null) {
				Destroy(mTutPattern5);
			}
			mTutPattern5 = Instantiate(sPatternPoolHandler._TutorialPrefabs[4]);
			mTutPattern5.transform.position = mTutGround5.position;
			break;
		case 5:
			Destroy (mTutPattern4);
			Destroy (mTutPattern5);
			break;
		}
	}

	/// <summary>
	/// Rebuilds only the patterns that currently exist, at the same tutorial grounds, so the
	/// present tutorial step's objects come back in a fresh state.
	/// </summary>
	public void ResetTutorialPatterns () {
		if (mTutPattern1 != null) {
			Destroy(mTutPattern1);
			mTutPattern1 = Instantiate(sPatternPoolHandler._TutorialPrefabs[0]);
			mTutPattern1.transform.position = mTutGround1.position;
		}
		
		if (mTutPattern2 != null) {
			Destroy(mTutPattern2);
			mTutPattern2 = Instantiate(sPatternPoolHandler._TutorialPrefabs[1]);
			mTutPattern2.transform.position = mTutGround2.position;
		}
		
		if (mTutPattern3 != null) {
			Destroy(mTutPattern3);
			mTutPattern3 = Instantiate(sPatternPoolHandler._TutorialPrefabs[2]);
			mTutPattern3.transform.position = mTutGround3.position;
		}

		if (mTutPattern4 != null) {
			Destroy(mTutPattern4);
			mTutPattern4 = Instantiate(sPatternPoolHandler._TutorialPrefabs[3]);
			mTutPattern4.transform.position = mTutGround4.position;
			TutorialHandler.instance.SetTutorialElementDisabledForEvent(mTutPattern4.transform.FindChild("Tutorial14"));
			TutorialHandler.instance.SetTutorialElementDisabledForEvent(mTutPattern4.transform.FindChild("Tutorial12"));
		}

		if (mTutPattern5 != null) {
			Destroy(mTutPattern5);
			mTutPattern5 = Instantiate(sPatternPoolHandler._TutorialPrefabs[4]);
			mTutPattern5.transform.position = mTutGround5.position;
		}
	}
	
	public void CreateNormalPatternsInTutorial () {
		// Tile 1 is handled before tile 0, and at least two grounds are required.
		sPatternPoolHandler.CreateNormalTutorialPatterns (_Grounds [1]);
		sPatternPoolHandler.CreateNormalTutorialPatterns (_Grounds [0]);
	}

	public void SetGroundPosFromTutorial (Transform mGround) {
		for (int i=0; i<_Grounds.Count; i++)
		{
			if (_Grounds[i]._Ground == mGround) {
				_CurrentGround = _Grounds[i];
				setBasePositions();
				ChangePatternForGroundsFronTutorial();
			}
		}
	}

	void ChangePatternForGroundsFronTutorial () {
		for (int i=0; i<_Grounds.Count; i++) {
			_Grounds[i]._CurrentPosition = _Grounds[i]._Ground.position;
			// Positions are synced without comparison, so a moved tile keeps its pattern; only
			// tiles with no pattern are filled.
			_Grounds[i]._PreviousPosition = _Grounds[i]._CurrentPosition;
			if (_Grounds[i]._GeneratedPattern == null) {
				sPatternPoolHandler.CreateNewPatterns(_Grounds[i]);
			}
		}
	}
}

[System.Serializable]
public class GroundPart {
	public Transform _Ground;
	public List<Transform>_AdjacentGrounds;
	public GameObject _GeneratedPattern;
	public Vector3 _PreviousPosition;
	public Vector3 _CurrentPosition = new Vector3(0,0,0);
	/// <summary>
	/// When true, the next pattern is a new instance from _InitGrounds rather than one taken from
	/// the pool; CreateNewPatterns clears the flag.
	/// </summary>
	public bool _IsInitialGround;
}
