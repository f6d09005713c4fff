using UnityEngine;

public class RotationScript : MonoBehaviour {

    private Transform _mTransform;
	// Use this for initialization
	void Start () {
        _mTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // Spins 250 degrees per second around local Y, independent of frame rate.
        _mTransform.Rotate(Vector3.up * 250 * Time.deltaTime);
	}
}
