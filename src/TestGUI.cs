/*
 * Draws a vertical stack of six immediate-mode buttons on every GUI pass and calls the matching
 * virtual hook when one is clicked. The hooks do nothing here, so subclasses supply the behavior.
 */
using UnityEngine;

public class TestGUI : MonoBehaviour
{
	private void OnGUI()
	{
		GUILayout.BeginVertical();
		// The newlines pad each label above and below, making the buttons taller.
		if(GUILayout.Button("\nButton 1\n"))
		{
			OnButton1Click();
		}
		if(GUILayout.Button("\nButton 2\n"))
		{
			OnButton2Click();
		}
		if(GUILayout.Button("\nButton 3\n"))
		{
			OnButton3Click();
		}
		if(GUILayout.Button("\nButton 4\n"))
		{
			OnButton4Click();
		}
		if(GUILayout.Button("\nButton 5\n"))
		{
			OnButton5Click();
		}
		if(GUILayout.Button("\nButton 6\n"))
		{
			OnButton6Click();
		}
		GUILayout.EndVertical();
	}

	protected virtual void OnButton1Click(){}
	protected virtual void OnButton2Click(){}
	protected virtual void OnButton3Click(){}
	protected virtual void OnButton4Click(){}
	protected virtual void OnButton5Click(){}
	protected virtual void OnButton6Click(){}

}
