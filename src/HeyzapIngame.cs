/*
 * Runs Heyzap rewarded and interstitial ads and shows or hides a reward button. Start fetches a
 * rewarded ad, loads a saved interstitial counter and grants a one-time Youtube reward. Every
 * frame, Update registers a display listener and sets the button canvas from _isReady and adTime.
 * The listener calls RewardedOdul when an ad completes. TNT starts the Reklam coroutine to show
 * the ad and restarts the cooldown, while ShowAD counts calls toward an interstitial.
 */
using SkyscraperEssentials;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeyzapIngame : MonoBehaviour
{
    public static bool _giveTNT = false;
    int adCount;
    bool _isShow;
    public Inventory inv;

    public static bool _isReady;
    public CanvasGroup _buttonCanvas;
    public GameObject _odulPanel;
    bool reklam;

    /// <summary>
    /// Starting at 165 with a threshold of 180, the button can first appear about 15 seconds after
    /// Start, once an ad is available.
    /// </summary>
    float adTime = 165;
    private void Start()
    {
        Heyzap.HZBannerAd.Destroy();
           Heyzap.HZIncentivizedAd.Fetch();
        adTime = 165;

        // On first run the key is created with 0, and adCount keeps its default 0.
        if (PlayerPrefs.HasKey("adCount"))
        {
            adCount = PlayerPrefs.GetInt("adCount");
        }
        else
        {
            PlayerPrefs.SetInt("adCount", 0);
        }
        // Setting the pref to 2 means item 27 ×20 is granted only once, not on every Start.
        if (PlayerPrefs.GetInt("Youtube") == 1)
        {
            PlayerPrefs.SetInt("Youtube", 2);
            inv.addItemToInventory(27, 20);

        }

    }

    public void RewardedOdul()
    {
        // Clearing _isReady hides the button on the next Update until the listener sees
        // "available" again.
        _isReady = false;
        Debug.Log("Odul verildi");
        inv.addItemToInventory(27, 20);
        Heyzap.HZIncentivizedAd.Fetch();
        _odulPanel.GetComponent<EMOpenCloseMotion>().Open(true);
        reklam = false;
    }
    void OnApplicationFocus(bool hasFocus)
    {
        if (reklam)
        {
            
        }
          
       
    }
    void OnApplicationPause(bool pauseStatus)
    {
    }
    // Update is called once per frame
    void Update()
    {
        adTime += Time.deltaTime;
        // A new listener is built and registered each frame. "available" sets _isReady, and
        // "incentivized_result_complete" grants the reward.
        Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
               RewardedOdul();
                // The user has watched the entire video and should be given a reward.
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                // The user did not watch the entire video and should not be given a reward.
            }
            if (adState.Equals("available"))
            {
                _isReady = true;
              
            }
            if (adState.Equals("hide"))
            {
                // The incentivized ad is finished hiding.
            }
        };
      
        Heyzap.HZIncentivizedAd.SetDisplayListener(listener);

 
        if (_isReady)
        {
            // The button shows only when an ad is ready and more than 180 seconds have passed
            // since the last TNT call. Otherwise the canvas stays as it was.
            if(adTime> 180)
            {
                _buttonCanvas.alpha = 1;
                _buttonCanvas.interactable = true;
                _buttonCanvas.blocksRaycasts = true;
            }
            else
            {

            }
          
          
        }
        else
        {
            _buttonCanvas.alpha = 0; 
                _buttonCanvas.interactable = false;
                _buttonCanvas.blocksRaycasts = false;
         
               
         
        }
        
    }
    public void TNT()
    {
      
        // The coroutine is started by its name string, which must match Reklam exactly.
        StartCoroutine("Reklam");
        _isReady = false;
        // Resets the 180-second cooldown before the button can show again.
        adTime = 0;
        GameObject eventManager = GameObject.FindGameObjectWithTag("eventManager");
        if (eventManager)
        {
            // DontRequireReceiver keeps the broadcast from raising an error when no object handles
            // SendEventTNT.
            eventManager.BroadcastMessage("SendEventTNT", "Request", SendMessageOptions.DontRequireReceiver);
        }
    }

    IEnumerator Reklam()
    {
        Heyzap.HZIncentivizedAd.Fetch();
        Debug.Log("Reklam Cagrildi");
        int cnt = 0;

        bool wait = true;
        // Polls once a second for at most 5 checks. For example, if the ad is available on the
        // third check, wait becomes false and the loop ends after that check's one-second yield.
        // If it never becomes available, nothing is shown.
        while (wait && cnt < 5)
        {
            wait = !Heyzap.HZIncentivizedAd.IsAvailable();
            yield return new WaitForSeconds(1f);
            cnt++;
        }


        if (!wait)
        {

                _isShow = true;

            reklam = true;
            Heyzap.HZIncentivizedAd.Show();
            
        }

    }
    public void ShowAD()
    {
   
        adCount++;
       Heyzap.HZVideoAd.Fetch();
        // The 13th call shows an interstitial and resets the count to 0. Saving the count on every
        // call carries it across sessions.
        if (adCount > 12)
        {
            Heyzap.HZInterstitialAd.Show();
            adCount = 0;
            }
        PlayerPrefs.SetInt("adCount", adCount);


    }
}
