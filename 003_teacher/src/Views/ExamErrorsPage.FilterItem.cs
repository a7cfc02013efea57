/*
 * Holds a filter entry, a name plus a question-type mask, and the page's XAML setup, which must
 * run before topFrame is used; a row tap dims the row, finds its item's position in list and opens
 * a carousel there.
 */
using System;
using teacher.module.Models;
using teacher.module.Views;
using teacher.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
namespace teacher.Views
{
public partial class ExamErrorsPage : BaseContentPage
{
	public class FilterItem : BaseViewModel
	{
		/// <summary>
		/// A plain field, so changing mask raises no property notification, unlike name.
		/// </summary>
		public QuestionTypeMask mask;

		string _name;
		public string name
		{
			get => _name;
			set => this.SetProperty (ref _name, value);
		}

		public FilterItem(string n) : base (null)
		{
			name = n;
		}
	}

	void __XamlInitialize ()
	{
		global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(ExamErrorsPage));
		topFrame = this.FindByName<Frame> ("topFrame");
	}
	async void ListViewItemTapped ( object sender, EventArgs args )
 {
   // Fades to 60% over 100 ms; full opacity returns only after PushAsync completes.
   await ( sender as StackLayout).FadeTo ( 0.6, 100);
   var data = ( sender as BindableObject).BindingContext as ExamPage.ExamCarouselItem;
   // Matches by dataItem, not by the carousel item object itself.
   var index = list.IndexOf (x => x.dataItem == data.dataItem);
   await Navigation.PushAsync ( new CarouselPage ( list, "Results", index) );
   ( sender as StackLayout).Opacity = 1;
  }
}
}
