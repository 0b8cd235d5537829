/*
 * Snapping axes; None is zero, and X, Y, Z and NegX each take a single bit.
 */
using UnityEngine;

namespace ProGrids
{
	public enum Axis
	{
		None,
		X   = 1,
		Y   = 2,
		Z   = 4,
		NegX = 8,
		NegY = 22,
		NegZ = 50
	}
}
