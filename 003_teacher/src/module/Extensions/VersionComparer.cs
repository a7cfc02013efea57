/*
 * Compares dotted version strings part by part, ignoring leading zeros and trailing zero parts.
 */
using System;
using System.Linq;

namespace Teacher.module.extensions
{
    public static class VersionComparer
    {
        private static string[] TrimPostFix(string value)
            => value.Split('.').Select(item => item.TrimStart('0')).Reverse().SkipWhile(item => item.All(e => e == '0')).Reverse().ToArray();

        public static int Compare(string left, string right)
        {
            string[] lhsPostfix = TrimPostFix(left);
            string[] rhsPostfix = TrimPostFix(right);

            for (int i = 0; i < Math.Min(lhsPostfix.Length, rhsPostfix.Length); ++i)
            {
                // More digits wins without parsing, so "10" beats "9"; equal lengths use string
                // comparison.
                int result = lhsPostfix[i].Length.CompareTo(rhsPostfix[i].Length);

                if (result == 0)
                {
                    result = string.Compare(lhsPostfix[i], rhsPostfix[i]);
                }

                if (result != 0)
                {
                    return result;
                }
            }
            // If shared parts match, more parts is greater: "1.2" versus "1.2.1" is negative, but
            // "1.2" versus "1.2.0" is zero.
            return lhsPostfix.Length.CompareTo(rhsPostfix.Length);
        }
    }
}
