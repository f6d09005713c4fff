using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the run's coins and seconds, shows them in the HUD texts and keeps the saved current
/// time at the run's seconds.
/// </summary>
public class GameDataHandler : MonoBehaviour
{
	int mLootedCoins;
	float mGameTime;
	Text mCoinsText;
	Text mGameTimerText;

	/// <summary>
	/// The run's whole seconds.
	/// </summary>
	public int GetGameTimer { get { return (int)mGameTime; } }

	void Update()
	{
		if (GameHandler.instance._GameState != eGameState.Playing)
		{
			return;
		}
		mGameTime += Time.deltaTime;
		DataHandlerScript.instance.SetCurrentTime(GetGameTimer);
		if (mGameTimerText != null)
		{
			mGameTimerText.text = GetGameTimer.ToString();
		}
	}

	public void LootedCoin(int pCoins)
	{
		mLootedCoins += pCoins;
		if (mCoinsText != null)
		{
			mCoinsText.text = mLootedCoins.ToString();
		}
	}

	public void AddCoinsText(Text pCoinsText)
	{
		mCoinsText = pCoinsText;
		mCoinsText.text = mLootedCoins.ToString();
	}

	public void AddGameTimerText(Text pTimerText)
	{
		mGameTimerText = pTimerText;
		mGameTimerText.text = GetGameTimer.ToString();
	}
}
