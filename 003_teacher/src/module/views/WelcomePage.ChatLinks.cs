/*
 * Popup page logic that closes itself and turns a menu link into chat-link entries. chartsClick
 * tests the link URL for known substrings and appends a ChatLink with the matching embedded icon
 * to items, while close removes this page from the popup stack.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Reflection;
using teacher.module.ViewModels;
using Xamarin.Forms;

namespace teacher.module.Views
{
    public partial class WelcomePage : PopupPage
    {
        async void close()
        {
            await PopupNavigation.Instance.RemovePageAsync(this);
        }
        public class ChatLink
        {
            public string name { get; set; }
            public ImageSource img { get; set; }
            public string url;
        }

        void chartsClick(MenuLink a)
        {
            // The checks are case-sensitive and independent, so a URL matching several substrings
            // adds several entries, and one matching none adds nothing.
            if(a.link.Contains("facebook") || a.link.Contains("instagram") || a.link.Contains("whatsapp"))
                items.Add(new ChatLink { url = a.link, name = "follow_us_in_social_media", img = ImageSource.FromResource("teacher.icon.yt.png", typeof(ImageResourceExtension).GetTypeInfo().Assembly) });

            if(a.link.Contains("telegram"))
                     items.Add(new ChatLink { url = a.link, name = "follow_us_in_social_media", img = ImageSource.FromResource("teacher.icon.tg.png", typeof(ImageResourceExtension).GetTypeInfo().Assembly) });

            if (a.link.Contains("viber"))
                items.Add(new ChatLink { url = a.link, name = "follow_us_in_social_media", img = ImageSource.FromResource("teacher.icon.vb.png", typeof(ImageResourceExtension).GetTypeInfo().Assembly) });
        }
    }
}
