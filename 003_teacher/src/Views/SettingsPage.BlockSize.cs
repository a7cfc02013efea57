/*
 * Handles the question-block-size slider on the settings page: without the full version it offers
 * to open the user page, and with it saves the slider position as a block size and updates a
 * label.
 */
using System;
using teacher.Resources.Theme;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.services;
using teacher.Table;
using System.Runtime.CompilerServices;
using teacher.Resources;
using Acr.UserDialogs;
using teacher.Utils;
using Teacher.module.extensions;
using Teacher.module.viewModels;
using teacher.module.Interfaces;
using Teacher.module.models;
using Xamarin.Forms.Snap.Enums;

namespace Teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : Teacher.module.views.BaseContentPage
    {
        private async void questionBlockSizeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            int l = (int)Math.Round(e.NewValue);

            if (!Prefs.IsFullVersion())
            {
                // Slider positions count in fives, so position 4 is compared against a stored size
                // of 20.
                if (l * 5 != Prefs.questionBlockSize && !MIfhiF0QFg)
                {
                    // The flag is set before the await, so value changes that arrive while the
                    // alert is open skip it.
                    MIfhiF0QFg = true;
                    if (await DisplayAlert(AppResources.bzghKPBMeX, AppResources.AaGhUtaapJ, AppResources.fCbh4MlqVn, AppResources.cciXyW9FNH))
                        try
                        {
                            await Navigation.PushModalAsync(new NavigationPage(new UserPage()));
                        }
                        catch { }
                    MIfhiF0QFg = false;
                }
            }
            else
            {
                // The slider's top position stores -1. With a maximum of 10 that gives -1, not 50.
                Prefs.questionBlockSize = l == g0NhD6Te2L.Maximum ? -1 : l * 5;

                // The -1 value is shown as resource text instead of a number.
                if (Prefs.questionBlockSize >= 0)
                    questionBlockSize = Prefs.questionBlockSize.ToString();
                else
                    questionBlockSize = AppResources.bzghKPBMeX;

                c3PhFyVeVs.Text = AppResources.DXwh0qg99x + questionBlockSize;
            }
        }
    }
}
