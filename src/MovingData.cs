/*
 * Holds the start and end fractions of the fever bar and the km gained. Moving scales the
 * fractions to its 128-pixel bar.
 */
using UnityEngine;

public class MovingData {
	public MovingData(float percentFrom, float percentTo, float km){
		PercentFrom 	= percentFrom;
		PercentTo		= percentTo;
		Km				= km;
	}

	public float PercentFrom { get; protected set; }
	public float PercentTo { get; protected set; }
	public float Km { get; protected set; }
}
