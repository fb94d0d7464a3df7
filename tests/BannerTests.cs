/*
 * Checks banner behaviour through the shared AdProvider singleton and the AdlibStandIn calls that
 * play player and server. The tests cover three things: targeting values reaching the next ad
 * request, events reaching only the listener of the banner they belong to, and placement calls
 * being refused once a banner is destroyed. Native state outlives each test, so each test starts
 * the library on its own site id first.
 */
using System;
using Xunit;
using Tizen.AdLib;

namespace Tizen.AdLib.Tests
{
    public class BannerTests
    {
        /// <summary>
        /// Every test instance gets the same provider, so nothing set here is fresh between tests.
        /// </summary>
        AdProvider ads = AdProvider.Instance;

        [Fact]
        public void TargetingReachesTheNextAdRequest()
        {
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InitAdlib("site-targeting"));
            ads.SetGender(GenderPreference.ADLIB_GENDER_MALE);
            ads.SetYearOfBirth(1990);
            ads.SetIncome(52000);
            ads.SetEducation(EducationPreference.POST_GRADUATE_OR_ABOVE);
            ads.SetEthnicity(EthnicityPreference.HISPANIC);
            ads.SetMaritalStatus(MaritalPreference.ENGAGED);
            IntPtr handle;
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.AddBannerAd(BannerAdSize.BANNER_AD_SIZE_SMALL, out handle));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.BannerAdLoad(handle));

            // The request text lists site, ad kind, size and each targeting value in a fixed
            // order; this assertion pins the exact string, so changing the field order or number
            // format of the request breaks it.
            Assert.Equal("site=site-targeting ad=banner size=15 gender=1 yob=1990 income=52000 education=2 ethnicity=3 marital=2",
                         AdlibStandIn.LastRequest());
        }

        [Fact]
        public void EachBannerReportsToItsOwnListener()
        {
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InitAdlib("site-events"));
            IntPtr big, small;
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.AddBannerAd(BannerAdSize.BANNER_AD_SIZE_BIG, out big));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.AddBannerAd(BannerAdSize.BANNER_AD_SIZE_SMALL, out small));
            // Distinct handles are what let each event be routed to the listener registered for
            // that banner.
            Assert.NotEqual(big, small);
            RecordingBannerListener bigListener = new RecordingBannerListener();
            RecordingBannerListener smallListener = new RecordingBannerListener();
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.SetBannerAdListener(big, bigListener));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.SetBannerAdListener(small, smallListener));

            // The load answers are not checked here; the listener logs below show the events were
            // delivered before these calls returned.
            ads.BannerAdLoad(big);
            ads.BannerAdLoad(small);
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, AdlibStandIn.TapBanner(big));
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, AdlibStandIn.TapBanner(small));
            // With fill off, the load call itself still answers NO_ERROR and the no-fill result
            // arrives only through the listener's OnAdLoadFailed.
            AdlibStandIn.SetFill(false);
            try
            {
                Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.BannerAdLoad(small));
            }
            finally
            {
                // Fill is restored in finally so that later tests, which share the native state,
                // still get ads even if the assertion throws.
                AdlibStandIn.SetFill(true);
            }

            // The big listener's log holds none of the small banner's events, including the small
            // banner's failed reload.
            Assert.Equal(new[] { "loaded " + big + " ADLIB_AD_NO_ERROR", "clicked " + big + " ADLIB_AD_NO_ERROR" },
                         bigListener.Events);
            Assert.Equal(new[] { "loaded " + small + " ADLIB_AD_NO_ERROR", "clicked " + small + " ADLIB_AD_NO_ERROR",
                                 "failed " + small + " ADLIB_AD_NO_FILL_ERROR" },
                         smallListener.Events);
        }

        [Fact]
        public void PlacementAnswersUntilTheBannerIsDestroyed()
        {
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.InitAdlib("site-placement"));
            IntPtr handle;
            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.AddBannerAd(BannerAdSize.BANNER_AD_SIZE_BIG, out handle));
            Func<ErrorType>[] calls =
            {
                () => ads.BannerAdSetPosition(handle, BannerAdPosition.BANNER_AD_POS_BOTTOM_RIGHT),
                () => ads.BannerAdMove(handle, 40, 80),
                () => ads.BannerAdSetVisibility(handle, false),
                () => ads.BannerAdEnableAutoRefresh(handle, true),
                () => ads.BannerAdSetRefreshInterval(handle, 30),
            };
            foreach (Func<ErrorType> call in calls)
                Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, call());
            // While the handle is live, a position value of 7 is refused as a bad parameter rather
            // than as a bad handle.
            Assert.Equal(ErrorType.ADLIB_AD_INVALID_PARAMETERS, ads.BannerAdSetPosition(handle, (BannerAdPosition)7));

            Assert.Equal(ErrorType.ADLIB_AD_NO_ERROR, ads.BannerAdDestroy(handle));
            // After destroy, every placement call answers INVALID_AD_HANDLE instead of NO_ERROR.
            foreach (Func<ErrorType> call in calls)
                Assert.Equal(ErrorType.ADLIB_AD_INVALID_AD_HANDLE, call());
            Assert.Equal(ErrorType.ADLIB_AD_INVALID_AD_HANDLE, ads.BannerAdLoad(handle));
            // A second destroy of the same handle is refused in the same way.
            Assert.Equal(ErrorType.ADLIB_AD_INVALID_AD_HANDLE, ads.BannerAdDestroy(handle));
        }
    }
}
