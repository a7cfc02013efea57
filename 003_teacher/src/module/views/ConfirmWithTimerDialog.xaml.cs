/*
 * A confirmation popup whose Yes button ignores presses until a countdown ends, with the remaining
 * seconds appended to its label. ShowDialog builds the popup, awaits msg.Show() and then returns
 * yesNoResult, which the button handlers set before calling Close. The constructor queues the
 * countdown on the dispatcher, and both handlers check the shared finished flag so only the first
 * accepted press sets the result.
 */
using CommunityToolkit.Maui.Extensions;
using System.Runtime.CompilerServices;
using localization;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class ConfirmWithTimerDialog : BasePopup
{
    //data props
    public string yesText { get => m_yesText; set { m_yesText = value; OnPropertyChanged(); } }
    public string caption { get => m_caption; set { m_caption = value; OnPropertyChanged(); } }
    public string mainText { get => m_mainText; set { m_mainText = value; OnPropertyChanged(); } }
    public string secondaryText { get => m_secondaryText; set { m_secondaryText = value; OnPropertyChanged(); } }

    //content props
    public int captionFontSize { get => m_captionFontSize; set { m_captionFontSize = value; OnPropertyChanged(); } }
    public bool finished;

    //other props
    public bool yesNoResult;
    int m_captionFontSize;
    int secondsLeft;
    string yesTextInitial;
    string m_yesText;
    string m_caption;
    string m_mainText;
    string m_secondaryText;

    public ConfirmWithTimerDialog(string _caption, string _mainText, string _secondaryText, string _yesText, int _timer = 5)
    {
        mainText = _mainText;
        secondaryText = _secondaryText;
        yesText = _yesText;
        caption = _caption;
        secondsLeft = _timer;
        captionFontSize = mainFontSize + 2;
        InitializeComponent();
        BindingContext = this;
        // Keeps the plain label so each tick can rebuild it with a fresh suffix instead of
        // stacking suffixes.
        yesTextInitial = _yesText;

        //start timer
        Dispatcher.Dispatch(StartTimer);
    }

    async void StartTimer()
    {
        // With a timer of 3, the label reads "(3)", "(2)" and "(1)", about a second each, then
        // reverts. A timer of 0 or less skips the loop, so Yes works at once.
        while (secondsLeft > 0)
        {
            yesText = yesTextInitial + $" ({secondsLeft})";
            await Task.Delay(1000);
            secondsLeft -= 1;
        }
        yesText = yesTextInitial;
    }

    public static async Task<bool> ShowDialog(string caption, string mainText, string secondaryText, string yesText, int timer = 6)
    {
        var msg = new ConfirmWithTimerDialog(caption, mainText, secondaryText, yesText, timer);
        await msg.Show();
        return msg.yesNoResult;
    }

    void HandleNoButton(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(delegate
        {
            // A second tap queued before the popup closes cannot change the result or call Close
            // again.
            if (finished) return;
            yesNoResult = false;
            finished = true;
            Close();
        });
    }

    void HandleYesButton(object sender, EventArgs e)
    {
        // Yes is ignored while the countdown runs, but No is accepted at any time.
        if (secondsLeft > 0) return;
        Dispatcher.Dispatch(delegate
        {
            if (finished) return;
            yesNoResult = true;
            finished = true;
            Close();
        });
    }
}
