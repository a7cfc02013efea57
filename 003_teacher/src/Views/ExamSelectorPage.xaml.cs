/*
 * Shows question categories as checkboxes and lets the user toggle them and start an exam. Each
 * checkbox comes from a configured item type, and its checked state comes from the saved exam
 * selection. If the exam selector setting is off, the constructor fills the list once with every
 * type. If it is on, the list is rebuilt on each appearance, keeping only categories the category
 * preferences leave selected. Toggles are saved to preferences at once, so a rebuild restores
 * them, and the other handlers navigate or send a share mail.
 */
using Acr.UserDialogs;
using Plugin.InAppBilling;
using Plugin.StoreReview;
using System.Collections.ObjectModel;
using System.Linq;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamSelectorPage : BaseContentPage
    {
        private bool _showFilterHint;
        public bool showFilterHint 
        {
            get
            {
                return _showFilterHint;
            }
            set
            {
                _showFilterHint = value;
                // With no argument, the caller's name is raised as the changed property, so
                // bindings on showFilterHint refresh.
                this.OnPropertyChanged();
            }
        }

        #region Constructors
        //--Models
        ObservableCollection<CheckboxItem> _items;
        public ObservableCollection<CheckboxItem> items { get => _items; set => _items = value; }

        //--Constructors
        public ExamSelectorPage()
        {
            InitializeComponent();

            // Created in both cases so OnAppearing can clear and refill it without a null check.
            items = new ObservableCollection<CheckboxItem>();
            
            // With the selector off, this is the only place the list is filled, and it has no
            // category filter. With it on, the list stays empty here until OnAppearing runs.
            if (!DependencyService.Get<MockDataStore>().config.cfg.showExamSelector)
            { 
                items.Clear();
                foreach (TypeItem it in DependencyService.Get<MockDataStore>().config.cfg.itemTypes)
                {
                    items.Add(new CheckboxItem(
                       this,
                       it.name,
                       it.checkedByDefault,
                       (QuestionTypeMask)it.mask) { isChecked = Prefs.GetExamCategorySelected((QuestionTypeMask)it.mask, it.checkedByDefault) });
                }

                BindingContext = this;

            }
            else
            {
                BindingContext = this;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (DependencyService.Get<MockDataStore>().config.cfg.showExamSelector)
            {
                MockDataStore ds = DependencyService.Get<MockDataStore>();

                // Cleared first so repeated appearances do not add duplicate rows.
                items.Clear();

                //Load item according to user preferences
                foreach (TypeItem it in ds.config.cfg.itemTypes)
                {
                    // A category with no saved setting counts as selected, because the default
                    // passed is true.
                    if (Prefs.GetCategorySelected((QuestionTypeMask)it.mask, true))
                    {
                        items.Add(new CheckboxItem(
                            this,
                            it.name,
                            it.checkedByDefault,
                            (QuestionTypeMask)it.mask) { isChecked = Prefs.GetExamCategorySelected((QuestionTypeMask)it.mask, it.checkedByDefault) });
                    }
                }

                // The hint shows only until it is acknowledged, and only while every category is
                // still selected. For example, two types with no saved settings and the hint
                // unseen give true. An empty type list also gives true, since All is true on no
                // elements.
                showFilterHint = !Prefs.filterHintShown && ds.config.cfg.itemTypes.All(x => Prefs.GetCategorySelected((QuestionTypeMask)x.mask, true));

                // The items setter raises no notification, so the refilled collection is announced
                // here.
                OnPropertyChanged("items");
            }
        }
        #endregion
        
        private void OnStartExam(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new CategoryFilterPage());
        }

        private void OnAcknowledgeFilterHint(object sender, System.EventArgs e)
        {
            // Saved so that later appearances, which recompute the flag, keep the hint hidden.
            Prefs.filterHintShown = true;
            showFilterHint = false;
        }

        private void OnRedeemCodeTapped(object sender, System.EventArgs e) 
        {
            MenuPage.rootPage.NavigateFromMenu(2);
        }

        protected void HandleSettingsToolbar(object sender, System.EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu(9);
        }

        async void OnShareThisApp(object sender, System.EventArgs e)
        {
                    MailMessage msg = new MailMessage();
                    string body = "<a href='" + Util.appStoreLink + "' style='color:#FF0000;text-decoration:none;font-size: 28px;text-align: center;font-weight: bold;' >RA02 Trafikregler 环岛交通法规 2022 </a><br /><br /><br />" +
                        teacher.Resources.Strings.MailMessageShareAppBody.Replace("#LINK#", Util.appStoreLink);

                    // The loading indicator covers the whole wait for the mail send.
                    UserDialogs.Instance.ShowLoading();
                    await msg.SendAsync(teacher.Resources.Strings.MailMessageShareAppSubject, body);
                    UserDialogs.Instance.HideLoading();
        }


        private void OnToggleTapped(object sender, System.EventArgs e)
        {
            // The tapped view's binding context is expected to be that row's CheckboxItem. Any
            // other context makes this cast throw.
            CheckboxItem item = (CheckboxItem)((BindableObject)sender).BindingContext;
            item.isChecked = !item.isChecked;
            // Written straight away, so the next OnAppearing rebuild reads the new state.
            Prefs.SetExamCategorySelected(item.mask, item.isChecked);
        }


    }

}
