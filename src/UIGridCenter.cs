using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid whose lines are centred on its origin, so a popup's few items (order foods, a cat's
/// requirements) sit in the middle whatever their number. Lines of maxPerLine (0: one line) run
/// downwards, each centred on its own count: three items of 200 go at -200, 0 and 200.
/// </summary>
public class UIGridCenter : UIGrid {

	public override void Reposition() {
		List<Transform> list = GetChildList();
		int perLine = (maxPerLine > 0) ? maxPerLine : list.Count;
		for (int i = 0; i < list.Count; ++i) {
			int line = i / perLine;
			int inLine = i % perLine;
			int lineCount = Mathf.Min(perLine, list.Count - line * perLine);
			float along = inLine - (lineCount - 1) * 0.5f;
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * along, -cellHeight * line, z) :
				new Vector3(cellWidth * line, -cellHeight * along, z);
		}
	}
}
