using System;
using System.Collections.Generic;
using System.Reflection;
using Greensock.Core;
using Greensock.Easing;

namespace Greensock
{
	/// <summary>
	/// A light tween of a target's fields and properties, after GreenSock's TweenNano. Time is the
	/// Ticks of defaultTicker (seconds for UnityTicker and tk2dTicker), and every running tween
	/// advances when that ticker raises Tick, so whichever ticker was made the default last drives
	/// them all. useFrames, overwrite and runBackwards are parsed but not used.
	/// </summary>
	public class TweenNano
	{
		private static readonly List<TweenNano> active = new List<TweenNano>();
		private static readonly IPropertyTypePolicy[] policies =
			{ new Vector2PropertyPolicy(), new Vector3PropertyPolicy(), new RectPropertyPolicy() };
		private static Ticker ticker;

		/// <summary>
		/// The (t, b, c, d) function of tweens given no ease: quadratic ease-out.
		/// </summary>
		public static Func<double, double, double, double, double> defaultEase =
			(t, b, c, d) => -c * (t /= d) * (t - 2) + b;

		public double duration;
		public TweenPackage vars;

		/// <summary>
		/// Set once the tween has completed or been killed; it is then out of the running list.
		/// </summary>
		internal bool _gc;

		private readonly Ease ease;
		private double startTime;
		private bool initted;
		private TweenProperty firstPT;

		/// <summary>
		/// Setting it moves the running tweens onto the new ticker's clock, so they keep their place.
		/// </summary>
		public static Ticker defaultTicker
		{
			get { return ticker; }
			set
			{
				if (ticker == value)
				{
					return;
				}
				double shift = Now(value) - Now(ticker);
				foreach (var tween in active)
				{
					tween.startTime += shift;
				}
				if (ticker != null)
				{
					ticker.Tick -= TickAll;
				}
				ticker = value;
				if (ticker != null)
				{
					ticker.Tick += TickAll;
				}
			}
		}

		/// <summary>
		/// Tweens each of vars' properties (see TweenPackage.ParseObject) from its value when the
		/// delay is over to the value given. The members are looked up at once and an unknown one
		/// throws; startAt's values are set at once. A tween with no duration and no delay renders
		/// its end values and completes here, unless immediateRender is false; immediateRender true
		/// renders the start at once.
		/// </summary>
		public TweenNano(object target, double duration, object vars)
		{
			this.duration = duration;
			this.vars = TweenPackage.ParseObject(vars);
			ease = this.vars.ease ?? new Ease(defaultEase, null, 0, 0);
			startTime = Now(ticker) + this.vars.delay;

			TweenProperty last = null;
			foreach (var pair in this.vars.properties)
			{
				var pt = new TweenProperty { t = target, p = FindMember(target, pair.Key), c = pair.Value, _prev = last };
				pt.policy = Array.Find(policies, policy => policy.Type == MemberType(pt.p));
				if (last == null)
				{
					firstPT = pt;
				}
				else
				{
					last._next = pt;
				}
				last = pt;
			}

			if (this.vars.startAt != null)
			{
				foreach (var pair in this.vars.startAt.properties)
				{
					var member = FindMember(target, pair.Key);
					var type = MemberType(member);
					var value = pair.Value is IConvertible && !type.IsInstanceOfType(pair.Value)
						? Convert.ChangeType(pair.Value, type) : pair.Value;
					SetValue(target, member, value);
				}
			}

			active.Add(this);
			if (this.vars.immediateRender == true || (duration == 0 && this.vars.delay == 0 && this.vars.immediateRender != false))
			{
				Render(Now(ticker) - startTime);
			}
		}

		public static TweenNano to(object target, double duration, object vars)
		{
			return new TweenNano(target, duration, vars);
		}

		/// <summary>
		/// Calls callback once, with null, after delay.
		/// </summary>
		public static TweenNano delayedCall(double delay, Action<object> callback)
		{
			var vars = new TweenPackage();
			vars.delay = delay;
			vars.onComplete = callback;
			return new TweenNano(callback, 0, vars);
		}

		/// <summary>
		/// Stops the tween where it stands; no callback runs.
		/// </summary>
		public void kill()
		{
			_gc = true;
			active.Remove(this);
		}

		private static void TickAll()
		{
			double now = Now(ticker);
			foreach (var tween in active.ToArray())
			{
				if (!tween._gc && now >= tween.startTime)
				{
					tween.Render(now - tween.startTime);
				}
			}
		}

		/// <summary>
		/// Renders the tween time seconds after its delay; at or past the duration it completes.
		/// </summary>
		private void Render(double time)
		{
			if (!initted)
			{
				Init();
			}

			bool done = time >= duration;
			double ratio = ease.getRatio(done ? 1 : time <= 0 ? 0 : time / duration);

			for (var pt = firstPT; pt != null; pt = pt._next)
			{
				object value = pt.policy != null
					? pt.policy.Add(pt.s, pt.policy.Multiply(pt.c, ratio))
					: Convert.ChangeType((double)pt.s + (double)pt.c * ratio, MemberType(pt.p));
				SetValue(pt.t, pt.p, value);
			}

			if (vars.onUpdate != null)
			{
				vars.onUpdate(vars.onUpdateParams);
			}

			// An onUpdate that kills the tween also keeps onComplete from running.
			if (done && !_gc)
			{
				kill();
				if (vars.onComplete != null)
				{
					vars.onComplete(vars.onCompleteParams);
				}
			}
		}

		/// <summary>
		/// Reads the start values; until then c holds the end value.
		/// </summary>
		private void Init()
		{
			initted = true;
			for (var pt = firstPT; pt != null; pt = pt._next)
			{
				object start = GetValue(pt.t, pt.p);
				if (pt.policy != null)
				{
					pt.s = start;
					pt.c = pt.policy.Add(pt.c, pt.policy.Negate(start));
				}
				else
				{
					pt.s = Convert.ToDouble(start);
					pt.c = Convert.ToDouble(pt.c) - (double)pt.s;
				}
			}
		}

		private static double Now(Ticker ticker)
		{
			return ticker == null ? 0 : ticker.Ticks;
		}

		private static MemberInfo FindMember(object target, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				MemberInfo member = (MemberInfo)type.GetField(name, flags) ?? type.GetProperty(name, flags);
				if (member != null)
				{
					return member;
				}
			}
			throw new ArgumentException(target.GetType().Name + " has no field or property " + name);
		}

		private static Type MemberType(MemberInfo member)
		{
			var field = member as FieldInfo;
			return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
		}

		private static object GetValue(object target, MemberInfo member)
		{
			var field = member as FieldInfo;
			return field != null ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target, null);
		}

		private static void SetValue(object target, MemberInfo member, object value)
		{
			var field = member as FieldInfo;
			if (field != null)
			{
				field.SetValue(target, value);
			}
			else
			{
				((PropertyInfo)member).SetValue(target, value, null);
			}
		}
	}
}
