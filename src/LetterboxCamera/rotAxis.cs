/*
 * Rotation axis selector, backed by int: x is 0, y is 1, z is 2.
 */
using UnityEngine;

namespace LetterboxCamera
{
	public enum rotAxis : int 
	{ 
		xAxis, 
		yAxis, 
		zAxis 
	}
}
