/*
 * Shows a cross-promotion overlay for one of three games listed in a platform-specific XML feed.
 * Start downloads and parses the feed, ProcessGames draws a random game id and begins downloading
 * that game's thumbnail, and showZalrefenAds displays the overlay only after both downloads
 * finish. The www field, the network flag and wasPaused carry state between these calls. Closing
 * the overlay or following its link hides it, restores any pause it lifted and fetches a new
 * promo.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CrossPromo : MonoBehaviour
{
    int id;
    string promoText, thumbURL, link;
    /// <summary>
    /// Holds the thumbnail download started by setThumb; Start declares a local of the same name,
    /// so the feed request never lands here.
    /// </summary>
    WWW www;
    Canvas thisCanv;

    public GameObject btnClose;
    /// <summary>
    /// Set when showing the overlay had to unpause the game, so closing or finishing the typing can
    /// pause it again.
    /// </summary>
    bool wasPaused = false;
    /// <summary>
    /// True once the feed has downloaded and been parsed; showZalrefenAds does nothing until then.
    /// </summary>
    bool network = false;

    [Header("Zalrefen Cross Promo v1.5")]
    public string crossPromoXMLUrlIOS = "http://domain.com/CrossPromoiOS.xml";
    public string crossPromoXMLUrlWeb = "http://domain.com/CrossPromoWeb.xml";
    public string crossPromoXMLUrlAndroid = "http://domian.com/CrossPromoAndroid.xml";

    IEnumerator Start()
    {
        thisCanv = transform.parent.GetComponent<Canvas>();
        if(!btnClose)
        {
            btnClose = GameObject.Find("_btn _close");
        }
        btnClose.SetActive (false);
        // Raises this canvas above every canvas found, including itself: with orders 0 (this one)
        // and 5, the checks give 1 and then 6, so the overlay ends on top.
        Canvas[] canvases = FindObjectsOfType(typeof(Canvas)) as Canvas[];
        for(int i=0; i<canvases.Length; i++)
        {
            if(thisCanv.sortingOrder <= canvases[i].sortingOrder)
            {
                thisCanv.sortingOrder = canvases[i].sortingOrder + 1;
            }
        }
        // Stays hidden and fully transparent until showZalrefenAds.
        thisCanv.enabled = false;
        GetComponent<CanvasGroup>().alpha = 0;
        //Load our XML File
         WWW www;
        if (Application.platform == RuntimePlatform.Android)
        {
            www = new WWW(crossPromoXMLUrlAndroid);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            www = new WWW(crossPromoXMLUrlIOS);
        }
        else
        {
            www = new WWW(crossPromoXMLUrlWeb);
        }

        yield return www;
        if (www.error == null)
        {
            Debug.Log("Loaded zalrefen interstitial XML " + www.text);
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities named in the
            // downloaded feed.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.text);
            ProcessGames(xmlDoc.SelectNodes("games/game"));
            network = true;
        } else {
            Debug.Log("ERROR: " + www.error);
        }
    }

    void ProcessGames(XmlNodeList nodes)
    {
        // Random.Range with float bounds returns a value from 1 to 3.99, so flooring yields id 1,
        // 2 or 3; for example, 2.7 becomes 2.
        double result = Math.Floor(UnityEngine.Random.Range(1, 3.99f)); 
        foreach (XmlNode node in nodes)
        {
            if (result == Convert.ToInt16(node.Attributes.GetNamedItem("id").Value))
            {
                 promoText = node.SelectSingleNode ("promoText").InnerText;
                 thumbURL = node.SelectSingleNode ("thumbURL").InnerText;
                 link = node.SelectSingleNode ("Link").InnerText;
                // If the picked game is this app itself, the feed is reloaded to draw again; the
                // thumbnail below still starts downloading.
                if (promoText == Application.productName)
                {     
                    Debug.Log("name matched intersitial");
                    requestZalrefenAds();
                }  
                StartCoroutine("setThumb"); 
            }
        }
    }

    private IEnumerator setThumb(){     
        Debug.Log("setting thumb image interstitial");        
        www = new WWW(thumbURL);   
        Debug.Log("loading thumb image interstitial " + www.progress);              
        yield return www;    
        Debug.Log("zalrefen interstitial loaded");
    }

    public void requestZalrefenAds()
    {
        // Reruns Start as a coroutine, which re-sorts and hides the canvas and downloads the feed
        // again.
        StartCoroutine(Start());
    }

    public void showZalrefenAds()
    {
        if(!network)
        {
            return;
        }
        if(!www.isDone)
        {
            Debug.Log("no ads available");
            return;
        }
        thisCanv.enabled = true;
        // Unpauses so that scaled-time waits, such as those in TypeText, can advance while the
        // overlay is up.
        if(Time.timeScale == 0)
        {
            wasPaused = true;
            Time.timeScale = 1;
        }
        Debug.Log("thumb done loading.. setting now");
        // Needs a scene object named PromoImage with a RawImage; its texture comes from the
        // finished thumbnail download.
        GameObject.Find("PromoImage").GetComponent<RawImage>().texture = www.texture;
        GetComponent<CanvasGroup>().alpha = 1;    
        btnClose.SetActive(true);
    }
    
    IEnumerator startTyping()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(TypeText(GameObject.Find("PromoText").GetComponent<Text>(), promoText ));
        yield return new WaitForSeconds(2);
        btnClose.SetActive(true);
	}

    IEnumerator TypeText(Text txt, string message)
    {
        txt.text = string.Empty;
        foreach (char letter in message.ToCharArray())
        {
            txt.text += letter;
            // Each letter waits one frame and then 0.2 seconds of scaled time, so a 10-letter
            // message takes a little over 2 seconds.
            yield return 0;         //wait for next frame.. so the loop will continue runnig
            yield return new WaitForSeconds(0.2f);
        }
        Debug.Log("end");
        if(wasPaused)
        {
            Time.timeScale = 0;
            wasPaused = false;
        }
    }

    public void goPromoGame()
    {
        Debug.Log ("Going to promoted game.");
        Application.OpenURL (link);
        closePromoGame();
    }

    public void closePromoGame()
    {
        GetComponent<CanvasGroup>().alpha = 0;
        thisCanv.enabled = false;
        if(wasPaused)
        {
            Time.timeScale = 0;
            wasPaused = false;
        }
        Debug.Log ("Going to close ads.");
        // Loads a new feed and thumbnail so the next show can offer another game.
        requestZalrefenAds ();
    }

}
