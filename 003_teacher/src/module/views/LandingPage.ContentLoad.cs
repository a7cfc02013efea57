/*
 * Builds the landing page's compiled XAML interface, then starts three content loads from the
 * constructor.
 */
using System.Reflection.Metadata.Ecma335;
using System.Web;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Teacher.bl;
using Teacher.dl;
using Teacher.module.viewModels;
using Teacher.ui.composites;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LandingPage : BaseLandingPage
{
    public LandingPage()
    {
        InitializeComponent();

        // These tasks are started in sequence but not awaited, so the constructor returns without
        // waiting for any load to finish.
        _ = LoadBestContentPages();
        _ = LoadLastVisitedDocs();
        _ = LoadBookmarks();
    }
}
