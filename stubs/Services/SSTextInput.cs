// Stand-in for the phone's text input dialog (no phone here): the dialog is printed and the player posts the text given, unchanged.
using System;

public static class SSTextInput
{
	public static void ShowTextInput(string title, string text, int maxLength, string cancelButton, string okButton, bool isFacebook, byte[] image = null)
	{
		string attached = image != null ? " (with a " + image.Length + " byte image)" : string.Empty;
		Console.WriteLine("text input: " + title + ": " + text + attached + " [" + cancelButton + "/" + okButton + "] -> " + okButton);
		SSManager.Instance.RaiseTextInputOK(text);
	}
}
