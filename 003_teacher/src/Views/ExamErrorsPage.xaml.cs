/*
 * Shows a finished exam's questions with answers colored by correctness, and lets the user narrow
 * them by question type. The constructor colors a copy of the items and counts errors through
 * UpdateUI. It keeps that colored copy as srcList, then builds the picker entries from the
 * configured item types present in it. The picker handler rebuilds list from srcList and raises a
 * change notification so the bound view refreshes. The other two handlers navigate away through
 * the root menu page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading;
using FFImageLoading.Forms;
using teacher.module.Extensions;
using teacher.module.Services;
using teacher.module.ViewModels;
using teacher.Services;
using Xamarin.Essentials;
using teacher.module.Controls;
using teacher.module.Views;
using teacher.module.Models;
using Xamarin.CommunityToolkit.Behaviors;
using Point = Xamarin.Forms.Point;

namespace teacher.Views {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExamErrorsPage : BaseContentPage {

		public List<ExamPage.ExamCarouselItem> srcList;
		List<ExamPage.ExamCarouselItem> _list = new List<ExamPage.ExamCarouselItem>();
		public List<ExamPage.ExamCarouselItem> list {
			get { return _list; }
			set { _list = value; }
		}

		public class FilterItem {
			public string title{ get; set; }
			public QuestionTypeMask mask{ get; set; }
			public FilterItem(string text) {
				title = text; mask = QuestionTypeMask.None;
			}
		}
		List<FilterItem> _filterList = new List<FilterItem>();
		public List<FilterItem> filterList {
			get { return _filterList; }
			set { _filterList = value; }
		}

		public ExamErrorsPage(List<ExamPage.ExamCarouselItem> items) {
			InitializeComponent();

			UpdateUI(items);

			// This must run after UpdateUI, because only then does list hold the colored items;
			// every filter starts again from srcList.
			srcList = new List<ExamPage.ExamCarouselItem>(list);

			var store = DependencyService.Get<MockDataStore>();
			// Index 0 is the show-all entry, which the picker handler treats as no filter.
			filterList.Add(new FilterItem("examErrorsShowAll"));
			foreach (TypeItem t in store.config.cfg.itemTypes) {
				if (filterList.FirstOrDefault(x=>x.title == t.name) == null) {
					// A single-category type is offered when any item has exactly its mask. A
					// multi-category type is offered only when the number of items sharing a bit
					// with its mask equals its category count.
					if ((!store.config.ItemTypeHasMultipleCategories(t.mask) && list.FirstOrDefault(x=>x.itemTypeMask == t.mask) != null) || 
						(store.config.ItemTypeHasMultipleCategories(t.mask) && list.Count(x => (x.itemTypeMask & t.mask) > 0) == store.config.GetItemTypeCategoriesCount(t.mask))) {
						filterList.Add(new FilterItem(t.name) { mask = t.mask });
					}
				}
			}

			OnPropertyChanged();
			BindingContext = this;
		}

		private async void Reload_OnClicked(object sender, EventArgs e) {
			MenuPage.rootPage.NavigateFromMenu((int)MenuPage.MenuItemType.Exam);
		}

		void UpdateUI(List<ExamPage.ExamCarouselItem> c) {
			try {
				list = new List<ExamPage.ExamCarouselItem>(c);
				foreach (ExamPage.ExamCarouselItem i in list) {
					// Reset so that each call counts errors afresh.
					i.errors = 0;
					foreach (var a in i.answers) {
						if (a.marked) {
							if (i.sortedRightAnswers.Contains(i.answers.IndexOf(a))) {
								a.color = UIExtensions.GetColor("GreenLight");
							}
							else {
								a.color = UIExtensions.GetColor("RedLight");
								i.errors++;
							}
						} else {
							// With the preference on, an unmarked right answer counts as an error
							// and unmarked wrong answers keep their existing color; with it off,
							// all unmarked answers become transparent and add nothing.
							if (Prefs.showRightAnswerInExamErrors) {
								if (i.sortedRightAnswers.Contains(i.answers.IndexOf(a))) {
									a.color = UIExtensions.GetColor("GreenExtraLight");
									i.errors++;
								}
							} else {
								a.color = UIExtensions.GetColor("Transparent");
							}
						}
					}
				}
				OnPropertyChanged("list");
			} catch (Exception) {

			}
		}

		private void ShowOnlyPicker_OnClicked(object sender, EventArgs e) {
			Picker p = (Picker)sender;
			int selectedIndex = p.SelectedIndex;
			// SelectedIndex is -1 when nothing is selected, so both -1 and 0 show every item.
			if (selectedIndex <= 0) {
				list = new List<ExamPage.ExamCarouselItem>(srcList);
			}
			else {
				// With a filter mask of 0b0110, an item whose itemTypeMask is 0b0010 is kept,
				// because the AND gives 0b0010, which is above zero.
				list = new List<ExamPage.ExamCarouselItem>(srcList.FindAll(x => (x.itemTypeMask & filterList[selectedIndex].mask) > 0));
			}
			OnPropertyChanged("list");
		}

		private void FrameIcon_OnClicked(object sender, EventArgs e) {
			MenuPage.rootPage.NavigateFromMenu(9);
		}
	}
}
