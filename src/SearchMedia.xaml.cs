/*
 * Code-behind for the search page. It keeps whether directory changes are allowed, its negation as
 * a settable property, and the service provider.
 */
using Musikplayer.Models;

namespace Musikplayer
{
  
    public partial class SearchMedia : ContentPage
    {
        public readonly bool IsChangeDirectories;
        public bool IsNoChangeDirectories { get; set; }
        private readonly IServiceProvider _serviceProvider;

        public SearchMedia(SharedViewModel sharedViewModel, bool isChangeDirectories, IServiceProvider serviceProvider)
        {
            IsChangeDirectories = isChangeDirectories;
            _serviceProvider = serviceProvider;
            // Set before InitializeComponent, so the value is already in place when the XAML
            // loads.
            IsNoChangeDirectories = !isChangeDirectories;
            InitializeComponent();
        }
    }
}
