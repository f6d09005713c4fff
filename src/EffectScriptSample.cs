using UnityEngine;

/// <summary>
/// Sample subclass; every Unity message in it is empty and does nothing.
/// </summary>
public class EffectScriptSample : NcEffectBehaviour 
{

	// Use this for initialization
	void Awake () 
	{
	
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void FixedUpdate()
	{

	}


	// Update is called once per frame
	public void LateUpdate () 
	{
	}


	void OnDrawGizmos()
	{

	}

}
