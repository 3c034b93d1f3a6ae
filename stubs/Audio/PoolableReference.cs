// Stand-in for the audio toolkit's PoolableReference: a holder for a pooled object.
/// <summary>
/// Holds one object (or null).
/// </summary>
public class PoolableReference<T> where T : class
{
	private T reference;

	/// <summary>
	/// The object held, or null (also when it is a destroyed engine object).
	/// </summary>
	public T Get()
	{
		if (reference is UnityEngine.Object engineObject && engineObject == null)
		{
			return null;
		}
		return reference;
	}

	/// <summary>
	/// Holds this object.
	/// </summary>
	public void Set(T reference)
	{
		this.reference = reference;
	}
}
