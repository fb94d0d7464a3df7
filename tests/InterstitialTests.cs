/*
 * Checks the single interstitial, which is addressed without a handle, through its whole cycle.
 * The first test covers load, show and close, each reported to the listener by the time the call
 * returns. The second test covers the refusals: a show with nothing loaded, and a load that finds
 * no fill.
 */
using System;
using Xunit;
using Tizen.AdLib;

namespace Tizen.AdLib.Tests
{
    public class InterstitialTests
    {
        AdProvider ads = AdProvider.Instance;

        [Fact]
        public void ListenerHearsLoadOpenAndClose()
        {
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InitAdlib("site-interstitial"));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.AddInterstitialAd());
            RecordingInterstitialListener listener = new RecordingInterstitialListener();
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.SetInterstitialAdListener(listener));

            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InterstitialAdLoad());
            // The success event is already recorded when InterstitialAdLoad returns.
            Assert.Equal(new[] { "loaded" }, listener.Events);
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InterstitialAdShow());
            Assert.Equal(new[] { "loaded", "opened" }, listener.Events);
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, AdlibStandIn.CloseInterstitial());
            Assert.Equal(new[] { "loaded", "opened", "closed" }, listener.Events);
        }

        [Fact]
        public void ShowNeedsALoadedAdAndNoFillFailsTheLoad()
        {
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InitAdlib("site-interstitial"));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.AddInterstitialAd());
            RecordingInterstitialListener listener = new RecordingInterstitialListener();
            ads.SetInterstitialAdListener(listener);
            // Showing before any load answers INVALID_REQUEST.
            Assert.Equal(ErrorType.ADLIB_AD_INVALID_REQUEST, ads.InterstitialAdShow());

            AdlibStandIn.SetFill(false);
            try
            {
                // As with banners, a no-fill load answers NO_ERROR and reports the failure only to
                // the listener.
                Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InterstitialAdLoad());
            }
            finally
            {
                AdlibStandIn.SetFill(true);
            }
            Assert.Equal(new[] { "failed ADLIB_AD_NO_FILL_ERROR" }, listener.Events);
            // A failed load leaves nothing to show, so show is still refused.
            Assert.Equal(ErrorType.ADLIB_AD_INVALID_REQUEST, ads.InterstitialAdShow());
        }
    }
}
