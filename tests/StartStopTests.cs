/*
 * Checks the library's start and stop rules: an empty site id is refused, calls made after a stop
 * answer NOT_INITIALIZED, and a second start makes banners load and report events again.
 */
using System;
using Xunit;
using Tizen.AdLib;

namespace Tizen.AdLib.Tests
{
    public class StartStopTests
    {
        AdProvider ads = AdProvider.Instance;

        [Fact]
        public void BannersWorkAgainAfterAStopAndAStart()
        {
            // The empty id is refused before the valid start, so the first successful start comes
            // from a proper id.
            Assert.Equal(ErrorType.ADLIB_AD_INVALID_PARAMETERS, ads.InitAdlib(""));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InitAdlib("site-start"));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.DeinitAdlib("site-start"));
            IntPtr handle;
            Assert.Equal(ErrorType.ADLIB_AD_ADLIB_NOT_INITIALIZED, ads.AddBannerAd(BannerAdSize.BANNER_AD_SIZE_BIG, out handle));
            // Stopping twice is refused rather than ignored.
            Assert.Equal(ErrorType.ADLIB_AD_ADLIB_NOT_INITIALIZED, ads.DeinitAdlib("site-start"));

            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InitAdlib("site-start"));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.AddBannerAd(BannerAdSize.BANNER_AD_SIZE_BIG, out handle));
            RecordingBannerListener listener = new RecordingBannerListener();
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.SetBannerAdListener(handle, listener));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.BannerAdLoad(handle));
            // A listener set after the restart hears the new banner's load.
            Assert.Equal(new[] { "loaded " + handle + " ADLIB_AD_NO_ERROR" }, listener.Events);
        }
    }
}
