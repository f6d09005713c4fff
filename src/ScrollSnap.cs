/*
 * Snaps a ScrollRect to evenly spaced pages. Dragging stops automatic motion, releasing picks the
 * nearest page, and the buttons or GoTotargetPage step to a chosen page. Update then moves the
 * scrollbar value toward that target at _SettleSpeed units per second. The current page goes to
 * the optional PagingDelegate, is saved on drag release and restored in Init, and the scrollbar
 * value is passed to each entry in _ScrollItems every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollSnap : Selectable, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	[Tooltip("The gameobject that contains toggles which suggest pagination. (optional)")]
	public PagingDelegate PagingDelegate;

	public float _SettleSpeed = 1f;

	[Tooltip("Save Paging Value(optional)")]
	public string _PlayerPrefString = string.Empty;

	public CustomScrollItem[] _ScrollItems = { };

	private int mIPages = 0;

	private int mICurrentPage = 0;

	private ScrollRect mThisScrollRect;

	private RectTransform mContentRect;

	private Scrollbar mScrollbar;

	private bool mbLerp = false;

	private float mfScrollValue = 0f;

	private float mfDesiredScrollValue = 0f;

	private float mfPageOffset = 0f;

	protected override void Awake()
	{
		base.Awake();
		Init();
	}

	private void Init()
	{
		mICurrentPage = 0;
		if (_PlayerPrefString != string.Empty)
		{
			if (PlayerPrefs.HasKey(_PlayerPrefString))
			{
				mICurrentPage = PlayerPrefs.GetInt(_PlayerPrefString);
			}
			else
			{
				PlayerPrefs.SetInt(_PlayerPrefString, 0);
			}
		}
		mThisScrollRect = transform.GetComponent<ScrollRect>();
		// A ScrollRect marked horizontal uses its horizontal scrollbar even if vertical scrolling
		// is also enabled.
		if (mThisScrollRect.horizontal)
		{
			mScrollbar = mThisScrollRect.horizontalScrollbar;
		}
		else
		{
			mScrollbar = mThisScrollRect.verticalScrollbar;
		}
		mContentRect = mThisScrollRect.content;
		mIPages = mContentRect.childCount;
		// Each content child gets an equal slice of the 0 to 1 scrollbar range. With 5 children
		// the offset is 0.25, so page 2 sits at 0.5.
		mfPageOffset = 1.0f / (mIPages - 1);
		mfScrollValue = mICurrentPage * mfPageOffset;
		mfDesiredScrollValue = mfScrollValue;
		ChangeBulletsInfo(mICurrentPage);
		// Turning settling on lets the first Update set the scrollbar to the restored page.
		mbLerp = true;
	}

	private void Update()
	{
		if (mbLerp)
		{
			// MoveTowards caps each step. At _SettleSpeed 1 and 60 frames per second, one frame
			// moves about 0.017, so crossing one 0.25 page takes about 15 frames.
			mfScrollValue = Mathf.MoveTowards(mfScrollValue, mfDesiredScrollValue, Time.deltaTime * _SettleSpeed);
			mScrollbar.value = mfScrollValue;
		}
		for (int i = 0; i < _ScrollItems.Length; i++)
		{
			_ScrollItems[i].OnScrollValue(mScrollbar.value);
		}
	}

	public void OnBeginDrag(PointerEventData pEventData)
	{
		// Settling stops while the user drags, so Update does not fight the pointer.
		mbLerp = false;
	}

	public void OnEndDrag(PointerEventData pEventData)
	{
		mfScrollValue = mScrollbar.value;
		mfDesiredScrollValue = 0;
		mICurrentPage = 0;
		// The nearest-page search starts from page 0. For a value of 0.6 with offset 0.25, page 2
		// (distance 0.1) wins, and the strict comparison keeps the lower page on ties.
		float vfShortestDis = Mathf.Abs(mfScrollValue - (mfPageOffset * 0f));
		float vfPrevDis = 0;
		for (int i = 1; i <= mIPages; i++)
		{
			vfPrevDis = Mathf.Abs(mfScrollValue - (mfPageOffset * i));
			if (vfShortestDis > vfPrevDis)
			{
				vfShortestDis = vfPrevDis;
				mICurrentPage = i;
				mfDesiredScrollValue = mfPageOffset * i;
			}
		}

		PlayerPrefs.SetInt(_PlayerPrefString, mICurrentPage);
		ChangeBulletsInfo(mICurrentPage);
		mbLerp = true;
	}

	public void OnDrag(PointerEventData pEventData)
	{
		mbLerp = false;
	}

	//call this from button event
	public void NextScreenCommand()
	{
		if (mICurrentPage < mIPages - 1)
		{
			mICurrentPage++;
			mfDesiredScrollValue = mfPageOffset * mICurrentPage;
			ChangeBulletsInfo(mICurrentPage);
			mbLerp = true;
		}
	}

	//call this from button event
	public void PrevScreenCommand()
	{
		if (mICurrentPage > 0)
		{
			mICurrentPage--;
			mfDesiredScrollValue = mfPageOffset * mICurrentPage;
			ChangeBulletsInfo(mICurrentPage);
			mbLerp = true;
		}
	}

	public void GoTotargetPage(int pPage)
	{
		// Out-of-range requests land on the first or last page.
		mICurrentPage = Mathf.Clamp(pPage, 0, mIPages - 1);
		mfDesiredScrollValue = mfPageOffset * mICurrentPage;
		ChangeBulletsInfo(mICurrentPage);
		mbLerp = true;
	}

	private void ChangeBulletsInfo(int pPage)
	{
		if (PagingDelegate != null)
		{
			PagingDelegate.SetPageIndex(pPage);
		}
	}
}
