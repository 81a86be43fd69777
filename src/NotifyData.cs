/// <summary>
/// Popup text and sprite name, with the image defaulting to "img_border"; both are set only in the
/// constructor or subclasses.
/// </summary>
public class NotifyData
{
	public string Text
	{
		get;
		protected set;
	}

	public string Image
	{
		get;
		protected set;
	}

	public NotifyData(string text, string image = "img_border")
	{
		this.Text = text;
		this.Image = image;
	}
}
