/*
 * Note cell for a food, choosing the food sprite by id after the shared setup.
 */
using UnityEngine;

public class NoteFood : NoteItem
{
    public override void Set(BasicData data, bool isUnlock)
    {
        base.Set(data, isUnlock);
        m_Sprite.spriteName = Global.FoodSpriteNameById(data.Id);
    }
}
