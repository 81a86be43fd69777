/*
 * Reveals a material only once its total found count for that id is above zero.
 */
using UnityEngine;

public class NoteMatPage : NotePage<MatData>
{
    protected override bool IsUnlock(string id)
    {
        if(SelfTruckLogic.Truck.ListMatFoundTotal.Quantity(id) > 0)
        {
            return true;
        }
        return false;        
    }
}
