using UnityEngine;

/// <summary>
/// Moves its transform from where it starts by the values of three curves over time, while
/// enabled.
/// </summary>
public class AnimationWithCurves : MonoBehaviour
{
	public AnimationCurve _XCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 0.0f);
	public AnimationCurve _YCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 0.0f);
	public AnimationCurve _ZCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 0.0f);

	Vector3 mStartPosition;
	float mTime;

	void Start()
	{
		mStartPosition = transform.localPosition;
	}

	void Update()
	{
		mTime += Time.deltaTime;
		transform.localPosition = mStartPosition + new Vector3(_XCurve.Evaluate(mTime), _YCurve.Evaluate(mTime), _ZCurve.Evaluate(mTime));
	}
}
