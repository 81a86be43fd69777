/*
 * Edits the player's ranking name and avatar. OnSet requests the current ranking data, and
 * SetNameAndAvatar fills in the name and loads the current icon. A new avatar can come from the
 * bundled list, the album or the camera, and each choice sets _avatarPath and the change flags.
 * OkButtonTap validates the input, then starts the name and avatar updates and closes once both
 * local done flags are true. _hasClose lets only one path close, and CloseDelay acts as a fallback
 * after 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class ProfileSettingController : SSController
{

    [SerializeField]
    private GameObject btnCameraShot;

    public ListController listController;
    public UITexture avata;
    public UIInput input;
    public GameObject okButton;
    public GameObject cancelButton;

    /// <summary>
    /// The avatar source to upload. It comes from the server icon, a streaming-asset file or a
    /// picker result, and OK is refused while it is empty.
    /// </summary>
    private string _avatarPath;
    private string _currentName;
    /// <summary>
    /// Set when the user picks any avatar, and reset by OnSet on each opening.
    /// </summary>
    private bool _isAvatarChanged;
    private Vector3 _okButtonBasePos;
    /// <summary>
    /// Marks a streaming-asset path, which must be copied to persistent data before upload.
    /// </summary>
    private bool _avatarFromStream;
    /// <summary>
    /// Both the last update callback and CloseDelay may try to close, and this flag lets only the
    /// first one do it.
    /// </summary>
    private bool _hasClose = false;

    public override void Awake()
    {
        BgmType = Bgm.SAME;
        BgmName = string.Empty;
        IsCache = false;
        // Records the designed position before Start may move the button to x 0.
        _okButtonBasePos = okButton.transform.localPosition;
        btnCameraShot.SetActive(true);
    }

    public override void Start()
    {
        base.Start();
        listController.onItemTap = (index, go) =>
        {
            _isAvatarChanged = true;
            SetAvata(index, go);
        };

        // "inited_profile" is 0 before any opening, 1 after the first Start, and 2 after the first
        // ranking response. From 2 onward the name field is prefilled.
        int hasInit = PlayerPrefs.GetInt("inited_profile", 0);

        if (hasInit == 0)
        {
            PlayerPrefs.SetInt("inited_profile", 1);
            input.value = string.Empty;
            cancelButton.SetActive(false);
            // On the first opening, Cancel is hidden and OK is centered horizontally, so a profile
            // has to be confirmed.
            okButton.transform.localPosition = new Vector3(0, _okButtonBasePos.y, _okButtonBasePos.z);

        }
        else
        {
            okButton.transform.localPosition = _okButtonBasePos;
        }
    }

    public override void OnSet(object data)
    {
        base.OnSet(data);

        _hasClose = false;
        _avatarFromStream = false;
        _isAvatarChanged = false;
        if (RankingManager.instance != null)
        {
            RankingManager.instance.Request(SetNameAndAvatar, null);
        }
    }

    private void SetNameAndAvatar(MM.RankingData data)
    {
        // Without a self entry the name stays unset and no icon loads.
        if (data.result == null || data.result.self_order == null) return;
        Debug.Log(data.result.self_order.name);
        _currentName = data.result.self_order.name;
        int hasInit = PlayerPrefs.GetInt("inited_profile", 0);
        if (hasInit > 1)
            input.value = data.result.self_order.name;
        else
            PlayerPrefs.SetInt("inited_profile", 2);

        StartCoroutine(LoadAvatar(data.result.self_order.icon));
    }

    private IEnumerator LoadAvatar(string path)
    {
        Debug.Log("Load icon from: " + path);
        _avatarPath = path;
        WWW www = new WWW(path);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.texture != null)
        {
            avata.mainTexture = www.texture;
        }
    }

    private void SetAvata(int index, GameObject go)
    {
        _avatarFromStream = true;
        // Reuses the texture already loaded in the tapped list cell instead of reading the file
        // again.
        avata.mainTexture = go.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture;
        // List indices start at 0 and files at 1, so index 0 maps to avatar1.png, matching
        // ProfileSettingListItem.
        int i = index + 1;
        _avatarPath = System.IO.Path.Combine(Application.streamingAssetsPath, "avatar" + i + ".png");
    }

    private void OkButtonTap()
    {
        bool nameDone = false;
        bool avatarDone = false;
        bool isNameValidate = !string.IsNullOrEmpty(input.value);
        bool isAvatarValidate = !string.IsNullOrEmpty(_avatarPath);

        if (isNameValidate && isAvatarValidate)
        {
            // Nothing changed, so the popup closes without any server call.
            if (input.value == _currentName && !_isAvatarChanged)
            {
                CloseButtonTap();
            }
            else
            {
                SceneManager.Instance.ShowLoading(0.5f, 0f, null);

                // An unchanged name counts as done at once, so only the avatar result is awaited.
                if (input.value != _currentName)
                {
                    // nameDone and avatarDone are locals captured by both callbacks, and whichever
                    // callback finishes second does the close.
                    RankingManager.UpdateUsername(input.value, (message) =>
                    {
                        nameDone = true;
                        if (avatarDone && !_hasClose)
                        {
                            _hasClose = true;
                            CloseButtonTap();
                            SceneManager.Instance.HideLoading(false);
                        }
                    });
                }
                else
                {
                    nameDone = true;
                }

                if (_isAvatarChanged)
                {
                    StartCoroutine(LogSizeOfPicture(_avatarPath));
                    // Bundled images are first copied by SaveImageToPath, and the copy's path is
                    // what gets uploaded.
                    if (_avatarFromStream)
                    {
                        StartCoroutine(SaveImageToPath(_avatarPath, (newPath) =>
                        {
                            RankingManager.UpdateAvatar(newPath, (message) =>
                            {
                                Debug.Log("Avatar from stream: " + message);
                                avatarDone = true;
                                if (nameDone && !_hasClose)
                                {
                                    _hasClose = true;
                                    CloseButtonTap();
                                    SceneManager.Instance.HideLoading(false);
                                }
                            });
                        }));
                    }
                    else
                    {
                        RankingManager.UpdateAvatar(_avatarPath, (message) =>
                        {
                            Debug.Log("Avatar not from stream: " + message);
                            avatarDone = true;
                            if (nameDone && !_hasClose)
                            {
                                _hasClose = true;
                                CloseButtonTap();
                                SceneManager.Instance.HideLoading(false);
                            }
                        });
                    }
                }
                else
                {
                    // With no avatar change, only the name callback has to finish.
                    avatarDone = true;
                }
            }
            // Fallback: if no callback has closed the popup within 10 seconds, CloseDelay closes
            // it and hides loading.
            Invoke("CloseDelay", 10f);
        }
        else if (!isNameValidate)
        {
            // The name is checked first, so when both are empty only NAME_BLANK is shown.
            EtceteraAndroid.showAlert(string.Empty, Localization.instance.Get("NAME_BLANK"), "ok");
        }
        else if (!isAvatarValidate)
        {
            EtceteraAndroid.showAlert(string.Empty, Localization.instance.Get("AVATAR_BLANK"), "ok");
        }
    }

    private IEnumerator LogSizeOfPicture(string filePath)
    {
        Debug.Log("Read size of upload image");
        // Only logs the image dimensions and has no effect on the upload.
        WWW www = new WWW("file://" + filePath);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Width: " + www.texture.width);
            Debug.Log("Height: " + www.texture.height);
        }
        else
        {
            Debug.LogError(www.error);
        }
    }

    private void CloseDelay()
    {
        if (!_hasClose)
        {
            _hasClose = true;
            CloseButtonTap();
            SceneManager.Instance.HideLoading(true);
        }
    }

    /// <summary>
    /// The callback runs only after a successful load; on failure it never fires, and only
    /// CloseDelay closes the popup.
    /// </summary>
    private IEnumerator SaveImageToPath(string path, System.Action<string> callBack)
    {
        WWW www = new WWW(path);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.texture != null)
        {
            // Always writes the same file name, overwriting any earlier copy.
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/avatar.png", www.bytes);
            yield return new WaitForEndOfFrame();
            callBack(Application.persistentDataPath + "/avatar.png");
        }
    }

    private void CloseButtonTap()
    {
        SceneManager.Instance.Close(false);
    }

    /// <summary>
    /// debug error function
    /// </summary>
    /// <param name="message"></param>
    private void SignupWithBaseNameCallback(string message)
    {
        Debug.LogError("SignupWithBaseNameCallback");
        Debug.LogError(message);
    }

    #region pick and save image

    /// <summary>
    /// A picker path is uploaded directly, because _avatarFromStream is cleared.
    /// </summary>
    protected virtual void ImagePickButtonTap()
    {
        this.GetComponent<ImagePicker>().SelectPictureFromAlbum((path) =>
        {
            _avatarFromStream = false;
            _isAvatarChanged = true;
            _avatarPath = path;
        });
    }

    protected virtual void ImageCreateButtonTap()
    {
        this.GetComponent<ImagePicker>().CreatePictureFromCamera((path) =>
        {
            _avatarFromStream = false;
            _isAvatarChanged = true;
            _avatarPath = path;
        });
    }

    #endregion
}
