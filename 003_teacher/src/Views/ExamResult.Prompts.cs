/*
 * Handles the exam result page's follow-up actions: opening the error review behind a full-version
 * or video-ad check, requesting a store review, and building a per-ticket summary of errors.
 * getTicketsResult also clears the page's examPassed and noErrors flags, so it must run before
 * those flags are read.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.services;
using Teacher.module.views;
using Plugin.StoreReview;
using Teacher.module.models;
using localization;

namespace Teacher.Views {
    using ExamItem = Teacher.module.viewModels.ExamCarouselItem;

    public partial class ExamResult : BaseContentPage {

        /// <summary>
        /// Without the full version, a paid Exam feature offers the shop and then returns without
        /// opening the errors page; an ad-gated feature lets the ad prompt decide instead.
        /// </summary>
        async void buttonAskForShowErrorsTapped() {
            var confirm = true;
            if (!Prefs.IsFullVersion()) {
                if (ProjectSettings.paidFeatures.Contains(PaidFeature.Exam)) {
                    confirm = await DisplayAlert($"{Locales.generic_full_version} (PRO)", "Необходимо приобрести полную версию для просмотра.", "Получить", "Закрыть");
                    if (confirm) {
                        try {
                            await new ShopPage(true).Show();
                        }
                        catch {
                        }
                    }
                    return;
                } else if (ProjectSettings.videoAdsFeatures.Contains(PaidFeature.Exam)) {
                    confirm = await AskForAds(false);
                }
            }
            if (confirm) {
                await Navigation.PushAsync(new ExamErrorsPage(_allItems));
            }
        }

        async void showRateUs() {
            // Waits 300 ms before asking for a review; rate-us is disabled only where reviews are
            // supported, and any exception is ignored.
            await Task.Delay(300);
            try {
                if (CrossStoreReview.IsSupported) {
                    CrossStoreReview.Current.RequestReview(false);
                    Prefs.DisableRateUs();
                }
            }
            catch {
            }
        }

        bool examTicketHaveAnyErrors(ExamItem x) {
            // Answers count as correct only if every right answer is marked and nothing else is;
            // e.g. right {0,2} with 0, 1 and 2 marked gives 2 != 3, so errors.
            if (x.sortedRightAnswers.All(y => x.answers[y].marked)) {
                return x.sortedRightAnswers.Count != x.answers.Count(p => p.marked);
            }
            return true;
        }

        string getTicketsResult() {
            var result = "";
            foreach (var ticket in _tickets) {
                result += ticket.title + ": ";
                var itms = _allItems.FindAll( e=> e.ticket == ticket );
                if( itms.Count == 0 ) {
                    result += "Без вопросов.\n";
                    continue;
                }
                // Every item found for the ticket counts as one error.
                result += errorCount( itms.Count );
                int extraErrors = 0;
                itms.ForEach((e) => {
                    if (e.isExtra) {
                        extraErrors++;
                    }
                });

                if(extraErrors > 0) {
                    result += string.Format(" и ошибок по основным вопросам {0}", extraErrors);
                }

                result += ".\n";

                // For example, maxErrors 2 with three items fails the exam, as does any extra
                // item.
                if (extraErrors > 0 || itms.Count > ticket.maxErrors) {
                    examPassed = false;
                }
                noErrors = false;
            }
            return result;
        }
        
    }
}
