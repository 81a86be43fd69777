/*
 * Note cell for a material: after the shared setup it picks the material sprite by id and sizes it
 * pixel-perfect.
 */
using UnityEngine;

public class NoteMat : NoteItem
{
    public override void Set(BasicData data, bool isUnlock)
    {
        base.Set(data, isUnlock);
        m_Sprite.spriteName = Global.MatSpriteNameById(data.Id);
        m_Sprite.MakePixelPerfect();
    }
}
