// Stand-in for the Facebook SDK's FBResult: the answer to a Facebook request.
/// <summary>
/// Answer to a request: its text, and an error when it failed.
/// </summary>
public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	/// <summary>
	/// Body of the answer.
	/// </summary>
	public string Text { get; private set; }

	/// <summary>
	/// Why the request failed, or null.
	/// </summary>
	public string Error { get; private set; }
}
