/*
 * Builds the app's root page: it gets the shared view model from the service container, hands that
 * container to Player statically, then creates MainPage with both. On resume it reloads MainPage's
 * data.
 */
using Musikplayer.Models;
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace Musikplayer
{
    public partial class App : Application
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly SharedViewModel _sharedViewModel;

        public App(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            InitializeComponent();
            
            // MauiProgram registers SharedViewModel once, so the page and the notification's receiver
            // share it.
            _sharedViewModel = serviceProvider.GetService<SharedViewModel>();

            // This runs before MainPage is built, so Player already holds the container when the
            // page is created.
            Player.SetServiceProvider(_serviceProvider);
            
            MainPage = new MainPage(_sharedViewModel, _serviceProvider);
        }

        protected override void OnResume()
        {
            base.OnResume();
            
            // If the root page has been replaced by another page type, no refresh happens.
            if (Current.MainPage is MainPage mainPage)
            {
                mainPage.RefreshData();
            }
        }
    }
}
