using Android.Hardware.Biometrics;
using Android.Webkit;
using CommunityToolkit.Maui.Views;
using Teacher.module.views;
using Teacher.services;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LandingPage : BaseLandingPage
{
    public LandingPage()
    {
        InitializeComponent();

        Lang.RefreshLabels(this);
        InitMausUtils();
        InitMausControls();
        SetupBanner();

        AnchMain.Margin = new Thickness(0);
        _ = RecalcMenuLayoutAsync();
#if WINDOWS
        Menu.Padding = new Thickness(150,0,150,0);
#endif
    }


    public void Init()
    {
        // Локальные настройки UI
        BtnHighlightGray(UICfgStr("ButtonHighlightColor"));
        FrameHighlightGray(UICfgStr("FrameHighlightColor"));

        // Выполняем вычисления меню асинхронно после kickoff навигации
        _ = RecalcMenuLayoutAsync();
    }


    //=============================

    private void OnNavigatedTo(object? sender, Microsoft.Maui.Controls.NavigatedToEventArgs e)
    {
       
        CM.LogKeyboard("LandingPage OnNavigatedTo");
        Init();
        
    }

    public void InitMenu()
    {

    }


    private sealed class LayoutContext
    {
        public LayoutContext()
        {
        }
    }
}



//===============================================

public class BaseLandingPage : BaseContentPage
{

    protected override void OnAppearing()
    {
        base.OnAppearing();
    }
}
