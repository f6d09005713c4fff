using UnityEngine;

/// <summary>
/// Moves this object in world space by a fixed step each frame.
/// </summary>
public class CTranslate : MonoBehaviour 
{
	private Transform mtransform;
	
	public float _SpeedToTranslate=1.0f;
	public Vector3 _DirToTranslate=new Vector3(0.0f,0.0f,0.0f);
	
	// Use this for initialization
	void Start ()
	{
		mtransform=transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The step is per frame and not scaled by time, e.g. direction (0,0,1) at speed 2 moves 2
		// units every frame.
		mtransform.Translate(_DirToTranslate * _SpeedToTranslate,Space.World);
	}
}
