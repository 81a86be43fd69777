/// <summary>
/// The map's normal state: each tap does the map's action for it, with the button sound.
/// </summary>
public class MStateNormal : MState {

	public override void OnCollectTap_ () {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		Map.Collect();
	}

	public override void OnCancelTap_ () {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		Map.Cancel();
	}

	public override void OnInstantTap_ () {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		Map.Instant();
	}

	/// <summary>
	/// TakeMat plays its own sound when the material reaches the truck.
	/// </summary>
	public override void OnMatTap_ (MapMat mat) {
		Map.TakeMat(mat);
	}

	public override void OnGiftTap_ () {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		Map.TakeGift();
	}

	/// <summary>
	/// The button beside the tweet opens the ad wall of other games.
	/// </summary>
	public override void OnGameFeatTap_ () {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		AdManager.ShowWallAd();
	}

	/// <summary>
	/// Kuro, the map's cat, shows its status: what it needs for its next level.
	/// </summary>
	public override void OnKuroTap_ () {
		SoundManager.Instance.PlaySE(SE.NEKO_TAP);
		SceneManager.Instance.PopUp(SceneName.NEKO_STATUS, NekoType.KURO);
	}

	public override void OnCheckInTap_ () {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		Map.CheckIn();
	}

	public override void OnFeverTap_ () {
		SoundManager.Instance.PlaySE(SE.BUTTON);
		Map.StartFever();
	}
}
