using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;
using teacher.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using teacher.Models;
using Newtonsoft.Json;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using teacher.module.Views.Components;
using teacher.module.Views.Utils;
using teacher.module.Utils;
using teacher.ViewModels;

namespace teacher.Views
{
	public partial class ThemesPage : BaseContentPage
    {
		public class Item : BaseViewModel
        {
			private string m_title;
			private string m_progress;
			private float m_progressValue;
			private string m_errors;
			private string m_statusSuccess;
			private float m_translationX;

			/// <summary>
			/// Raises no change notification, so the title is expected to be set before binding.
			/// </summary>
			public string title { get { return m_title; } set { m_title = value; } }
			public string progress { get { return m_progress; } set { m_progress = value; OnPropertyChanged("progress"); } }
			public float progressValue { get { return m_progressValue; } set { m_progressValue = value; OnPropertyChanged("progressValue"); } }
			public string errors { get { return m_errors; } set { m_errors = value; OnPropertyChanged(nameof(errors)); } }
			public string success { get { return m_statusSuccess; } set { m_statusSuccess = value; OnPropertyChanged(nameof(success)); } }
			public Color m_progressColor { get; set; }
			public Color progressColor { get { return m_progressColor; } set { m_progressColor = value; OnPropertyChanged("progressColor"); } }
			public bool m_finished { get; set; }
			public bool finished { get { return m_finished; } set { m_finished = value; OnPropertyChanged("finished"); } }
			/// <summary>
			/// Unlike the other properties, this goes through SetProperty, so the bound view moves
			/// with every animation step.
			/// </summary>
			public float trX { get { return m_translationX; } set { SetProperty(ref m_translationX, value); } }
			
			public string name;
			public string fullName;
			public QuestionCategory category;
			public List<QuestionItem> items;

			// Creation of this item requires a created content page.
			public Item(BaseContentPage content) : base(content) {
			}

			/// <summary>
			/// Performs whip animation.
			/// </summary>
			public async Task AnimateBack()
            {
                // Starts 20 units off to the side, holds for 300 ms, then steps back by 1 every 10
                // ms, reaching 0 after about 20 steps (roughly 200 ms).
                trX = 20;
				await Task.Delay(300);
				while (trX > 0)
				{
					trX -= 1;
					await Task.Delay(10);
				}
			}
		}

		/// <summary>
		/// Called when user clicks on menu item of category.
		/// </summary>
		async void MenuItem_Tapped(object sender, System.EventArgs e) {
			// The ad, when an ad handler is set, is awaited before the item is read, so the next
			// page opens only after the ad finishes.
			if (ApiManager.InterstitialAdsEvent != null)
				await ApiManager.InterstitialAdsEvent();

			// The sender's binding context must be an Item; any other context throws here.
			var item = ((Item)((BindableObject)sender).BindingContext);
			selectedMenuItem = item;
			// Grouped blocks are used only when the category holds more questions than one block;
			// a block size of -1 turns grouping off, so every category opens in the carousel.
			if (item.items.Count > Prefs.questionBlockSize && Prefs.questionBlockSize != -1)
			{
				await Navigation.PushAsync(new QuestionBlocksPage(item.items, item.fullName));
			}
			else
			{
				await Navigation.PushAsync(new CarouselPage(item.items, item.fullName, -1, false));
			}
			await Task.Delay(200);
		} 
	}
}
