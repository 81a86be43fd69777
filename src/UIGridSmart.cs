using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The grid of the map's bag. Materials lie in lines of maxPerLine (MapSceneController widens the
/// line by one per bag level), and the lines pile up from the bag's floor: the first line is at the
/// grid's origin and each further one above it, as things fill a bag.
/// </summary>
public class UIGridSmart : UIGrid {

	public override void Reposition() {
		List<Transform> list = GetChildList();
		int x = 0;
		int y = 0;
		for (int i = 0; i < list.Count; ++i) {
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, cellHeight * y, z) :
				new Vector3(cellWidth * y, cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) {
				x = 0;
				++y;
			}
		}
	}
}
