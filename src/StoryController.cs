/*
 * Story slideshow. OnSet loads a range of story textures, then each Next cross-fades from the
 * current slide to the following one. When m_CurIndex reaches m_MaxIndex, IEEnd fades out and
 * raises onFinishStory, and a skip tap or an animation-end call raises it at once. The Next button
 * is hidden during each transition, so it cannot be tapped mid-transition.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class StoryController : SSController
{
	public delegate void OnFinishStoryDelegate();

	public StoryController.OnFinishStoryDelegate onFinishStory;

	[SerializeField]
	private UITexture m_Now;

	[SerializeField]
	private UITexture m_Prepare;

	[SerializeField]
	private GameObject m_ButtonNext;

	private Texture2D[] m_Textures = new Texture2D[100];

    private int m_CurIndex = -1;

    private int m_MaxIndex;

	public override void Awake()
	{
		base.BgmType = Bgm.PLAY;
		base.BgmName = BGM.STORY;
		base.IsCache = false;
	}

	public override void OnSet(object data)
	{
		this.m_CurIndex = -1;
		this.m_MaxIndex = 15;
		if (data != null)
		{
			StoryData storyData = (StoryData)data;
			// Slot i uses texture id i+1, and m_CurIndex starts one slot before the first slide
			// shown. IndexFrom 1 and IndexTo 3 load slots 0 to 3, show slot 1 first and end after
			// slot 3. IndexTo must stay below 100, the array size.
			int fromIndex = storyData.IndexFrom - 1;
			this.m_MaxIndex = storyData.IndexTo;
			this.m_CurIndex = fromIndex;
			int startIndex = (fromIndex < 0) ? 0 : fromIndex;
			int i = startIndex;
			int lastIndex = this.m_MaxIndex;
			while (i <= lastIndex)
			{
				int textureId = i + 1;
				this.m_Textures[i] = Resources.Load(Global.StoryTextureNameById(textureId.ToString())) as Texture2D;
				i++;
			}
		}
		this.Next();
	}

	public override IEnumerator OnStartWithoutSceneManager()
	{
		this.OnSet(null);
		yield return 0;
		yield break;
	}

	private void OnSkipTap()
	{
		if (this.onFinishStory != null)
		{
			this.onFinishStory();
		}
	}

	public void OnStoryAnimationEnd()
	{
		if (this.onFinishStory != null)
		{
			this.onFinishStory();
		}
	}

	public void OnNextTap()
	{
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		this.Next();
	}

	private void Next()
	{
		if (this.m_CurIndex == this.m_MaxIndex)
		{
			base.StartCoroutine(this.IEEnd());
		}
		else
		{
			base.StartCoroutine(this.IENext());
		}
	}

	private IEnumerator IEEnd()
	{
		this.m_ButtonNext.SetActive(false);
		TweenAlpha.Begin(this.m_Now.gameObject, 1f, 0f);
		yield return new WaitForSeconds(1f);
		if (this.onFinishStory != null)
		{
			this.onFinishStory();
		}
		yield break;
	}

	private IEnumerator IENext()
	{
		this.m_ButtonNext.SetActive(false);
		// Fades the previous slide out over two seconds from full alpha; this is skipped for the
		// first slide, when m_CurIndex is -1.
		if (this.m_CurIndex >= 0)
		{
			this.m_Prepare.mainTexture = this.m_Textures[this.m_CurIndex];
			this.m_Prepare.MakePixelPerfect();
			this.m_Prepare.alpha = 1f;
			TweenAlpha.Begin(this.m_Prepare.gameObject, 2f, 0f);
		}
		this.m_Now.mainTexture = this.m_Textures[this.m_CurIndex + 1];
		this.m_Now.MakePixelPerfect();
		this.m_Now.alpha = 0f;
		yield return new WaitForSeconds(1f);
		TweenAlpha.Begin(this.m_Now.gameObject, 1f, 1f);
		yield return new WaitForSeconds(1f);
		// The index advances only after both waits, so Next compares against the slide that is now
		// fully shown.
		this.m_CurIndex++;
		this.m_ButtonNext.SetActive(true);
		yield break;
	}

	public override void OnDisable()
	{
		this.m_Prepare.mainTexture = null;
		this.m_Now.mainTexture = null;
		GameManager.Instance.UnloadResources();
	}
}
