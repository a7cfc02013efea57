/*
 * Handles the question carousel's buttons: confirming a multiple-answer question, asking for help,
 * clearing an item's error count, and offering the full version once free taps run out. A confirm
 * grades the current item's marked answers against its right answers and records errors, done
 * counts and tries in Prefs. It copies the marks into any marathon question, then opens the
 * comment, reveals the next button or advances through MoveToNextItem. Help marks the right
 * answers and can chain into the confirm or remove-errors handlers, so all three share the
 * showNextButton flag and list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using teacher.Services;
using teacher.module.Services;
using teacher.module.Models;
using teacher.module.Views;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Acr.UserDialogs;
using teacher.EventArgs;
using teacher.module.EventArgs;
using teacher.Styles;
using Xamarin.CommunityToolkit.Helpers;
using Plugin.DeviceInfo;
using teacher.module.Extensions;

namespace teacher.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class CarouselPage : BaseContentPage
  {

    /// <summary>
    /// Shows the offer only when the item isn't full version, Questions is a paid feature and
    /// carousel taps are at or over freeTapsCount, e.g. 20 taps against 20 free. Choosing buy opens
    /// UserPage modally, and a navigation failure is swallowed. The method then returns true
    /// whichever button was chosen, and callers stop.
    /// </summary>
    private async Task<bool> OfferFullVersionAsync()
    {
      if (!Prefs.IsFullVersion() && ProjectSettings.paidFeatures.Contains(PaidFeature.Questions) && Prefs.tapsSpentOnlyCarousel >= ProjectSettings.freeTapsCount)
      {
        if (await DisplayAlert("donate_title", "donate_message", "buy", "remind_later"))
        {
          try
          {
            await Navigation.PushModalAsync(new NavigationPage(new UserPage()));
          }
          catch
          {
          }
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// A null binding context or a "no" answer leaves both the stored and the shown error counts
    /// unchanged; OnHelpClicked also calls this after a successful move.
    /// </summary>
    private async void OnRemoveErrorsClicked(object sender, System.EventArgs args)
    {
      var item = (CarouselItem)((BindableObject)sender).BindingContext;
      if (item != null && (await UserDialogs.Instance.ConfirmAsync("remove_error_message", "remove_error_title", "yes", "no")))
      {
        Prefs.ClearErrorsItem(item.dataItem);
        item.errors = 0;
      }
    }

    private async void OnConfirmAnswerClicked(object sender, System.EventArgs args)
    {
      // For non-full users, an interstitial ad is awaited first once cwMeVYFeaR sits at or past
      // index defaultBlockSize in list; with a block size of 10, the eleventh item onward triggers
      // it.
      if (!Prefs.IsFullVersion() && ApiManager.InterstitialAdsEvent != null && cwMeVYFeaR != null && list.IndexOf(cwMeVYFeaR) >= ProjectSettings.defaultBlockSize)
      {
        await ApiManager.InterstitialAdsEvent();
      }
      CarouselItem item = cwMeVYFeaR;
      // Grading happens once per item; a confirmed item, or one without multiple answers, goes to
      // the else branch, which only advances.
      if (item.hasMultipleAnswers && !item.confirmed)
      {
        // With nothing marked the item stays unconfirmed and nothing is recorded.
        if (item.answers.Count(x => x.marked) == 0)
        {
          UserDialogs.Instance.Alert("choose_answer_for_this_question");
          return;
        }
        item.confirmed = true;
        // The marathon copy is rebuilt from scratch so its order and marks match answers; image
        // answers are stored as the Base64 of their file.
        if (item.marathonQuestion != null)
        {
          item.marathonQuestion.answers.Clear();
          item.answers.ForEach(_ =>
          {
            item.marathonQuestion.answers.Add(new MarathonQuestionAnswer()
            {
              value = _.type == AnswerType.Text ? _.question : ResourcesExtensions.FileToBase64(_.questionImagePath),
              marked = _.marked
            });
          });
        }
        bool hasWrongMarked = false;
        bool hasMissedRight = false;
        // allHelpSelected checks every answer, not only the right ones, and stays true for an
        // empty list.
        bool allHelpSelected = true;
        item.answers.ForEach(_ =>
        {
          if (_.marked && _.answerType == AnswerType.Text && !item.rightAnswers.Contains(_.id))
          {
            hasWrongMarked = true;
          }
          if (_.marked && _.answerType == AnswerType.Image && !item.rightAnswers.Contains(_.id))
          {
            hasWrongMarked = true;
          }
          if (!_.marked && item.rightAnswers.Contains(_.id))
          {
            hasMissedRight = true;
          }
          if (!_.helpSelected)
          {
            allHelpSelected = false;
          }
        });
        // A wrong answer marked or a right one missed counts as an error, otherwise as done.
        if (hasWrongMarked || hasMissedRight)
        {
          Prefs.SetItemErrors(item.dataItem, Prefs.GetItemErrors(item.dataItem) + 1);
        }
        else
        {
          Prefs.SetItemDone(item.dataItem, Prefs.GetItemDone(item.dataItem) + 1);
        }
        // Rereading from Prefs shows the stored total rather than this confirm alone.
        item.errors = Prefs.GetItemErrors(item.dataItem);
        Prefs.SetItemTries(item.dataItem, Prefs.GetItemTries(item.dataItem) + 1);
        Prefs.tapsSpent++;
        // OfferFullVersionAsync compares this counter with freeTapsCount.
        Prefs.tapsSpentOnlyCarousel++;
        ScrollView scrollView = null;
        // The first confirm of an item with a comment opens it instead of advancing, unless help
        // revealed everything. Any failure in the parent-chain lookup leaves scrollView null,
        // which skips the auto-scroll below.
        if (item.hasComment && !item.commentOpened && !allHelpSelected)
        {
          item.commentOpened = true;
          try
          {
            scrollView = ((sender as Xamarin.Forms.Element).Parent.Parent.Parent.Parent.FindByName("carouselView") as CarouselView).VisibleViews.FirstOrDefault(RO2v7h5AZa) as ScrollView;
          }
          catch
          {
            scrollView = null;
          }
          RefreshView();
        }
        else if (!item.commentOpened || allHelpSelected)
        {
          // Auto-advance needs full help plus either a single right answer or all right answers
          // marked; if MoveToNextItem refuses after the 300 ms pause, the next button is shown
          // instead.
          if ((item.sortedRightAnswers.Count == 1 || item.sortedRightAnswers.All(index => item.answers[index].marked)) && allHelpSelected)
          {
            await Task.Delay(300);
            if (list.IndexOf(item) + 1 < list.Count)
            {
              showNextButton = false;
              if (!MoveToNextItem(item, false))
              {
                showNextButton = true;
              }
              RefreshView();
              return;
            }
            RefreshView();
            // On the last item the button grows from 0.7 scale and fades in over 150 ms after a
            // 300 ms delay; neither animation is awaited.
            if (!showNextButton)
            {
              showNextButton = true;
              nextButton.Scale = 0.7f;
              nextButton.Opacity = 0;
              await Task.Delay(300);
              nextButton.ScaleTo(1, 150);
              nextButton.FadeTo(1, 150);
            }
            showNextButton = true;
          }
          else
          {
            RefreshView();
            if (!showNextButton)
            {
              showNextButton = true;
              nextButton.Scale = 0.7f;
              nextButton.Opacity = 0;
              await Task.Delay(300);
              nextButton.ScaleTo(1, 150);
              nextButton.FadeTo(1, 150);
            }
            showNextButton = true;
          }
        }
        // With the comment open and at least one answer marked, the next button is revealed with
        // the same animation.
        if (!allHelpSelected && item.hasComment && item.commentOpened && item.answers.Exists(answer => answer.marked))
        {
          showNextButton = false;
          if (!showNextButton)
          {
            showNextButton = true;
            nextButton.Scale = 0.7f;
            nextButton.Opacity = 0;
            await Task.Delay(300);
            nextButton.ScaleTo(1, 150);
            nextButton.FadeTo(1, 150);
          }
          showNextButton = true;
          await Task.Yield();
        }
        // Only the comment-opening branch sets scrollView, so scrolling happens only on that path.
        if (scrollView != null)
        {
          Frame commentView = (scrollView.FindByName("commentView") as Frame);
          Label commentTitle = (scrollView.FindByName("commentTitle") as Label);
          double commentTop = GetRelativeYOf(commentView, scrollView);
          // The view scrolls only when the comment bottom, less two title heights, falls below the
          // visible area above bottomBar. For example, with top 900, height 200 and title 30,
          // 1040 exceeds a view of 800 minus 100.
          if (Prefs.autoScrollToCommentOrAnswer && commentTop + commentView.Height - commentTitle.Height * 2 > scrollView.Height - bottomBar.Height)
          {
            // Capping at content height minus view height keeps the scroll from passing the end.
            await scrollView.ScrollToAsync(0, Math.Min(scrollView.Content.Height - scrollView.Height, commentTop - commentTitle.Height * 2), true);
          }
        }
      }
      else
      {
        // On a confirmed item the button acts as next. If the move fails, the page is popped;
        // CheckToShowRateUs runs only after a pop in the first case but in every case in the
        // second.
        if (item.sortedRightAnswers.Count == 1 || item.sortedRightAnswers.All(index => !item.answers[index].marked))
        {
          if (!MoveToNextItem(cwMeVYFeaR, false))
          {
            await Navigation.PopAsync();
            CheckToShowRateUs();
          }
          else
          {
            RefreshView();
          }
        }
        else
        {
          if (!MoveToNextItem(cwMeVYFeaR, false))
          {
            await Navigation.PopAsync();
          }
          CheckToShowRateUs();
        }
      }
    }

    private async void OnHelpClicked(object sender, System.EventArgs args)
    {
      // The full-version gate comes first, because help spends a tap.
      if (await OfferFullVersionAsync())
      {
        return;
      }
      CarouselItem item = (CarouselItem)((BindableObject)sender).BindingContext;
      // An item with no right answers is reported and left unchanged.
      if (item.sortedRightAnswers.Count == 0)
      {
        Analytics.ReportMessage("There is no right answers. Question id is " + item.dataItem.id);
        return;
      }
      bool allHelpSelected = true;
      int firstHelpedIndex = -1;
      // allHelpSelected records whether every right answer was already revealed before this tap,
      // so a second help tap advances; firstHelpedIndex ends as the first entry of
      // sortedRightAnswers.
      for (int i = 0; i < item.sortedRightAnswers.Count; i++)
      {
        item.answers[item.sortedRightAnswers[i]].color = UIExtensions.GetColor((string)null);
        item.answers[item.sortedRightAnswers[i]].borderColor = item.answers[item.sortedRightAnswers[i]].color;
        if (firstHelpedIndex == -1)
        {
          firstHelpedIndex = item.sortedRightAnswers[i];
        }
        if (!item.answers[item.sortedRightAnswers[i]].helpSelected)
        {
          allHelpSelected = false;
        }
        item.answers[item.sortedRightAnswers[i]].marked = true;
        item.answers[item.sortedRightAnswers[i]].helpSelected = true;
        // Rebuilding after each right answer means the final rebuild holds every mark.
        if (item.marathonQuestion != null)
        {
          item.marathonQuestion.answers.Clear();
          item.answers.ForEach(_ =>
          {
            item.marathonQuestion.answers.Add(new MarathonQuestionAnswer()
            {
              value = _.type == AnswerType.Text ? _.question : ResourcesExtensions.FileToBase64(_.questionImagePath),
              marked = _.marked
            });
          });
        }
      }
      // On success the remove-errors dialog follows. A failed move calls Hi9eEpfbld(true) unless
      // the item is last; on the last item it shows the next button or, if shown, opens an unread
      // comment through the confirm handler.
      if (allHelpSelected || showNextButton)
      {
        if (MoveToNextItem(item, true))
        {
          OnRemoveErrorsClicked(sender, new System.EventArgs());
        }
        else
        {
          if (list.IndexOf(item) < list.Count - 1)
          {
            Hi9eEpfbld(true);
          }
          else
          {
            if (!showNextButton)
            {
              showNextButton = true;
            }
            else if (item.hasComment && !item.commentOpened)
            {
              OnConfirmAnswerClicked(sender, args);
            }
          }
        }
        // This path returns before the done and tries counters below.
        return;
      }
      else
      {
        if (item.hasComment)
        {
          // The confirm handler then grades the answers help just marked and opens the comment.
          OnConfirmAnswerClicked(sender, args);
        }
        else
        {
          if (firstHelpedIndex > -1)
          {
            // The ScrollView is six parents up from the sender, and the answer layout is taken by
            // index from answersStack; it scrolls only if the answer ends below the area above
            // bottomBar.
            ScrollView scrollView = ((sender as Xamarin.Forms.Element).Parent.Parent.Parent.Parent.Parent.Parent) as ScrollView;
            var answerLayout = (scrollView.FindByName("answersStack") as StackLayout).Children.ToList()[firstHelpedIndex] as Layout;
            double answerTop = GetRelativeYOf(answerLayout, scrollView);
            if (answerTop + answerLayout.Height > scrollView.Height - bottomBar.Height)
            {
              scrollView.ScrollToAsync(0, Math.Min(scrollView.Content.Height - scrollView.Height, answerTop), true);
            }
          }
        }
      }
      // A help tap that doesn't advance counts the item as done and as a try.
      Prefs.SetItemDone(item.dataItem, Prefs.GetItemDone(item.dataItem) + 1);
      // The stored tries value grows by one. For example, 0 becomes 1 and 3 becomes 4.
      Prefs.SetItemTries(item.dataItem, Prefs.GetItemTries(item.dataItem) + 1);
      Prefs.tapsSpent++;
      Prefs.tapsSpentOnlyCarousel++;
      RefreshView();
    }
  }
}
