/*
 * Handles the exam page's user events and lifecycle: moving to the next unanswered carousel item,
 * re-scrolling after a display change, and running a one-second timer while the page is on the
 * navigation stack. OnPushed creates and starts m_timer, and OnPopped stops and clears it.
 * ScrollToFirstUnaswered sets the shared finished flag and stops the same timer once every item is
 * fixed. Ticket holds an exam's limits and its main and extra question lists.
 */
using CommunityToolkit.Maui.Core.Extensions;
using localization;
using Microcharts;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Color = Microsoft.Maui.Graphics.Color;

namespace Teacher.module.views;

public partial class ExamPage : BaseContentPage,INavigationHandler
{
    #region Models

    /// <summary>
    /// Exam settings and questions; the two fact counters start at zero and are kept apart from the
    /// allowed limits.
    /// </summary>
    public class Ticket
    {
        public string title;
        public int maxErrors;
        public int minutes;
        public int extraQuestionsPerOpen;
        public int extraMinutesPerOpen;
        public int factErrors = 0;
        public int factExtraErrors = 0;
        
        public List<QuestionItem> questions = new();
        public List<QuestionItem> extraQuestions = new();
    }

    #endregion

    /// <summary>
    /// Searches forward from the given item and wraps to the first unfixed item. For example, with
    /// unfixed items at indexes 1 and 4 and the item at 2, it scrolls to 4; with the item at 4 it
    /// wraps to 1. An item not in the list gives IndexOf -1, so the search starts at 0.
    /// </summary>
    private ExamCarouselItem ScrollToFirstUnaswered(ExamCarouselItem item)
    {
        var result = list.FirstOrDefault(x => !x.isFixed);
        // When no item is unfixed, the exam counts as finished, the timer stops and null is
        // returned.
        finished = result == null;
        if (finished)
        {
            m_timer?.Stop();
        }
        if (!finished)
        {
            var pos = list.IndexOf(item);

            for (var i = pos + 1; i < list.Count; i++)
            {
                if (!list[i].isFixed)
                {
                    ScrollTo(i, initial: false, justBottomButtons: false);
                    return list[i];
                }
            }

            ScrollTo(result != null ? list.IndexOf(result) : -1, initial: false, justBottomButtons: false);
            return result;
        }

        return null;
    }

    void HandleCheatClick(object sender, EventArgs e)
    {
        DisplayAlert("Ой!",
            $"Вы нажали на кнопку, которой здесь не должно быть! Пожалуйста, сообщите нам об этом на {AppConfig.manifest.email}",
            "OK");
    }

    private async void HandleMainDisplayChanged(object sender, DisplayInfoChangedEventArgs e)
    {
        if (m_lastItem != null)
        {
            var pos = list.IndexOf(m_lastItem);
            // Re-scrolls only if the last shown item is still in the list.
            if (pos > -1)
            {
                try
                {
                    m_initialScrollInProgress = true;
                    await Task.Yield();
                }
                finally
                {
                    m_initialScrollInProgress = false;
                    // Scrolls twice: once right away, then again after 200 ms for the bottom strip
                    // only, so the item stays in view after the layout settles for the new display.
                    ScrollTo(pos, initial: false, justBottomButtons: false);
                    await Task.Delay(200);
                    examScrollLastIndex = -1;
                    ScrollTo(pos, initial: false, justBottomButtons: true);
                }
            }
        }
    }

    void HandleCheatForceSuccessClick(object sender, EventArgs e)
    {
        DisplayAlert("Ой!",
            $"Вы нажали на кнопку, которой здесь не должно быть! Пожалуйста, сообщите нам об этом на {AppConfig.manifest.email}",
            "OK");
    }

    private void ScrollViewBindingChanged(object sender, EventArgs e)
    {
        base.OnBindingContextChanged();
    }

    #region Lifecycle

    public void OnPushed()
    {
        // Ticks every second on a thread-pool thread, so OnTimer does not run on the UI thread.
        m_timer = new System.Timers.Timer
        {
            Interval = 1000, // 1 second interval
            AutoReset = true
        };
        m_timer.Elapsed += OnTimer;
        m_timer.Start();
    }

    public void OnPopped()
    {
        m_timer?.Stop();
        m_timer = null;
    }

    #endregion
    void HandleExamTitleClick(object sender, EventArgs e)
    {
        // Shows the remaining time exactly as the timer label currently displays it.
        DisplayAlert(Locales.exam_time_left, timerLabel.Text, "OK");
    }
}
