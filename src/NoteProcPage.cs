/// <summary>
/// Reveals a proc when its numeric id is at or below the stored proc level; a non-numeric id throws
/// in int.Parse.
/// </summary>
public class NoteProcPage : NotePage<ProcData>
{
    protected override bool IsUnlock(string id)
    {
        if(int.Parse(id) <= SelfProcLogic.Procs.ProcLevel)
        {
            return true;
        }
        return false;        
    }
}
