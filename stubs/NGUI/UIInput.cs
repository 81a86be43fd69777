// Stand-in for the NGUI toolkit's UIInput (NGUI not available here): a text field whose value the host types into.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] private string m_Value = string.Empty;

	public string value
	{
		get { return m_Value; }
		set { m_Value = value; }
	}
}
