/*
 * Removes its own object _fDelay seconds after Start and, when mEffect is set, spawns an unrotated
 * copy of mEffect at the object's position after _fObjectInstantiateDelay seconds.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
	
    public float _fDelay;
    public GameObject mEffect;
    public float _fObjectInstantiateDelay = 0;
	// Use this for initialization
	void Start () {
        Destroy(gameObject, _fDelay);
        if (mEffect)
        {
            Invoke("InstantiateEffect", _fObjectInstantiateDelay);
        }
	}

    void InstantiateEffect()
    {
        Instantiate(mEffect, transform.position, Quaternion.identity);
    }

}
