/*
 * Applies pickups the player touches: each tagged trigger is deactivated so it cannot be collected
 * twice, and then its effect runs. Coins add 1 to the run's loot and to the current and total coin
 * counts. Power-ups play the power-up sound and call the matching method on
 * PlayerPowerUpHandler.instance; some also increment a PlayerPrefs pickup counter.
 */
using UnityEngine;

public class PlayerCollisionHandler : MonoBehaviour 
{
	public GameDataHandler _GameDataHandler;
	public PlayerPowerUpHandler _PlayerPowerUpHandler;
	
	private DataHandlerScript _dataHandler;
	
	public GameObject CoinEffect;
	// Use this for initialization
	void Start () {
		
		_dataHandler = DataHandlerScript.instance;
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.CompareTag("Collectables")){
			
			other.gameObject.SetActive(false);
			
			_GameDataHandler.LootedCoin(1);
			GameSoundsScript.instance.CoinCollection();
			
			_dataHandler.SetCurrentCoins (_dataHandler.GetCurrentCoins () + 1);
			_dataHandler.SetTotalCoins (_dataHandler.GetTotalCoins () + 1);
		}
		
		else if(other.CompareTag("CoinCluster")){
			other.gameObject.SetActive(false);

			Instantiate(CoinEffect, transform.position, Quaternion.identity);
			GameSoundsScript.instance.CollectPowerUp();
			// Goes through the static instance rather than the serialized _PlayerPowerUpHandler
			// field.
			PlayerPowerUpHandler.instance.CoinCluster();
			
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first pickup stores 1.
			PlayerPrefs.SetInt("CollectCoinPower", PlayerPrefs.GetInt("CollectCoinPower") + 1);
		}
		
		else if(other.CompareTag("SpeedUp")){
			other.gameObject.SetActive(false);
			GameSoundsScript.instance.CollectPowerUp();
			PlayerPowerUpHandler.instance.SpeedUpPower();
			
			PlayerPrefs.SetInt("CollectSpeedUpPower", PlayerPrefs.GetInt("CollectSpeedUpPower") + 1);
			
			// PauseActive is set to 0 for the speed up, speed down, god mode and freezer pickups,
			// but not for coin clusters or car destroy.
			PlayerPrefs.SetInt("PauseActive", 0);
		}
		
		else if(other.CompareTag("SpeedDown")){
			other.gameObject.SetActive(false);
			GameSoundsScript.instance.CollectPowerUp();
			PlayerPowerUpHandler.instance.SpeedDownPower();
			
			PlayerPrefs.SetInt("PauseActive", 0);
		}
		
		else if(other.CompareTag("GodMode")){
			other.gameObject.SetActive(false);
			GameSoundsScript.instance.CollectPowerUp();
			PlayerPowerUpHandler.instance.OnGodMode();
			
			PlayerPrefs.SetInt("CollectGodPower", PlayerPrefs.GetInt("CollectGodPower") + 1);
			
			PlayerPrefs.SetInt("PauseActive", 0);
		}

		else if(other.CompareTag("Freezer")){
			other.gameObject.SetActive(false);
			GameSoundsScript.instance.CollectPowerUp();
			PlayerPowerUpHandler.instance.EnemyFreezPower();
			
			
			PlayerPrefs.SetInt("CollectFreezePower", PlayerPrefs.GetInt("CollectFreezePower") + 1);
			
			PlayerPrefs.SetInt("PauseActive", 0);
		}

		else if(other.CompareTag("CarDestroy")){
			other.gameObject.SetActive(false);
			GameSoundsScript.instance.CollectPowerUp();
			PlayerPowerUpHandler.instance.AiCarDestroy();
			
			PlayerPrefs.SetInt("CollectCarDestroy", PlayerPrefs.GetInt("CollectCarDestroy") + 1);
		}
		
	}
}
