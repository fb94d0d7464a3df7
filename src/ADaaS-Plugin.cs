using System;
using System.Runtime.InteropServices;


namespace Tizen.AdLib
{
    /// <summary>
    /// Gender preference options available for serving ads.
    /// </summary>
    public enum GenderPreference
    {
        /// <summary>
        /// The numeric values in these enums cross to native code as integers. Renumbering a member
        /// changes what native code receives.
        /// </summary>
        ADLIB_GENDER_FEMALE = 0,       /**< Gender preference - Female */
        ADLIB_GENDER_MALE   = 1,      /**< Gender preference - Male */
    };

    /// <summary>
    /// Marital status options for serving ads.
    /// </summary>
    public enum MaritalPreference
    {
        SINGLE = 0,                      /**< Marital status -  Single */
        DIVORCED = 1,                    /**< Marital status -  Divorced */
        ENGAGED = 2,                     /**< Marital status -  Engaged */
        RELATIONSHIP = 3,                /**< Marital status -  Relationship */
    };

    /// <summary>
    /// Education levels for serving ads.
    /// </summary>
    public enum EducationPreference
    {
        /// <summary>
        /// Members are matched by value, not by declaration order. For example, HIGH_SCHOOL_OR_LESS
        /// is 1 even though it is listed second.
        /// </summary>
        COLLEGE_OR_GRADUATE = 0,         /**< Education level - College or Graduate */
        HIGH_SCHOOL_OR_LESS = 1,         /**< Education level - High School or Less */
        POST_GRADUATE_OR_ABOVE = 2,      /**< Education level - Post Graduate or Above */
    };

    /// <summary>
    /// Racial / Ethnic options for serving ads.
    /// </summary>
    public enum EthnicityPreference
    {
        AFRICAN_AMERICAN = 0,            /**< Ethnicity - African American */
        ASIAN = 1,                       /**< Ethnicity - Asian */
        CAUCASIAN = 2,                   /**< Ethnicity - Caucasian */
        HISPANIC = 3,                    /**< Ethnicity - Hispanic */
        OTHER = 4                        /**< Ethnicity - Other */
    };

    /// <summary>
    /// Possible ad sizes for Banner Ads.
    /// </summary>
    public enum BannerAdSize
    {
        /// Big banner size
        BANNER_AD_SIZE_BIG = 10,
        /// Small Banner size
        BANNER_AD_SIZE_SMALL = 15
    };

    /// <summary>
    /// Positions where ad is served on screen.
    /// </summary>
    public enum BannerAdPosition
    {
        /// <summary>
        /// The members after the first take implicit values 0 to 6 in declaration order. Inserting
        /// a member shifts every later value.
        /// </summary>
        BANNER_AD_POS_TOP_LEFT = 0,             /**< Banner Ad position as Top Left corner */
        BANNER_AD_POS_TOP_CENTER,               /**< Banner Ad position as Top Center */
        BANNER_AD_POS_TOP_RIGHT,                /**< Banner Ad position as Top Right corner  */
        BANNER_AD_POS_CENTER,                   /**< Banner Ad position as Center */
        BANNER_AD_POS_BOTTOM_LEFT,              /**< Banner Ad position as Bottom Left corner */
        BANNER_AD_POS_BOTTOM_CENTER,            /**< Banner Ad position as Bottom Center */
        BANNER_AD_POS_BOTTOM_RIGHT,             /**< Banner Ad position as Bottom Right */

    };

    /// <summary>
    /// Response types from the server.
    /// </summary>
    /// @Internal
    internal enum PluginResponseType
    {
        /// Ad successfully loaded.
        AD_LOADED = 1,
        /// Loading of an ad failed.
        AD_ERRORED = 2,
        /// User tapped on an ad.
        AD_CLICKED = 3,
        // Interstitial Ad is opened
        AD_OPENED = 4,
        // Interstitial Ad is Closed
        AD_CLOSED = 5
    };

    /// <summary>
    /// Error types from the server.
    /// </summary>
    public enum ErrorType
    {
      /// No error.
      ADLIB_AD_NO_ERROR = 0,
      /// General Internal Error.
      ADLIB_AD_INTERNAL_ERROR = 1,
      /// Adlib not initialized yet.
      ADLIB_AD_ADLIB_NOT_INITIALIZED = 2,
      /// Invalid ad handle.
      ADLIB_AD_INVALID_AD_HANDLE = 3,
      /// Invalid parameters passed in function call.
      ADLIB_AD_INVALID_PARAMETERS = 4,
      /// Invalid ad request.
      ADLIB_AD_INVALID_REQUEST = 5,
      /// Network error.
      ADLIB_AD_NETWORK_ERROR = 6,
      /// Requested Ad not available
      ADLIB_AD_NO_FILL_ERROR = 7
    };

    /// <summary>
    /// Native code reads and writes this struct by reference, so the field order and types must
    /// match its native counterpart. The handle field is 4 or 8 bytes depending on the process.
    /// </summary>
    internal struct Ad_PluginResponse
    {
        public IntPtr handle;  /* Adview handle */
        public Int32 responsecode; /* Response code */
        public ErrorType error; /* Error code */
    };
    internal struct Ad_BannerPluginRequest
    {
        /// <summary>
        /// The delegate is marshalled as a native function pointer that native code calls back
        /// into.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]   
        public Ad_PluginBannerCallback CallbackHandler; /* Callback */
        /// <summary>
        /// Embedded by value as part of the request sent when a listener is registered.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public Ad_PluginResponse CallbackResponse; //shared object
    };
    internal struct Ad_InterstitialPluginRequest
    {
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public Ad_PluginInterstitialCallback CallbackHandler; /* Callback */
        [MarshalAs(UnmanagedType.Struct)]
        public Ad_PluginResponse CallbackResponse; //shared object
    };
    /// <summary>
    /// The C calling convention must match how native code invokes the callback.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
    internal delegate void Ad_PluginBannerCallback(Ad_PluginResponse pgResponse);
    internal delegate void Ad_PluginInterstitialCallback(Ad_PluginResponse pgResponse);

    /// <summary>
    /// The error argument carries the error code from the same native response as the event.
    /// </summary>
    public interface BannerAdListener
    {
        void OnAdLoadSucceeded(IntPtr handle, ErrorType error);
        void OnAdLoadFailed(IntPtr handle, ErrorType error);
        void OnAdClicked(IntPtr handle, ErrorType error);
    };

    /// <summary>
    /// Interstitial events carry a handle only, except for load failure, which also carries the
    /// error.
    /// </summary>
    public interface InterstitialAdListener
    {
        void OnAdLoadSucceeded(IntPtr handle);
        void OnAdLoadFailed(IntPtr handle, ErrorType error);
        void OnAdOpened(IntPtr handle);
        void OnAdClosed(IntPtr handle);
    };
}
