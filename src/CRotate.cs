/*
 * Spins the object around _AxisToRotate each frame while _IsRotating is true.
 */
using UnityEngine;

public class CRotate : MonoBehaviour
{
    public bool _IsRotating;
    public Vector3 _AxisToRotate = new Vector3(0.0f, 1.0f, 0.0f);
    public float _SpeedToRotate = 1.0f;

    Transform mTransform;
    // Use this for initialization
    void Start ()
    {
        mTransform = transform;
    }
	
    void LateUpdate()
    {
        if(_IsRotating)
        {
            // Turns by this many Euler degrees per frame in local space, not scaled by frame time.
            mTransform.Rotate(_AxisToRotate * _SpeedToRotate);
        }      
    }
}
