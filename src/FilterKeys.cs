/*
 * Reads and changes the Windows FilterKeys accessibility settings through user32
 * SystemParametersInfo. The first enable call stores the current settings in static fields, then
 * each enable writes a fixed flag word with every timing zeroed. Disable writes that stored copy
 * back, or, if none exists, clears only the on bit.
 */
using System.Runtime.InteropServices;

namespace NativeMethods
{
    public static class FilterKeys
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct FILTERKEY
        {
            public uint cbSize;
            public uint dwFlags;
            public uint iWaitMSec;
            public uint iDelayMSec;
            public uint iRepeatMSec;
            public uint iBounceMSec;
        }

        private const uint SPI_GETFILTERKEYS = 0x32;
        private const uint SPI_SETFILTERKEYS = 0x33;
        private const uint FKF_FILTERKEYSON = 0x01;

        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(uint action, uint param, ref FILTERKEY vparam, uint init);

        /// <summary>
        /// 24 is six 4-byte uint fields; it is passed both in cbSize and as the size argument.
        /// </summary>
        private static uint FKEYSize = 24;
        private static FILTERKEY oldSettings = new FILTERKEY();
        /// <summary>
        /// Only the first enable call fills oldSettings, and nothing resets this flag, so later
        /// enables keep that first copy.
        /// </summary>
        private static bool settingsSaved = false;

        public static bool IsFilterKeysTweakEnabled()
        {
            var filterKeys = new FILTERKEY();
            filterKeys.cbSize = FKEYSize;

            // If the call fails, dwFlags keeps its zero default and the method returns false.
            SystemParametersInfo(SPI_GETFILTERKEYS, FKEYSize, ref filterKeys, 0);
            if ((filterKeys.dwFlags & FKF_FILTERKEYSON) == FKF_FILTERKEYSON)
                return true;
            else
                return false;
        }


        public static void FilterKeysTweakEnabled()
        {
            var filterKeys = new FILTERKEY();
            filterKeys.cbSize = FKEYSize;

            SystemParametersInfo(SPI_GETFILTERKEYS, FKEYSize, ref filterKeys, 0);

            if (!settingsSaved)
            {
                settingsSaved = true;
                oldSettings.cbSize = filterKeys.cbSize;
                oldSettings.dwFlags = filterKeys.dwFlags;
                oldSettings.iBounceMSec = filterKeys.iBounceMSec;
                oldSettings.iDelayMSec = filterKeys.iDelayMSec;
                oldSettings.iRepeatMSec = filterKeys.iRepeatMSec;
                oldSettings.iWaitMSec = filterKeys.iWaitMSec;
            }

            // Replaces the whole flag word, not just the on bit.
            filterKeys.dwFlags = 0x1B;
            filterKeys.iBounceMSec = 0;
            filterKeys.iDelayMSec = 0;
            filterKeys.iRepeatMSec = 0;
            filterKeys.iWaitMSec = 0;
            SystemParametersInfo(SPI_SETFILTERKEYS, FKEYSize, ref filterKeys, 0);
        }

        public static void FilterKeysTweakDisabled()
        {
            var filterKeys = new FILTERKEY();
            filterKeys.cbSize = FKEYSize;
            SystemParametersInfo(SPI_GETFILTERKEYS, FKEYSize, ref filterKeys, 0);
            if (settingsSaved)
            {
                // Restores the stored copy, including cbSize and all timings.
                filterKeys = oldSettings;
            }
            else
            {
                // With no stored copy, only the on bit is cleared; the other flags and timings
                // just read are kept.
                filterKeys.dwFlags = filterKeys.dwFlags & ~FKF_FILTERKEYSON;
            }

            SystemParametersInfo(SPI_SETFILTERKEYS, FKEYSize, ref filterKeys, 0);
        }
    }
}
