// Stand-in for the scene-manager library's PopUpData (library not available here): a popup's data with two flags for how the popup meets one already open.

/// <summary>
/// Handed to SSSceneManager.PopUp as its data; the controller's OnSet (or OnSetAdding) gets this
/// object itself and reads the payload from Data.
/// </summary>
public class PopUpData {
	public object Data { get; protected set; }

	/// <summary>
	/// When a popup of the same name is open already, its controller gets OnSetAdding(this) instead
	/// of a second showing (the sold notice adds up its gold).
	/// </summary>
	public bool IsAdding { get; protected set; }

	/// <summary>
	/// When any popup is open, this one waits in the queue and opens once no popup is open (level-up
	/// notices come one after another).
	/// </summary>
	public bool IsQueue { get; protected set; }

	public PopUpData(object data, bool isAdding, bool isQueue) {
		Data = data;
		IsAdding = isAdding;
		IsQueue = isQueue;
	}
}
