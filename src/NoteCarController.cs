/*
 * Feeds the store car list to the generic note paging controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoteCarController : NoteSubController<StoreCarData>
{
	protected override List<StoreCarData> Data()
	{
		return StoreCar.Data;
	}
}
