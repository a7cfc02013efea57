/*
 * Declares the app's launcher activity, which starts with the MAUI splash theme.
 */
using Android.App;

namespace Teacher;

[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true)]
public class MainActivity : MauiAppCompatActivity
{
}
