// Stand-in for the native bridge's SSManager (no phone here): the text input dialog's answers, raised by the SSTextInput stand-in.
using System;

public class SSManager
{
	private static SSManager m_Instance = new SSManager();

	public static SSManager Instance
	{
		get { return m_Instance; }
	}

	public event Action<string> onTextInputOKClick;
	public event Action onTextInputCancelClick;

	internal void RaiseTextInputOK(string text)
	{
		if (onTextInputOKClick != null) {
			onTextInputOKClick(text);
		}
	}
}
