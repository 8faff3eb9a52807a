/*
 * Serves as the home screen, whose buttons navigate by route name to the aircraft, calculations,
 * help and account pages.
 */
using ObleVel.Models;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using SkiaSharp;
using Microsoft.Maui.LifecycleEvents;
namespace ObleVel;

public partial class MainPage : ContentPage
{
    /// <summary>
    /// Static, so one flag is shared by every MainPage instance for the app's lifetime; this file
    /// never reads or sets it.
    /// </summary>
    public static bool HasSubscriptionBeenChecked { get; set; }
    public MainPage()
    {
        InitializeComponent();
    }

    private void OnCounterClicked(object sender, EventArgs e)
    {

    }

    private async void OnEnterAircraftClicked(object sender, EventArgs e)
    {
        // The literal must match a route that AppShell registers with nameof, so renaming the page
        // class breaks this navigation.
        await Shell.Current.GoToAsync("AddEditAircraft");
    }

    private async void OnShowCalculationsClicked(object sender, EventArgs e)
    {
		await Shell.Current.GoToAsync("Calculations");

    }

    private async void OnShowHelpClicked(object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("ContactUs");

    }

    private async void OnShowAccountClicked(object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("Account");

    }
}
