// Stand-in for 2D Toolkit's tk2dSprite: a plain sprite.
/// <summary>
/// A plain sprite; all its state is in <see cref="tk2dBaseSprite"/>.
/// </summary>
public class tk2dSprite : tk2dBaseSprite
{
}
