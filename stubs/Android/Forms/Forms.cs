// Stands in for Xamarin.Forms.Forms (Xamarin.Forms.Platform.Android): Init installs the platform services that let Forms pages, bindings, navigation and timers run without a screen.
using System;
using System.Threading;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>The activity that called Init last.</summary>
        internal static global::Android.Content.Context Context { get; private set; }

        /// <summary>The app's private files folder, where isolated storage and Application.Properties live.</summary>
        internal static string DataDirectory => Context.FilesDir.AbsolutePath;

        /// <summary>
        /// Must run on the main thread, whose synchronization context then receives every
        /// BeginInvokeOnMainThread, timer tick and animation frame.
        /// </summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;

            var mainContext = SynchronizationContext.Current
                ?? throw new InvalidOperationException("Forms.Init must be called on the main thread.");
            Device.PlatformServices = new AndroidPlatformServices(mainContext, Thread.CurrentThread);
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);

            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            HeadlessScreen.SubscribeDialogs();

            IsInitialized = true;
        }
    }
}
