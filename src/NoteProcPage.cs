/// <summary>
/// Kitchens up to the current kitchen level count as unlocked.
/// </summary>
public class NoteProcPage : NotePage<ProcData>
{
    protected override bool IsUnlock(string id)
    {
        int idInt = int.Parse(id);
        if(idInt <= SelfProcLogic.Procs.ProcLevel)
        {
            return true;
        }
        return false;        
    }
}
