/*
 * Supplies share content. Facebook, Twitter and LINE all get the same localized text, and the
 * image comes from streaming assets.
 */
using UnityEngine;

public class SettingShareController : ShareController
{
    // Facebookシェア文言
    protected override string MessageFb() { return CommonShare(); }
    // Twitterシェア文言
    protected override string MessageTw() { return CommonShare(); }
    // LINEシェア文言
    protected override string MessageLine() { return CommonShare(); }
    // シェア画像のPath
    protected override string ImagePath() { return Application.streamingAssetsPath + "/" + Global.SHARE_IMAGE_PATH; }

    private string CommonShare() {
        // The SHARE_TEXT entry receives the localized tag and app URL as format arguments.
        return Global.L("SHARE_TEXT", Global.L("SHARE_TAG"), Global.L("ANDROID_APP_URL"));
    }
}
