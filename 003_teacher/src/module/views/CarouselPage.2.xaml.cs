using System;
using AndroidX.Lifecycle;
using AndroidX.ViewPager2.Widget;
using CommunityToolkit.Maui.Views;
using Microcharts;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Java.Lang;
using Microsoft.Maui.Platform;
using Teacher.module.classes;
using Teacher.module.models;
using Teacher.module.viewModels;
using Teacher.Platforms.Android;
using Exception = System.Exception;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CarouselPage : BaseContentPage, INavigationHandler
{
    public CarouselView carouselView;    
    /// <summary>
    /// Starts at zero for each new page instance, so the count does not carry over between pages.
    /// </summary>
    private int showAdCounter;
    private CarouselItem currentCarouselItem;
    private bool ExtendedLayoutUsed;
    private double commentHeight;
    /// <summary>
    /// Starts as true and is public, so the suggestion stays on until other code turns it off.
    /// </summary>
    public bool showSuggestComment = true;
}
