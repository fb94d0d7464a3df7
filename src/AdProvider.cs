/*
 * Wraps the native ad library for a Unity app on Tizen so that it can show banner and interstitial
 * ads. A single lazily created AdProvider forwards each public call to a P/Invoke entry point in
 * the native library. Most wrappers log and catch exceptions and report them as an ErrorType
 * instead of throwing. Banner ads are identified by the handle that AddBannerAd returns, and that
 * handle is passed to every later banner call. Native events come back through two delegates: one
 * for banners, whose listener is looked up by handle in a dictionary, and one for interstitials,
 * which forwards to a single stored listener.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using System.Linq;

namespace Tizen.AdLib
{
    /// <summary>
    /// Public facade over the native ad library. Native callbacks come back through delegates that
    /// are created once per instance, so the class is used as a singleton.
    /// </summary>
    public class AdProvider
    {
        private static AdProvider _instance = null;
        public static AdProvider Instance
        {
            get
            {
                // The instance is created on first access of Instance and then reused. There is no
                // lock around this check.
                if (_instance == null)
                    _instance = new AdProvider();
                return _instance;
            }
        }

        /// <summary>
        /// Private, so the only way to get an instance is the Instance property.
        /// </summary>
        private AdProvider()
        {

            Debug.Log("Entered in to constructor");
            /* Creating the instance of Callback*/
            pluginBannerCallback = new Ad_PluginBannerCallback(PluginBannerCallbackHandler);
            pluginInterstitialCallback = new Ad_PluginInterstitialCallback(PluginInterstitialCallbackHandler);
            banneradListeners = new Dictionary<System.IntPtr, BannerAdListener>();
            Debug.Log("created dictionary in to constructor");

         }
        /// <summary>
        /// Same delegate instance that is marshalled as the callback in every banner registration.
        /// </summary>
        Ad_PluginBannerCallback pluginBannerCallback;
        Ad_PluginInterstitialCallback pluginInterstitialCallback;
        /// <summary>
        /// Maps each native banner handle to the listener registered for it, so one shared callback
        /// can dispatch to many banners.
        /// </summary>
        Dictionary<System.IntPtr, BannerAdListener> banneradListeners;

        // Banner Ad Callback Handler
        internal void PluginBannerCallbackHandler(Ad_PluginResponse pgResponse)
        {
            // Runs when native code fires a banner event. The handle in the response selects the
            // listener, and responsecode selects the method.
            Debug.Log("Entered in to callbackhandler");
            BannerAdListener appListener;
            // The TryGetValue result is not checked. If the handle was never registered, or was
            // removed by BannerAdDestroy or DeinitAdlib, appListener is null.
            banneradListeners.TryGetValue(pgResponse.handle, out appListener);
            // responsecode is compared against PluginResponseType cast to int. For example, a
            // response with code 3 reaches OnAdClicked. Codes 4 and 5 (open and close) have no
            // branch here and are ignored.
            if (pgResponse.responsecode == ((int)PluginResponseType.AD_LOADED))
            {
                Debug.Log("response code 1");
                appListener.OnAdLoadSucceeded(pgResponse.handle, pgResponse.error);
            }
            else if (pgResponse.responsecode == ((int)PluginResponseType.AD_ERRORED))
            {
                Debug.Log("response code 2");
                appListener.OnAdLoadFailed(pgResponse.handle,pgResponse.error);
            }
            else if (pgResponse.responsecode == ((int)PluginResponseType.AD_CLICKED))
            {
                Debug.Log("response code 3");
                appListener.OnAdClicked(pgResponse.handle, pgResponse.error);
            }
        }

        // Interstitial Ad Callback Handler
        internal void PluginInterstitialCallbackHandler(Ad_PluginResponse pgResponse)
        {
            // Every interstitial event goes to the one listener stored by
            // SetInterstitialAdListener; the handle is not used to choose it. Code 3 (clicked) has
            // no branch and is dropped.
            Debug.Log("Entered in to callbackhandler");
            if (pgResponse.responsecode == ((int)PluginResponseType.AD_LOADED))
            {
                Debug.Log("response code 1");
                // myInterstitialListener is null until SetInterstitialAdListener has run.
                myInterstitialListener.OnAdLoadSucceeded(pgResponse.handle);
            }
            else if (pgResponse.responsecode == ((int)PluginResponseType.AD_ERRORED))
            {
                Debug.Log("response code 2");
                myInterstitialListener.OnAdLoadFailed(pgResponse.handle, pgResponse.error);
            }
            else if (pgResponse.responsecode == ((int)PluginResponseType.AD_OPENED))
            {
                Debug.Log("response code 4");
                myInterstitialListener.OnAdOpened(pgResponse.handle);
            }
            else if(pgResponse.responsecode == ((int)PluginResponseType.AD_CLOSED))
            {
                Debug.Log("response code 5");
                myInterstitialListener.OnAdClosed(pgResponse.handle);
            }
        }

        /// <summary>
        /// Every import below binds to the native library named "adlib" with the Cdecl convention.
        /// If the library or an entry point cannot be found, .NET throws a DllNotFoundException or
        /// an EntryPointNotFoundException, which the try blocks in most wrappers catch.
        /// </summary>
        [DllImport("adlib", EntryPoint = "init_adlib", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_initadlib(string siteId);

        [DllImport("adlib", EntryPoint = "deinit_adlib", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_deinitadlib();

        [DllImport("adlib", EntryPoint = "adlib_set_gender_pref", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Plugin_setgender(GenderPreference gender);

        [DllImport("adlib", EntryPoint = "adlib_set_yob_pref", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Plugin_setyearofbirth(int yob);

        [DllImport("adlib", EntryPoint = "adlib_set_income_pref", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Plugin_setincome(int income);

        [DllImport("adlib", EntryPoint = "adlib_set_education_pref", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Plugin_seteducation(EducationPreference education);

        [DllImport("adlib", EntryPoint = "adlib_set_ethnicity_pref", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Plugin_setethnicity(EthnicityPreference ethnicity);

        [DllImport("adlib", EntryPoint = "adlib_set_marital_pref", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Plugin_setmaritalstatus(MaritalPreference status);

        /// <summary>
        /// The request struct is passed by ref, so native code gets a pointer to it. The struct
        /// holds the callback as a function pointer and an embedded response.
        /// </summary>
        [DllImport("adlib", EntryPoint = "banner_ad_setListener", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_banner_ad_setListener(IntPtr handle, ref Ad_BannerPluginRequest req);

        /// <summary>
        /// The response is passed by ref so that native code can write the new ad handle and error
        /// code into the caller's struct. That is the only way this entry point reports a result.
        /// </summary>
        [DllImport("adlib", EntryPoint = "banner_adview_add", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Plugin_add_banner_ad(int size, IntPtr handle, ref Ad_PluginResponse response);

        [DllImport("adlib", EntryPoint = "banner_adview_load", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_banner_load(IntPtr handle);

        [DllImport("adlib", EntryPoint = "banner_adview_setvisibility", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_banner_setvisibility(IntPtr handle, Boolean value);

        [DllImport("adlib", EntryPoint = "banner_adview_enable_auto_refresh", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_banner_enable_auto_refresh(IntPtr handle, Boolean value);

        [DllImport("adlib", EntryPoint = "banner_adview_set_refresh_duration", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_banner_set_refresh_interval(IntPtr handle, Int32 duration);

        [DllImport("adlib", EntryPoint = "banner_adview_ad_set_position", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_banner_ad_set_position(IntPtr handle, BannerAdPosition pos);

        [DllImport("adlib", EntryPoint = "banner_adview_ad_move", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_banner_ad_move(IntPtr handle, int x_pos, int y_pos);

        [DllImport("adlib", EntryPoint = "banner_ad_destroy", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_banner_ad_destroy(IntPtr handle);

        /// <summary>
        /// Interstitial entry points take no ad handle, so the wrapper works with one interstitial
        /// at a time.
        /// </summary>
        [DllImport("adlib", EntryPoint = "interstitial_adview_add", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_add_interstitial_ad(IntPtr window);

        [DllImport("adlib", EntryPoint = "interstitial_ad_setListener", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_interstitial_ad_setListener(ref Ad_InterstitialPluginRequest req);

        [DllImport("adlib", EntryPoint = "interstitial_adview_load", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_interstitial_ad_load();

        [DllImport("adlib", EntryPoint = "interstitial_adview_show", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType Plugin_interstitial_ad_show();


        // Adlib Initilize
        public ErrorType InitAdlib(String siteId)
        {
            // Passes siteId straight to the native init. Any exception, such as a missing native
            // library, is reported as ADLIB_AD_ADLIB_NOT_INITIALIZED rather than thrown.
            Debug.Log("Entered in to initadlib");
            try
            {
                //Initialize the adlib
                Debug.Log("Init adlib from app");
                return Plugin_initadlib(siteId);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_ADLIB_NOT_INITIALIZED;
            }
        }

        // Adlib Deinitilize
        public ErrorType DeinitAdlib(String siteId)
        {
            // siteId is not passed on; native deinit takes no arguments.
            Debug.Log("Entered in to deinitadlib");
            try
            {
                //Deinitialize the adlib
                Debug.Log("Deinit called from App");
                // Listeners are cleared before the native shutdown; the map stays for a later
                // InitAdlib.
                banneradListeners.Clear();
                return Plugin_deinitadlib();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                // An exception from the native call is reported as an internal error.
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        /// <summary>
        /// The preference setters return nothing. The native call is void, and any exception is
        /// only logged, so the caller cannot tell whether a preference was applied.
        /// </summary>
        public void SetGender(GenderPreference gender)
        {
            Debug.Log("Entered in to SetGender");
            try
            {
                // SetGender
                Plugin_setgender(gender);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        public void SetEthnicity(EthnicityPreference ethnicity)
        {
            Debug.Log("Entered in to SetEthnicity");
            try
            {
                //SetEthnicity
                Plugin_setethnicity(ethnicity);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        public void SetMaritalStatus(MaritalPreference marriagestatus)
        {
            Debug.Log("Entered in to SetMaritalStatus");
            try
            {
                //SetMaritalStatus
                Plugin_setmaritalstatus(marriagestatus);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// yob and income are passed through unchanged. No range check is made on the managed side.
        /// </summary>
        public void SetYearOfBirth(Int32 yob)
        {
            Debug.Log("Entered in to SetYearOfBirth");
            try
            {
                Plugin_setyearofbirth(yob);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        public void SetIncome(Int32 income)
        {
            Debug.Log("Entered in to SetIncomeGroup");
            try
            {
                Plugin_setincome(income);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        public void SetEducation(EducationPreference education)
        {
            Debug.Log("Entered in to SetEducation");
            try
            {
                Plugin_seteducation(education);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// Each banner handle must be registered only once. A second Add with the same handle
        /// throws ArgumentException, and this method has no try block to catch it. A registration
        /// that native code refuses is taken out of the map again, so it can be retried.
        /// </summary>
        public ErrorType SetBannerAdListener(IntPtr handle,BannerAdListener appListener)
        {
            Debug.Log("Entered in to setbannerlistener");
            // The listener is added before the native registration, so the handle is already in
            // the map if native code fires a callback while registering.
            banneradListeners.Add(handle, appListener);
            Debug.Log("After add to dictionary");
            /* Construct the request */
            Ad_BannerPluginRequest myPluginRequest = new Ad_BannerPluginRequest();
            // Banner Listener
            myPluginRequest.CallbackHandler = pluginBannerCallback;
            //Construct my Response
            myPluginRequest.CallbackResponse = new Ad_PluginResponse();

            //Register the BannerAd listener
            ErrorType result = Plugin_banner_ad_setListener(handle, ref myPluginRequest);
            // For example, if native code returns ADLIB_AD_INVALID_AD_HANDLE, the map entry is
            // removed and that error is returned to the caller.
            if (result != ErrorType.ADLIB_AD_NO_ERROR)
                banneradListeners.Remove(handle);
            return result;
        }
        /// <summary>
        /// Creates a banner on the Unity Tizen window. The handle written into adhandle is the key
        /// that every other banner method expects.
        /// </summary>
        public ErrorType AddBannerAd(BannerAdSize size, out IntPtr adhandle)
        {
            Debug.Log("Entered in to add banner ad");
            Ad_PluginResponse pgResponse = new Ad_PluginResponse();
            try
            {
                Debug.Log("Banner Ad requested from App");
                // The size enum is sent as its raw int, so BANNER_AD_SIZE_BIG sends 10 and
                // BANNER_AD_SIZE_SMALL sends 15. The window handle comes from
                // UnityEngine.Tizen.Window.
                Plugin_add_banner_ad((int)size, UnityEngine.Tizen.Window.windowHandle, ref pgResponse);
                Debug.Log("Handle value:" + pgResponse.handle);
                Debug.Log("Error value:" + pgResponse.error);
                // Handle and error both come from the struct filled in by native code. The method
                // returns pgResponse.error rather than a value returned by the call.
                adhandle = pgResponse.handle;
                Debug.Log("called banner ad");
                return pgResponse.error;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                // An out parameter must be assigned on every path, so after an exception the
                // caller gets IntPtr.Zero together with ADLIB_AD_INTERNAL_ERROR.
                adhandle = IntPtr.Zero;
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        public ErrorType BannerAdLoad(IntPtr handle)
        {
            Debug.Log("Entered in to Banner load");
            try
            {
                Debug.Log("Available Items requested from Application");
                // The returned code only says whether the request was accepted. Whether an ad was
                // actually loaded arrives later through PluginBannerCallbackHandler as AD_LOADED
                // or AD_ERRORED.
                return Plugin_banner_load(handle);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        public ErrorType BannerAdSetPosition(IntPtr handle,BannerAdPosition pos)
        {
            Debug.Log("Entered in to BannerAdSetPosition");
            try
            {
                // Position is one of the preset BannerAdPosition slots. BannerAdMove places the
                // banner at explicit x and y coordinates instead.
                return Plugin_banner_ad_set_position(handle, pos);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        public ErrorType BannerAdMove(IntPtr handle, int xpos, int ypos)
        {
            Debug.Log("Entered in to Banner ad move");
            try
            {
                return Plugin_banner_ad_move(handle, xpos, ypos);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        public ErrorType BannerAdSetVisibility(IntPtr handle, Boolean value)
        {
            Debug.Log("Entered in to Banner SetVisibility" + handle);
            try
            {
                return Plugin_banner_setvisibility(handle, value);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        public ErrorType BannerAdDestroy(IntPtr handle)
        {
            Debug.Log("Entered in to BannerAdDestroy"+handle);
            try
            {
                // The listener is removed before the native destroy and is not put back if destroy
                // fails. Dictionary.Remove returns false on an unknown handle instead of throwing,
                // so destroying twice is harmless on the managed side.
                banneradListeners.Remove(handle);
                return Plugin_banner_ad_destroy(handle);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }
        public ErrorType BannerAdEnableAutoRefresh(IntPtr handle, Boolean value)
        {
            Debug.Log("Entered in to BannerAdEnableAutoRefresh");
            try
            {
                // Turns native auto refresh on or off. BannerAdSetRefreshInterval sets the period,
                // which is passed through as an Int32 without checks.
                return Plugin_banner_enable_auto_refresh(handle, value);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        public ErrorType BannerAdSetRefreshInterval(IntPtr handle, Int32 duration)
        {
            Debug.Log("Entered in to refresh interval set");
            try
            {
                return Plugin_banner_set_refresh_interval(handle, duration);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }
        /// <summary>
        /// The single interstitial listener. It is replaced on each SetInterstitialAdListener call
        /// and read by PluginInterstitialCallbackHandler.
        /// </summary>
        InterstitialAdListener myInterstitialListener = null;
        public ErrorType AddInterstitialAd()
        {
            Debug.Log("Entered in to add interstitial ad");
            try
            {
                Debug.Log("Interstitial Ad requested from App");
                // The interstitial is attached to the same Unity Tizen window handle as the
                // banners. No ad handle is returned to the caller.
                return Plugin_add_interstitial_ad(UnityEngine.Tizen.Window.windowHandle);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        public ErrorType SetInterstitialAdListener(InterstitialAdListener appListener)
        {
            Debug.Log("Entered in to setlistener");
            // The listener is stored before the native registration and is kept even if
            // registration fails. Unlike most wrappers, this method has no try block, so a native
            // exception reaches the caller.
            myInterstitialListener = appListener;
            /* Construct the request */
            Ad_InterstitialPluginRequest myPluginRequest = new Ad_InterstitialPluginRequest();
            // Interstitial Ad Listener
            myPluginRequest.CallbackHandler = pluginInterstitialCallback;
            //Construct my Response
            myPluginRequest.CallbackResponse = new Ad_PluginResponse();

            //Register the InterstitialAd listener
            return Plugin_interstitial_ad_setListener(ref myPluginRequest);
        }
        public ErrorType InterstitialAdLoad()
        {
            Debug.Log("Entered in to interstial load");
            try
            {
                // As with banners, the outcome of the load arrives asynchronously as AD_LOADED or
                // AD_ERRORED through the interstitial callback.
                return Plugin_interstitial_ad_load();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }

        public ErrorType InterstitialAdShow()
        {
            Debug.Log("Entered in to interstial load");
            try
            {
                // The listener is told through AD_OPENED and then AD_CLOSED callbacks. The return
                // value only reports whether the show request was accepted.
                return Plugin_interstitial_ad_show();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return ErrorType.ADLIB_AD_INTERNAL_ERROR;
            }
        }   
    }
}
