/*
 * Test listeners that turn each callback into a short string and append it to Events in arrival
 * order. The tests compare Events with an expected array, so both the wording and the order of
 * entries matter.
 */
using System;
using System.Collections.Generic;
using Tizen.AdLib;

namespace Tizen.AdLib.Tests
{
    // A game's listeners that write down each event they hear, with its handle and error.
    class RecordingBannerListener : BannerAdListener
    {
        /// <summary>
        /// Handle and error go into each entry, which lets a test prove an event reached the right
        /// banner's listener.
        /// </summary>
        public readonly List<String> Events = new List<String>();

        public void OnAdLoadSucceeded(IntPtr handle, ErrorType error) { Events.Add("loaded " + handle + " " + error); }
        public void OnAdLoadFailed(IntPtr handle, ErrorType error) { Events.Add("failed " + handle + " " + error); }
        public void OnAdClicked(IntPtr handle, ErrorType error) { Events.Add("clicked " + handle + " " + error); }
    }

    class RecordingInterstitialListener : InterstitialAdListener
    {
        public readonly List<String> Events = new List<String>();

        /// <summary>
        /// Interstitial entries omit the handle because no interstitial handle is exposed to
        /// compare against.
        /// </summary>
        public void OnAdLoadSucceeded(IntPtr handle) { Events.Add("loaded"); }
        public void OnAdLoadFailed(IntPtr handle, ErrorType error) { Events.Add("failed " + error); }
        public void OnAdOpened(IntPtr handle) { Events.Add("opened"); }
        public void OnAdClosed(IntPtr handle) { Events.Add("closed"); }
    }
}
