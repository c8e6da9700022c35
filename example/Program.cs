/*
 * Reports the FilterKeys tweak state, then enables and disables it and reports again after each
 * call, so the effect of each call shows in the output.
 */
using System;
using NativeMethods;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Console.WriteLine("FilterKeys on: " + FilterKeys.IsFilterKeysTweakEnabled());
            FilterKeys.FilterKeysTweakEnabled();
            Console.WriteLine("After enabling the tweak: " + FilterKeys.IsFilterKeysTweakEnabled());
            FilterKeys.FilterKeysTweakDisabled();
            Console.WriteLine("After disabling the tweak: " + FilterKeys.IsFilterKeysTweakEnabled());
        }
    }
}
