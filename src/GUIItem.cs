using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button of a screen: a click on it is handed to OnSelectedEvent of the screen it sits in,
/// which tells the buttons apart by their object's name.
/// </summary>
public class GUIItem : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData pEventData)
	{
		GetComponentInParent<GuiItemsManagerExtended>().OnSelectedEvent(this);
	}
}
