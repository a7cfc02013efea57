/*
 * First start means no "firstStart" preference was ever stored.
 */
using Xamarin.Essentials;
using static Xamarin.Forms.Application;

namespace teacher.module.Services
{
    public class Prefs
    {
        public static bool IsFirstStart()
        {
            return !Preferences.ContainsKey("firstStart");
        }

        /// <summary>
        /// Any call, even with false, stores the key, so IsFirstStart then returns false.
        /// </summary>
        public static void SetIsFirstStart(bool isSet)
        {
            Preferences.Set("firstStart", isSet);
        }
    }
}
