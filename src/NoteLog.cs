/*
 * Row showing a city name beside a count, each written into its label.
 */
using UnityEngine;

public class NoteLog : MonoBehaviour
{
	[SerializeField]
	UILabel m_LabelCity;
	[SerializeField]
	UILabel m_LabelCount;

	public void Set(string city, int count)
	{
		m_LabelCity.text = city;
		m_LabelCount.text = count.ToString();
	}
}
