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
using Teacher.@object.api;

using Teacher.module.views.element.theme;
using Teacher.service;
using Teacher.service.app;
using Teacher.service.utils;
using Teacher.tables;
using Teacher.models;
using Teacher.stores;
using static Teacher.service.api.ApiDataSync;
using MauiYandexAds.MauiYandexAds.ControlLib;
using Teacher.module.views.element;
using Teacher.@object.plan;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyPlanPage : BaseContentPage
{

}
