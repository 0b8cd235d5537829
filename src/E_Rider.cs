/// <summary>
/// Byte-backed; State is its only member, with value zero.
/// </summary>
public enum E_Rider : byte
{
	State = 0x0,
}
