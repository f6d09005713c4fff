using UnityEngine;

/// <summary>
/// An item that a ScrollSnap tells its scrollbar value every frame.
/// </summary>
public abstract class CustomScrollItem : MonoBehaviour
{
	public abstract void OnScrollValue(float pScrollValue);
}
