using UnityEngine;

public enum eGameState{
	Idle,
	Playing,
	Paused,
	GameOver
}

/// <summary>
/// Holds the run's state and raises its start events: GameCommenceEvent lays the ground, then
/// GameStartEvent sets the car off.
/// </summary>
public class GameHandler : MonoBehaviour
{
	public static GameHandler instance;

	public delegate void GameEvents();
	public event GameEvents GameCommenceEvent;
	public event GameEvents GameStartEvent;

	public eGameState _GameState = eGameState.Idle;

	public bool _IsTutorialMode;
	public int  _TutorialIndex;

	public bool _IsRightTurnEnabled = true;
	public bool _IsLeftTurnEnabled  = true;
	public bool _IsUpTurnEnabled    = true;
	public bool _IsDownTurnEnabled  = true;

	/// <summary>
	/// Set in the constructor so the instance is ready before the Start of the scripts that
	/// subscribe to its events.
	/// </summary>
	public GameHandler()
	{
		instance = this;
	}

	/// <summary>
	/// A run starts with its saved coins at 0; they stay until the next run, so every showing of the
	/// game over screen reads the same.
	/// </summary>
	public void StartGame()
	{
		_GameState = eGameState.Playing;
		DataHandlerScript.instance.SetCurrentCoins(0);
		if (GameCommenceEvent != null)
		{
			GameCommenceEvent();
		}
		if (GameStartEvent != null)
		{
			GameStartEvent();
		}
	}
}
