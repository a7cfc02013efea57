using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;
using Teacher.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using Teacher.module.viewModels;

namespace Teacher.Views
{
	public partial class ThemesPage : BaseContentPage
    {
		/// <summary>
		/// Called when user clicks on menu item of category.
		/// </summary>
		async void MenuItem_Tapped(object sender, System.EventArgs e) {
			// The ad, when an ad handler is set, is awaited before the item is read, so the next
			// page opens only after the ad finishes.
			if (ApiManager.InterstitialAdsEvent != null)
				await ApiManager.InterstitialAdsEvent();

			// The sender's binding context must be a ThemesPageItem; any other context throws here.
			var item = ((ThemesPageItem)((BindableObject)sender).BindingContext);
			lastTheme = item;
			// Grouped blocks are used only when the category holds more questions than one block;
			// a block size of -1 turns grouping off, so every category opens in the carousel.
			if (item.items.Count > Prefs.questionBlockSize && Prefs.questionBlockSize != -1)
			{
				await Navigation.PushAsync(new QuestionBlocksPage(item.items, item.fullName, onlyAnswers));
			}
			else
			{
				await Navigation.PushAsync(new CarouselPage(item.items, item.fullName, -1, false, false, false, onlyAnswers));
			}
			await Task.Delay(200);
		} 
	}
}
