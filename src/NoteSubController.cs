/*
 * Generic controller for one note section. It takes the full list from the subclass's Data, splits
 * it into pages of four and hands the page array to the page manager. While enabled, it listens
 * for page changes, playing a sound and updating the "current/total" counter. OnSet and the start
 * path without a scene manager both rebuild the pages.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class NoteSubController<T> : SSController where T : BasicData
{
    const  int ITEM_IN_PAGE = 4;
    [SerializeField]
    PageManager m_PageManager;
    [SerializeField]
    UILabel m_LabelCount;
    /// <summary>
    /// Keeps the current background music and marks the controller for caching.
    /// </summary>
    public override void Awake()
    {
        BgmType = Bgm.SAME;
        BgmName = string.Empty;
        IsCache = true;
    }

    public override void OnSet(object data)
    {
        Set();
    }

    public override IEnumerator OnStartWithoutSceneManager()
    {
        Set();
        yield return 0;
    }

    protected virtual void Set()
    {
        SetPage();
    }

    public override void OnEnable()
    {
        // Subscribes on each enable; OnDisable removes the handler, skipping the removal if the
        // page manager no longer exists.
        m_PageManager.onPageChange += OnPageChange;
    }

    public override void OnDisable()
    {
        if(m_PageManager != null)
        {
            m_PageManager.onPageChange -= OnPageChange;
        }
    }

    protected virtual List<T> Data()
    {
        return null;
    }

    protected virtual int ItemInPage()
    {
        return ITEM_IN_PAGE;
    }

    void SetPage()
    {
        List<T> list = Data();
        // Page count rounds up: 9 entries give (9-1)/4+1 = 3 pages holding 4, 4 and 1. An empty
        // list gives -1/4+1 = 1, since integer division truncates toward zero, so that one page
        // stays null. A null list from Data throws here.
        List<T>[] pages = new List<T>[(list.Count - 1) / ItemInPage() + 1];
        int i = 0;
        foreach(T t in list)
        {
            // Entries keep their order, with the i-th landing on page i/4.
            int page = i / ItemInPage();
            if(pages[page] == null)
            {
                pages[page] = new List<T>();
            }
            pages[page].Add(t);
            i++;
        }
        m_PageManager.SetAsync(OnPagesLoaded, pages);
    }

    void OnPagesLoaded()
    {
    }

    void OnPageChange(int page)
    {
        SoundManager.Instance.PlaySE(SE.NOTE_PAGE_CHANGE);
        // The zero-based page index is shown one-based, so page 0 of 3 reads "1/3".
        m_LabelCount.text = (page + 1) + "/" + m_PageManager.Pages.Count;
    }


}
