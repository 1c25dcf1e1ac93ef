/*
 * Bridges a web-hosted Unity build to an ad script running in the browser page by evaluating
 * JavaScript there. Start keeps a single persistent instance, fixes its object name, and defines
 * page callbacks that call back into this object's methods by that name through SendMessage. After
 * that script runs, a queued call reaches InitAd, which registers those callbacks and loads the ad
 * script. ShowAd stores a placement and opens an ad. The completion callback reports that
 * placement to AdsController and clears it, while the ready and all-done callbacks set
 * IsAdAvailable.
 */
using UnityEngine;

public class SuperSonicWebglEvents : MonoBehaviour
{
   
    /// <summary>
    /// Holds the placement from the latest ShowAd until a completion callback reports it; it is
    /// reset to empty afterwards, so a completion with no new ShowAd reports an empty string.
    /// </summary>
    static string CurrentAdPlacement = string.Empty;
    /// <summary>
    /// Only the page callbacks change this: true when engagements are ready, false when all
    /// campaigns are done.
    /// </summary>
    public static bool IsAdAvailable = false;
    
    /// <summary>
    /// The first object to run Start keeps this role, and later copies destroy their own object.
    /// </summary>
    static SuperSonicWebglEvents instance;

    public static void ShowAd(string placement)
    {
        CurrentAdPlacement = placement;
        // Availability is not checked here; the stored placement waits for the page's completion
        // callback.
        Application.ExternalEval("SSA_CORE.BrandConnect.engage()");
    }
    
    void OnCampaignsCompleted(string offer){
        IsAdAvailable = false;
    }
    
    /// <summary>
    /// The page calls this once for each completed campaign.
    /// </summary>
    void OnCampaignCompleted(string offer){
        AdsController.AdCompleteSuccess(CurrentAdPlacement);
        CurrentAdPlacement = string.Empty;
    }

    void OnEngagementsReady( ){
        IsAdAvailable = true;
    }
    
    void OnBrandConnectCloseEvent(string offer){
        AdsController.AdClosedEventOccured();
    }
    
    void OnBrandConnectOpenEvent(string offer){
        AdsController.AdOpenedEventOccurred();
    }
    
    void Start () {
        // A duplicate returns before it renames itself or injects any script, so the page
        // callbacks are defined only once.
        if (instance == null) { 
            instance = this;
        } else {
            if (instance != this) { 
                Destroy(this.gameObject);
                return;
            }
        }
        // Persisting across scene loads keeps the SendMessage target alive for later page
        // callbacks.
        DontDestroyOnLoad (gameObject);
        // This must run before the script below, which embeds the object name as the SendMessage
        // target; renaming the object afterwards would leave the callbacks pointing at a missing
        // object.
        name = "SuperSonicWebglEventsPrefab";
        // The zero-delay setTimeout calls InitAd only after this script has finished, so the
        // callback functions exist when InitAd references them.
        Application.ExternalEval(@"
            var superSonicObject = '" + this.gameObject.name + @"';

			// will be fired upon engagement open
			function myBrandConnectOpenEvent(offer){
				// log the event on js console
				log('opened', offer);
				SendMessage(superSonicObject, 'OnBrandConnectOpenEvent', offer.toString());
			}

			// will be fired upon engagement close
			function myBrandConnectCloseEvent(offer){
				// log the event on js console
				log('closed', offer);
				SendMessage(superSonicObject, 'OnBrandConnectCloseEvent', offer.toString());
			}

			// will be fired upon engagement completion
			function myBrandConnectCompletedEvent(offer){
				// log the event on js console
				log('onCampaignCompleted: ', offer);
				SendMessage(superSonicObject, 'OnCampaignCompleted', offer.toString());
			}

			// will be fired when ALL engagements were completed
			function myBrandConnectDoneEvent(){
				// log the event on js console
				log('done');
				SendMessage(superSonicObject, 'OnCampaignsCompleted', '');
			}

			// will be fired when BrandConnect engagements are ready
			function myBrandConnectReadyEvent(engagments){
				// log the engagements that were returned
				log('results returned are: ');
				for (var i=0, c=engagments.length; i<c; i++){
					log(engagments[i]);
				}

				// if there are engagements:
				if(typeof engagments !== 'undefined' && engagments.length){
					// display the 'BrandConnect' button and assign to it the BrandConnect.engage() function
					// make sure to hide the button only when 'onCampaignsDone' even is fired
					//bindBrandConnectButton();
					//showBrandConnectButton();
				} else {
					// log the event on js console
					log('no offers available for that user');
				}
				SendMessage(superSonicObject, 'OnEngagementsReady');
			}

			function log(msg){
				// in case you use the console.log you will see some additional info about the events from BrandConnect.
				var log = (typeof console !== 'undefined' && typeof console.log !== 'undefined');
				log && console.log(msg);
			}

			setTimeout(function(){SendMessage(superSonicObject,'InitAd')},0) 
		");
    }
    
    /// <summary>
    /// Called from the page, not from C#. It embeds the escaped user id in the config, then inserts
    /// an async script tag whose host depends on whether the page uses https.
    /// </summary>
    public void InitAd(){
        Application.ExternalEval(@"
	        var ssa_json = {
		        'applicationUserId': '" + EscapeJsString(GameData.userID) + @"',
		        'applicationKey': 'YOUR_APPLICATION_KEY',
		        'onCampaignsReady': myBrandConnectReadyEvent,
		        'onCampaignsDone': myBrandConnectDoneEvent,
		        'onCampaignClose': myBrandConnectCloseEvent,
		        'onCampaignOpen': myBrandConnectOpenEvent,
		        'onCampaignCompleted': myBrandConnectCompletedEvent
	        };

	        // the actual script included from our servers is minified and compressed
	        (function(d,t){
	            var g = d.createElement(t), s = d.getElementsByTagName(t)[0]; g.async = true;
	            g.src = ('https:' != location.protocol ? 'http://jsd.supersonicads.com' :
	            'https://a248.e.akamai.net/ssastatic.s3.amazonaws.com') +
	            '/inlineDelivery/delivery.min.gz.js';
	            s.parentNode.insertBefore(g,s);
	        }(document,'script'));
		");
    }

    /// <summary>
    /// Backslashes are escaped first so the backslashes added for quotes and newlines are not
    /// doubled; for example, a'b becomes a\'b. A null value becomes an empty string.
    /// </summary>
    static string EscapeJsString(object value){
        string text = value == null ? string.Empty : value.ToString();
        return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
    }
}
