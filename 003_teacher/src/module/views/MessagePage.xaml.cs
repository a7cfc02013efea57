/*
 * Shows a modal popup with a caption, a message, an optional image and either a single close
 * button or a Yes/No pair. The static ShowDialog overloads build the page on the first window's
 * dispatcher and await Show, which comes from BasePopup. The Yes and No handlers record the answer
 * in yesNoResult, mark the page finished and close it. The Yes/No overload reads yesNoResult only
 * after Show's task completes.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.models;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MessagePage : BasePopup
{
    private bool m_showYesNo;
    private string m_caption;
    private int m_captionFontSize;
    /// <summary>
    /// Stays false unless the Yes handler runs, so any close without Yes reads as "no".
    /// </summary>
    public bool yesNoResult;
    public bool finished;

    public bool showYesNo
    {
        get=>m_showYesNo;
        set
        {
            m_showYesNo = value;
            OnPropertyChanged(nameof(showYesNo));
        }
    }
    public string caption
    {
        get=>m_caption;
        set
        {
            m_caption = value;
            OnPropertyChanged(nameof(caption));
        }
    }
    public int captionFontSize
    {
        get=>m_captionFontSize;
        set
        {
            m_captionFontSize = value;
            OnPropertyChanged(nameof(captionFontSize));
        }
    }

    public MessagePage(string title, string text, string image)
    {
        InitializeComponent();
        this.caption = title;
        // The caption is two points larger than the base size, so a mainFontSize of 14 gives 16.
        this.captionFontSize = mainFontSize + 2;
        if (!string.IsNullOrEmpty(image))
        {
            img.Source = ImageSource.FromFile(image);
            img.IsVisible = true;
        }
        else
        {
            img.IsVisible = false;
        }

        label.Text = text;
        // The properties raise change notifications because ShowDialog sets showYesNo in an object
        // initializer, which runs after this constructor has already bound the page.
        BindingContext = this;
        finished = false;
        yesNoResult = false;
        // Whichever border resizes last sets the grid's minimum height.
        YesButtonBorder.SizeChanged += ButtonSizeChanged;
        NoButtonBorder.SizeChanged += ButtonSizeChanged;
    }

    private void ButtonSizeChanged(object? sender, EventArgs e)
    {
        if (sender is Border target)
        {
            YesNoGrid.MinimumHeightRequest = target.Height;
        }
    }

    public static async Task ShowDialog(string title, string text, string? image = null)
    {
        // With no page to show on, nothing is displayed and the call returns at once.
        if (Application.Current?.Windows[0].Page == null)
            return;

        await Application.Current.Windows[0].Page!.Dispatcher.DispatchAsync(async () =>
        {
            await new MessagePage(title, text, image)
            {
                showYesNo = false
            }.Show();
        });
    }
    /// <summary>
    /// A message with the close button only and no image.
    /// </summary>
    public static Task ShowAlert(string title, string text)
    {
        return ShowDialog(title, text);
    }

    public static async Task<bool> ShowDialog(string title, string text, string yes, string no)
    {
        // With no page, the question counts as answered "no".
        if (Application.Current?.Windows[0].Page == null)
            return false;

        return await Application.Current.Windows[0].Page!.Dispatcher.DispatchAsync(async () =>
        {
            var msg = new MessagePage(title, text, null)
            {
                showYesNo = true
            };
            msg.YesButton.Text = yes;
            msg.NoButton.Text = no;
            await msg.Show();
            return msg.yesNoResult;
        });
    }

    private void HandleNoButton(object? sender, EventArgs e)
    {
        CallFilter.Call(this, 1, () => Dispatcher.Dispatch(() =>
        {
            // Only the first button press that gets here sets the result, and later taps return
            // without changing it.
            if(finished) return;
            yesNoResult = false;
            finished = true;
            Close();
        }));
    }
    private void HandleYesButton(object? sender, EventArgs e)
    {
        CallFilter.Call(this, 1, () => Dispatcher.Dispatch(() =>
        {
            if(finished) return;
            yesNoResult = true;
            finished = true;
            Close();
        }));
    }
}
