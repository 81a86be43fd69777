/// <summary>
/// The map bag: ready to go out collecting, collecting (materials still arriving), or full and
/// waiting for the player to take the materials.
/// </summary>
public enum BagStatus
{
	READY_TO_COLLECT,
	COLLECTING,
	WAIT_TAKE_MATERIAL,
}
