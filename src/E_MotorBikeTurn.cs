/// <summary>
/// Byte-backed, so NoTurn is the zero default value.
/// </summary>
public enum E_MotorBikeTurn : byte
{
	NoTurn,
	TurnLeft,
	TurnRight,
}
