/*
 * Checks the FilterKeys helpers against the live system setting: Set and Get write and read it
 * directly, one test checks the query, and one checks that enabling saves the user's values and
 * disabling restores them.
 */
using System.Runtime.InteropServices;
using NativeMethods;
using Xunit;

namespace Tests
{
    public class FilterKeysTests
    {
        // The system's settings as a user sets them: cbSize, dwFlags, iWaitMSec, iDelayMSec,
        // iRepeatMSec, iBounceMSec.
        [DllImport("user32.dll")]
        private static extern bool SystemParametersInfo(uint action, uint param, uint[] vparam, uint init);

        private static void Set(params uint[] filterKeys)
        {
            // 24 is cbSize, six four-byte fields; the final 0 applies the change without saving it
            // to the user profile.
            Assert.True(SystemParametersInfo(0x33, 24, filterKeys, 0));
        }

        private static uint[] Get()
        {
            var filterKeys = new uint[6];
            Assert.True(SystemParametersInfo(0x32, 24, filterKeys, 0));
            return filterKeys;
        }

        [Fact]
        public void QueryReadsTheOnBit()
        {
            Set(24, 0x7A, 1, 2, 3, 4);
            Assert.False(FilterKeys.IsFilterKeysTweakEnabled());
            // 0x7A and 0x7B differ only in the lowest bit, so the query has to follow that bit.
            Set(24, 0x7B, 1, 2, 3, 4);
            Assert.True(FilterKeys.IsFilterKeysTweakEnabled());
        }

        [Fact]
        public void EnableThenDisableGivesTheUserSettingsBack()
        {
            Set(24, 0x7B, 100, 200, 300, 400);
            // Disabling here must only clear the on bit (0x7B to 0x7A) and leave the timings as
            // they were.
            FilterKeys.FilterKeysTweakDisabled();
            Assert.Equal(new uint[] { 24, 0x7A, 100, 200, 300, 400 }, Get());

            var user = new uint[] { 24, 0x7F, 500, 600, 700, 800 };
            Set(user);
            FilterKeys.FilterKeysTweakEnabled();
            Assert.Equal(new uint[] { 24, 0x1B, 0, 0, 0, 0 }, Get());
            // A second enable must keep the values saved by the first, or disabling would restore
            // 0x1B and zero timings.
            FilterKeys.FilterKeysTweakEnabled();
            FilterKeys.FilterKeysTweakDisabled();
            Assert.Equal(user, Get());
        }
    }
}
