/*
 * On Start, hands every transform in _Child over to physics. Each one gets a small random integer
 * force (x and z from -1 to 1, y from 1 to 4) and a fixed spin.
 */
using UnityEngine;

public class PowerUpCoinEffect : MonoBehaviour {
	private Transform mTransform ;
	float mAngularVelocity = -10;
	public Transform[] _Child;
	// Use this for initialization
	void Start () {
		Init();
	}
	
	void Init () {
		for(int i=0;i<_Child.Length;i++) {
			_Child[i].GetComponent<Rigidbody>().isKinematic=false;
			_Child[i].GetComponent<Rigidbody>().AddForce(Random.Range(-1,2),Random.Range(1,5),Random.Range(-1,2));
			_Child[i].GetComponent<Rigidbody>().angularVelocity = new Vector3(mAngularVelocity,mAngularVelocity,mAngularVelocity);
		}
	}
	
}
