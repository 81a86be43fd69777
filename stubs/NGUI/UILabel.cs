// Stand-in for the NGUI toolkit's UILabel (NGUI not available here): a widget that keeps its text.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] private string m_Text = string.Empty;

	public string text
	{
		get { return m_Text; }
		set { m_Text = value; }
	}
}
