/*
 * Slides the object sideways along world x. The right and left handlers shift it by 11.9 units,
 * and right moves it toward negative x.
 */
using UnityEngine;

public class MoveContent : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
    public void MoveContents(float value)
    {
        Vector3 temp = transform.position;
        temp.x += value;
        transform.position = temp;
    }
    public void MoveContentRight()
    {
        MoveContents(-11.9f);
    }
    public void MoveContentLeft()
    {
        MoveContents(11.9f);
    }
}
