/*
 * Keeps this object at the referenced transform's world position, copying it at start and every
 * frame.
 */
using UnityEngine;

public class AutoPosition : MonoBehaviour
{
	[SerializeField]
	private Transform m_TranRef;

	private Transform m_Tran;

	void Start()
	{
		m_Tran = transform;
		m_Tran.position = m_TranRef.position;
	}

	void Update()
	{
		m_Tran.position = m_TranRef.position;
	}
}
