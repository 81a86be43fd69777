// Stand-in for the native map view plugin (no map or GPS here): the phone's position and place are set by the host; a saved map image is a blank PNG.
using System;
using System.IO;
using UnityEngine;

public class SSMapView : MonoBehaviour
{
	public static SSMapView Instance;

	private static bool m_HasLocation;
	private static double m_Latitude;
	private static double m_Longitude;
	private static string m_City = string.Empty;
	private static string m_Address = string.Empty;

	// For the host: where the phone is.
	public static void SetLocation(double latitude, double longitude, string city, string address)
	{
		m_HasLocation = true;
		m_Latitude = latitude;
		m_Longitude = longitude;
		m_City = city;
		m_Address = address;
	}

	public bool HasLocation
	{
		get { return m_HasLocation; }
	}

	public double Latitude
	{
		get { return m_Latitude; }
	}

	public double Longitude
	{
		get { return m_Longitude; }
	}

	public string City
	{
		get { return m_City; }
	}

	public string Address
	{
		get { return m_Address; }
	}

	void Awake()
	{
		Instance = this;
	}

	// No map is drawn here, so there is nothing to set up or zoom.
	public void InitMap()
	{
	}

	public void SetSpan(float latitudeDelta, float longitudeDelta)
	{
	}

	// The position is the one the host set last, so there is nothing to fetch.
	public void UpdateLocation()
	{
	}

	public void SaveImage(string path)
	{
		File.WriteAllBytes(path, BlankPng.Encode(256, 256));
	}
}
