using UnityEngine;

/// <summary>
/// One item of a ListController: knows its number in the list and tells the list when tapped.
/// </summary>
public class ListItemController : MonoBehaviour {

	protected int _index;
	private ListController m_List;

	public int Index {
		get { return _index; }
	}

	public void Set(ListController list, int index) {
		m_List = list;
		_index = index;
	}

	protected virtual void Awake() {
	}

	protected virtual void Start() {
	}

	// NGUI's touch message.
	private void OnClick() {
		if (m_List != null) {
			m_List.ItemTap(this);
		}
	}
}
