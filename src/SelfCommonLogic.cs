using UnityEngine;
using Ext = MiniJsonExtension;
using JSON = MiniJSON.Json;

/// <summary>
/// Static holder for the player's gold, gem and waiting-gold queue, loaded from PlayerPrefs the
/// first time the type is touched and written back only when Save is called.
/// </summary>
public class SelfCommonLogic {

	private const string KEY_COMMON_DATA = "common_data";

	// sự kiện cập nhật gold
	public delegate void OnUpdateGoldDelegate(long currentGold);
	public static OnUpdateGoldDelegate onUpdateGold;

	// sự kiện cập nhật gem
	public delegate void OnUpdateGemDelegate(long currentGem);
	public static OnUpdateGemDelegate onUpdateGem;

	// trạng thái
	private static SelfCommon m_Common = null;


	// constructor
	static SelfCommonLogic() {

		// init
		m_Common = new SelfCommon();

		// load data
		string jCommon = PlayerPrefs.GetString(KEY_COMMON_DATA);
		// An empty or missing key leaves the defaults from the SelfCommon constructor, which is
		// how a first launch starts.
		if (!string.IsNullOrEmpty(jCommon)) {
			m_Common.FromDict(Ext.dictionaryFromJson(jCommon));
		}
	}


	// lấy thông tin chung
	public static SelfCommon Common { get { return m_Common; } }


	/// <summary>
	/// Add gold vào danh sách chờ trước khi bỏ vào tài khoản của người chơi
	/// </summary>
	/// <param name="gold">Gold.</param>
	public static void AddToWaitingGold(int gold) {

		// add vào queue
		m_Common.WaitingGold.Add(gold);
	}


	/// <summary>
	/// Nhận 1 gold từ danh sách gold đang chờ
	/// </summary>
	public static void TakeOneFromWaitingGold() {

		// ko còn gold chờ
		if (m_Common.WaitingGold.Count == 0) {
			// An empty queue is a no-op, so callers may tap repeatedly without checking Count
			// first.
			return;
		}

		// lấy phần tử đầu tiên
		int gold = m_Common.WaitingGold[0];
		// cập nhật gold
		UpdateGold(gold);

		// remove gold vừa được nhận
		m_Common.WaitingGold.RemoveAt(0);
	}


	/// <summary>
	/// Nhận tất cả gold từ danh sách gold đang chờ
	/// </summary>
	public static void TakeAllFromWaitingGold() {
		// Drains in insertion order; the UpdateGold result is ignored, so a negative queued entry
		// that would overdraw is still removed without being applied.
		while (m_Common.WaitingGold.Count != 0) {

			// lấy phần tử đầu tiên
			int gold = m_Common.WaitingGold[0];
			// cập nhật gold
			UpdateGold(gold);

			// remove gold vừa được nhận
			m_Common.WaitingGold.RemoveAt(0);
		}
	}


	/// <summary>
	/// Cập nhật gold mới cho hệ thống nếu đủ tiền
	/// </summary>
	/// <param name="gold">Lượng gold được cộng vào (trừ vào hoặc cộng vào)</param>
	public static DataError UpdateGold(int gold) {

		// tính tiền mới
		long newGold = m_Common.Gold + gold;
		// ko đủ gold
		if (newGold < 0) {
			// Rejects the whole change and leaves Gold untouched, so a spend is all-or-nothing and
			// no event fires.
			return DataError.NOT_ENOUGH_GOLD;
		}
		
		// cập nhật
		m_Common.Gold = newGold;
		
		// sinh sự kiện
		if (onUpdateGold != null) {
			// Listeners are only told about successful changes and receive the new total, not the
			// delta.
			onUpdateGold(newGold);
		}
		
		// thành công
		return DataError.NO_ERROR;
	}


	/// <summary>
	/// Cập nhật gem mới cho hệ thống nếu đủ tiền
	/// </summary>
	/// <param name="gem">Lượng gem được cộng vào (trừ vào hoặc cộng vào)</param>
	public static DataError UpdateGem(int gem) {

		// tính tiền mới
		long newGem = m_Common.Gem + gem;
		// ko đủ gem
		if (newGem < 0) {
			// Same all-or-nothing rule as gold: a gem spend that would go below zero changes
			// nothing and raises no event.
			return DataError.NOT_ENOUGH_GEM;
		}
		
		// cập nhật
		m_Common.Gem = newGem;
		
		// sinh sự kiện
		if (onUpdateGem != null) {
			onUpdateGem(newGem);
		}
		
		// thành công
		return DataError.NO_ERROR;
	}


	/// <summary>
	/// Lưu hệ thống
	/// </summary>
	public static void Save() {

		// Only writes the string into PlayerPrefs; nothing here flushes it to disk.
		PlayerPrefs.SetString(KEY_COMMON_DATA, JSON.Serialize(m_Common.ToDict()));
	}
}
