/// <summary>
/// Empty CharacterButtonBase subclass whose only role is its own type.
/// </summary>
class UngroupButton : CharacterButtonBase
{
}
