/*
 * Units of measure for grid snapping, starting with Meter at zero.
 */
using UnityEngine;

namespace ProGrids
{
	public enum SnapUnit
	{
		Meter = 0,
		Centimeter,
		Millimeter,
		Inch,
		Foot,
		Yard,
		Parsec
	}
}
