/*
 * Two feed kinds, Meat and Fruit, in the LetterboxCamera namespace.
 */
using UnityEngine;

namespace LetterboxCamera
{
	public enum Feed
	{
		Meat,
		Fruit
	}
}
