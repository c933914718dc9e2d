/// <summary>
/// The stun a roadie's bind puts on its target. It works as a stun, under its own name, so it
/// neither replaces nor is replaced by a bash stun.
/// </summary>
public class BindStunExternalEffect : StunExternalEffect
{
}
