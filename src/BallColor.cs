/*
 * Ball colours: five named hues and black, followed by the member colour.
 */
using UnityEngine;

public enum BallColor
{
	red,
	yellow,
	blue,
	green,
	purple,
	black,
	colour,
}
