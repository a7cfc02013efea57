/*
 * Adds to the partial ErrorsPage class a nested Mode enum with two members, Errors and Favorites.
 */
using teacher.module.DTO;
using teacher.module.ExtensionMethods;
using teacher.module.ExtraCache;
using teacher.module.ExtraDatabase.ErrWord;
using teacher.module.Helper;
using teacher.module.ImageFilter;
using teacher.module.Speech;
using teacher.Views;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
    public partial class ErrorsPage : module.Views.BaseContentPage
    {
        /// <summary>
        /// An uninitialized Mode field or variable defaults to Errors, because the first member has
        /// the underlying value zero.
        /// </summary>
        public enum Mode
        {
            Errors,
            Favorites,
        }
    }
}
