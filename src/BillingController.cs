/*
 * Connects the billing list screen to the billing loader. When the screen is set, it fills the
 * list at once if the store's product list is already loaded. Otherwise it shows a loading overlay
 * and asks the loader to query the store. A successful query hides the overlay and fills the list,
 * and a failed one hides it and closes the screen.
 */
using UnityEngine;
using System.Collections;

public class BillingController : SSController {
    [SerializeField] BillingList m_List;

    /// <summary>
    /// Becomes true in SetList, so any later OnSet returns early without requesting or refilling.
    /// </summary>
    private bool isSetup;

    public override void OnEnable()
    {
        BillingLoader.Instance.onRequestSuccess += OnRequestSuccess;
        BillingLoader.Instance.onRequestFail += OnRequestFail;
    }

    public override void OnHide()
    {
        BillingLoader.Instance.onRequestSuccess -= OnRequestSuccess;
        BillingLoader.Instance.onRequestFail -= OnRequestFail;
    }

    public override void OnSet(object data)
    {
        // if setted
        if(isSetup)
        {
            return;
        }
        // is not created before
        if(BillingLoader.Instance.productList == null)
        {
            SSSceneManager.Instance.ShowLoading(0.5f, 0, null);
            // The result comes back only through the success or fail callbacks subscribed in
            // OnEnable.
            BillingLoader.Instance.Request();
        }
        else
        {
            SetList();
        }
    }

    public override IEnumerator OnStartWithoutSceneManager()
    {
        SetList();
        yield return 0;
    }

    IEnumerator IESimulate()
    {
        yield return new WaitForSeconds(1f);
        OnRequestSuccess();
    }

    void SetList()
    {
        isSetup = true;
        m_List.Set();
    }

    protected virtual void OnRequestSuccess()
    {
        SSSceneManager.Instance.HideLoading(false);
        SetList();
    }

    protected virtual void OnRequestFail()
    {
        SSSceneManager.Instance.HideLoading(false);

        // On failure the screen is closed instead of showing an empty list.
        SSSceneManager.Instance.Close(false);
    }

    void OnCloseClick()
    {
        SSSceneManager.Instance.Close(false);
    }
}
