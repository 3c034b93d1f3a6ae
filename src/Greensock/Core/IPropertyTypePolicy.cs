namespace Greensock.Core
{
	/// <summary>
	/// The arithmetic a tween needs for a member type that is not a plain number: a value is
	/// start + change * ratio, with change = end + (-start).
	/// </summary>
	public interface IPropertyTypePolicy
	{
		System.Type Type { get; }

		object Add(object a, object b);

		object Multiply(object a, double ratio);

		object Negate(object a);
	}
}
