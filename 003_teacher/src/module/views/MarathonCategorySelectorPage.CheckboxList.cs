/*
 * Builds the checkbox list used to choose question item types and categories, and handles the
 * steps around that choice. buildLists fills the list with a header row for each selected item
 * type, followed by one row per category inside that type. Toggling duplicate removal shows an
 * upgrade prompt instead when the feature is paid and the app is not the full version.
 * doneSelecting removes similar questions in place while showing progress. createNewAndClose
 * creates the new item and then leaves this page and the page beneath it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using teacher.module.Models;
using teacher.module.Services;
using teacher.Services;
using teacher.Transmitter;
using teacher.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ProjectSettings;

namespace teacher.module.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MarathonCategorySelectorPage : BaseContentPage
	{
		/// <summary>
		/// One bindable row: a header when isCategory is true, otherwise a category row whose owner
		/// is its header.
		/// </summary>
		public class CheckboxItem : BaseViewModel
		{
			public CheckboxItem owner = null;
			public bool hasOwner { get { return owner != null; } }

			public bool isCategory
			{
				get
				{
					return _isCategory;
				}
				set
				{
					_isCategory = value;
					OnPropertyChanged("isCategory");
				}
			}


			public string categoryName
			{
				get
				{
					return _categoryName;
				}
				set
				{
					_categoryName = value;
					OnPropertyChanged("categoryName");
				}
			}


			public string extraName
			{
				get
				{
					return _extraName;
				}
				set
				{
					_extraName = value;
					OnPropertyChanged("extraName");
				}
			}

			public QuestionTypeMask mask;

			public bool isChecked
			{
				get
				{
					return _isChecked;
				}
				set
				{
					_isChecked = value;
					OnPropertyChanged("isChecked");
				}
			}

			public string shortCategoryName;

			private bool _isCategory;
			private string _categoryName;
			private string _extraName;
			private bool _isChecked;

			public CheckboxItem(BaseContentPage c) : base(c)
			{
				isChecked = false;
			}

			public CheckboxItem(string category, bool check, QuestionTypeMask msk, BaseContentPage c) : base(c)
			{
				categoryName = category;
				mask = msk;
				isChecked = check;
			}
		}

        async void removeDuplicatesToggled()
		{
			// The flag flips only in the full version or when RemoveDuplicates is not listed as a
			// paid feature.
			if (Prefs.IsFullVersion() == false && ProjectSettings.paidFeatures.Contains(PaidFeature.RemoveDuplicates))
			{
				if(await this.DisplayAlert(S._available_with_paid_version, S._full_version_unlocks_all_features_upgrade_now_, S._upgrade_to_paid_version, S._no_thanks))
				{
					try
					{
						await this.Navigation.PushModalAsync(new NavigationPage(new teacher.Views.UserPage()));
					}
					catch{}
				}
			}
			else
			{
				removeDuplicates = !removeDuplicates;
			}
		}

		async Task doneSelecting(List<QuestionItem> all)
		{
			using (var progressDialog = UserDialogs.Instance.Loading(S._removing_duplicate, null, null, true, MaskType.Clear))
			{
				progressDialog.Show();
				await Task.Yield(); // let the ui update

				// Walking from the end keeps the indices still to be visited valid after RemoveAt.
				// A question is dropped while another similar one remains, so the earliest of a
				// mutually similar group survives.
				for (int i = all.Count - 1; i >= 0; i--)
				{
					var curr = all[i];
					if (all.Exists(x => x != curr && x.similarTo(curr)))
					{
						all.RemoveAt(i);
					}

					// Count shrinks as items go, so the figure is approximate. For example, i = 50
					// with 180 items left gives 100 - 27 = 73.
					progressDialog.PercentComplete = 100 - (int)(((float)i / (float)all.Count) * 100);
					progressDialog.Title = String.Format(S._remove_dupilcates__0__percent_, progressDialog.PercentComplete);

					// Yields about every 50 indices so the dialog can repaint during this
					// quadratic scan.
					if (i % 50 == 0)
					{
						await Task.Yield(); // let the ui update
					}
				}

				progressDialog.Hide();
			}
		}

		async void buildLists()
		{
			// The option is hidden when the config carries the "no-duplicates" tag.
			removeDuplicatesVisible = (DependencyService.Get<MockDataStore>().config.cfg.HasTag("no-duplicates") == false);
			UserDialogs.Instance.ShowLoading(S._building_question_pool);

			// Gives the loading dialog time to appear before the synchronous build.
			await Task.Delay(250); // for ui
			await Task.Yield();

			var configuration = DependencyService.Get<MockDataStore>().config;
			List<CheckboxItem> lst = new List<CheckboxItem>();
			foreach (var typ in configuration.cfg.itemTypes)
			{
				if (Prefs.GetCategorySelected((QuestionTypeMask)typ.mask, true))
				{
					CheckboxItem tmp = new CheckboxItem(typ.name, false, (QuestionTypeMask)typ.mask, this);
					tmp.isCategory = true;
					lst.Add(tmp);

					// When a type spans several categories, each child row shows the type name in
					// extraName.
					bool hasMultipleCategories = configuration.ItemTypeHasMultipleCategories((QuestionTypeMask)typ.mask);

					int count = 0;
					if (!configuration.cfg.HasTag("no-category"))
					{
						foreach (var cat in configuration.categories)
						{
							// HasFlag is true only when every bit of the category mask is also set
							// in the type mask.
							if (((QuestionTypeMask)typ.mask).HasFlag(cat.mask))
							{
								lst.Add(new CheckboxItem(Prefs.useFullCategories ? cat.name : cat.shortName, false, cat.mask, this) { owner = tmp, extraName = (hasMultipleCategories ? configuration.ItemTypeToString(cat.mask) : null), shortCategoryName = cat.shortName });
								count++;
							}
						}
					}
					else
					{
						// Without categories, the type row itself becomes a selectable item, and
						// count stays 0 so it is kept.
						tmp.isCategory = false;
					}

					// A lone category needs no header, but that child's owner still refers to the
					// removed header.
					if (count == 1)
					{
						lst.Remove(tmp);
					}
				}
			}

			items = new ObservableCollection<CheckboxItem>(lst);
			this.OnPropertyChanged("items");

			UserDialogs.Instance.HideLoading();
		}

		async void createNewAndClose()
		{
			await this.CreateNew();
			// With the stack [A, B, this], B is removed and this page is popped, which returns to
			// A.
			if (this.Navigation.NavigationStack.Count > 2)
			{
				this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);
				await this.Navigation.PopAsync();
			}
		}
	}
}
