/*
 * Drives the tutorial from trigger objects identified by name. A trigger may advance GameHandler's
 * tutorial index, have GroundPoolHandler build that step's pattern, restrict which turns are
 * allowed, and record where the car revives. Tutorial12 and Tutorial14 are kept as references from
 * GroundPoolHandler, and each one's trigger activates the other. Tutorial16 ends the tutorial and
 * hands ground placement back to normal mode. CheckReviveState rebuilds the current patterns and
 * revives the car at the last recorded point.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour {
	public static TutorialHandler instance;

	public GroundPoolHandler sGroundPoolHandler;

	Transform mTutorialEvent14;
	Transform mTutorialEvent12;
	public WavePointToRevive _RevivePoint = new WavePointToRevive();

	public TutorialHandler () {
		instance = this;
	}

	/*** Handlign Tutorial Methodes ****/
	public void TriggeredTutorial (Transform tutObj) {
		// Names must match exactly; any name not listed is ignored.
		switch (tutObj.name) {
		case "Tutorial1":
			GameHandler.instance._TutorialIndex = 1;
			sGroundPoolHandler.CreateTutorialPattern();
			break;
		case "Tutorial2":
			GameHandler.instance._TutorialIndex = 2;
			sGroundPoolHandler.CreateTutorialPattern();
			SetControllsEnabled (false, true, false, false);
			GenerateTutorial("left");
			SetRevivePoint(tutObj);
			break;
		case "Tutorial11":
			SetControllsEnabled (false, false, false, true);
			GenerateTutorial("down");
			SetRevivePoint(tutObj);
			break;
		case "Tutorial3":
			GameHandler.instance._TutorialIndex = 3;
			sGroundPoolHandler.CreateTutorialPattern();
			SetControllsEnabled (true, true, false, false);
			GenerateTutorial("none");
			break;
		case "Tutorial12":
			// This relies on SetTutorialElementDisabledForEvent having stored the Tutorial14
			// child, which happens when the fourth tutorial pattern is created.
			mTutorialEvent14.gameObject.SetActive(true);
			CreateAiAtTutorialEvent(tutObj);
			SetControllsEnabled (true, false, true, false);
			break;
		case "Tutorial13":
			GenerateTutorial("down");
			SetControllsEnabled (true, false, false, true);
			SetRevivePoint(tutObj);
			break;
		case "Tutorial14":
			mTutorialEvent12.gameObject.SetActive (true);
			SetControllsEnabled (true, false, false, true);
			break;
		case "Tutorial4":
			GameHandler.instance._TutorialIndex = 4;
			sGroundPoolHandler.CreateTutorialPattern();
			SetControllsEnabled (true, false, false, false);
			GenerateTutorial("right");
			break;
		case "Tutorial15":
			SetControllsEnabled (false, false, true, false);
			GenerateTutorial("up");
			break;
		case "Tutorial16":
			ClearTutorial();
			break;
		case "Tutorial111":
			GenerateTutorial("none");
			break;
		case "Tutorial112":
			GenerateTutorial("right");
			break;
		case "Tutorial113":
			GenerateTutorial("none");
			break;
		case "Tutorial114":
			CreateNewPatternsInPaths();
			break;
		}
	}

	/// <summary>
	/// Arguments go right, left, up, down; for example, (false, true, false, false) allows only
	/// left turns.
	/// </summary>
	void SetControllsEnabled (bool isRight, bool isLeft, bool isUp, bool isDown) {
		GameHandler.instance._IsRightTurnEnabled = isRight;
		GameHandler.instance._IsLeftTurnEnabled  = isLeft;
		GameHandler.instance._IsUpTurnEnabled    = isUp;
		GameHandler.instance._IsDownTurnEnabled  = isDown;
	}

	/// <summary>
	/// Tutorial14 is stored and hidden until the Tutorial12 trigger shows it, while Tutorial12 is
	/// only stored; other names are ignored.
	/// </summary>
	public void SetTutorialElementDisabledForEvent (Transform mevent) {
		switch (mevent.name) {
		case "Tutorial14":
			mTutorialEvent14 = mevent;
			mTutorialEvent14.gameObject.SetActive (false);
			break;
		case "Tutorial12":
			mTutorialEvent12 = mevent;
			break;
		}
	}

	void CreateAiAtTutorialEvent (Transform mTutObj) {
		// Spawning is skipped when the first pattern already has its car, so entering the trigger
		// again does not add a second one.
		if (mTutObj.parent.GetComponent<TutorialElement>()._Patterns[0]._IsCarGenerated) {
			return;
		}
		mTutObj.parent.GetComponent<SegmentHandler> ().CreateAiCarInTutorialEvent (mTutObj.parent.GetComponent<TutorialElement>()._Patterns, 0);
	}

	void GenerateTutorial (string dir) {
		switch (dir) {
		case "up":
			break;
		case "down":
			break;
		case "right":
			break;
		case "left":
			break;
		case "none":
			break;
		}
	}

	void CreateNewPatternsInPaths () {
		sGroundPoolHandler.CreateNormalPatternsInTutorial ();
	}

	void ClearTutorial () {
		// Index 5 makes CreateTutorialPattern destroy the last two tutorial patterns; the mode
		// flag is cleared only after that call.
		GameHandler.instance._TutorialIndex = 5;
		sGroundPoolHandler.CreateTutorialPattern ();
		GameHandler.instance._IsTutorialMode = false;
		for (int i=0; i<sGroundPoolHandler._Grounds.Count; i++) {
			// Cleared so that no tile takes an _InitGrounds pattern once normal placement resumes.
			sGroundPoolHandler._Grounds[i]._IsInitialGround = false;
		}
		// Tile 1 becomes the current ground, so at least two grounds are required.
		sGroundPoolHandler.SetGroundPosFromTutorial (sGroundPoolHandler._Grounds [1]._Ground);
	}

	public void CheckReviveState () {
		GenerateTutorial ("none");
		sGroundPoolHandler.ResetTutorialPatterns ();
		// Uses the point recorded by the latest trigger that called SetRevivePoint, or the zeroed
		// default if none has yet.
		PlayerCarController.instance.ReviveCarInTuTorial (_RevivePoint);
	}
	
	void SetRevivePoint (Transform reviveObj) {
		_RevivePoint = PlayerCarController.instance.GetRevivePoint (reviveObj);
	}
}

[System.Serializable]
public class WavePointToRevive {
	public eCarMovementType _CarMocementType;
	public Vector3 	   		_Position  = new Vector3(0,0,0);
	public Vector3 	   		_DirAngle  = new Vector3(0,0,0);
}
