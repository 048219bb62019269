using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// InGameAds is a class of static functions for the set-up, starting and 
/// completion of an Ad Interstitial and a Rewarded Video.
/// 
/// In order to show an ad in this game we need to create and serve a build to an android
/// device.
/// 
/// On a Mac this is no problem as XCode has an android device emulator present.
/// 
/// With a Windows machine
/// 	1. we need to download an android emulator and its dependencies
/// 	2. Put USB debug bridge into the system path to tell the device tooling software we are
/// 		using our device
/// 	3. Install Java Development Framework 
/// 	4. Install Android Development Framework
/// 	5. Install Android USB drivers
/// 	6. SDK Tools Path 1 : This should contain the ...SDK\tools folder but can also conveniently
/// 		contain a folder with android tools in it
/// 	7. SDK Tools Path 2 : This should contain the ...\SDK\tools folder also.
/// 	8. NOTE: In the methodology above, we need to tell the Android developer tool to
/// 		'Install' API 19 (which is what we are using in the build for device and target audience
/// 			version).
/// 		This will create folders that are used in the android tools path.
/// ALSO: In Unity need to tell the system where the SDK tools are located in the unity tooling.
/// 
/// NOTE: THE ERROR VARIABLE WAS NEEDED TO PREVENT THE SYSTEM LOOPING AND DISPLAYING THE SAME ERROR
/// 	MESSAGE OVER AND OVER AGAIN ON THE DEVICE SCREEN.
/// </summary>
public class InGameAds : MonoBehaviour {

    // Game ID for Fall Into The Gap. This is placed in your ads mediation settings and/or directly in
    // the Unity Editor. 
    // 
	private static string gameId = "YOUR_UNITY_ADS_GAME_ID";

    // Placement IDs are defined in the Unity dashboard for each ad placement.
    //
    public static  string placementIdRewarded = "rewardedVideo";
    /// <summary>
    /// These placement names must match the placements set up for the game in the Unity Ads
    /// dashboard.
    /// </summary>
    public static  string placementIdStandard = "standardinterstitial";

    // Initial value is false.  Once Advertisement.Initialize(gameId, testMode) has been
    // attempted, the value is set to true and so the Advertisment.Initialise() function will not
    // be called again.
    private static bool initialised = false;

    // TEST MODE : This is of key importance.
    // We do not want live Ads to be served when we are developing.  The device must be in test mode.
    // When the game is ready to publish, test mode may be changed to false, the device set to normal
    // mode and an ad served to the device to ensure that a real ad is shown.
	private static bool testMode = false;

    // Initial value is false, but if any of the Advertisement Methods error, this value is set 
    // set to true and the Advertisement methods will not be called again during the game run.
    // This is done because the Advertisement methods provoke a screen is full of error messages
    // condition if they continually called after they have throw an error.
    private static bool erroDetected = false;

    /// <summary>
    /// Initialies the Unity Advertising library with the test mode set to the chosen value.
    /// NOTE: This call may expand the app on the device and so it is only done if the app
    /// needs to confirm that services are available.
    /// NOTE: The initialisation is attempted only once.  If an 'exception' occurrs (an error) the
    /// field is set to show there is one and no more attempts are made at having the device call
    /// Advertisement services, as it fills the screen with error messages.
    /// </summary>
    static void Init(){

        // Init runs only while initialised is false, and initialised is set true on the next line,
        // so any error this reset clears can only come from a failed first attempt.
        erroDetected = false;

        //Marked before the attempt, so that a failing attempt is not repeated.
        initialised = true;

        //There are occasions where the function throws it hands up
        try
        {
            // Advertisement.Initialize is attempted at most once per run; if it throws,
            // erroDetected stays true and every later ad call here is skipped.
            Advertisement.Initialize(gameId, testMode);
            
        }//end try
        catch (System.Exception)
        {
            erroDetected = true;
        }//end catch


    }//end private static void Init()

    /// <summary>
    /// Determines if this run of the app has encountered an exception condition.
    /// </summary>
    /// <returns></returns>
    private static bool HaveAdsThrownException()
    {
        return erroDetected;
    }//end static private bool HaveAdsThrownException()

    /// <summary>
    /// Determines if a Standard Ad is prepared to serve to the device.
    /// NOTE: Standard Ads are 'Interstitial' ads.
    /// </summary>
    /// <returns></returns>
    public static bool IsAdReady(){

        bool returnVal = false;

        //Will not try to call if this is the second or subsequent time it has blown
        // the code. 
        if (!erroDetected)
        {

            //have we already initialised the advertising library?
            if (!initialised)
            {
                Init();
            }

            if (!erroDetected)
            {
                //There are occasions where the function throws it hands up
                try
                {
                    // This overload takes no placement and checks the default one, whereas ShowAd
                    // checks placementIdStandard, so the two can disagree.
                    returnVal = Advertisement.IsReady();

                }//end try
                catch (System.Exception)
                {
                    erroDetected = true;
                }//end catch
            }//end if (!erroDetected)
                        
        }//end if (!erroDetected)

        return returnVal;

    }//end public static bool IsAdReady()

    /// <summary>
    /// Determines if a Standard Ad is prepared to serve to the device and serves it.
    /// NOTE: Standard Ads are 'Interstitial' ads.
    /// </summary>
    public static void ShowAd(){

        //Will not try to call if this is the second or subsequent time it has blown
        // the code. 
        if (!erroDetected)
        {
            //have we already initialised the advertising library?
            if (!initialised)
            {
                Init();
            }

            //initialiseing may blow the code and indicate not to try again.
            if (!erroDetected)
            {

                //There are occasions where the function throws it hands up
                try
                {
                    // If the placement is not ready, nothing is shown and the showing flag is not
                    // set, so GameControl.Update carries on as usual.
                    if (Advertisement.IsReady(placementIdStandard))
                    {
                        //configure the show.
                        ShowOptions options = new ShowOptions();

                        //web ad: assign the outcome handler
                        options.resultCallback = HandleShowResult;

                        //mark that an ad is currently in play and the screen
                        // should be held still.
                        PersistentLocalScript.Instance.setAdShowingFlag();

                        //show the video requested.
                        Advertisement.Show(InGameAds.placementIdStandard, options);
                    }//end if (Advertisement.IsReady(placementIdStandard))
                }//end try
                catch (System.Exception)
                {
                    //Clear the flag so the screen can be animated again.
                    PersistentLocalScript.Instance.clearAdShowingFlag();

                    // Once set, this error flag is never cleared in this class, so no ad is
                    // attempted again for the rest of the run.
                    erroDetected = true;
                }//end catch
                
            }//end if (!erroDetected)
        }//end if (!erroDetected)

    }//end public static void ShowAd()

    /// <summary>
    /// This function is specific to the ShowAd() show option where the system is set to
    /// respond to a Web Result by calling this.
    /// 
    /// Essentially it is concerned with the definition called FINISHED.  Even if the ad
    /// has been in progress and ends due to a pause or an error displaying, FINISHED
    /// must be the word displayed.
    /// 
    /// FINISHED means : The Ad would have become visible, run its course and taken all
    /// the following actions
    ///  - 3 button: back button is disabled.
    ///  - 1 button: menu button is disabled
    ///  - significant sound, music or graphic has occurred and grabbed control and consciousness
    ///    from the app.
    ///  - As the ad runs, Unity may take control of the device and stop the application, call it again,
    ///    restart it.
    ///    This would mean that the call to Advertisement.Show() would not receive a call from the device
    ///    until the ad finished or was skipped or threw an error, reporting the Status : 
    ///    this is not the same as FINISHED.
    ///    
    /// Another way of looking at it is that in this definition of FINISHED, 
    /// we do not allow control of the code because the ad has taken graphical 
    /// control of the device.
    /// 
    /// This call checks for this state and acts appropriately.
    /// 
    ///  RESULT == FINISHED
    ///  The ad was successfully shown and reached its normal completion :
    ///     - the swipe to finish
    ///     - or 3 second end timer at the end of the ad
    ///  The 'FINISHED' interrupt is called after all of the following have occurred.
    ///  1) Ad has been successfully prepared and has served its full purpose and passed control back to device: for example 
    ///      - Updated timer = 0 seconds is displayed
    ///      - All the audio up until the Unity wish-you-had-stayed-and-played-longer ad has been heard.
    ///      - The image and text of the game being advertised has dissolved and gone, allowing device control.
    ///      - All motion, redirects, bounce-offs,etc up until the Unity wish-you-had-stayed-and-played-longer ad has been shown.
    /// 
    ///  2) Unfortunately on my Samsung Tab 3.    I have witnessed that FINISHED can also be the result even if
    /// 
    /// 
    ///         i) The Wifi has flakeyed out.
    ///         ii) A graphic is displayed that asks for extra time to be spent viewing advertisements
    ///             (and so in order to get the map of Skip Down the mountain, much clicking on the update
    ///              ad button must be effected, meaning that the ad finished a lot of advertisements
    ///              in a row).
    ///         iii) the device system stops the app, creates a new blank-screen app and starts it up on
    ///             top of the one that is on the screen when something flakes out.
    ///  
    ///  RESULT == SKIPPED
    ///  The ad was successfully shown or prepared for showing but was skipped before it could be shown.
    /// At time of discovery: If a video ad is prepared but the wifi is so down that it will not be 
    /// displayed through stopping, this result is given.
    /// As well, the graphic error/incentive referred to here asking for XXX seconds of advertised content
    /// for the reward is given this result.
    /// 
    /// RESULT == FAILED
    /// The ad was unable to be displayed used to be given, but because the device grabs control of the games
    /// when the ad isn't there the host program stops and sits waiting for either      :
    /// 
    ///  i) The device to put up the START button again because the ad has taken control
    ///     graphically and the ad has FINISHED,    or
    ///     
    /// ii) The device to put up the start game button again
    ///     and the ad has STOPPED not FINISHED.
    ///     
    /// The result FAILED can be given but only by RESULT_UNITY_ERROR
    ///     At the time of discovery, I witnessed the result ADS_NOT_LOADED
    /// </summary>
    /// <param name="result"></param>
    private static void HandleShowResult(ShowResult result)
    {
        //Clear the flag so the screen can be animated again.
        PersistentLocalScript.Instance.clearAdShowingFlag();

        // All three results have already cleared the showing flag above; the branches differ only
        // in what they log.
        if(result == ShowResult.Finished) {
            Debug.Log("Ad Finished");
        }
        else if(result == ShowResult.Skipped) {
            Debug.Log("Ad Skipped");
        }
        else if(result == ShowResult.Failed) {
            Debug.Log("Ads Error");
        }
    }


    /// <summary>
    /// Determines if a Rewarded video ad is prepared to serve to 
    /// the device.
    /// WARNING: This function is unused in the latest versions of the game.
    /// </summary>
    /// <returns></returns>
    public static bool CanShowRewardedAd()
    {

        bool returnVal = false;

        // When no levels are locked, the result is false without Advertisement being initialised
        // or queried.
        if (PersistentLocalScript.Instance.AreAnyLevelsStillLocked())
        {
            //have we already initialised the advertising library?
            if (!initialised)
            {
                Init();
            }

            //Will not try to call if this is the second or subsequent time it has blown
            // the code. 
            if (!erroDetected)
            {

                // This repeats the check above and is always true when reached.
                if (!erroDetected)
                {
                    //There are occasions where the function throws it hands up
                    try
                    {
                        returnVal = Advertisement.IsReady(placementIdRewarded);

                    }//end try
                    catch (System.Exception)
                    {
                        erroDetected = true;
                    }//end catch
                }//end if (!erroDetected)

            }//end if (!erroDetected)
         }//end if (PersistentLocalScript.Instance.AreAnyLevelsStillLocked())

        return returnVal;

    }//end public static bool CanShowRewardedAd()

    /// <summary>
    /// Determines if the Rewarded video is prepared to serve and serves it.
    /// FUNCOTION ADDED：If this call finds that no levels are still locked, it does not show a video ad.
    /// WARNING: This function is unused in the latest versions of the game.
    /// </summary>
    public static void ShowRewardedAd(){

        if (PersistentLocalScript.Instance.AreAnyLevelsStillLocked())
        {

            //have we already initialised the advertising library?
            if (!initialised)
            {
                Init();
            }

            //Will not try to call if this is the second or subsequent time it has blown
            // the code. 
            if (!erroDetected)
            {
                //There are occasions where the function throws it hands up
                try
                {
                    // Unlike ShowAd, the catch below does not clear the video flag, so if Show
                    // throws after the flag is set, GameControl.Update stays paused.
                    if (Advertisement.IsReady(placementIdRewarded))
                    {
                        //configure the show.
                        var options = new ShowOptions { resultCallback = HandleRewardedShowResult };

                        //mark that an ad is currently in play and the screen
                        // should be held still.
                        PersistentLocalScript.Instance.setVideoShowingFlag();

                        //show the video requested.
                        Advertisement.Show(placementIdRewarded, options);

                    }//end if (Advertisement.IsReady(placementIdRewarded))
                }//end try
                catch (System.Exception)
                {
                    erroDetected = true;
                }//end catch
            }//end if (!erroDetected)
        }//end if (PersistentLocalScript.Instance.AreAnyLevelsStillLocked())

    }//end public static void ShowRewardedAd()

    private static void HandleRewardedShowResult(ShowResult result)
    {
        //Clear the flag so the screen can be animated again.
        PersistentLocalScript.Instance.clearVideoShowingFlag();

        // A level is unlocked only for Finished; Skipped and Failed just clear the pause flag and
        // log.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                //Persistent script marks that the next level can be attempted from the reward.
                PersistentLocalScript.Instance.UnlockNextLockedLevel();

                //Marks that the screen to be shown when level completed has the additional facility
                //of notifying the player that a level has been unlocked.
                PersistentLocalScript.Instance.setRewardMessageFlag();

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

}//public class InGameAds : MonoBehaviour
