/*
 * Handles taps on a carousel quiz page: a hint or comment toggle, an answer choice, and toggling a
 * choice before the question is confirmed. Each handler reads the tapped item from the sender's
 * BindingContext and updates its colors and marked flags. A single-choice answer also adds to
 * done, error and try counts in Prefs, then opens the comment, moves on, or reveals the next
 * button. The ScrollView used for auto-scrolling is found six Parent levels above the tapped
 * element, so the handlers depend on the page's element nesting.
 */
using System;
using System.Timers;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using System.Threading.Tasks;
using System.Linq;
using teacher.module.Extensions;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.module.Other;
using Rg.Plugins.Popup.Services;
using FFImageLoading;

namespace teacher.Views {
    public partial class CarouselPage : BaseContentPage {
    /// <summary>
    /// Toggles the item's hint or comment, then, if auto-scroll is on, scrolls so the opened
    /// content shows or returns to the top when it closes.
    /// </summary>
    private async void ButtonHintClicked(object sender, System.EventArgs e)
    {
        if (await IsInteractionBlockedAsync())
            return;
        CarouselItem carouselItem = (CarouselItem)((BindableObject)sender).BindingContext;
        carouselItem.HandleHintToggle();
        // The three yields let the toggled state reach the layout before positions and heights are
        // read below.
        await Task.Yield();
        await Task.Yield();
        await Task.Yield();
        if (Prefs.autoScrollToCommentOrAnswer)
        {
            var scrollView = ((sender as Element).Parent.Parent.Parent.Parent.Parent.Parent as ScrollView);
            var label = scrollView.FindByName("IODssDyU35Ts4G3YHZR") as Label;
            var layout = scrollView.FindByName("H62pw7ybZbyjREjTXL5") as Layout;
            double num = GetRelativeYOf(layout, scrollView);
            if (carouselItem.commentOpened)
            {
                // Scrolls only when the section's bottom, less two label heights, falls below the
                // area above the bottom bar. For example, num 800, height 200 and label 20 give
                // 960, which exceeds 900 − 100 = 800, so the target is min(Content.Height − 900,
                // 760), capped at the largest scroll offset.
                if (((num + layout.Height) - (label.Height * 2)) > (scrollView.Height - bottomBar.Height))
                    await scrollView.ScrollToAsync(0, Math.Min(scrollView.Content.Height - scrollView.Height, num - (label.Height * 2)), animated: true);
            }
            else
                await scrollView.ScrollToAsync(0, 0, animated: true);
        }
    }

    private async void AnswerClicked(object sender, System.EventArgs e)
    {
        if (await IsInteractionBlockedAsync())
            return;
        CarouselItemAnswer item = (CarouselItemAnswer)((BindableObject)sender).BindingContext;
        if (item == null)
            return;
        // Multi-answer questions are handled elsewhere, and none of the counters below change for
        // them.
        if (item.owner.hasMultipleAnswers)
        {
            HandleMultipleAnswer(item, sender as Element);
            return;
        }
        else
        {
            // With exactly one right answer, earlier picks are cleared so only this tap stays
            // marked. With several, earlier marks are kept so the all-marked check further down
            // can succeed.
            if (item.owner.sortedRightAnswers.Count == 1)
            {
                foreach (var answ in (carouselView.CurrentItem as CarouselItem).answers)
                {
                    answ.color = "A98EC6".GetColor();
                    answ.borderColor = answ.color;
                    answ.marked = false;
                    answ.helpSelected = false;
                }
            }
            item.marked = true;
            // The marathon record is rebuilt from scratch on each tap as the indexes of every
            // marked answer.
            if (item.owner.marathonQuestion != null)
            {
                item.owner.marathonQuestion.answers.Clear();
                item.owner.answers.ForEach(x =>
                {
                    if (x.marked)
                        item.owner.marathonQuestion.answers.Add(item.owner.answers.IndexOf(x));
                });
            }
            // flag is true when the tapped answer's index is among the right-answer indexes.
            bool flag = item.owner.sortedRightAnswers.Contains(item.owner.answers.IndexOf(item));
            if (flag)
            {
                item.color = "76B46A".GetColor();
                item.borderColor = item.color;
                item.helpSelected = false;
                Prefs.SetItemDone(item.owner.dataItem, Prefs.GetItemDone(item.owner.dataItem) + 1);
            }
            else
            {
                item.color = "ED7800".GetColor();
                item.borderColor = item.color;
                Prefs.SetItemErrors(item.owner.dataItem, Prefs.GetItemErrors(item.owner.dataItem) + 1);
                // When enabled, the single right answer is recolored and its border is animated to
                // point the user at it.
                if (Prefs.autoSelectRightAnswer && item.owner.sortedRightAnswers.Count == 1)
                {
                    item.owner.answers[item.owner.sortedRightAnswers[0]].color = "A98EC6".GetColor();
                    item.owner.answers[item.owner.sortedRightAnswers[0]].borderColor = "A98EC6".GetColor();
                    item.owner.answers[item.owner.sortedRightAnswers[0]].AnimateBorder();
                }
            }
            item.owner.errors = Prefs.GetItemErrors(item.owner.dataItem);
            Prefs.SetItemTries(item.owner.dataItem, Prefs.GetItemTries(item.owner.dataItem) + 1);
            ++Prefs.tapsSpent;
            ++Prefs.tapsSpentOnlyCarousel;
            ScrollView scrollView = null;
            // A first wrong tap on an item with a closed comment opens the comment. It also keeps
            // the ScrollView so the last block can scroll to the comment.
            if (item.owner.hasComment && !item.owner.commentOpened && !flag)
            {
                item.owner.commentOpened = true;
                scrollView = ((sender as Element).Parent.Parent.Parent.Parent.Parent.Parent as ScrollView);
                RefreshView();
            }
            else if ((item.owner.commentOpened || flag) && (item.owner.sortedRightAnswers.Count == 1 || item.owner.sortedRightAnswers.All(x => 
            {
                return item.owner.answers[x].marked;
            })) && flag)
            {
                await Task.Delay(300);
                if (list.IndexOf(item.owner) + 1 < list.Count)
                {
                    showNextButton = false;
                    if (!MoveToNextItem(item.owner, false))
                        showNextButton = true;
                    RefreshView();
                }
                else
                {
                    RefreshView();
                    if (!showNextButton)
                    {
                        showNextButton = true;
                        // The button starts shrunk and invisible, then grows and fades in over 150
                        // ms. Both animations run together because neither is awaited.
                        nextButton.Scale = 0.7f;
                        nextButton.Opacity = 0;
                        await Task.Delay(300);
                        nextButton.ScaleTo(1, 150);
                        nextButton.FadeTo(1, 150);
                    }
                    showNextButton = true;
                }
            }
            else if (!item.owner.commentOpened || flag)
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
            // A wrong answer with an open comment also reveals the next button. This includes the
            // tap that just opened the comment, since that answer is now marked.
            if (!flag && item.owner.hasComment && item.owner.commentOpened && item.owner.answers.Exists(x => x.marked))
            {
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
            // scrollView is set only when this tap opened the comment, so other taps never scroll
            // here.
            if (scrollView != null)
            {
                var comment = scrollView.FindByName("mhddZtVjLSp7UQULQxK") as Frame;
                var label = scrollView.FindByName("jNpDHpPZJmMfbrHIysj") as Label;
                double num = GetRelativeYOf(comment, scrollView);
                if (Prefs.autoScrollToCommentOrAnswer && (((num + comment.Height) - (label.Height * 2)) > (scrollView.Height - bottomBar.Height)))
                    await scrollView.ScrollToAsync(0, Math.Min(scrollView.Content.Height - scrollView.Height, num - (label.Height * 2)), animated: true);
            }
        }
    }

    /// <summary>
    /// Flips a choice until the question is confirmed, recolors every answer from its marked state,
    /// and reveals the next button. No counters are recorded here.
    /// </summary>
    private async void ToggleAnswer(CarouselItemAnswer item)
    {
        if (item.owner.confirmed)
            return;
        item.marked = !item.marked;
        item.helpSelected = false;
        item.owner.answers.ForEach(x =>
        {
            x.color = x.marked ? "7E57C2".GetColor() : "A98EC6".GetColor();
            x.borderColor = x.color;
        });
        if (!showNextButton)
        {
            showNextButton = true;
            nextButton.Scale = 0.7f;
            nextButton.Opacity = 0;
            await Task.Delay(300);
            nextButton.ScaleTo(1, 150);
            nextButton.FadeTo(1, 150);
        }
    }
}
}
