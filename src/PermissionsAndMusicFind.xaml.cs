/*
 * Content page that builds its layout from the XAML definition when it is constructed.
 */
using Microsoft.Maui.Controls;

namespace Musikplayer;

public partial class PermissionsAndMusicFind : ContentPage
{
    public PermissionsAndMusicFind()
    {
        InitializeComponent();
    }




    public async void CheckPermissionsAndFindMusic(object sender, EventArgs e)
    {
    }
}
