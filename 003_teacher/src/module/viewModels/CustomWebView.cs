/*
 * A WebView subclass that adds no members, giving other code a separate type to target.
 */
using Microsoft.Maui.Controls;

namespace Teacher.module.viewModels
{
    public class CustomWebView : WebView
    {
    }
}
