using UnityEngine;

/// <summary>
/// Reads a drag as one swipe: a drag longer than the threshold (pixels) along its main axis sets the
/// controller's _SwipeResult and calls ActionAccordingToSwipe, once per drag.
/// </summary>
public class InputEvents
{
	PlayerCarController sPlayerCarController;
	int mSwipeThreshold;
	Vector3 mStartPosition;
	bool mIsSwipeTaken = true;

	public void AssignController(PlayerCarController pController, int pSwipeThreshold)
	{
		sPlayerCarController = pController;
		mSwipeThreshold = pSwipeThreshold;
	}

	public void MouseButtonDown(Vector3 pPosition)
	{
		mStartPosition = pPosition;
		mIsSwipeTaken = false;
	}

	public void MouseButtonSwiping(Vector3 pPosition)
	{
		CheckSwipe(pPosition);
	}

	public void MouseButtomUp(Vector3 pPosition)
	{
		CheckSwipe(pPosition);
		mIsSwipeTaken = true;
	}

	void CheckSwipe(Vector3 pPosition)
	{
		if (mIsSwipeTaken)
		{
			return;
		}
		Vector3 vDrag = pPosition - mStartPosition;
		if (Mathf.Abs(vDrag.x) >= Mathf.Abs(vDrag.y))
		{
			if (Mathf.Abs(vDrag.x) <= mSwipeThreshold)
			{
				return;
			}
			sPlayerCarController._SwipeResult = vDrag.x > 0 ? eSwipeResultType.SwipedRight : eSwipeResultType.SwipedLeft;
		}
		else
		{
			if (Mathf.Abs(vDrag.y) <= mSwipeThreshold)
			{
				return;
			}
			sPlayerCarController._SwipeResult = vDrag.y > 0 ? eSwipeResultType.SwipedUp : eSwipeResultType.SwipedDown;
		}
		mIsSwipeTaken = true;
		sPlayerCarController.ActionAccordingToSwipe();
	}
}
