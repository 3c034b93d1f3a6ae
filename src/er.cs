using Greensock;

/// <summary>
/// Tween vars tweening localPosition. A TweenPackage, which TweenPackage.ParseObject takes as it
/// is: it reads members only of compiler-made anonymous types.
/// </summary>
public class er<T> : TweenPackage
{
	public er(T localPosition)
	{
		properties["localPosition"] = localPosition;
	}
}
