/*
 * Runs the marathon list page: each Marathon is wrapped in a bindable ListItem row, and the
 * handlers open question pages, rename or send marathons through the list stored in Prefs, and
 * highlight the active marathon. OnAppearing fills items in one of two ways: from scratch on first
 * load, or by cloning selectedItem after OpenQuestions has set it. It then sets the page-dot
 * divider and starts GoNext. GoNext waits three seconds and, if no newer call has started, toggles
 * and scrolls to the row whose pk matches the active stored marathon. The fields items,
 * selectedItem, dataService and dot are shared across these handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using teacher.module.Models;
using teacher.module.Pages;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;
using teacher.ViewModels;
using teacher.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarathonListPage : BaseContentPage
    {
        //item class to hold listview items
        public class ListItem : BaseViewModel
        {
            private Marathon _marathon;

            /// <summary>
            /// The setter also raises a change for name, because name is read from the marathon and
            /// would otherwise stay stale in the bindings.
            /// </summary>
            public Marathon marathon
            {
                get { return _marathon; }
                set { _marathon = value; OnPropertyChanged(nameof(marathon)); OnPropertyChanged(nameof(name)); }
            }

            Command? animateCommand;
            public Command AnimateCommand
            {
                get => animateCommand ??= new Command(AnimateBack);
            }

            private bool _isVisible;

            public bool isVisible
            {
                get { return _isVisible; }
                set { _isVisible = value; OnPropertyChanged(nameof(isVisible)); }
            }

            private bool _isShort;

            public bool isShort
            {
                get { return _isShort; }
                set { _isShort = value; OnPropertyChanged(nameof(isShort)); }
            }

            /// <summary>
            /// Flips isShort; AnimateCommand, GoNext and ShowSelectedItem all use it to collapse or
            /// expand a row.
            /// </summary>
            public void AnimateBack()
            {
                isShort = !isShort;
            }

            /// <summary>
            /// Shallow copy: the clone shares the marathon with the original until it is
            /// reassigned; the command and Ad object are created afresh for the clone.
            /// </summary>
            public ListItem Clone()
            {
                var copy = (ListItem)MemberwiseClone();
                // The cached Command wraps AnimateBack bound to the original instance, so it is
                // cleared here for the clone to build its own. Without this, tapping a cloned row
                // would toggle the original.
                copy.animateCommand = null;
                copy.ad = null;
                return copy;
            }


            AdItem? ad;
            /// <summary>
            /// Built once, on first read, from otherPics, or from an empty string when marathon is
            /// null; assigning a new marathon afterwards does not rebuild it.
            /// </summary>
            public AdItem Ad
            {
                get => ad ??= new AdItem(marathon != null ? marathon.otherPics : "");
            }
            public string date
            {
                get
                {
                    // Fields 7, 8 and 9 of the returned value are read as year, month and day;
                    // int.Parse throws if any of them is not numeric.
                    var myDate = Helper.GetShamsiDate(marathon != null ? marathon.date : "");
                    var _day = int.Parse(myDate[9]);
                    var _month = int.Parse(myDate[8]);
                    var _year = int.Parse(myDate[7]);

                    var dayOfWeek = new PersianDateServices().GetDayOfWeek(_year, _month, _day);

                    var dayOfWeekShamsi = "";
                    if (dayOfWeek == DayOfWeek.Saturday)
                        dayOfWeekShamsi = "شنبه";

                    if (dayOfWeek == DayOfWeek.Sunday)
                        dayOfWeekShamsi = "یکشنبه";
                    if (dayOfWeek == DayOfWeek.Monday)
                        dayOfWeekShamsi = "دوشنبه";
                    if (dayOfWeek == DayOfWeek.Tuesday)
                        dayOfWeekShamsi = "سه شنبه";
                    if (dayOfWeek == DayOfWeek.Wednesday)
                        dayOfWeekShamsi = "چهارشنبه";
                    if (dayOfWeek == DayOfWeek.Thursday)
                        dayOfWeekShamsi = "پنجشنبه";
                    if (dayOfWeek == DayOfWeek.Friday)
                        dayOfWeekShamsi = "جمعه";
                    // Parsing drops leading zeros, so fields "1402", "07" and "03" on a Saturday
                    // give "1402/7/3-شنبه".
                    return _year + "/" + _month + "/" + _day + "-" + dayOfWeekShamsi;
                }
            }

            public string time => Helper.GetClockTime(marathon != null ? marathon.date : "");

            public List<string> images
            {
                get
                {
                    // A list is returned only when both pictures are set; if either is empty, the
                    // list is empty.
                    if (!string.IsNullOrEmpty(marathon.firstPic) && !string.IsNullOrEmpty(marathon.secondPic))
                        return new List<string> { marathon.firstPic, marathon.secondPic };
                    return new List<string>();
                }
            }
            public string image => marathon != null ? marathon.firstPic : "";

            public string secondImage => marathon != null ? marathon.secondPic : "";


            public string name => marathon != null ? marathon.marathonName : "";

            private string? _marName;

            /// <summary>
            /// Holds the name typed into the rename prompt, kept apart from name, which comes from
            /// the marathon.
            /// </summary>
            public string? marName
            {
                get { return _marName; }
                set { _marName = value; OnPropertyChanged(nameof(marName)); }
            }
        }

        /// <summary>
        /// When set, it tells the next OnAppearing to rebuild the rows from this item. GoNext and
        /// ShowSelectedItem also use it briefly to point at the row being animated.
        /// </summary>
        public ListItem? selectedItem;
        void OnImageLoad(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Renames a marathon. The tapped row must be in items and have a stored record with the
        /// same pk. The prompt opens with the stored name, and an accepted new name is saved back
        /// to Prefs. Any exception is swallowed.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                var item = (ListItem?)((BindableObject)sender!).BindingContext;
                if (item != null)
                {
                    var index = items.IndexOf(item);
                    if (index > -1)
                    {
                        var ml = Prefs.GetMarathonList();
                        var res = ml.list.FirstOrDefault(i => i.pk == item.marathon.pk);
                        if (res != null)
                        {
                            var result = await DisplayPromptAsync("نام مارتن",
                                "نام مارتن را وارد کنید:",
                                "ثبت", "لغو", res.name);
                            // Cancel, an empty entry or the same name leaves both Prefs and the
                            // row unchanged.
                            if (!string.IsNullOrEmpty(result) && result != res.name)
                            {
                                res.name = result;
                                Prefs.SetMarathonList(ml);
                                item.marName = result;
                                // The stored record replaces the row's marathon, so the name
                                // binding picks up the new name through the marathon setter.
                                item.marathon = res;
                                OnPropertyChanged("items");
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        public MarathonListPage()
        {
            InitializeComponent();
        }
        private async void TapGestureRecognizer_Tapped_3(object? sender, EventArgs e)
        {
            BindableObject s = (BindableObject)sender!;
            var item = (ListItem)s.BindingContext;
            // add ad
            if (ApiManager.InterstitialAdsEvent != null)
                await ApiManager.InterstitialAdsEvent();
            // Fills the page's dataService field, which OnButtonSore_Clicked, OnAppearing and
            // GoNext read later.
            dataService = DependencyService.Get<MockDataStore>();
            await Navigation.PushAsync(new teacher.Views.CarouselPage(item.marathon.questions.ConvertAll(i => new QuestionItem(i)), item.marathon, -1));
        }

        private void BtnTest_OnClicked(object? sender, EventArgs e)
        {
            BindableObject s = (BindableObject)sender!;
            var item = (ListItem)s.BindingContext;
            OpenQuestions(item);
        }

        /// <summary>
        /// Marathons with no questions only get an alert. Otherwise selectedItem is set so the list
        /// rebuilds when the user comes back. Large marathons go to QuestionBlocksPage; the rest
        /// open a carousel straight away, after any interstitial ad.
        /// </summary>
        private async void OpenQuestions(ListItem it)
        {
            if (it.marathon.questions.Count == 0)
            {
                UserDialogs.Instance.Alert("مهلت پاسخ دادن به سوالات این مارتن به پایان رسیده است و همچنان منتظر پاسخ های شما هستیم.");
                return;
            }
            selectedItem = it;
            // A block size of -1 means the default of 100. For example, 150 questions with size -1
            // exceed 100 and open the block page, while 80 questions open the carousel.
            var count = (Prefs.questionBlockSize == -1) ? 100 : Prefs.questionBlockSize;
            if (it.marathon.questions.Count > count)
                await Navigation.PushAsync(new QuestionBlocksPage(it.marathon));
            else
            {
                // add ad
                if (ApiManager.InterstitialAdsEvent != null)
                    await ApiManager.InterstitialAdsEvent();
                var dataService = DependencyService.Get<MockDataStore>();
                await Navigation.PushAsync(new teacher.Views.CarouselPage(it.marathon.questions.ConvertAll(i => new QuestionItem(i)), it.marathon, -1));
            }
        }

        /// <summary>
        /// Sends a marathon's status only when it has questions and its stored record is neither
        /// "Sent" nor "BlockSent". Each other case shows a toast instead, and exceptions are
        /// swallowed.
        /// </summary>
        private void BtnSend_OnClicked(object? sender, EventArgs e)
        {
            BindableObject s = (BindableObject)sender!;
            var item = (ListItem)s.BindingContext;

            try
            {
                if (item != null && item.marathon.questions.Count > 0)
                {
                    var ml = Prefs.GetMarathonList();
                    var res = ml.list.FirstOrDefault(i => i.pk == item.marathon.pk);
                    // The else branch covers both a missing stored record and the "BlockSent"
                    // status.
                    if (res != null && res.status != "BlockSent")
                    {
                        if (res.status != "Sent")
                            ApiManager.SendStatusMarathon(item.marathon.pk);
                        else
                            AppExtension.Toast("پاسخ سوالات همین مارتن برای مدرسه شما ارسال شده است.");
                    }
                    else
                    {
                        AppExtension.Toast(
                            "تعداد پاسخهای این مارتن برابر یا بیشتر از حد مجاز است و نمی توانید پاسخ های بیشتری برای این مارتن ارسال کنید.");
                    }
                }
                else
                {
                    AppExtension.Toast("مارتن خالی است و پرسشی برای آن مارتن ثبت نشده است");
                }
            }
            catch
            {
            }
        }


        private void OnButton_Clicked(object? sender, EventArgs e)
        {
            try
            {
                var myItem = (Button)sender!;
                // Takes the second-to-last character of CommandParameter, so "m12" gives "1"
                // before ToNumber. Parameters shorter than two characters throw inside Substring,
                // and the catch swallows that.
                LinkAccountPage.Instance.lastUsedMartin = myItem.CommandParameter.ToString()!.Substring(myItem.CommandParameter.ToString()!.Length - 2, 1).ToNumber();
                Navigation.PopAsync();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows any interstitial ad, resets the exam in dataService and opens a carousel over all
        /// of its questions.
        /// </summary>
        private async void OnButtonSore_Clicked(object? sender, EventArgs e)
        {
            // add ad
            if (ApiManager.InterstitialAdsEvent != null)
                await ApiManager.InterstitialAdsEvent();

            dataService.ResetExam();
            Navigation.PushAsync(new teacher.Views.CarouselPage(
                dataService.GetAllQuestions().Select(i => new QuestionItem(i))!
                    .ToList()));
        }
        private void BtnEdit_OnClicked(object? sender, EventArgs e)
        {
            var ml = Prefs.GetMarathonList();
            // Opens the picture page for the first active stored marathon; nothing happens when
            // none is active.
            var text = ml.list.FirstOrDefault(i => i != null && i.isActive);

            if (text != null)
            {
                Navigation.PushAsync(new MarathonPicturePage(text.pk));
            }
        }
        private void BtnRefresh_OnClicked(object? sender, EventArgs e)
        {
            ApiManager.UpdateActiveMarathonMessage(true);
        }




        /// <summary>
        /// Current page of the divider dots; on first load it counts the marathons already shown.
        /// </summary>
        int dot = 0;
        /// <summary>
        /// Uses two paths. The first runs when selectedItem is set, after returning from questions,
        /// and rebuilds the rows on the main thread by cloning it. The second runs on first load
        /// and builds the rows directly. Both return early, leaving items empty, when no stored
        /// marathon is active.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (selectedItem != null)
            {
                var template = selectedItem;
                Device.BeginInvokeOnMainThread(() =>
                {
                    items.Clear();
                    var ml = Prefs.GetMarathonList();
                    var text = ml.list.FirstOrDefault(i => i.isActive);

                    if (text == null)
                        return;
                    foreach (var i in dataService.GetMarathons()!
                        .Where(i => i != null && i.isAccess))
                    {
                        // Each clone copies the template's isShort, isVisible and marName, then
                        // gets its own marathon. isShort is then forced to true for sent
                        // marathons.
                        var item = template.Clone();
                        item.marathon = i;
                        if (text.IsSent(i.pk) == true)
                            item.isShort = true;
                        items.Add(item);
                    }
                    // Cleared inside the queued action once the rows are rebuilt.
                    selectedItem = null;
                });
            }


            divider.DotCount = items.Count;
            divider.CurrentPage = dot;

            // The second GoNext call below replaces this one through the token, so only one toggle
            // happens per appearance.
            _ = GoNext();
            selectedItem = null;

            if (IsFirstLoad)
            {
                IsFirstLoad = false;
                items.Clear();
                dot = 0;
                var ml = Prefs.GetMarathonList();
                var text = ml.list.FirstOrDefault(i => i.isActive);


                foreach (var i in dataService!.GetMarathons())
                    if (i != null)
                    {
                        if (text != null)
                        {
                            var item = new ListItem { marathon = i };
                            if (text.IsSent(i.pk) == true)
                                item.isShort = true;
                            items.Add(item);
                            // For example, with three marathons of which two have been shown, dot
                            // ends at 2 and the divider shows page 2 of 3.
                            if (text.Shown(i.pk) == true)
                                dot++;
                        }
                    }
            }


            divider.DotCount = items.Count;
            divider.CurrentPage = dot;

            _ = GoNext();
        }

        List<ListItem> items = new List<ListItem>();
        protected override bool OnBackButtonPressed()
        {
            // Returning true blocks the default back handling; choosing Exit leaves the page.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // DisplayPromptAsync returns null when Cancel is chosen, so any text, even empty,
                // counts as Exit.
                var answer = await DisplayPromptAsync("Do Your Want Close teacher Test ?", "", "Exit", "Cancel");
                if (answer != null)
                    await Navigation.PopAsync();
            });
            return true;
        }

        int goNextToken;
        /// <summary>
        /// Waits three seconds and acts only when ApiManager.active is null and a stored marathon
        /// is active. On the main thread it toggles and scrolls to each row with that pk. When no
        /// row matches, it adds rows for that pk from dataService and toggles them.
        /// </summary>
        async Task GoNext()
        {
            // If a call takes token 1 and another starts within the delay and takes token 2, the
            // first wakes, sees 2 and returns.
            var token = ++goNextToken;
            await Task.Delay(3000);
            // Only the most recent call goes on to toggle the active row.
            if (token != goNextToken)
                return;
            if (ApiManager.active == null)
            {
                var text = Prefs.GetMarathonList().list.FirstOrDefault(i => i.isActive);

                if (text != null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        var hasSame = false;
                        foreach (var i in items)
                        {
                            if ((i.marathon.pk == text.pk))
                            {
                                selectedItem = i;
                                hasSame = true;

                                selectedItem.AnimateBack();
                                marathonsView.ScrollTo(selectedItem, position: ScrollToPosition.Start);
                                selectedItem = null;
                            }
                        }

                        // The added rows are toggled but not scrolled to.
                        if (!hasSame)
                            foreach (var i in dataService.GetMarathons()!
                                .Where(i => i != null && i.pk == text.pk))
                            {
                                var item = new ListItem();
                                item.marathon = i;
                                if (text.IsSent(i.pk) == true)
                                    item.isShort = true;
                                items.Add(item);
                                item.AnimateBack();
                            }
                    });
                }
            }
        }

        /// <summary>
        /// After GoNext's delay, toggles the row with the same pk as selectedItem, scrolls it into
        /// view with animation and clears selectedItem.
        /// </summary>
        private async void ShowSelectedItem()
        {
            await GoNext();
            if (selectedItem != null)
            {
                var item = items.FirstOrDefault(i => i.marathon.pk == selectedItem.marathon.pk);
                if (item != null)
                {
                    selectedItem = item;
                    item.AnimateBack();
                    marathonsView.ScrollTo(item, -1, ScrollToPosition.MakeVisible, true);
                    selectedItem = null;
                }
            }
            else
                selectedItem = null;
        }
    }
}
