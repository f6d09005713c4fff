using UnityEngine;

/// <summary>
/// A countdown advanced by Time.deltaTime; setting StartTimerWithValue starts it.
/// </summary>
public class CustomTimer
{
	float mStartValue;
	float mTimerPassed;
	bool mIsTimerRunning;

	public float StartTimerWithValue
	{
		get { return mStartValue; }
		set
		{
			mStartValue = value;
			mTimerPassed = 0.0f;
			mIsTimerRunning = true;
		}
	}

	public bool isTimerRunning { get { return mIsTimerRunning; } }

	/// <summary>
	/// Seconds gone since the timer started.
	/// </summary>
	public float TimerPassed { get { return mTimerPassed; } }

	/// <summary>
	/// True while time is left; once it is up the timer stops and this returns false.
	/// </summary>
	public bool RunTimer()
	{
		mTimerPassed += Time.deltaTime;
		if (mTimerPassed < mStartValue)
		{
			return true;
		}
		mIsTimerRunning = false;
		return false;
	}
}
