using UnityEngine;

/// <summary>
/// Runs the game's flow between the screens: menu, loading, play, pause and game over. The screens
/// are copies of _ScreenPrefabs, named as their prefab, under _ScreenManager.
/// </summary>
public class GuiHandler : MonoBehaviour
{
	public static GuiHandler instance;

	/// <summary>
	/// 0: the game scene opens on the main menu; 1: it starts a new run at once.
	/// </summary>
	public static int LoadType;

	public Transform _ScreenManager;
	public GameObject[] _ScreenPrefabs;
	public GameDataHandler _ScrGameDataHandler;

	[HideInInspector]
	public LoadingScript _sLoadingScript;
	[HideInInspector]
	public GamePauseScreen _sGamePauseScript;
	[HideInInspector]
	public MainMenuScreen _sMainMenuScript;

	public GuiHandler()
	{
		instance = this;
	}

	void Start()
	{
		if (LoadType == 1)
		{
			ShowLoadingScreen();
		}
		else
		{
			AddScreen("MainMenu", -1);
		}
	}

	#region Screens

	public GameObject AddScreen(string pScreenName, int pSiblingIndex)
	{
		for (int i = 0; i < _ScreenPrefabs.Length; i++)
		{
			if (_ScreenPrefabs[i].name != pScreenName)
			{
				continue;
			}
			GameObject vScreen = Instantiate(_ScreenPrefabs[i]);
			vScreen.name = pScreenName;
			vScreen.transform.SetParent(_ScreenManager, false);
			if (pSiblingIndex >= 0)
			{
				vScreen.transform.SetSiblingIndex(pSiblingIndex);
			}
			GuiItemsManagerExtended vManager = vScreen.GetComponent<GuiItemsManagerExtended>();
			if (vManager != null)
			{
				vManager._ScreenManager = _ScreenManager;
			}
			return vScreen;
		}
		return null;
	}

	public void RemoveScreen(string pScreenName)
	{
		Transform vScreen = _ScreenManager.FindChild(pScreenName);
		if (vScreen != null)
		{
			Destroy(vScreen.gameObject);
		}
	}

	#endregion

	#region Game Flow

	public void ShowLoadingScreen()
	{
		RemoveScreen("MainMenu");
		AddScreen("LoadingScreen", -1);
		PatternPoolHandler.instance.StartCreatingPool();
	}

	/// <summary>
	/// Called by PatternPoolHandler once the pool is built.
	/// </summary>
	public void StartGameCounter()
	{
		RemoveScreen("LoadingScreen");
		AddScreen("GamePlayScreen", -1);
		GameHandler.instance.StartGame();
	}

	public void PauseGameEvent()
	{
		GameHandler.instance._GameState = eGameState.Paused;
		Time.timeScale = 0.0f;
	}

	public void ResumeGameEvent()
	{
		RemoveScreen("GamePauseScreen");
		AddScreen("GamePlayScreen", -1);
		GameHandler.instance._GameState = eGameState.Playing;
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Loads the game scene again; LoadType, set by the caller, chooses the menu or a new run.
	/// </summary>
	public void RestartGameEvent()
	{
		Time.timeScale = 1.0f;
		Application.LoadLevel(1);
	}

	/// <summary>
	/// In the tutorial the car is revived; otherwise the run ends once and the game over screen
	/// replaces the HUD.
	/// </summary>
	public void GameOverEvent()
	{
		if (GameHandler.instance._IsTutorialMode)
		{
			TutorialHandler.instance.CheckReviveState();
			return;
		}
		if (GameHandler.instance._GameState == eGameState.GameOver)
		{
			return;
		}
		GameHandler.instance._GameState = eGameState.GameOver;
		RemoveScreen("GamePlayScreen");
		AddScreen("GameOverScreen", -1);
	}

	#endregion
}
