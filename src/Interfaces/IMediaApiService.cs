/*
 * Contract for listing media files found on the device, each row as a MediaApiServiceHelper.
 */
namespace Musikplayer.Interfaces
{
    using Android.Database;
    using Android.Provider;
    using Musikplayer.Models;

    internal interface IMediaApiService
    {
        System.Collections.Generic.List<MediaApiServiceHelper> GetMediaFiles();
    }
}
