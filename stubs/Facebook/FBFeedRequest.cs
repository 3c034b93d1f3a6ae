// Stand-in part of the Facebook SDK: what an FB.Feed call asked to post, kept for a run to read.
/// <summary>
/// The arguments of one FB.Feed call.
/// </summary>
public class FBFeedRequest
{
	public string Link { get; set; }
	public string LinkName { get; set; }
	public string LinkCaption { get; set; }
	public string LinkDescription { get; set; }
	public string Picture { get; set; }
}
