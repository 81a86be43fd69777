using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIGrid))]
public class PageManager : MonoBehaviour 
{
	protected const float MIN_SPEED_FOR_FAST_DRAG_MODE = 600;
	protected const float MIN_DISTANCE_FOR_DRAG = 0.03f;
	[SerializeField]
	private GameObject pagePrefab;

	public delegate void OnCompleteDelegate();
	public delegate void OnPageChangeDelegate(int page);
	public delegate void OnDragDelegate();

	public OnPageChangeDelegate onPageChange;
	public OnDragDelegate onDrag;

	protected List<Transform> cachePagesTrans;
	protected List<object> pageParams; 			// Every pages has params, used for initialize itself.
	protected List<PageContent> pages; 	// All page contents, new page ins instance of 'pagePrefab'
	protected int curPage; 								// Current page index
	
	protected UIGrid contentTable;
	protected Transform moveTarget;
	
	protected float lastMouseDown;
	protected Vector3 mLastLocalPos;		// position of this page when mouse down
	protected Vector3 ogiPosition; 			// original position

	protected float uiRootScale;

	protected float TIME_CHANGE_PAGE = 0.2f; 	// Time to move to next page when release a page
	
	Vector3 scale = new Vector3(1, 0, 0);

	protected virtual void Awake()
	{
		curPage = 0;
		contentTable = GetComponent<UIGrid>();
		contentTable.sorted = true;
		moveTarget = contentTable.transform;
		ogiPosition = moveTarget.localPosition;
		pages = new List<PageContent>();
		pageParams = new List<object>();
		cachePagesTrans = new List<Transform>();
	}

	void Update()
	{
		// A and S keys step to the previous and next page.
		if( Input.GetKeyDown(KeyCode.A) )
			PrevPage();
		if( Input.GetKeyDown(KeyCode.S) )
			NextPage();
	}

	protected virtual void Start()
	{
		uiRootScale = 1;
	}

	void NotifyPageChange()
	{
		if(onPageChange != null)
			onPageChange(curPage);
	}
	
	// paramsList: array object, contain data for every page content.
	// For example, if your scroll contain a list of 7 items, and each page displar one item, user object 'WeaponData'
	// or a definition string for this item, we will create 7 pages, every page user 'WeaponData' to initialize their content.
	public void SetAsync(object[] pageContentParams)
	{
		SetAsync(null, pageContentParams);
	}

	public void SetAsync(OnCompleteDelegate onComplete, object[] pageContentParams)
	{
		CoSetData(onComplete, pageContentParams);
	}
	
	private void CoSetData(OnCompleteDelegate onComplete, object[] pageContentParams)
	{
		// Parks the grid far above the view while pages are rebuilt; ResetPosition then restores
		// the original position.
		moveTarget.localPosition = new Vector3(0, 5000, 0);
		int nPages = (pageContentParams != null) ? pageContentParams.Length : 0;
		
		// TotalPage counts pageParams, so it reaches nPages only as the loop below adds each
		// param.
		pageParams.Clear();
		CreatePages(nPages);
		for (int i = 0; i < nPages; ++i)
		{
			pages[i].index = i;
			//	Show page before 'SetAsync'
			pages[i].gameObject.SetActive(true);
			
			object pageContentParam = pageContentParams[i];
			pages[i].SetAsync(pageContentParam);
			pageParams.Add(pageContentParam);
		}
		
		ResetPosition();
		
		UpdatePageIndex();
		NotifyPageChange();
		
		if (onComplete != null)
		{
			onComplete();
		}
	}
	
	/// <summary>
	/// Create all pages with prefab 'PagePrefab'
	/// </summary>
	/// <param name="nPages">Number of pages for create</param>
	void CreatePages(int nPages)
	{
		// Every existing page is destroyed first, so all nPages pages are created new each time.
		DeletePages(0, pages.Count);
		pageParams.Clear();
		for (int i = 0; i < nPages; ++i)
		{
			if (i >= pages.Count)
			{
				PageContent page = CreatePage();
				pages.Add(page);
				cachePagesTrans.Add(page.transform);
			}
		}
	}
	
	void DeletePages(int index, int count)
	{
		// Out-of-range or empty requests do nothing, so clearing an empty list is a no-op.
		bool isErr = index < 0 || count <= 0 || index > pages.Count - 1 || index + count > pages.Count;
		if (isErr) return;
		
		for (int i = index; i < index + count; ++i)
		{
			//	Remove parent
			pages[i].transform.parent = null;
			// Unparented first because Destroy is deferred to the end of the frame, and the grid
			// would otherwise still lay out the dying page.
			Destroy(pages[i].gameObject);
		}
		
		pages.RemoveRange(index, count);
		// cachePagesTrans stays index-aligned with pages.
		cachePagesTrans.RemoveRange(index, count);
	}
	
	public void Clear()
	{
		DeletePages(0, pages.Count);
		pageParams.Clear();
		
		UpdatePageIndex();
		NotifyPageChange();
	}
	
	private void ResetPosition()
	{
		//	Stop any tweening
		StopTween(moveTarget.gameObject);
		
		contentTable.Reposition();
		curPage = 0;
		
		if (curPage < TotalPage)
		{
			Vector3 pos = ogiPosition;
			// Shifting the grid by minus the page's local x brings that page to x = 0.
			pos.x = - cachePagesTrans[curPage].localPosition.x;
			moveTarget.localPosition = pos;
		}
	}
	
	// Create a new page and add to scroll view when necessary
	private PageContent CreatePage()
	{
		GameObject clone = Instantiate(pagePrefab) as GameObject;
		clone.transform.parent = contentTable.transform;
		clone.transform.localScale = Vector3.one;
		clone.transform.localPosition = Vector3.zero;
		
		clone.name = pagePrefab.name + pages.Count.ToString("_000");
		
		PageContent page = clone.GetComponent<PageContent>();
		if (page != null)
		{
			page.onPress += OnPress;
			page.onDrag += OnDrag;
			return page;
		}
		else
		{
			Debug.LogError("Page prefab do not have a 'PageContent' script! You must override function 'Set' of this script to setup content of each page.");
			Destroy(clone);
			return null;
		}
	}
	
	#region Public functions
	private bool _isEnable = true;

	/// <summary>
	/// Jump to previous page.
	/// </summary>
	public virtual void PrevPage()
	{
		if(!_isEnable) return;
		GoToPage(curPage-1);
	}
	
	public virtual void NextPage()
	{
		if(!_isEnable) return;
		
		GoToPage(curPage+1);
	}
	
	private void OnNextButtonClick()
	{
		if (curPage < TotalPage - 1)
		{
			NextPage();
		}
	}
	
	private void OnPrevButtonClick()
	{
		if (curPage > 0)
		{
			PrevPage();
		}
	}

	public virtual void GoToInstantly(int page)
	{
		GoToPage(page, true);
		UpdatePageIndex();
	}

	public virtual void GoTo(int page)
	{
		GoToPage(page);
	}
	
	void GoToPage(int page, bool isInstantly = false)
	{
		curPage = MoveToPage(page, isInstantly);
	}
	#endregion
	
	protected void FixPosition()
	{
		MoveToPage(curPage, false);
	}
	
	/// <summary>
	/// Clamps into [0, TotalPage - 1]; with 3 pages, -1 gives 0 and 5 gives 2. Returns false only
	/// when there are no pages.
	/// </summary>
	bool NomalizePageIndex(int page, out int pageOut)
	{
		pageOut = page;
		if (page < 0)
			pageOut = 0;
		
		if (page >= TotalPage)
			pageOut = TotalPage - 1;
		
		if (pageOut >= 0 && pageOut < TotalPage)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Move the scroll view to page index
	/// </summary>
	/// <param name="pageIndex">Page index.</param>
	/// <param name="isInstantly">If set to <c>true</c> is instantly.</param>
	int MoveToPage(int pageIndex, bool isInstantly)
	{
		int pageInx = 0;
		bool valid = this.NomalizePageIndex(pageIndex, out pageInx);
		
		if (!valid)
		{
			ResetPosition();
			return 0;
		}
		
		PreMoveToPage(pageInx);
		
		Vector3 pos = moveTarget.localPosition;
		pos.x = -cachePagesTrans[pageInx].localPosition.x;
				
		if (isInstantly)
		{
			StopTween(moveTarget.gameObject);
			moveTarget.localPosition = pos;
		}
		else
		{
			TweenPositionExtend tw = TweenPositionExtend.Begin(moveTarget.gameObject, TIME_CHANGE_PAGE, pos);
			tw.method = UITweenerExtend.Method.EaseOutQuad;
			tw.eventReceiver = gameObject;
			// Invoked by name when the tween ends; the instant path never calls it, so no
			// page-change notice is sent there.
			tw.callWhenFinished = "MoveCompleted";
		}
		
		return pageInx;
	}
	
	virtual protected void PreMoveToPage(int page){}
	
	void MoveCompleted()
	{
		UpdatePageIndex();
		NotifyPageChange();
	}
	
	virtual protected void UpdatePageIndex(){}
	
	void StopTween(GameObject obj)
	{
		TweenPosition tw = obj.GetComponent<TweenPosition>();
		if(tw != null)
			tw.enabled = false;
	}
	
	#region MOVE ACTION
	// Action from user's touch pressed
	public void OnPress (bool pressed)
	{
		// Ignored while this component is disabled or inactive.
		if (enabled &&  NGUITools.GetActive(gameObject) && moveTarget)
		{
			if (pressed)
			{
				// Remove any spring of this object
				SpringPosition sp = moveTarget.GetComponent<SpringPosition>();
				if (sp != null) sp.enabled = false;
				
				mLastLocalPos = moveTarget.localPosition;
				lastMouseDown = Time.realtimeSinceStartup;
			}
			else // On touch up
			{
				Vector3 curPosition = moveTarget.localPosition;
				float deltaTime = Time.realtimeSinceStartup - lastMouseDown;
				// Speed in local units per second; 120 units in 0.1 s is 1200, above 600, so the
				// release flicks a whole page.
				float velocity = Mathf.Abs(mLastLocalPos.x - curPosition.x) / deltaTime;
				if (velocity >= MIN_SPEED_FOR_FAST_DRAG_MODE)
				{
					FastSlide(velocity, curPosition);
				}
				else
				{
					SlowSlide();
				}
			}
		}
	}
	
	protected virtual void SlowSlide()
	{
		if(curPage >= 0 && curPage < TotalPage)
		{
			Transform curPageTrans = cachePagesTrans[curPage];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(curPageTrans);
			float threadHold = b.size.x/2f;
			// Distance of the current page from rest; negative means content moved left. With a
			// 400-wide page, 250 to the left passes the 200 threshold and goes to the next page.
			float dis = curPageTrans.localPosition.x + moveTarget.localPosition.x;
			if(Mathf.Abs(dis) > threadHold)
			{
				if(dis < 0)
				{
					NextPage();
				}
				else
				{
					PrevPage();
				}
				return;
			}
		}
		FixPosition();
	}
	
	protected virtual void FastSlide(float speed, Vector3 curPosition)
	{
		// Direction alone decides: content moved left goes to the next page.
		if (curPosition.x < mLastLocalPos.x)
		{
			NextPage();
		}
		else if (curPosition.x > mLastLocalPos.x)
		{
			PrevPage();
		}
	}
	
	// Action from user's touch drag
	public void OnDrag (Vector2 delta)
	{
		// uiRootScale is set to 1 in Start, so deltas pass through unscaled unless a subclass
		// changes it.
		delta *= uiRootScale;
		
		if (enabled &&  NGUITools.GetActive(gameObject) && moveTarget)
		{
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
			Vector3 offset = new Vector3(delta.x, delta.y, 0);
			// Zeroing y keeps drags horizontal.
			offset.Scale(scale);
			if(offset.x < 0)
			{
				if(PreDrag(SIDE.LEFT, ref offset))
				{
					MoveByDrag(offset);	
				}
			}
			else if(offset.x > 0)
			{
				if(PreDrag(SIDE.RIGHT, ref offset))
				{
					MoveByDrag(offset);	
				}
			}
			
			if(onDrag != null)
				onDrag();
		}
	}
	
	bool PreDrag(SIDE direction, ref Vector3 offset)
	{		
		OnPreDrag(direction);
		// Dragging left reveals the next page, dragging right the previous one.
		int tmpCurPage = (direction == SIDE.LEFT) ? curPage + 1 : curPage - 1;
		if(tmpCurPage >= 0 && tmpCurPage < TotalPage)
		{	
			return true;
		}
		
		// not move outside in the first time and the last time
		if( curPage < 0 || curPage >= TotalPage)
		{
			return false;	
		}

		Transform curPageTrans = cachePagesTrans[curPage];
		float fixPos = curPageTrans.localPosition.x + moveTarget.localPosition.x;
		// At the first or last page, only drags back toward rest are allowed, clamped to stop
		// exactly there: fixPos 30 with offset -50 becomes -30.
		if(fixPos != 0 && (offset.x * fixPos < 0) )
		{
			// we need to fix the draggered value
			if(Mathf.Abs(offset.x) > Mathf.Abs(fixPos)){
				offset.x = -fixPos;
			}
			return true;
		}
		return false;
	}
	
	protected virtual void OnPreDrag(SIDE side) {}
	
	/// <summary>
	/// Move the parent to new position with a delta.
	/// </summary>
	/// <param name="offset">Offset.</param>
	private void MoveByDrag(Vector3 offset)
	{	
		StopTween(moveTarget.gameObject);
		moveTarget.localPosition += offset;
	}
	#endregion
	
	#region PROPERTIES
	/// <summary>
	/// Total page
	/// </summary>
	/// <value>The total page.</value>
	public int TotalPage { get { return pageParams != null ? pageParams.Count : 0;} }
	
	public void SetEnable(bool isEnable)
	{
		if(isEnable)
		{
			// Paging is only enabled with more than one page.
			isEnable = TotalPage > 1;
		}
		_isEnable = isEnable;
	}

	/// <summary>
	/// Current page index
	/// </summary>
	/// <value>The index of the current page.</value>
	public int CurrentPage { get { return curPage;} }
	
	/// <summary>
	/// Container of pages
	/// </summary>
	/// <value>The pages.</value>
	public List<PageContent> Pages { get { return pages; } }
	#endregion
}
