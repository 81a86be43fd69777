/*
 * Specializes the tutorial-aware scene manager: background music calls go to SoundManager, and the
 * first scene load shows the story on first play and the Top screen otherwise.
 */
using UnityEngine;

public class SceneManager : SSTutorialSceneManager {

	private const string KEY_IS_FIRST_PLAY = "is_first_play";

	public new static SceneManager Instance { get { return (SceneManager)SSSceneManager.m_Instance; } }

	protected override void PlayBGM (string bgmName) {
		SoundManager.Instance.PlayBGM(bgmName);
	}

	protected override void StopBGM () {
		SoundManager.Instance.StopBGM();
	}

	protected override void OnFirstSceneLoad () {
		LoadFirstScene();
	}

	private void LoadFirstScene () {
		if (PlayerPrefs.GetInt(KEY_IS_FIRST_PLAY, 1) == 1) {
			PlayerPrefs.SetInt(KEY_IS_FIRST_PLAY, 0);
			PlayerPrefs.Save();
			
			// The story runs from index 0 to MaxStoryIndex. The two callbacks attach and detach
			// OnFinishStory, which moves to Top when the story ends.
			Screen(SceneName.STORY, new StoryData(0, SelfShopLogic.MaxStoryIndex()), ctrl => {
				(ctrl as StoryController).onFinishStory += this.OnFinishStory;
			}, ctrl => {
				(ctrl as StoryController).onFinishStory -= this.OnFinishStory;
			});
		} else {
			Screen(SceneName.TOP);
		}
	}

	private void OnFinishStory () {
		Screen(SceneName.TOP);
	}
}
