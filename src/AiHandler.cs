/*
 * Central hub, reached through the static instance, that relays power-up events to AI cars and
 * hands out AI prefabs and names. Cars subscribe to the events; the *Event methods raise them only
 * when a subscriber exists. Follow AIs are counted while alive: CreateFollowAI refuses past
 * _NoOfFollowAi, so each one must go back through DestroyFollowAI to free its slot.
 */
using UnityEngine;

public class AiHandler : MonoBehaviour
{
	public static AiHandler instance = null;

	public delegate void PowerUp();
	public event PowerUp SpeedUp;
	public event PowerUp SpeedDown;
	public event PowerUp EnemyFreez;
	public event PowerUp AiCarDestroy;
	public event PowerUp Normal;

	public GameObject _AiCarPrefab;
	public GameObject _FollowAiCarPrefab;
    public GameObject _CoinPrefab;
    public GameObject _MysteryBoxPrefab;
	public bool _CreateAi;
	public bool _CreateFollowAi;
	public bool _CreateMagicBox;
	public bool _CreateCollectables;
	private PlayerPowerUpHandler _playerPower;
	private int mAiCount;
	public int _FollowAiCount;
	private GameObject mCreatedFollowAi;
	public int _NoOfFollowAi = 1;
	private int mFollowAiCount;

	/// <summary>
	/// The instance is set when Unity constructs the component, so it is already set by the time
	/// any Start method runs.
	/// </summary>
	public AiHandler()
	{
		instance = this;
	}

	void  Start (){
		_playerPower = PlayerPowerUpHandler.instance;
	}
	public void SpeedUpEvent()
	{
		if(SpeedUp != null)
		{
			SpeedUp() ;
		}
	}
	public void SpeedDownEvent()
	{
		if(SpeedDown != null)
		{
			SpeedDown() ;
		}

	}
	public void EnemyFreezEvent()
	{
		if(EnemyFreez != null)
		{
			EnemyFreez() ;
		}

	}
	public void AiCarDestroyEvent()
	{
		if(AiCarDestroy != null)
		{
			AiCarDestroy() ;
		}

	}
	public void AiCarNormalEvent()
	{
		if(Normal != null)
		{
			Normal() ;
		}
	}
	/// <summary>
	/// Only Ai1 to Ai3 map to _AiCarPrefab; any other type returns null. mAiCount still goes up
	/// either way.
	/// </summary>
	public GameObject GetAiCarType(eAiType ai_type)
	{
		GameObject _car = null;
		switch(ai_type)
		{
		case eAiType.Ai1:
		case eAiType.Ai2:
		case eAiType.Ai3:
			_car = _AiCarPrefab;
			break;
		}
		mAiCount++;
		return  _car;
	}
	/// <summary>
	/// Reads the counter that GetAiCarType raised, so call GetAiCarType first: after the third call
	/// the name is AiCar_3.
	/// </summary>
	public string GetAiCarName()
	{
		return "AiCar_" + mAiCount;
	}
	public GameObject CreateFollowAI()
	{
		// Returns null when follow AIs are off, the live count is at the cap, or the game is in
		// tutorial mode.
		if(_CreateFollowAi == false || _FollowAiCount >= _NoOfFollowAi || GameHandler.instance._IsTutorialMode)
		{
			return null;
		}
        mCreatedFollowAi = GameObject.Instantiate(_FollowAiCarPrefab);
        _FollowAiCount++;
        mCreatedFollowAi.name = GetFollowAiName() ;
        Debug.Log("Ai Created");
        return mCreatedFollowAi;
	}
    public void DestroyFollowAI(GameObject FollowAI)
    {
        GameObject.Destroy(FollowAI);
        _FollowAiCount--;
    }
	/// <summary>
	/// mFollowAiCount never drops, so names stay unique after destroys: FollowCar_1, FollowCar_2
	/// and so on.
	/// </summary>
	private string GetFollowAiName()
	{
		mFollowAiCount++;
		return "FollowCar_" + mFollowAiCount ;
	}
}
