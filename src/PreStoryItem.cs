/*
 * A list entry for one story that labels it with its id and title and passes the id to onMiruTap
 * when tapped.
 */
using UnityEngine;

public class PreStoryItem : MonoBehaviour
{
    public delegate void OnMiruTapDelegate(string storyId);
    public OnMiruTapDelegate onMiruTap = null;
    
    [SerializeField] private UILabel m_Label;

    private string m_StoryId;

    public void Set(string storyId)
    {
        m_StoryId = storyId;
        // The story id must be a numeric string; int.Parse throws otherwise.
        int level = int.Parse(storyId);
        StoreCarData data = StoreCar.GetDataByLevel(level);

        m_Label.text = storyId + "." + data.StoryTitle;
    }

    private void OnMiruTap()
    {
        if( onMiruTap != null )
        {
            onMiruTap(m_StoryId);
        }
    }

}
