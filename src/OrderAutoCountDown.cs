/*
 * Formats the inherited countdown time as hours, minutes and seconds.
 */
using UnityEngine;

public class OrderAutoCountDown : AutoCountDown
{

    protected override void SetText()
    {
        SSTimeTool.SetTimeLabelHourMinuteSeconds(m_Label, m_Time, Global.SecondChar, string.Empty);
    }
}
