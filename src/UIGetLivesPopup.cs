/*
 * A persistent popup that offers lives through a rewarded ad or a purchase. Awake stores the
 * object statically and keeps it across scene loads, so the static Show can reach it from any
 * screen. While the popup is visible, an active LosePopup is hidden and later restored on close.
 * Every lives change refreshes the popup, which closes itself once lives are above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Purchasing;

public class UIGetLivesPopup : MonoBehaviour
{
    public Transform MovedTransform;
    public UITexture cupImage;
    public UILabel livesCount;
    public GameObject watchAdsButton;
    public GameObject visibleObject;
    public GameObject camera;
    
    GameObject _losePopup;

    const string PATH_TO_PREFAB = "Prefabs/UI/AddLivesPopup";
    static GameObject _loaded_prefab;

    static GameObject _instance;

    static string _lastOpenedFrom = null;

    /// <summary>
    /// Works through the static reference set in Awake, so a popup instance must already exist.
    /// </summary>
    public static void Show(string from)
    {
        _lastOpenedFrom = from;
        // The refresh runs before showing, so with lives above zero the popup hides itself before
        // ShowPopup makes it visible again.
        _instance.GetComponent<UIGetLivesPopup>().UpdateView();
        _instance.GetComponent<UIGetLivesPopup>().ShowPopup();
    }

    void Awake()
    {
        _instance = gameObject;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        UpdateView();
        LivesManager.LivesChanged.AddListener(UpdateView);
    }

	void ShowPopup ()
    {
        visibleObject.SetActive(true);
        StartCoroutine(WaitFrame());
    }

    void HidePopup()
    {
        visibleObject.SetActive(false);
        if(_losePopup != null)
        {
            _losePopup.SetActive(true);
            _losePopup = null;
        }
    }

    IEnumerator WaitAndClose()
    {
        yield return new WaitForSeconds(0.5f);
        visibleObject.SetActive(false);
    }

    IEnumerator WaitFrame()
    {
        // Turns the camera off and on across two frame ends, then looks for the lose popup.
        yield return new WaitForEndOfFrame();
        camera.SetActive(false);
        yield return new WaitForEndOfFrame();
        camera.SetActive(true);

        // GameObject.Find returns only active objects, so the lose popup is captured only if it is
        // showing; HidePopup reactivates it.
        _losePopup = GameObject.Find("LosePopup");
        if(_losePopup != null)
        {
            _losePopup.SetActive(false);
        }
    }

    public void OnAdsButtonClick()
    {
        AdsManager.Instance.ShowRewardAds((bool success) =>
        {
            if (success)
            {
                // A successful ad closes the popup. A failed one refreshes the view, which hides
                // the ad button when no ad is ready.
                OnCloseButtonClick();
            }            
            else
            {
                UpdateView();
            }            
        });        
    }

    public void OnBuyButtonClick()
    {
        // Logs where the popup was opened from, using the value Show stored.
        AnalyticsManager.TrackOpenDonateWindow(_lastOpenedFrom);

        IapManager.Instance.TryBuyLivesPack((bool succes) =>
        {
            if(succes)
            {
                OnCloseButtonClick();
            }
        });
    }

    public void OnCloseButtonClick()
    {
        HidePopup();           
    }

    void UpdateView()
    {
        // Returns without changes if the lives manager does not exist yet.
        if (LivesManager.Instance == null)
        {
            return;
        }
        // Any positive count closes the popup, so the fields are filled only at zero or fewer
        // lives; the label then reads, for example, "x0".
        if (LivesManager.Instance.Lives > 0)
        {
            OnCloseButtonClick();
            return;
        }
        livesCount.text = "x" + LivesManager.Instance.Lives.ToString();
        watchAdsButton.SetActive(AdsManager.Instance.RewardAdsIsReady);
    }

    void OnDestroy()
    {
        LivesManager.LivesChanged.RemoveListener(UpdateView);
    }
}
