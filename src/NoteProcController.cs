/*
 * Feeds the proc list to the generic note paging controller.
 */
using System.Collections.Generic;

public class NoteProcController : NoteSubController<ProcData>
{
	protected override List<ProcData> Data()
	{
		return Proc.Data;
	}
}
