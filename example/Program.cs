/*
 * Drives the ad library end to end the way a game would, and prints every call's ErrorType beside
 * a label so a run can be read as a trace. Main starts the library with the site id, then sets
 * targeting, then works a big and a small banner, then an interstitial, and finally stops the
 * library with the same site id. The two nested listeners print each event they hear with its
 * handle and error. Only the InitAdlib answer changes the exit code; every later answer is printed
 * and not checked.
 */
using System;
using Tizen.AdLib;

namespace Tizen.AdLib.Example
{
    /// <summary>
    /// Plays a game's part: starts the ad library for the site id in its first argument, sets the
    /// targeting, shows two banners and an interstitial, and stops the library, printing each
    /// call's answer beside its name.
    /// </summary>
    class Program
    {
        class PrintingBannerListener : BannerAdListener
        {
            /// <summary>
            /// Labels this listener's lines so events from the two banners can be told apart in the
            /// output.
            /// </summary>
            String name;
            public PrintingBannerListener(String name) { this.name = name; }

            public void OnAdLoadSucceeded(IntPtr handle, ErrorType error) { Console.WriteLine(name + " banner " + handle + " hears OnAdLoadSucceeded " + error); }
            public void OnAdLoadFailed(IntPtr handle, ErrorType error) { Console.WriteLine(name + " banner " + handle + " hears OnAdLoadFailed " + error); }
            public void OnAdClicked(IntPtr handle, ErrorType error) { Console.WriteLine(name + " banner " + handle + " hears OnAdClicked " + error); }
        }

        class PrintingInterstitialListener : InterstitialAdListener
        {
            public void OnAdLoadSucceeded(IntPtr handle) { Console.WriteLine("interstitial " + handle + " hears OnAdLoadSucceeded"); }
            public void OnAdLoadFailed(IntPtr handle, ErrorType error) { Console.WriteLine("interstitial " + handle + " hears OnAdLoadFailed " + error); }
            public void OnAdOpened(IntPtr handle) { Console.WriteLine("interstitial " + handle + " hears OnAdOpened"); }
            public void OnAdClosed(IntPtr handle) { Console.WriteLine("interstitial " + handle + " hears OnAdClosed"); }
        }

        static void Print(String call, ErrorType answer)
        {
            Console.WriteLine(call + ": " + answer);
        }

        static int Main(String[] args)
        {
            AdProvider ads = AdProvider.Instance;
            // With no argument the site id is empty, and the start-stop test expects InitAdlib to
            // refuse an empty id, so Main then prints the refusal and returns 1.
            String siteId = args.Length > 0 ? args[0] : "";
            ErrorType answer = ads.InitAdlib(siteId);
            Print("InitAdlib", answer);
            if (answer != ErrorType.ADLIB_AD_NO_ERROR)
                return 1;

            // Targeting is set before any banner is added so that it goes into the ad requests
            // made by the loads below.
            ads.SetGender(GenderPreference.ADLIB_GENDER_FEMALE);
            ads.SetYearOfBirth(1995);
            ads.SetIncome(48000);
            ads.SetEducation(EducationPreference.COLLEGE_OR_GRADUATE);
            ads.SetEthnicity(EthnicityPreference.ASIAN);
            ads.SetMaritalStatus(MaritalPreference.SINGLE);

            IntPtr big, small;
            Print("AddBannerAd big", ads.AddBannerAd(BannerAdSize.BANNER_AD_SIZE_BIG, out big));
            // The listener is attached before BannerAdLoad so that the load's success or failure
            // event has somewhere to go.
            Print("SetBannerAdListener big", ads.SetBannerAdListener(big, new PrintingBannerListener("big")));
            Print("BannerAdLoad big", ads.BannerAdLoad(big));
            Print("BannerAdSetPosition big", ads.BannerAdSetPosition(big, BannerAdPosition.BANNER_AD_POS_BOTTOM_CENTER));
            Print("BannerAdMove big", ads.BannerAdMove(big, 0, 620));
            Print("BannerAdSetVisibility big", ads.BannerAdSetVisibility(big, true));
            Print("BannerAdEnableAutoRefresh big", ads.BannerAdEnableAutoRefresh(big, true));
            Print("BannerAdSetRefreshInterval big", ads.BannerAdSetRefreshInterval(big, 60));
            // AdlibStandIn.TapBanner acts as a player's tap on the big banner, which the tests
            // show arrives at that banner's OnAdClicked.
            Print("player taps big (stand-in)", AdlibStandIn.TapBanner(big));
            Print("AddBannerAd small", ads.AddBannerAd(BannerAdSize.BANNER_AD_SIZE_SMALL, out small));
            Print("SetBannerAdListener small", ads.SetBannerAdListener(small, new PrintingBannerListener("small")));
            Print("BannerAdLoad small", ads.BannerAdLoad(small));
            // Both handles are destroyed before DeinitAdlib, and neither is used after its destroy
            // call.
            Print("BannerAdDestroy big", ads.BannerAdDestroy(big));
            Print("BannerAdDestroy small", ads.BannerAdDestroy(small));

            Print("AddInterstitialAd", ads.AddInterstitialAd());
            Print("SetInterstitialAdListener", ads.SetInterstitialAdListener(new PrintingInterstitialListener()));
            Print("InterstitialAdLoad", ads.InterstitialAdLoad());
            Print("InterstitialAdShow", ads.InterstitialAdShow());
            Print("player closes the interstitial (stand-in)", AdlibStandIn.CloseInterstitial());

            // Passes the same site id that started the library.
            Print("DeinitAdlib", ads.DeinitAdlib(siteId));
            return 0;
        }
    }
}
