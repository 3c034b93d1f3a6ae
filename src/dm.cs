using System;
using Greensock;

/// <summary>
/// Tween vars tweening localPosition, with an onComplete. A TweenPackage, which
/// TweenPackage.ParseObject takes as it is: it reads members only of compiler-made anonymous types.
/// </summary>
public class dm<T1, T2> : TweenPackage
{
	public dm(T1 localPosition, T2 onComplete)
	{
		properties["localPosition"] = localPosition;
		this.onComplete = (object)onComplete as Action<object>;
	}
}
