/// <summary>
/// Texts of a review request window: its title, body and the three button captions.
/// </summary>
public class ReviewRequestContext {
	public string title;
	public string rate;
	public string remind;
	public string decline;
	public string message;
}
