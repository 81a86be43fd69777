/// <summary>
/// A state of the map screen (MapSceneController): one handler for each tap on the map. The base
/// state ignores every tap; a subclass overrides the taps it answers.
/// </summary>
public class MState {

	protected MapSceneController Map {
		get {
			return MapSceneController.Instance;
		}
	}

	public virtual void OnCollectTap_ () {
	}

	public virtual void OnCancelTap_ () {
	}

	public virtual void OnInstantTap_ () {
	}

	public virtual void OnMatTap_ (MapMat mat) {
	}

	public virtual void OnGiftTap_ () {
	}

	public virtual void OnGameFeatTap_ () {
	}

	public virtual void OnKuroTap_ () {
	}

	public virtual void OnCheckInTap_ () {
	}

	public virtual void OnFeverTap_ () {
	}
}
