using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model;
using Greensock;
using UnityEngine;

/// <summary>
/// Base of the game's behaviours. Keeps the tweens and delayed calls it starts, each under an
/// optional key, so that it can kill them by key or all together without touching other
/// behaviours' tweens.
/// </summary>
public class MiniIniMoBehaviour : MonoBehaviour
{
	private readonly List<KeyValuePair<string, TweenNano>> tweens = new List<KeyValuePair<string, TweenNano>>();

	/// <summary>
	/// Starts a TweenNano on target, or on each element of a list target (an IList; a Transform is
	/// one target, though it enumerates its children), with vars parsed once. Over a list, onUpdate
	/// and onComplete run with the last element's tween only, so once per call.
	/// </summary>
	public void To(object target, double duration, object vars, string key = null)
	{
		var package = TweenPackage.ParseObject(vars);
		var list = target as IList;
		if (list == null)
		{
			Keep(key, TweenNano.to(target, duration, package));
			return;
		}

		var quiet = new TweenPackage
		{
			ease = package.ease, delay = package.delay, useFrames = package.useFrames, overwrite = package.overwrite,
			runBackwards = package.runBackwards, immediateRender = package.immediateRender, startAt = package.startAt,
			properties = package.properties
		};
		for (int i = 0; i < list.Count; i++)
		{
			Keep(key, TweenNano.to(list[i], duration, i == list.Count - 1 ? package : quiet));
		}
	}

	/// <summary>
	/// Kills this behaviour's tweens kept under key.
	/// </summary>
	public void KillTweensOf(string key)
	{
		foreach (var entry in tweens.FindAll(e => e.Key == key))
		{
			entry.Value.kill();
		}
		tweens.RemoveAll(e => e.Key == key);
	}

	/// <summary>
	/// Kills all of this behaviour's tweens and delayed calls.
	/// </summary>
	public void KillAllTweens()
	{
		foreach (var entry in tweens)
		{
			entry.Value.kill();
		}
		tweens.Clear();
	}

	/// <summary>
	/// Calls callback once, after delay, unless this behaviour's tweens are all killed first.
	/// </summary>
	public void DelayedCall(double delay, Action<object> callback)
	{
		Keep(null, TweenNano.delayedCall(delay, callback));
	}

	/// <summary>
	/// The heroes in weights, joined in the order Mini, Ini, Mo ("MiniIni", "IniMo"); Empty gives
	/// "". fatMoAsMo tells whether FatMo counts as "Mo" (true) or is written "FatMo", after Mo
	/// (false).
	/// </summary>
	public static string GetWeightString(Weights weights, bool fatMoAsMo)
	{
		bool fatMo = (weights & Weights.FatMo) != 0;
		string result = "";
		if ((weights & Weights.Mini) != 0)
		{
			result += "Mini";
		}
		if ((weights & Weights.Ini) != 0)
		{
			result += "Ini";
		}
		if ((weights & Weights.Mo) != 0 || (fatMo && fatMoAsMo))
		{
			result += "Mo";
		}
		if (fatMo && !fatMoAsMo)
		{
			result += "FatMo";
		}
		return result;
	}

	/// <summary>
	/// Finished tweens are dropped here, so the list holds only running ones and the new one.
	/// </summary>
	private void Keep(string key, TweenNano tween)
	{
		tweens.RemoveAll(e => e.Value._gc);
		if (!tween._gc)
		{
			tweens.Add(new KeyValuePair<string, TweenNano>(key, tween));
		}
	}
}
