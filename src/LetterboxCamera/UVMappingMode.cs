/*
 * Chooses between stretching UVs to match and tiling them.
 */
using UnityEngine;

namespace LetterboxCamera
{
	public enum UVMappingMode
	{
		STRETCH_MATCH,
		TILING
	}
}
