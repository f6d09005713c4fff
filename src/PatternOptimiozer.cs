/*
 * Runs in the editor too. Ticking _OptimizePattern clears the flag and switches off shadows, light
 * probes and reflection probes on every MeshRenderer in the scene.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PatternOptimiozer : MonoBehaviour {
	public bool _OptimizePattern;

	void Update () {
		if (_OptimizePattern) {
			_OptimizePattern = false;
			foreach (GameObject mGObj in FindObjectsOfType<GameObject>())
			{
				MeshRenderer mRend = mGObj.GetComponent<MeshRenderer>();
				if (mRend != null) {
					mRend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
					mRend.receiveShadows = false;
					mRend.useLightProbes = false;
					mRend.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
				}
			}
		}
	}
}
