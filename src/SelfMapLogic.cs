using UnityEngine;
using Ext = MiniJsonExtension;

using System.Collections.Generic;
using JSON = MiniJSON.Json;

/// <summary>
/// Static logic over the saved map: ticks gathering and gift timers, upgrades, fever and pricing of
/// instant filling.
/// </summary>
public class SelfMapLogic {

	private const string KEY_MAP_DATA = "map_data";


	// sự kiện lên level
	public delegate void OnLevelUpDelegate();
	public static OnLevelUpDelegate onBagLevelUp;
	public static OnLevelUpDelegate onTelescopeLevelUp;
	
	// sự kiện cập nhật thời gian
	public delegate void OnUpdateTimeDelegate(int remainSeconds);
	public static OnUpdateTimeDelegate onUpdateTime;
	
	// sự kiện cập nhật material
	public delegate void OnMaterialGetFinishDelegate();
	public delegate void OnMaterialGetDelegate(string matId);
	public static OnMaterialGetFinishDelegate onMaterialGetFinish;
	public static OnMaterialGetDelegate onMaterialGet;

	// sự kiện lấy quà
	public delegate void OnUserGiftComeDelegate();
	public static OnUserGiftComeDelegate onUserGiftCome;


	public delegate int TimeChangeDelegate(int time);

	// trạng thái
	private static SelfMap m_Map = null;


	// constructor
	static SelfMapLogic () {
		
		// init
		m_Map = new SelfMap();
		
		// load data
		string jMap = PlayerPrefs.GetString(KEY_MAP_DATA);
		if (!string.IsNullOrEmpty(jMap)) {
			m_Map.FromDict(Ext.dictionaryFromJson(jMap));

			// thêm đơn vị mới bị thiếu
			int maxLevel = StoreTelescope.GetMaxLevel();
			// Older saves may hold fewer gem counters than telescope levels; padding with zeros
			// keeps ListGemCount[level-1] in range.
			int existCount = m_Map.Gifts.ListGemCount.Count;
			for (int i = existCount; i < maxLevel; i++) {
				m_Map.Gifts.ListGemCount.Add(0);
			}
		}
		else {
			// khởi tạo dữ liệu gift
			int maxLevel = StoreTelescope.GetMaxLevel();
			// A fresh game gets one zero counter per telescope level.
			m_Map.Gifts.ListGemCount = new List<int>(new int[maxLevel]);
		}
	}
	

	// lấy thông tin của hệ thống
	public static SelfMap Map { get { return m_Map; } }


	// hàm tính khi có thêm số giây mới
	public static void NextSeconds(System.DateTime last, System.DateTime cur) {

		SelfBaseLogic.NextSeconds(last, cur, Next);
	}


	// hàm tính toán thêm khi có số giây mới
	private static void Next(int count, bool isMoving) {

		// phải đổi sang trạng thái mới kẻo bị tính sót
		if (isMoving) {
			SelfMoveLogic.SetNormalToMap();
		}
		else {
			SelfMoveLogic.SetMapToNormal();
		}

		// ko tính cho 0
		if (count == 0) {
			return;
		}


		// update remain seconds để mở gift
		if (m_Map.Gifts.RemainTime > 0) {
			// The gift event fires once, on the tick that reaches zero; later ticks skip this
			// block because RemainTime stays at zero.
			m_Map.Gifts.RemainTime -= count;
			if (m_Map.Gifts.RemainTime <= 0) {
				m_Map.Gifts.RemainTime = 0;
				// sự kiện
				if (onUserGiftCome != null) {
					onUserGiftCome();
				}
			}
		}


		// còn lại list thời gian xử lý trả mat
		if (m_Map.ListWaitingMat.Count == 0) {
			return;
		}

		// lấy ra dữ liệu mat
		StoreTelescopeData teleData = StoreTelescope.GetDataByLevel(m_Map.TelescopeLevel);
		
		// update danh sách thời gian chờ nhận mat
		int remainCount = count;
		List<SelfMat> removes = new List<SelfMat>();
		foreach (SelfMat mat in m_Map.ListWaitingMat) {

			// update new data
			int usedCount = mat.NextSeconds(remainCount);
			remainCount -= usedCount;

			// ghi nhận mat nào sắp bị xóa
			if (mat.RemainTime == 0) {
				removes.Add(mat);
			}

			// hết mat
			if (remainCount <= 0) {
				break;
			}
		}
		

		// danh sách mat nào đã nhận được
		foreach (SelfMat mat in removes) {
			
			// remove cái đã nhận được
			m_Map.ListWaitingMat.Remove(mat);
			
			// lưu trữ và kích hoạt sự kiện (xem hệ thống truck để biết chính xác)
				// The material is rolled only when it arrives, using the fever table while moving,
				// so the "-1" placeholder is never stored in ListMat.
				mat.Id = RandomMatId(teleData, isMoving);
				// Adds to ListMat directly, without the capacity check AddMat applies.
				DataExtention.AddValue(m_Map.ListMat, mat.Id, 1);

				// sự kiện
				if (onMaterialGet != null) {
					onMaterialGet(mat.Id);
				}
		}
		
		
		// còn lại đang chờ nhận chỗ trống
		if (removes.Count > 0 && m_Map.ListWaitingMat.Count == 0) {
			
			// clear removes
			removes.Clear();
			
			// sự kiện
			if (onMaterialGetFinish != null) {
				onMaterialGetFinish();
			}
		}

		// cập nhật thời gian
		int totalRemainTime = TotalRemainTime();

		// sự kiện
		if (onUpdateTime != null) {
			onUpdateTime(totalRemainTime);
		}
	}


	// dừng map, dọn dẹp list mat
	public static void StopCollect() { 

		// dọn dẹp
		m_Map.ListWaitingMat.Clear();
	}


	// bắt đầu ra map
	public static void StartCollect() {

		// The tick clock is reset before the queue is rebuilt so time from before starting is not
		// applied to the new materials.
		MapManager.Instance.ResetToTimeNow();

		// dọn dẹp
		m_Map.ListWaitingMat.Clear();
		
		// lấy dữ liệu
		StoreBagData bagData = StoreBag.GetDataByLevel(m_Map.BagLevel);
		StoreTelescopeData telescopeData = StoreTelescope.GetDataByLevel(m_Map.TelescopeLevel);

		// tạo mốc thời gian và tạo mat
		List<int> times = GetTimePoints(bagData);
		CreateMaterials(telescopeData, times);
	}


	// lấy thời gian làm đầy túi
	public static int GetTimeFull() {

		// lấy dữ liệu
		StoreBagData bagData = StoreBag.GetDataByLevel(m_Map.BagLevel);
		return GetTimeFull(bagData);
	}


	// lấy thời gian làm đầy túi
	private static int GetTimeFull(StoreBagData data) {

		float nekoP = 0f;
		float moveP = 0f;
		GetProbability(out nekoP, out moveP);

		// The movement bonus only shortens the fill time while the player is actually moving.
		if (!SelfMoveLogic.IsMovingNow()) {
			moveP = 0f;
		}

		// Both reductions are summed and the result is floored at 10%, e.g. neko 0.5 and move 0.6
		// give 0.1, so a 3600 s bag still takes 360 s.
		float p = 1f - nekoP - moveP;
		if (p < Global.MIN_SPEED_REMAIN) {
			p = Global.MIN_SPEED_REMAIN;
		}

		return Mathf.RoundToInt(data.TimeFull * p);
	}

		
	// tạo mốc thời gian
	private static List<int> GetTimePoints(StoreBagData data) {
		
		// danh sách thời gian
		List<int> times = new List<int>();
		// Draws BagSize-1 distinct arrival times in [1, full time); if the full time is not
		// greater than BagSize-1 there are not enough distinct values and the loop does not end.
		while (times.Count < data.BagSize-1) {

			// random trong khoảng thời gian của cái treo
			int t = Random.Range(1, GetTimeFull(data));
			if (!times.Contains(t)) {
				times.Add(t);
			}
		}

		// sort lại cho xong sau khi random
		times.Sort();
		
		// cộng thêm khoảng thời gian cuối cùng để nhân
		times.Add(GetTimeFull(data));
		return times;
	}


	// tạo mat và add thời gian đến từ bag hiện tại
	private static void CreateMaterials(StoreTelescopeData teleData, List<int> timePoints) {
		
		// lưu lại trạng thái vào cục mat
		for (int i = 0; i < timePoints.Count; i++) {
			
			// lấy thời gian chẵn
			int t = timePoints[i];
			// Absolute points become gaps, e.g. 5, 12, 20 become 5, 7, 8, matching how Next
			// consumes time.
			if (i > 0) {
				t -= timePoints[i-1];
			}
			
			// mat ko quan tâm lắm
			m_Map.ListWaitingMat.Add(new SelfMat("-1", t));
		}
	}
	
	
	// lấy mat mới dựa vào khoảng thời gian
	private static string RandomMatId(StoreTelescopeData teleData, bool isFever = false) {
		
		// random
		List<int> rareList = isFever ? teleData.RaresFever : teleData.Rares;
		// An index of -1 means the roll failed; "1" is returned instead of a bad lookup.
		int index = SSMath.RandomWithRare(rareList);

		// ko sao
		if (index != -1) {
			return teleData.MatIds[index].ToString();
		}
		
		// có sao
		Debug.LogWarning("Data has problem");
		return "1";
	}
	
	


	// tính tổng thời gian cần để hoàn thành
	public static int TotalRemainTime() {
		
		// sum
		int total = 0;
		foreach (SelfMat mat in m_Map.ListWaitingMat) {
			total += mat.RemainTime;
		}
		return total;
	}
	
	
	// thêm 1 vật phẩm từ xa mang về
	public static DataError AddMat(string matId, int quantity) {
		
		// full spaces
		int total = TotalQuantity();
		int newTotal = total + quantity;
		// Rejects the whole quantity if it would exceed capacity; a partial add never happens.
		if (newTotal > m_Map.Capacity) {
			return DataError.BAG_FULL;
		}
		
		// add vào số lượng hiện hành
		m_Map.ListMat[matId] = MatQuantity(matId) + quantity;
		return DataError.NO_ERROR;
	}
	
	
	// trừ 1 vật phẩm khỏi xa của players
	public static DataError RemoveMat(string matId, int quantity) {
		
		// số lượng hiện tại đủ ko
		int newQuantity = MatQuantity(matId) - quantity;
		// Quantities never go negative; an oversized removal changes nothing.
		if (newQuantity < 0) {
			return DataError.QUANTITY_MINUS;
		}
		
		// cập nhật
		m_Map.ListMat[matId] = newQuantity;
		return DataError.NO_ERROR;
	}


	// số lượng 1 mat
	public static int MatQuantity(string matId) {

		// cần init
		if (!m_Map.ListMat.ContainsKey(matId)) {
			// Reading a quantity also creates a zero entry for an unknown id, so ListMat can grow
			// from lookups alone.
			m_Map.ListMat.Add(matId, 0);
		}

		return m_Map.ListMat[matId];
	}
	
	
	// số lượng tất cả mat
	public static int TotalQuantity() {
		
		// sum
		int total = 0;
		foreach (KeyValuePair<string, int> kv in m_Map.ListMat) {
			total += kv.Value;
		}
		return total;
	}
	
	
	// kiểm tra xem hệ thống đầy hay ko
	public static bool IsFull() {
		// A total pushed past capacity by the uncapped add in Next counts as full too.
		return TotalQuantity() >= m_Map.Capacity;
	}



	// sức chứa hiện hành của hệ thống
	public static int Capacity() {
		return m_Map.Capacity;
	}



	// lên level cho bag và phải tốn tiền nữa
	public static DataError LevelBagUp() {

		// kiểm tra nếu đã max
		if (m_Map.BagLevel == StoreBag.GetMaxLevel()) {
			return DataError.BAG_MAX_ALREADY;
		}

		// còn nâng cấp tiếp
		int gold = StoreBag.GetGoldByLevel(m_Map.BagLevel + 1);

		// trả tiền
		DataError goldStatus = SelfCommonLogic.UpdateGold(-1*gold);
		if (goldStatus == DataError.NO_ERROR) {
			m_Map.BagLevel ++;

			// kích hoạt sự kiện
			if (onBagLevelUp != null) {
				onBagLevelUp();
			}

			// save memory sau khi nâng cấp
			GameManager.Instance.Save();
			return DataError.NO_ERROR;
		}
		
		// ko đủ tiền
		return goldStatus;
	}


	// kiểm tra max bằng hay chưa
	public static bool IsBagMaxLevel() {

		return m_Map.BagLevel == StoreBag.GetMaxLevel();
	}




	// lên level cho telescope và phải tốn tiền nữa
	public static DataError LevelTelescopeUp() {
		
		// kiểm tra nếu đã max
		if (m_Map.TelescopeLevel == StoreTelescope.GetMaxLevel()) {
			return DataError.TELESCOPE_MAX_ALREADY;
		}
		
		// còn nâng cấp tiếp
		int gold = StoreTelescope.GetDataByLevel(m_Map.TelescopeLevel + 1).Gold;
		
		// trả tiền
		DataError goldStatus = SelfCommonLogic.UpdateGold(-1*gold);
		if (goldStatus == DataError.NO_ERROR) {
			m_Map.TelescopeLevel ++;
			
			// kích hoạt sự kiện
			if (onTelescopeLevelUp != null) {
				onTelescopeLevelUp();
			}
			
			// save memory sau khi nâng cấp
			GameManager.Instance.Save();
			return DataError.NO_ERROR;
		}
		
		// ko đủ tiền
		return goldStatus;
	}


	// kiểm tra max bằng hay chưa
	public static bool IsTelescopeMaxLevel() {
		
		return m_Map.TelescopeLevel == StoreTelescope.GetMaxLevel();
	}



	// lấy data neko hiện tại
	public static NekoMapData GetLevelNekoData() {
		return NekoMap.GetDataByLevel(m_Map.NekoLevel);
	}


	// lấy data level tiếp theo
	public static NekoMapData GetNextLevelNekoData() {
		// Reads one level beyond the current one; callers should check IsNekoMaxLevel first.
		return NekoMap.GetDataByLevel(m_Map.NekoLevel + 1);
	}


	// kiểm tra xem neko đã max chưa
	public static bool IsNekoMaxLevel() {
		
		return m_Map.NekoLevel == NekoMap.GetMaxLevel();
	}




	// lấy phần trăm của fever hiện tại
	public static float GetPercentFever() {

		return m_Map.CurrentFever / Default.DEFAULT_MAX_FEVER;
	}


	// khởi động
	public static DataError StartFever() {

		m_Map.CurrentFever = 0.001f;
		SelfMoveLogic.SetFever();
		return DataError.NO_ERROR;
	}
	

	// kiểm tra xem fever đã đầy hay chưa
	public static bool IsFeverReady() {
		return m_Map.CurrentFever >= Default.DEFAULT_MAX_FEVER;
	}

	// cập nhật thêm một số km di chuyển. ko di chuyển thì notMoving là true.
	public static float AddKmToFever(float km, bool notMoving) {

		// nếu đầy rồi thì ko cần cập nhật nữa
		if (IsFeverReady()) {
			return 1f;
		}

		// cập nhật
		m_Map.CurrentFever += km;
		m_Map.TotalKm += km;

		// cập nhật cho thành tựu nữa
		SelfNoteLogic.SetAchi("Distance", (int)m_Map.TotalKm);


		// đầy thì cho đầy, ko đầy thì chạy tiếp
		if (m_Map.CurrentFever >= Default.DEFAULT_MAX_FEVER) {
			// Held just above the maximum so IsFeverReady stays true until StartFever resets it.
			m_Map.CurrentFever = Default.DEFAULT_MAX_FEVER + 0.001f;			// ko reset lại trạng thái thiệt
			return 1f;
		}

		// chạy tiếp
		if (!notMoving) {
			// di chuyển trước
			SelfMoveLogic.SetMoving();
		}

		return m_Map.CurrentFever / Default.DEFAULT_MAX_FEVER;
	}


	// lấy km hiện tại
	public static float GetCurrentKm(System.DateTime cur) {

		// nếu đang fever
		if (SelfMoveLogic.IsFeverNow()) {
			
			// base
			System.DateTime start = SelfMoveLogic.Moving.StartTime;
			System.DateTime finish = SelfMoveLogic.Moving.FinishTime;
			
			// tính số giây cần thiết
			double tUsed = (finish - start).TotalSeconds;
			double remain = (finish - cur).TotalSeconds;
			// During fever the gauge drains linearly from the maximum at StartTime to zero at
			// FinishTime.
			return (float)(remain / tUsed * Default.DEFAULT_MAX_FEVER);
		}

		// ko fever thì ở mức an hòa thường xuyên
		return m_Map.CurrentFever;
	}



	// thiết lập city
	public static void SetCurrentCity(string curCity, SelfLoc currentLoc) {

		Map.CurrentCity = curCity;
		Map.CurrentLoc = currentLoc;

		if (!Map.ListCity.ContainsKey(curCity)) {
			Map.ListCity.Add(curCity, 0);

			// ghi nhận vào nhật ký
			SelfNoteLogic.SetLog(true);
		}
		// The first visit creates the entry at zero and logs it; every call, including the first,
		// then adds one.
		Map.ListCity[curCity] ++;
	}


	// thiết lập location
	public static void SetCurrentLocation(SelfLoc currentLoc) {
		Map.CurrentLoc = currentLoc;
	}


	// thêm location
	public static void AddLocation(string curAddress, SelfLoc currentLoc) {

		if (!Map.ListLoc.ContainsKey(curAddress)) {
			// A null is inserted first and then overwritten, so the result is the same as
			// assigning directly.
			Map.ListLoc.Add(curAddress, null);
		}

		Map.ListLoc[curAddress] = currentLoc;
	}


	// dùng gem để làm đầy bag ngay lập tức
	public static DataError InstantFullBag() {

		// lấy giá
		int totalRemainSecond = 0;
		int totalGem = 0;
		DataError gemStatus = GetGemToInstantFullBag(out totalRemainSecond, out totalGem);
		if (gemStatus != DataError.NO_ERROR) {
			return gemStatus;
		}

		// Gems are taken before time is applied; if pricing succeeds but payment fails, nothing
		// else changes.
		gemStatus = SelfCommonLogic.UpdateGem(-1*totalGem);
		if (gemStatus != DataError.NO_ERROR) {
			return gemStatus;
		}

		// đổi sang trạng thái khác
		bool isMovingNow = SelfMoveLogic.IsMovingNow();

		// add thêm số giây
		Next(totalRemainSecond, isMovingNow);
		
		// save
		GameManager.Instance.Save();
		return DataError.NO_ERROR;
	}


	// dùng gem để làm đầy bag ngay lập tức
	public static DataError GetGemToInstantFullBag(out int totalRemainSecond, out int totalGem) {

		// default
		totalRemainSecond = 0;
		totalGem = 0;

		// kiểm tra full bag
		if (IsFull()) {
			// A full bag cannot be bought into, even if materials are still pending.
			return DataError.INSTANT_BUT_FULL_FOOD;
		}
		
		// kiểm tra xem có đang nghỉ hay ko
		totalRemainSecond = TotalRemainTime();
		if (totalRemainSecond == 0) {
			return DataError.INSTANT_BUT_NOT_COLLECTING;
		}

		// lấy giá
		float gemPerMinute = Instant.GEM_INSTANT_FULL_BAG;

		// do lấy thời gian lộn ngược nên phải trừ đều ra
		int m = (totalRemainSecond-1) / 60 + 1;

		// gem chỉ phải trả cho m-1
		totalGem = (int)(gemPerMinute * (m-1)) + 1;
		return DataError.NO_ERROR;
	}



	// lấy giải thưởng ngẫu nhiên
	private static int RandomGift() {

		// lấy level telescope
		int level = m_Map.TelescopeLevel;

		// lấy dữ liệu
		GiftData gData = Gift.GetDataByLevel(level);
		int maxGem = gData.MaxGemCount;
		// Telescope levels start at 1, so level 1 uses counter 0.
		int userGemCount = m_Map.Gifts.ListGemCount[level-1];
		
		// lớn hơn max thì random thô
		int randomIndex = 0;
		// Below the per-level gem limit the normal table is used; at or above it the call with 0
		// is used instead.
		if (userGemCount < maxGem) {
			randomIndex = SSMath.RandomWithRare(gData.Rare);
		}
		else {
			// random thô
			randomIndex = SSMath.RandomWithRare(gData.Rare, 0);
		}

		// cập nhật gem nếu cần
		if (randomIndex == 0) {
			// Index 0 is the gem prize; each gem win is counted toward that level's limit.
			m_Map.Gifts.ListGemCount[level-1] ++;
		}

		return randomIndex;
	}


	// nhận quà
	public static DataError TakeGift(out string id, out int quantity) {

		// default
		id = string.Empty;
		quantity = 0;

		// RemainTime is zero only after the countdown in Next finishes.
		if (Map.Gifts.RemainTime != 0) {
			return DataError.GIFT_STILL_NOT_COME;
		}

		// lấy giải thưởng random
		int index = RandomGift();

		// lấy dữ liệu
		GiftData gData = Gift.GetDataByLevel(Map.TelescopeLevel);
		id = gData.ItemId[index];
		quantity = gData.Quantity[index];

		// cộng giải thường cho người dùng
		if (id == Default.DEFAULT_GOLD_ID) {
			SelfCommonLogic.UpdateGold(quantity);
		}
		else if (id == Default.DEFAULT_GEM_ID) {
			SelfCommonLogic.UpdateGem(quantity);
		}
		else {
			// Prizes other than gold and gem go to the truck storage, not the map bag.
			SelfTruckLogic.AddMat(id, quantity, true);
		}

		// reset thời gian
		Map.Gifts.RemainTime = Default.DEFAULT_DELAY_GIFT;
		Map.Gifts.UserName = string.Empty;
		Map.Gifts.UserImage = string.Empty;

		// random avatar mới
		GameManager.Instance.ResetAvatar();

		// load avatar mới
		StartNewLobiUser();

		// lưu ngay (vì hệ thống đã bị thay đổi)
		GameManager.Instance.Save();
		return DataError.NO_ERROR;
	}


	// tải avatar xuống
	public static void StartNewLobiUser(System.Action onLoaded = null) {

		// ko tìm thấy manager thì bỏ qua
		if (RankingManager.instance == null) {
			return;
		}

		// lấy avatar
		RankingManager.instance.RequestARandomUser((MM.Order order) => {

			// cài đặt
			Map.Gifts.UserName = order.name;
			Map.Gifts.UserImage = order.icon;

			// tải avatar
			GameManager.Instance.LoadAvatar(onLoaded);
		});
	}


	// đếm số lần đã ghé thăm thành phố
	public static int GetMoveCityCount(string city) {
		// Throws for a city that was never visited; GetCurrentCityCount checks the key first.
		return Map.ListCity[city];
	}


	// đếm số lần đã ghé thăm trong thành phố hiện tại
	public static int GetCurrentCityCount() {
		if (Map.ListCity.ContainsKey(Map.CurrentCity)) {
			return Map.ListCity[Map.CurrentCity];
		}
		return 0;
	}


	// lấy speed hiện tại
	public static int CurrentNekoSpeed() {
		NekoMapData nekoData = NekoMap.GetDataByLevel(Map.NekoLevel);
		// The extra 0.001 pushes values such as 0.24999 past the rounding edge, e.g. 0.25 shows as 25.
		return Mathf.RoundToInt((nekoData.MatFindTimeDown + 0.001f) * 100);
	}

	private static void GetProbability(out float nekoP, out float moveP) {

		// lấy dữ liệu của map neko
		NekoMapData nekoData = NekoMap.GetDataByLevel(m_Map.NekoLevel);

		// tính tỉ lệ giảm của các kiểu move
		float moveTimeDown = 0;
		MoveData moveData = SelfMoveLogic.GetMoveData();
		if (moveData != null) {
			moveTimeDown = moveData.MatFindTimeDown;
		}

		// trả lại
		nekoP = nekoData.MatFindTimeDown;
		moveP = moveTimeDown;
	}

	public static void ChangeAllRemainTimeNekoLevelUp() {

		// Uses the next level's reduction, so call it before NekoLevel is raised.
		float newNekoP = NekoMap.GetDataByLevel(m_Map.NekoLevel + 1).MatFindTimeDown;
		ChangeAllRemainTime(
			(int time) => {
				return SelfBaseLogic.ToNekoLevelUp(time, newNekoP, GetProbability);
			}
		);
	}


	// thay đổi dữ liệu của hệ thống vì chuyển trạng thái từ moving sang normal
	public static void ChangeAllRemainTimeToNormal() {
		
		ChangeAllRemainTime(
			(int time) => {
				return SelfBaseLogic.MovingToNormal(time, GetProbability);
			}
		);
	}


	public static void ChangeAllRemainTimeToMoving() {
		
		ChangeAllRemainTime(
			(int time) => {
				return SelfBaseLogic.NormalToMoving(time, GetProbability);
			}
		);
	}

	/// <summary>
	/// Rewrites each pending gap with the same mapping and then reports the new total.
	/// </summary>
	public static void ChangeAllRemainTime(TimeChangeDelegate timeChange) {
		// thay đổi thời gian còn lại của từng mat
		foreach (SelfMat mat in m_Map.ListWaitingMat) {
			mat.RemainTime = timeChange(mat.RemainTime);
		}
		
		// tính lại tổng thời gian còn lại
		int totalRemainTime = TotalRemainTime();
		
		// sự kiện
		if (onUpdateTime != null) {
			onUpdateTime(totalRemainTime);
		}
	}


	// lưu hệ thống
	public static void Save() {
		PlayerPrefs.SetString(KEY_MAP_DATA, JSON.Serialize(m_Map.ToDict()));
	}
}
