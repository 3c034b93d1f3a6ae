using System;
using Greensock;
using Greensock.Easing;

/// <summary>
/// Tween vars tweening position, with an ease and an onComplete. A TweenPackage, which
/// TweenPackage.ParseObject takes as it is: it reads members only of compiler-made anonymous types.
/// </summary>
public class gh<T1, T2, T3> : TweenPackage
{
	public gh(T1 position, T2 ease, T3 onComplete)
	{
		properties["position"] = position;
		this.ease = (object)ease as Ease;
		this.onComplete = (object)onComplete as Action<object>;
	}
}
