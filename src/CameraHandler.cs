/*
 * Keeps this object at a fixed world-space offset from the player car. Start records the offset
 * once, and LateUpdate reapplies it each frame after the car has moved.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour 
{
	public static CameraHandler instance;
	
	public Transform _PlayerCar;
	public Transform _CameraObj;
	
	private Transform mCameraTrail;
	
	Vector3 mInitialPositionDiff=new Vector3(0.0f,0.0f,0.0f);
	
	Vector3 mCameraCalculatedPosition=new Vector3(0.0f,0.0f,0.0f);
	
	// Use this for initialization
	void Start ()
	{
		instance=this;
		
		mCameraTrail=transform;
		ReadInitialPositionDifference();		
	}
	
	void ReadInitialPositionDifference(){
		
		mInitialPositionDiff=_PlayerCar.position-mCameraTrail.position;
	}
	
	void LateUpdate(){
		
		mCameraCalculatedPosition=_PlayerCar.position-mInitialPositionDiff;
		mCameraTrail.position=mCameraCalculatedPosition;
	}
}
