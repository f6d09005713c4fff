using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// Base of the screens: animates a screen in and out on unscaled time (the pause screen comes in
/// while the game is stopped), hands the clicks of its GUIItems to OnSelectedEvent and swaps one
/// screen under the screen manager for a new copy of another.
/// </summary>
public class GuiItemsManagerExtended : MonoBehaviour
{
	public delegate void AnimationCallBack();

	public Transform _ScreenManager;
	public float _AnimationTime = 0.25f;

	/// <summary>
	/// True while the screen animates in or out; the screens ignore clicks then.
	/// </summary>
	protected bool mbAnimating;

	/// <summary>
	/// Each screen handles its own items; a screen without items only notes the click.
	/// </summary>
	public virtual void OnSelectedEvent(GUIItem pItem)
	{
		Debug.Log(name + " has no action for " + pItem.name);
	}

	public void BeginEntry()
	{
		BeginEntry(null);
	}

	public void BeginEntry(AnimationCallBack pCallBack)
	{
		StartCoroutine(Animate(0.0f, 1.0f, pCallBack));
	}

	public void BeginExit(AnimationCallBack pCallBack)
	{
		StartCoroutine(Animate(1.0f, 0.0f, pCallBack));
	}

	/// <summary>
	/// Scales the screen from one size to the other over _AnimationTime real seconds.
	/// </summary>
	IEnumerator Animate(float pFromScale, float pToScale, AnimationCallBack pCallBack)
	{
		mbAnimating = true;
		float vStartTime = Time.realtimeSinceStartup;
		float vProgress = 0.0f;
		while (vProgress < 1.0f)
		{
			vProgress = Mathf.Clamp01((Time.realtimeSinceStartup - vStartTime) / _AnimationTime);
			transform.localScale = Vector3.one * (pFromScale + (pToScale - pFromScale) * vProgress);
			yield return null;
		}
		mbAnimating = false;
		if (pCallBack != null)
		{
			pCallBack();
		}
	}

	/// <summary>
	/// The item that keyboard and remote focus starts on; null clears it.
	/// </summary>
	public void AssignFirstSelected(GameObject pFirstSelected)
	{
		EventSystem.current.SetSelectedGameObject(pFirstSelected);
	}

	/// <summary>
	/// After pDelay real seconds the screen named pCurrentScreen leaves the screen manager, animated
	/// out first when pAnimateExit is set, and a new copy of pNextScreen comes in at pSiblingIndex
	/// among the manager's children (last when negative).
	/// </summary>
	public void RemoveGUIItemManager(string pCurrentScreen, string pNextScreen, Transform pScreenManager, float pDelay = 0.0f, bool pAnimateExit = false, int pSiblingIndex = -1)
	{
		mbAnimating = true;
		GuiHandler.instance.StartCoroutine(SwitchScreens(pCurrentScreen, pNextScreen, pScreenManager, pDelay, pAnimateExit, pSiblingIndex));
	}

	IEnumerator SwitchScreens(string pCurrentScreen, string pNextScreen, Transform pScreenManager, float pDelay, bool pAnimateExit, int pSiblingIndex)
	{
		float vEndTime = Time.realtimeSinceStartup + pDelay;
		while (Time.realtimeSinceStartup < vEndTime)
		{
			yield return null;
		}
		Transform vCurrent = pScreenManager.FindChild(pCurrentScreen);
		if (pAnimateExit && vCurrent != null)
		{
			GuiItemsManagerExtended vCurrentManager = vCurrent.GetComponent<GuiItemsManagerExtended>();
			yield return vCurrentManager.StartCoroutine(vCurrentManager.Animate(1.0f, 0.0f, null));
		}
		GuiHandler.instance.RemoveScreen(pCurrentScreen);
		GuiHandler.instance.AddScreen(pNextScreen, pSiblingIndex);
	}
}
