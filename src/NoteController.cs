using System;
using UnityEngine;

/// <summary>
/// The notebook screen: six books, each with its "new" mark. A tap opens the book's sub-screen and
/// clears its mark (the menu's badge follows through SelfNoteLogic's events).
/// </summary>
public class NoteController : SSController
{
	// A book's id is its index in SelfNoteLogic.Note.ListNew (INDEX_MAT ... INDEX_ACHI).
	private static readonly string[] BOOKS = { SceneName.NOTE_MAT, SceneName.NOTE_FOOD, SceneName.NOTE_PROC, SceneName.NOTE_CAR, SceneName.NOTE_LOG, SceneName.NOTE_ACHI };

	private static readonly Action<bool>[] SET_NEW = { SelfNoteLogic.SetMat, SelfNoteLogic.SetFood, SelfNoteLogic.SetProc, SelfNoteLogic.SetCar, SelfNoteLogic.SetLog, SelfNoteLogic.SetAchi };

	[SerializeField]
	private GameObject m_NewMat;

	[SerializeField]
	private GameObject m_NewFood;

	[SerializeField]
	private GameObject m_NewProc;

	[SerializeField]
	private GameObject m_NewCar;

	[SerializeField]
	private GameObject m_NewLog;

	[SerializeField]
	private GameObject m_NewAchi;

	public override void Awake()
	{
		base.BgmType = Bgm.SAME;
		base.BgmName = string.Empty;
		base.IsCache = true;
	}

	public override void OnSet(object data)
	{
		this.Set();
		GoogleAnalytics.SendView(Localization.instance.Get("ga_note"));
	}

	private void Set()
	{
		GameObject[] marks = { this.m_NewMat, this.m_NewFood, this.m_NewProc, this.m_NewCar, this.m_NewLog, this.m_NewAchi };
		for (int i = 0; i < marks.Length; i++)
		{
			marks[i].SetActive(SelfNoteLogic.Note.ListNew[i]);
		}
	}

	private void OnBookTap(string id)
	{
		int index = int.Parse(id);
		SoundManager.Instance.PlaySE(SE.BUTTON, 1f);
		SET_NEW[index](false);
		this.Set();
		SceneManager.Instance.SubScene(BOOKS[index]);
	}
}
