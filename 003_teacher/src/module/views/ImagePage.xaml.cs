/*
 * Shows one image, bound to the page's own property, and pops the page off navigation when the
 * image is clicked.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Runtime.CompilerServices;

namespace Teacher.module.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImagePage : BaseContentPage
    {
        private ImageSource m_image;
        public ImageSource image { get => m_image; set => SetProperty(ref m_image, value); }

        public ImagePage(ImageSource img)
        {
            image = img;
            InitializeComponent();
            // The page is its own binding context, so XAML bindings resolve against the image
            // property.
            BindingContext = this;
        }

        private void ImageClickHandler(object sender, EventArgs args)
        {
            // The pop runs through the dispatcher and is not awaited, so the handler returns
            // before navigation finishes.
            Dispatcher.Dispatch(() =>
            {
                MainPage.PopAsync(true);
            });
        }
    }
}
