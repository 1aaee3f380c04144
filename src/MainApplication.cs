/*
 * Android application class that the runtime creates through the handle constructor, and that
 * hands building the MAUI app to MauiProgram.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;

namespace Musikplayer;

[Application]
public class MainApplication : MauiApplication
{
	public MainApplication(IntPtr handle, JniHandleOwnership ownership)
		: base(handle, ownership)
	{
	}

	protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
