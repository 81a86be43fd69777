/*
 * Feeds the material list to the generic note paging controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoteMatController : NoteSubController<MatData>
{
	protected override List<MatData> Data()
	{
		return Mat.Data;
	}
}
