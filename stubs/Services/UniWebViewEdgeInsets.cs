// Stand-in for UniWebView's UniWebViewEdgeInsets (no browser here): the web view's margins.
public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}

	public override string ToString()
	{
		return top + ", " + left + ", " + bottom + ", " + right;
	}
}
