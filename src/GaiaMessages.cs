/// <summary>
/// Plain data holder for a message's title, body text and URL.
/// </summary>
public class GaiaMessages
{
	public string title;
	public string bodyContent;
	public string url;
}
