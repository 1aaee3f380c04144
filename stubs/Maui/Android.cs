// Stand-in for MAUI's Android-only classes (MauiApplication, MauiAppCompatActivity, Platform.Init), which
// plain net10.0 lacks. The UI thread is the phone's one thread, so work is dispatched inline.
using Android.OS;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui
{
    public abstract class MauiApplication : global::Android.App.Application
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public static MauiApplication Current { get; private set; }

        public IServiceProvider Services { get; private set; }

        public IApplication Application { get; private set; }

        protected abstract MauiApp CreateMauiApp();

        /// <summary>
        /// Builds the app and makes its IApplication, so App and its page are made.
        /// </summary>
        public override void OnCreate()
        {
            DispatcherProvider.SetCurrent(new InlineDispatcher());
            Current = this;
            Services = CreateMauiApp().Services;
            Application = Services.GetRequiredService<IApplication>();
        }

        private class InlineDispatcher : IDispatcherProvider, IDispatcher
        {
            public bool IsDispatchRequired => false;

            public IDispatcher GetForCurrentThread() => this;

            public bool Dispatch(Action action)
            {
                action();
                return true;
            }

            public bool DispatchDelayed(TimeSpan delay, Action action) => throw new NotSupportedException();

            public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
        }
    }

    public class MauiAppCompatActivity : global::Android.App.Activity
    {
        private IWindow _window;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            var application = MauiApplication.Current;
            _window = application.Application.CreateWindow(new ActivationState(new MauiContext(application.Services)));
        }

        protected override void OnResume()
        {
            _window.Resumed();
        }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public static class Platform
    {
        /// <summary>
        /// Nothing here asks Essentials for the current activity, so there is nothing to keep.
        /// </summary>
        public static void Init(global::Android.App.Activity activity, Bundle bundle)
        {
        }
    }
}
