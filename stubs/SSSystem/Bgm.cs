// Stand-in for the scene-manager library's Bgm (library not available here): what a scene does to the background music when it opens.
public enum Bgm {
	/// <summary>Plays the scene's BgmName (unless a global BGM is set).</summary>
	PLAY,
	/// <summary>Leaves the music as it is.</summary>
	SAME,
	/// <summary>Stops the music (unless a global BGM is set).</summary>
	STOP
}
