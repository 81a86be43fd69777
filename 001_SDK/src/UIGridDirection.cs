using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid laid out in a chosen direction from its origin: a kitchen's food slots run from the
/// first slot towards where the new ones go. Lines of maxPerLine (0: one line) run on beside each
/// other: below for Right and Left, to the right for Down and Up.
/// </summary>
public class UIGridDirection : UIGrid {

	public enum Direction {
		Right,
		Left,
		Down,
		Up,
	}

	public Direction direction = Direction.Right;

	public override void Reposition() {
		List<Transform> list = GetChildList();
		int perLine = (maxPerLine > 0) ? maxPerLine : list.Count;
		for (int i = 0; i < list.Count; ++i) {
			int along = i % perLine;
			int line = i / perLine;
			Vector3 pos;
			switch (direction) {
				case Direction.Left:
					pos = new Vector3(-cellWidth * along, -cellHeight * line, 0f);
					break;
				case Direction.Down:
					pos = new Vector3(cellWidth * line, -cellHeight * along, 0f);
					break;
				case Direction.Up:
					pos = new Vector3(cellWidth * line, cellHeight * along, 0f);
					break;
				default:
					pos = new Vector3(cellWidth * along, -cellHeight * line, 0f);
					break;
			}
			Transform t = list[i];
			pos.z = t.localPosition.z;
			t.localPosition = pos;
		}
	}
}
