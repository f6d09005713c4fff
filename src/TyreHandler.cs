/*
 * Four seconds after ResetCall, makes the object's rigidbody kinematic, turns off its gravity and
 * disables its collider.
 */
using UnityEngine;
using System.Collections;

public class TyreHandler : MonoBehaviour
{
	

	public void ResetCall()
	{
		StartCoroutine(ResetAfterDelay());
	}

	IEnumerator ResetAfterDelay()
	{
		yield return new WaitForSeconds(4.0f);
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Collider>().enabled = false;
	}
}
