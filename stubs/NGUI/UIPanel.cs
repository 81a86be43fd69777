// Stand-in for the NGUI toolkit's UIPanel (NGUI not available here): keeps the alpha that fades the widgets under it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] private float m_Alpha = 1f;

	public float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = value; }
	}
}
