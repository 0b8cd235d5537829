/// <summary>
/// Byte-backed, so NoJumping is the zero default value.
/// </summary>
public enum E_MotorBikeJump : byte
{
	NoJumping,	//불가능
	JumpingUp,	//상승중
}
