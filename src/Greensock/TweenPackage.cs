/*
 * Turns tween options into a TweenPackage; they may arrive as a TweenPackage, an anonymous object
 * or a string-keyed dictionary. Known option keys fill typed fields, startAt is parsed
 * recursively, and the remaining entries become the properties to tween. Anonymous objects are
 * first flattened into dictionaries through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Greensock.Core;

namespace Greensock
{
	public class TweenPackage
	{
		public Greensock.Easing.Ease ease;
		public double delay;
		public bool useFrames;
		public bool overwrite;
		public System.Action<object> onComplete;
		public object onCompleteParams;
		public bool runBackwards;
		public bool? immediateRender;
		public System.Action<object> onUpdate;
		public object onUpdateParams;
		public TweenPackage startAt;
		public IDictionary<string, object> properties = new Dictionary<string, object>();
		
		public static TweenPackage ParseObject(object vars)
		{
			
			IDictionary<string, object> properties = null;
			// An existing package is returned as the same instance.
			if(vars is TweenPackage)
			{
				return vars as TweenPackage;
			}
			
			// A null vars throws here, since GetType is called on it.
			if(IsAnonymousType(vars.GetType()))
			{
				properties = AnonymousToDict(vars);
			}
			else if(vars is IDictionary<string, object>)
			{
				// The caller's dictionary itself is used, and it is later kept as
				// package.properties.
				properties = vars as IDictionary<string, object>;
			}
			else
			{
				// Any other input gives an empty package with default options and no properties.
				return new TweenPackage();
			}

			var package = new TweenPackage();
			package.ease = properties.GetIfContains("ease", null) as Greensock.Easing.Ease;
			package.delay = Convert.ToDouble(properties.GetIfContains("delay", 0d));
			package.useFrames = (bool)properties.GetIfContains("useFrames", false);
			package.overwrite = (bool)properties.GetIfContains("overwrite", false);
			package.onComplete = properties.GetIfContains("onComplete", null) as Action<object>;
			package.onCompleteParams = properties.GetIfContains("onCompleteParams", null);
			package.immediateRender = properties.GetIfContains("immediateRender", null) as bool?;
			package.onUpdate = properties.GetIfContains("onUpdate", null) as Action<object>;
			package.onUpdateParams = properties.GetIfContains("onUpdateParams", null);

			var startAt = properties.GetIfContains("startAt", null);

			if(startAt != null)
			{
				package.startAt = ParseObject(startAt);
			}

			// The ten option keys are passed to RemoveRange before the rest of the dictionary is
			// kept as the tweened properties.
			properties.RemoveRange(new string[] { "ease", "delay", "useFrames", "overwrite",
				"onComplete", "onCompleteParams", "immediateRender", "onUpdate", "onUpdateParams", "startAt" });

			package.properties = properties;

			return package;
		}
		
		static IDictionary<string, object> AnonymousToDict(object values)
		{
			if (values == null)
			{
				return null;
			}
			
			var dict = new Dictionary<string, object>();
			
			foreach (System.ComponentModel.PropertyDescriptor descriptor in System.ComponentModel.TypeDescriptor.GetProperties(values))
			{
				object value = descriptor.GetValue(values);
				
				// Nested anonymous objects become nested dictionaries; other values, including
				// null, are stored as they are.
				if (value != null && IsAnonymousType(value.GetType()))
					dict.Add(descriptor.Name, AnonymousToDict(value));
				else
					dict.Add(descriptor.Name, value);
			}
			
			return dict;
		}
		
		static bool IsAnonymousType(Type type)
		{
			if (type == null) throw new ArgumentNullException("type");
			
			// Recognizes anonymous types by shape: compiler-generated, generic and non-public,
			// with C# (<>…AnonymousType) or VB (VB$…AnonType) style names.
			return Attribute.IsDefined(type, typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)
				&& type.IsGenericType && (type.Name.Contains("AnonymousType") || type.Name.Contains("AnonType"))
					&& (type.Name.StartsWith("<>") || type.Name.StartsWith("VB$"))
					&& (type.Attributes & TypeAttributes.NotPublic) == TypeAttributes.NotPublic;
		}
	}
}
