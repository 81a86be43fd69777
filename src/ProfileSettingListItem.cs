/*
 * Fills one avatar list cell with the bundled image avatar{index+1}.png from streaming assets, so
 * cell 0 shows avatar1.png. The texture is named and made fully visible only after a successful
 * load, and a failed load leaves the cell unchanged.
 */
using UnityEngine;
using System.Collections;

public class ProfileSettingListItem : ListItemController
{
    UITexture texture;

    protected override void Awake()
    {
        // Caches the child texture in Awake so it exists before the load that Start begins.
        texture = this.transform.FindChild("Texture").GetComponent<UITexture>();
    }

    protected override void Start()
    {
        SetData();
    }

    private void SetData()
    {
        StartCoroutine(LoadImage());
    }

    private IEnumerator LoadImage()
    {
        int i = _index + 1;
        string path = System.IO.Path.Combine(Application.streamingAssetsPath, "avatar" + i + ".png");

        WWW www = new WWW(path);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.texture != null)
        {
            texture.mainTexture = www.texture;
            texture.mainTexture.name = "avatar" + i;
            texture.alpha = 1f;
        }
    }
}
