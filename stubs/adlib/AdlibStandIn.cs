// The calls of the native ad library's stand-in (stubs/adlib/adlib.c) that play the player and the
// ad server. A game has none of these; only the example and the tests call them.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Tizen.AdLib
{
    internal static class AdlibStandIn
    {
        [DllImport("adlib", EntryPoint = "adlib_stub_tap_banner", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType TapBanner(IntPtr handle);

        [DllImport("adlib", EntryPoint = "adlib_stub_close_interstitial", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorType CloseInterstitial();

        [DllImport("adlib", EntryPoint = "adlib_stub_set_fill", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetFill(Boolean hasAd);

        [DllImport("adlib", EntryPoint = "adlib_stub_last_request", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void LastRequest(StringBuilder buffer, int size);

        internal static String LastRequest()
        {
            StringBuilder buffer = new StringBuilder(512);
            LastRequest(buffer, buffer.Capacity);
            return buffer.ToString();
        }
    }
}
