/*
 * Lists the ways to build a marathon, a shuffled set of question ids, and runs the chosen one when
 * a templated row is tapped. The constructor fills the items collection and then binds the page to
 * itself; each ListItem carries its own action. The first row only pushes a category selector. The
 * other three share a gate: without the full version, a paid-listed feature offers the purchase
 * page and stops, and a video-ad-listed feature asks for an ad and stops if refused. Each then
 * filters the question config by stored errors and/or favorites, appends a new marathon to the
 * saved list, saves it and pops back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.ViewModels;
using teacher.Views;
using teacher.Services;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using Acr.UserDialogs;
using teacher.module.Services;

using teacher.module.Models;

namespace teacher.module.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MarathonCreationModeSelectorPage : BaseContentPage
  {
    /// <summary>
    /// Static hook called with the page after all four rows exist; a subscriber stays attached for
    /// every page built later.
    /// </summary>
    public static Action<MarathonCreationModeSelectorPage> onModesLoaded;
    /// <summary>
    /// Row model for the list template; each setter raises a change notification under the
    /// property's own name so bound views refresh.
    /// </summary>
    public class ListItem : BaseViewModel
    {
      string _title;
      public string title
      {
        get { return _title; }
        set { _title = value; OnPropertyChanged("title"); }
      }
      string _desc;
      public string desc
      {
        get { return _desc; }
        set { _desc = value; OnPropertyChanged("desc"); }
      }
      ImageSource _image;
      public ImageSource image
      {
        get { return _image; }
        set { _image = value; OnPropertyChanged("image"); }
      }
      /// <summary>
      /// Invoked by DataTemplatedTapped; when null the tap does nothing.
      /// </summary>
      public Action action;

      public ListItem(BaseContentPage content) : base(content) { }
    }
    ObservableCollection<ListItem> _items;
    public ObservableCollection<ListItem> items
    {
      get { return _items; }
      set { _items = value; }
    }
    public MarathonCreationModeSelectorPage()
    {
      // Created before fillData runs, because fillData adds to it directly.
      _items = new ObservableCollection<ListItem>();
      InitializeComponent();
      fillData();
      BindingContext = this;
    }
    void fillData()
    {
      // Row images are embedded resources looked up in the assembly that defines
      // ImageResourceExtension.
      var assembly = typeof(ImageResourceExtension).GetTypeInfo().Assembly;
      
       _items.Add(new ListItem(this) {
        title = Properties.TextsMarathon.marathon_onlyErrorsAndFavorites,
        desc = Properties.TextsMarathon.marathon_onlyErrorsAndFavorites_desc,
        action = () => {
          Navigation.PushAsync(new MarathonCategorySelectorPage());
        },
        image = ImageSource.FromResource("teacher.images.marathonErrors.png",assembly),
      });
      _items.Add(new ListItem(this) {
        title = Properties.TextsMarathon.marathon_3years,
        desc = Properties.TextsMarathon.marathon_3years_desc,
        action = async () => {
          // Paid check comes first, so a feature in both lists is treated as paid. After the
          // purchase prompt the action returns whether or not the user accepted. Failures from
          // pushing the purchase page are swallowed.
          if (!Prefs.IsFullVersion()){
            if(ProjectSettings.paidFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites)){
              if(await DisplayAlert(Properties.Texts.wantFullVersionTitle, Properties.Texts.wantFullVersion, Properties.Texts.wantFullersionBuy, Properties.Texts.no))
              {
                try { await Navigation.PushModalAsync(new NavigationPage(new UserPage())); }
                catch { }
              }
              return;
            }
            else if(ProjectSettings.videoAdsFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites)){
              // AskForAds returning false cancels creation before anything is read or saved.
              if(!await AskForAds(false)) return;
            };
          }
          // The whole saved list is loaded, extended by one marathon and written back, so earlier
          // marathons are kept.
          var all = Prefs.GetMarathonList();
          var item = new Marathon()
          {
            name = Properties.TextsMarathon.marathon_3years,
            dateCreated = DateTime.Now.Ticks
          };
          // Keeps only questions with a stored error count above zero; each becomes one
          // MarathonQuestion holding just its id.
          var questions = Xamarin.Forms.DependencyService.Get<MockDataStore>().config.items.FindAll(x => Prefs.GetItemErrors(x) > 0);

          if(questions.Count == 0)
          {
            // The alert is not awaited. The method returns at once, nothing is saved, and the page
            // stays open.
            UserDialogs.Instance.AlertAsync(message: Properties.Texts.marathon_no_question);
            return;
          }
          
          item.questions.AddRange(questions.ConvertAll(x => new MarathonQuestion() { id = x.id }));
          // Randomizes question order so repeated marathons from the same pool differ.
          item.questions.Shuffle();

          all.list.Add(item);
          Prefs.SetMarathonList(all);
          // Returns to the previous page only after the new list has been saved.
          await Navigation.PopAsync();
        },
        image = ImageSource.FromResource("teacher.images.marathon.png",assembly),
      });
       _items.Add(new ListItem(this) {
        title = Properties.TextsMarathon.marathon_onlyFavorites,
        desc = Properties.TextsMarathon.marathon_onlyFavorites_desc,
        action = async () => {
          if (!Prefs.IsFullVersion()){
            if(ProjectSettings.paidFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites)){
              if(await DisplayAlert(Properties.Texts.wantFullVersionTitle, Properties.Texts.wantFullVersion, Properties.Texts.wantFullersionBuy, Properties.Texts.no))
              {
                try { await Navigation.PushModalAsync(new NavigationPage(new UserPage())); }
                catch { }
              }
              return;
            }
            else if(ProjectSettings.videoAdsFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites)){
              if(!await AskForAds(false)) return;
            };
          }
          var all = Prefs.GetMarathonList();
          var item = new Marathon()
          {
            name = Properties.TextsMarathon.marathon_onlyFavorites,
            dateCreated = DateTime.Now.Ticks
          };
          // Favorites only. A question with errors but not favorited is excluded.
          var questions = Xamarin.Forms.DependencyService.Get<MockDataStore>().config.items.FindAll(x => Prefs.GetItemFavorite(x));
          
          if(questions.Count == 0)
          {
            UserDialogs.Instance.AlertAsync(message: Properties.Texts.marathon_no_question);
            return;
          }

          item.questions.AddRange(questions.ConvertAll(x => new MarathonQuestion() { id = x.id }));
          item.questions.Shuffle();

          all.list.Add(item);
          Prefs.SetMarathonList(all);
          await Navigation.PopAsync();
        },
        image = ImageSource.FromResource("teacher.images.favorites.png",assembly),
      });

       _items.Add(new ListItem(this)
       {
         title = Properties.TextsMarathon.marathon_all,
         desc = Properties.TextsMarathon.marathon_all_desc,
         action = async () =>
         {
           if (!Prefs.IsFullVersion())
           {
            if(ProjectSettings.paidFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites)){
              if(await DisplayAlert(Properties.Texts.wantFullVersionTitle, Properties.Texts.wantFullVersion, Properties.Texts.wantFullersionBuy, Properties.Texts.no))
              {
                try { await Navigation.PushModalAsync(new NavigationPage(new UserPage())); }
                catch { }
              }
              return;
            }
            else if(ProjectSettings.videoAdsFeatures.Contains(PaidFeature.MarathonByErrorsAndFavorites)){
              if(!await AskForAds(false)) return;
            };
           }
           var all = Prefs.GetMarathonList();
           var item = new Marathon()
           {
             name = Properties.TextsMarathon.marathon_all,
             dateCreated = DateTime.Now.Ticks
           };
           // Union of both filters. A question that is both favorite and erred appears once, since
           // FindAll tests each config item a single time.
           var questions = Xamarin.Forms.DependencyService.Get<MockDataStore>().config.items.FindAll(x => Prefs.GetItemFavorite(x) || Prefs.GetItemErrors(x) > 0);

           if (questions.Count == 0)
           {
             UserDialogs.Instance.AlertAsync(message: Properties.Texts.marathon_no_question);
             return;
           }

           item.questions.AddRange(questions.ConvertAll(x => new MarathonQuestion() { id = x.id }));
           item.questions.Shuffle();

           all.list.Add(item);
           Prefs.SetMarathonList(all);
           await Navigation.PopAsync();
         },
         image = ImageSource.FromResource("teacher.images.marathon.png",assembly),
       });

      // Runs after every row is added, so the hook sees the complete list.
      onModesLoaded?.Invoke(this);
    }
    void DataTemplatedTapped(object sender, System.EventArgs e)
    {
      // The tapped view's BindingContext is the ListItem its template row was built for. The cast
      // throws if the sender is bound to anything else.
      var item = (ListItem)((BindableObject)sender).BindingContext;
      item.action?.Invoke();
    }
    void titleTapped(object sender, System.EventArgs e)
    {
      // Navigation goes through the root menu page rather than this page's own stack.
      MenuPage.rootPage.NavigateFromMenu(9);
    }
  }

}
