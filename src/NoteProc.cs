/*
 * Note cell for a proc: picks the proc sprite by id, sizes it pixel-perfect, then scales it to
 * 0.8.
 */
using UnityEngine;

public class NoteProc : NoteItem
{
    public override void Set(BasicData data, bool isUnlock)
    {
        base.Set(data, isUnlock);
        m_Sprite.spriteName = Global.ProcSpriteNameById(data.Id);
        m_Sprite.MakePixelPerfect();
        m_Sprite.transform.localScale = Vector3.one * 0.8f;
    }
}
