using Microsoft.Extensions.Logging;
using CommunityToolkit.Maui;
using Musikplayer.Models;
using Musikplayer.Interfaces;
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
					fonts.AddFont( filename:"OpenSans-Regular.ttf", alias:"OpenSansRegular");
					fonts.AddFont( filename:"OpenSans-Semibold.ttf", alias:"OpenSansSemibold");});
		
#if DEBUG
		builder.Logging.AddDebug();
		#endif

		builder.Services.AddSingleton<SharedViewModel>();
		builder.Services.AddSingleton<IMediaApiService>(services => new MediaApiService(Android.App.Application.Context));
		builder.Services.AddSingleton<IFocusChangeService>(services => new FocusChangeService(Android.App.Application.Context));
		builder.Services.AddSingleton<IMyForegroundServiceStarter, PLaybackControlForegroundService>();

		return builder.Build();
	}


}
