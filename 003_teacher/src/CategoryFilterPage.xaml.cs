/*
 * Shows each question category from the loaded config as a checkbox row, starts each one from the
 * saved preference, and writes the choices back only when Save is tapped. The constructor builds
 * the CheckboxItem rows. The tap handlers toggle single rows or all rows, and they keep
 * isAllChecked in step with the rows. Save refuses to store an empty selection, writes one
 * preference per category mask, and then pops the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryFilterPage : BaseContentPage
    {
        /// <summary>
        /// Holds whether every row is checked. Each single-row toggle recomputes it, and it drives
        /// the check-all control through change notification.
        /// </summary>
        private bool _isAllChecked;
        private List<CheckboxItem> _items;
        
        public bool isAllChecked
        {
            get { return _isAllChecked; }
            set
            {
                _isAllChecked = value;
                OnPropertyChanged(nameof(isAllChecked));
            }
        }

        public List<CheckboxItem> items
        {
            get { return _items; }
            // This setter raises no change notification, so the constructor raises one itself
            // after filling the list.
            set { _items = value; }
        }

        public CategoryFilterPage()
        {
            InitializeComponent();
            
            _items = new List<CheckboxItem>();
            MockDataStore data = DependencyService.Get<MockDataStore>();
            items.Clear();
            // Each config item type becomes a row keyed by its mask. The default of true means a
            // category with no saved preference starts checked.
            items.AddRange( data.config.cfg.itemTypes.ConvertAll( c => new CheckboxItem(c.name, c.description, Prefs.GetCategorySelected((QuestionTypeMask)c.mask, true),( QuestionTypeMask)c.mask , this)));
            OnPropertyChanged(nameof(items));
            BindingContext = this;
            // If the config has no item types, All returns true, so the check-all state starts on.
            isAllChecked = items.All(x => x.isChecked);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back button, so Save is the only way this handler leaves
            // the page.
            return true;
        }

        private void CheckboxItem_OnClicked(object sender, EventArgs e)
        {
            // The tapped element's BindingContext is the row's CheckboxItem, because the page's
            // items are bound as the row contexts.
            CheckboxItem item = (CheckboxItem) ((VisualElement) sender).BindingContext;
            item.isChecked = !item.isChecked;
            isAllChecked = items.All(x => x.isChecked);

        }

        private async void Save_OnTapped(object sender, EventArgs e)
        {
            // If nothing is checked, an alert is shown and nothing is saved, so the page stays
            // open.
            if (items.Count(x => x.isChecked) == 0)
            {
              await DisplayAlert("Info","mindenkinek hogy?", "OK");
            }
            else
            {
                foreach (var item in items)
                {
                    // Toggles stay in memory until this loop runs, so changes made before leaving
                    // without saving are not stored.
                    Prefs.SetCategorySelected(item.mask, item.isChecked);
                }

                await Navigation.PopAsync();
            }

        }

        private void CheckAll_OnTapped(object sender, EventArgs e)
        {
            // The new state comes from the current flag. For example, with 2 of 3 rows checked the
            // flag is false, so the tap checks all three rows.
            isAllChecked = !isAllChecked;
            foreach (var item in items)
            {
                item.isChecked = isAllChecked;
            }
        }

        /// <summary>
        /// Each bindable row raises a property change on every setter, so the bound views update
        /// when the handlers change isChecked.
        /// </summary>
        public class CheckboxItem : ViewModels.BaseViewModel
        {
            private bool _isChecked;
            public QuestionTypeMask mask;
            private string _title;
            private string _desc;

            public string title
            {
                get { return _title; }
                set
                {
                    _title = value;
                    OnPropertyChanged(nameof(title));
                }
            }

            public string desc
            {
                get { return _desc; }
                set
                {
                    _desc = value;
                    OnPropertyChanged(nameof(desc));
                }
            }

            public bool isChecked
            {
                get { return _isChecked; }
                set
                {
                    _isChecked = value;
                    OnPropertyChanged(nameof(isChecked));
                }
            }

            public CheckboxItem(BaseContentPage c) : base(c)
            {
                this.title = String.Empty;
                this.isChecked = false;
            }

            public CheckboxItem(string title, string description,  bool isChecked, QuestionTypeMask mask,BaseContentPage c) : base(c)
            {
                this.desc = description;
                this.title = title;
                this.mask = mask;
                this.isChecked = isChecked;
            }
        }
    }
}
