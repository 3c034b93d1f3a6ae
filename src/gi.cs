using System;
using Greensock;
using Greensock.Easing;

/// <summary>
/// Tween vars tweening ZoomFactor, with an ease and an onComplete. A TweenPackage, which
/// TweenPackage.ParseObject takes as it is: it reads members only of compiler-made anonymous types.
/// </summary>
public class gi<T1, T2, T3> : TweenPackage
{
	public gi(T1 ZoomFactor, T2 ease, T3 onComplete)
	{
		properties["ZoomFactor"] = ZoomFactor;
		this.ease = (object)ease as Ease;
		this.onComplete = (object)onComplete as Action<object>;
	}
}
