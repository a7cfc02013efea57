/*
 * Declares the instance state for the carousel page, a partial class that derives from
 * BaseContentPage and implements INavigationHandler, so its other members can share these fields.
 */
using System;
using CommunityToolkit.Maui.Views;
using Microcharts;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;
using Teacher.module.models;
using Teacher.module.viewModels;
using Exception = System.Exception;

namespace Teacher.module.views;

public partial class CarouselPage : BaseContentPage, INavigationHandler
{
    /// <summary>
    /// Public rather than private, so code outside the page can reach the carousel view directly.
    /// </summary>
    public CarouselView carouselView;    
    private int showAdCounter;
    private CarouselItem currentCarouselItem;
    private bool ExtendedLayoutUsed;
    private double commentHeight;
}
