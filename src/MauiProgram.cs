using Microsoft.Extensions.Logging;
using CommunityToolkit.Maui;
using Musikplayer.Models;
using Musikplayer.Resources;
using Musikplayer.Platforms.Android;

namespace Musikplayer;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder
			.UseMauiApp<App>()
			.UseMauiCommunityToolkitMediaElement()
			.ConfigureFonts(fonts => {
					fonts.AddFont( path:"OpenSans-Regular.ttf", alias:"OpenSansRegular");
					fonts.AddFont( path:"OpenSans-Semibold.ttf", alias:"OpenSansSemibold");});
		
#if DEBUG
		builder.Logging.AddDebug();
		#endif

		return builder.Build();
	}


}
