/*
 * Note cell for a car: after the shared label and tint setup it picks the car sprite by id, sizes
 * it pixel-perfect, then forces unit scale.
 */
using UnityEngine;

public class NoteCar : NoteItem
{
    public override void Set(BasicData data, bool isUnlock)
    {
        base.Set(data, isUnlock);
        m_Sprite.spriteName = Global.StoreCarSpriteNameById(data.Id);
        m_Sprite.MakePixelPerfect();
        m_Sprite.transform.localScale = Vector3.one;
    }
}
