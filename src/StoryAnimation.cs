/*
 * Waits one frame, then sends the configured method name as a message to the target object.
 */
using UnityEngine;
using System.Collections;

public class StoryAnimation : MonoBehaviour
{
    [SerializeField]
    private GameObject target;

    [SerializeField]
    private string method;

    public IEnumerator OnStoryAnimationEnd()
    {
        yield return null;
        target.SendMessage(method);
    }
}
