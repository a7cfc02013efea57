/*
 * Handles taps on plan items: a tapped document is marked read in preferences and opened in a web
 * page, and a tapped question block saves its category's bit mask and opens the themes page for
 * that category.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Teacher.Views;
using Teacher.module.services;

namespace Teacher.module.views;

public partial class MyPlanPage : BaseContentPage
{
    private async void TapGestureRecognizer_OnTappedDocument(object? sender, TappedEventArgs e)
    {
        // Taps on anything whose binding context is not a document are ignored.
        if ((sender as Border)?.BindingContext is MyPlanDocument document)
        {
            Prefs.SetDocumentRead(document.page, true);
            await Navigation.PushAsync(new WebPage(document.page));
            document.read = true;
        }
    }

    private async void TapGestureRecognizer_OnTappedBlock_6(object? sender, TappedEventArgs e)
    {
        if ((sender as Border)?.BindingContext is MyPlanQuestionBlock btn)
        {
            Prefs.lastCategoryPreservedId = btn.category.bitMask;
            await Navigation.PushAsync(new ThemesPage(btn.category.bitMask, btn.category.name));
        }
    }
}
