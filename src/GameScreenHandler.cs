/*
 * Holds the current game state and the return paths for the shop and settings screens. They are
 * reachable through instance once Start runs, and the state starts at MainMenu.
 */
using UnityEngine;

public class GameScreenHandler : MonoBehaviour
{
	public static GameScreenHandler instance ;
	public GameStates _gameStates ;
	public ShopPath _shopBack ;
	public SettingsPath _settingsBack ;
	public bool CarUsed ;
	// Use this for initialization
	void  Start (){
		instance = this ;
		_gameStates = GameStates.MainMenu ;
	}
	
	// Update is called once per frame
	void  Update (){
	
	}
}

public enum GameStates{
	MainMenu,
	GamePlay,
	Pause,
	Settings,
	GameOver,
	ShopCars,
	ShopCoins,
	ShopPowerUps,
	Help
}

public enum ShopPath{
	MainMenu,
	GameOverShop
}

public enum SettingsPath{
	Mainmenu,
	Gameover
}
