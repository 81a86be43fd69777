/*
 * Pairs an animation type with an untyped payload for that animation's Play.
 */
using UnityEngine;

public class AnimeData {
	public AnimeData(AnimeType animeType, object data = null){
		AnimeType	= animeType;
		Data		= data;
	}

	public AnimeType AnimeType { get; protected set; }
	public object Data { get; protected set; }
}
