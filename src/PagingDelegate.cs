/*
 * Turns on the toggle at the given child index and turns off every other child's toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class PagingDelegate : MonoBehaviour
{

	public void SetPageIndex(int pPage)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Toggle vToggle = transform.GetChild(i).GetComponent<Toggle>();
			vToggle.isOn = i == pPage;
		}
	}
}
