/// <summary>
/// Reveals a food only once its total made count for that id is above zero.
/// </summary>
public class NoteFoodPage : NotePage<FoodData>
{
    protected override bool IsUnlock(string id)
    {
        if(SelfTruckLogic.Truck.ListFoodMadeTotal.Quantity(id) > 0)
        {
            return true;
        }
        return false;        
    }
}
