/// <summary>
/// The three cats: Kuro finds materials on the map, Miro sells in the shop, Mike cooks. Popups
/// pass it as an int (NekoStatusController casts it back), so the order is fixed.
/// </summary>
public enum NekoType
{
	KURO = 0,
	MIRO = 1,
	MIKE = 2,
}
