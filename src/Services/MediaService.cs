/*
 * Groups the media files reported by an IMediaApiService into folders, keyed by the name of each
 * file's immediate parent folder. GetFolderWithSongs resolves the service from the injected
 * provider. For each file it takes the folder name from the file's relative path. It then adds a
 * SongModel to that folder's list, or creates the folder with a one-song list.
 */
using Musikplayer.Interfaces;
using Musikplayer.Models;
using System;
using System.Collections.Generic;

namespace Musikplayer.Services;

internal class MediaService
{
    private readonly IServiceProvider _serviceProvider;
    public MediaService(IServiceProvider serviceProvider) {
        _serviceProvider = serviceProvider;
    }
    public Dictionary<string, FolderModel> GetFolderWithSongs()
    {
        var folderList = new Dictionary<string, FolderModel>();
        
        // The service is looked up on every call rather than kept in a field, so the provider
        // decides which instance is used.
        var mediaApiService = _serviceProvider.GetService(typeof(IMediaApiService)) as IMediaApiService;

        foreach (var song in mediaApiService.GetMediaFiles())
        {
            // The same dictionary is changed and handed back, so reassigning it still keeps one
            // instance. Files under A/Rock/ and B/Rock/ land in one "Rock" entry, because only the
            // last folder segment is the key.
            folderList = AddOrCreateFolderToDictionary(folderList, GetFolderName(song), song);
        }
        return folderList;
    }

    private Dictionary<string, Models.FolderModel> AddOrCreateFolderToDictionary(Dictionary<string, FolderModel> folderModels, string folder, MediaApiServiceHelper song)
    {
        if (folderModels.ContainsKey(folder))
        {
            folderModels.TryGetValue(folder, out FolderModel folderModel);

            folderModel.Songs.Add(GetSongModel(song));
        } else {
            List<SongModel> songModels = new List<SongModel>
            {
                GetSongModel(song)
            };

            folderModels.Add(folder, 
                            new Models.FolderModel() {
                                Name = folder, 
                                Songs = songModels
                            }
                            );
        }
        return folderModels;
    }

    private string GetFolderName(MediaApiServiceHelper song)
    {
        // Takes the segment between the last two slashes: "Music/Rock/" gives lastIndex 10,
        // nextIndex 5, result "Rock"; with a single slash nextIndex is -1 and the whole prefix is
        // returned, so "/" (a file at the top of the storage) gives "".
        var lastIndex = song.RelativePath.LastIndexOf('/');
        var nextIndex = lastIndex > 0 ? song.RelativePath.LastIndexOf('/', lastIndex - 1) : -1;
        return song.RelativePath.Substring(nextIndex + 1, Math.Max((lastIndex - nextIndex) - 1, 0));
    }

    /// <summary>
    /// Length is copied from the Size field, not from a playback duration, and Path comes from the
    /// Data field.
    /// </summary>
    private SongModel GetSongModel(MediaApiServiceHelper song)
    {
        return new SongModel
        {
            Length = song.Size,
            Name = song.DisplayName,
            Path = song.Data
        }; 
    }
}
