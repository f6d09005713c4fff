/*
 * Lists the way patterns that TutorialHandler passes on when it spawns a tutorial car.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialElement : MonoBehaviour {
	public List<WayPattern> _Patterns = new List<WayPattern>();


}
