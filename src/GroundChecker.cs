/*
 * Once the game commences, probes straight down from a marker once a second. When the ground it
 * finds differs from the pool's current ground, the ground pool is asked to re-place its pieces
 * around the new ground.
 */
using UnityEngine;
using System.Collections;

public class GroundChecker : MonoBehaviour 
{
	public GroundPoolHandler sGroundPoolHandler;
	
	public Transform _RayCheckingObj;
	RaycastHit mHittedObj;
	
	Vector3 mCheckingDirection=new Vector3(0.0f,-1.0f,0.0f);
	
	public LayerMask _DetectableLayers;
	
	float mCheckingDistance=1.0f;

	// Use this for initialization
	void Start ()
	{
		GameHandler.instance.GameCommenceEvent+=new GameHandler.GameEvents(GameCommenceEvent);
		
		// Stays disabled until GameCommenceEvent turns it on and starts the probe loop.
		enabled=false;
	}
	
	void GameCommenceEvent(){
		
		enabled=true;
		StartCoroutine(CheckCurrentGround());
	}
	
	IEnumerator CheckCurrentGround(){
		
		yield return new WaitForSeconds(1); 
		
		if (Physics.Raycast(_RayCheckingObj.position, mCheckingDirection, out mHittedObj, mCheckingDistance ,_DetectableLayers)){
		}
		
		if(mHittedObj.transform!=null)
			SetCurrentGround(mHittedObj.transform);
		
		// Restarts itself after each pass, so one probe runs about every second from then on.
		StartCoroutine(CheckCurrentGround());
	}
	
	void SetCurrentGround(Transform mGround){
		
		if(sGroundPoolHandler._CurrentGround._Ground!=mGround)
			sGroundPoolHandler.SetGroundPositionsForBase(mGround);
	}
}
