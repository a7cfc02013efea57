using CommunityToolkit.Maui.Core;
#if ANDROID
using Android;
using Plugin.StoreReview;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Application = Android.App.Application;
using Plugin.InAppBilling;

#endif

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Security.Cryptography;

namespace Teacher.module.views;

public partial class MyPlanPage : BaseContentPage
{

}
