/// <summary>
/// Byte-backed, so Normal is the zero default value.
/// </summary>
public enum E_MotorBikeMove : byte
{
	Normal,
	SpeedingUp,
	SpeedingDown,
}
