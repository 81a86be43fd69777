/// <summary>
/// A step that shows the tutorial popup with its talks (localization keys), one after another; the
/// step ends when the player taps past the last one.
/// </summary>
public class GuideStateData : SSStateData {

	public GuideStateData (string[] talks) : base(typeof(SSTutorialController), global::SceneName.TUTORIAL, talks) {
	}

	public string[] Talks {
		get {
			return (string[])Data;
		}
	}
}
