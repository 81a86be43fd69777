// Stand-in for the phone's photo picker (no photos or camera here): the picker is printed and answers cancelled, so the callback, which takes a picked path, is not called.
using System;
using UnityEngine;

public class ImagePicker : MonoBehaviour
{
	public void SelectPictureFromAlbum(Action<string> onPicked)
	{
		Console.WriteLine("image picker: no photos here, cancelled");
	}

	public void CreatePictureFromCamera(Action<string> onPicked)
	{
		Console.WriteLine("image picker: no camera here, cancelled");
	}
}
