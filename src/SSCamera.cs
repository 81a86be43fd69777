/*
 * While the left mouse button is held, raycasts from this object's Camera through the pointer
 * every frame and sends an OnTouch message to the object whose collider was hit.
 */
using UnityEngine;

public class SSCamera : MonoBehaviour 
{
	private Camera m_Camera;
	private Vector3 m_LastTouch;
	private RaycastHit m_Hit;

	#region Unity Methods
	private void Awake()
	{
		m_Camera = camera;
	}

	private void Update()
	{
		if( Input.GetMouseButton( 0 ) )
		{
			Ray ray = m_Camera.ScreenPointToRay( Input.mousePosition );
			if( Physics.Raycast( ray, out m_Hit ) )
			{
				Vector3 delta = Vector3.zero;
				// A zero vector marks that there is no previous sample, so the first frame of a
				// press gives a zero delta; releasing the button resets it.
				if( m_LastTouch != Vector3.zero )
				{
					delta = Input.mousePosition - m_LastTouch;
				}
				OnTouch( m_Hit.collider.gameObject, delta );
			}
			m_LastTouch = Input.mousePosition;
		}
		else if( Input.GetMouseButtonUp( 0 ) )
		{
			m_LastTouch = Vector3.zero;
		}
	}
	#endregion

	#region events/delagates
	private void OnTouch( GameObject go, Vector3 delta ) 
	{
		if( go != null )
			go.SendMessage( "OnTouch", SendMessageOptions.DontRequireReceiver );
	}
	#endregion
}
