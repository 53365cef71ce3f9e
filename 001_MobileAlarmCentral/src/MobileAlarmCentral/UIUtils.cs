/*
 * Holds shared UI values and helpers. Styles and colors are read once from the application's
 * resource dictionary, and a fixed list of page types is kept. The helpers run an action on the
 * main thread and await it, pop the navigation or modal stack only when it is not empty, and build
 * platform dialogs, toasts and font glyph images. Dialogs and toasts come from DependencyService
 * as new instances per call.
 */
using MobileAlarmCentral.Resx;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public static class UIUtils
    {
        /// <summary>
        /// Font family names of the kind passed as fontFamily to GetFontImageSource.
        /// </summary>
        public static readonly string FontAwesomeLight = "FontAwesomeLight";
        public static readonly string AlertsAlarmsFontString = "AlarmsAlerts";

        /// <summary>
        /// These fields are filled from Application.Current.Resources when UIUtils is first
        /// touched, so the app's resources must already be loaded by then. A missing key or a wrong
        /// type throws during type initialization. Later edits to the dictionary are not seen here.
        /// </summary>
        public static Style Invisible = (Style)Application.Current.Resources[nameof(Invisible)];
        public static Style RobotoBlueDarkOpacity07 = (Style)Application.Current.Resources[nameof(RobotoBlueDarkOpacity07)];
        public static Style RobotoMediumDarkBlue = (Style)Application.Current.Resources[nameof(RobotoMediumDarkBlue)];
        public static Style RobotoMediumWhite = (Style)Application.Current.Resources[nameof(RobotoMediumWhite)];
        public static Style RobotoLightGray = (Style)Application.Current.Resources[nameof(RobotoLightGray)];
        public static Style RobotoGray = (Style)Application.Current.Resources[nameof(RobotoGray)];
        public static Style RobotoMediumBlackDark = (Style)Application.Current.Resources[nameof(RobotoMediumBlackDark)];
        public static Style RobotoGrayDark = (Style)Application.Current.Resources[nameof(RobotoGrayDark)];
        public static Style RobotoGraySemiDark = (Style)Application.Current.Resources[nameof(RobotoGraySemiDark)];
        public static Style RobotoBigWhiteCentered = (Style)Application.Current.Resources[nameof(RobotoBigWhiteCentered)];

        public static Color MainDarkBlueColor = (Color)Application.Current.Resources[nameof(MainDarkBlueColor)];
        public static Color MainDarkLightBlueColor = (Color)Application.Current.Resources[nameof(MainDarkLightBlueColor)];
        public static Color GrayDarkColor = (Color)Application.Current.Resources[nameof(GrayDarkColor)];
        public static Color GrayDarkColor2 = (Color)Application.Current.Resources[nameof(GrayDarkColor2)];
        public static Color GraySemiDarkColor = (Color)Application.Current.Resources[nameof(GraySemiDarkColor)];
        public static Color RedColor = (Color)Application.Current.Resources[nameof(RedColor)];

        /// <summary>
        /// A fixed list of page types that callers can check a page's type against.
        /// </summary>
        public static readonly Type[] PushNavigationIgnoredPages = new Type[]
        {
            typeof(AddJournalPage), typeof(AlarmsPage), typeof(CallPage),
            typeof(DigitalSupervisionPage), typeof(AddDeactivationDetailsPage),
            typeof(LoginPage)
        };

        public static async Task InvokeOnMainThreadAsync(Action action)
        {
            // The task completes once the action has run on the main thread. An exception it
            // throws is stored in the task and rethrown to the awaiter. Because of
            // ConfigureAwait(false), code after the await may resume off the main thread.
            var tcs = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(() => { try { action(); tcs.TrySetResult(true); } catch (Exception ex) { tcs.TrySetException(ex); } });
            await tcs.Task.ConfigureAwait(false);
        }

        public static async Task NavigationPopAsync(INavigation navigation)
        {
            IReadOnlyList<Page> navigationStack = navigation?.NavigationStack;
            if (navigationStack == null) return;
            // A null navigation or an empty stack does nothing, so callers can pop without
            // checking. The pop is animated.
            if (navigationStack.Count > 0) await navigation.PopAsync(true);
        }

        public static async Task NavigationPopModalAsync(INavigation navigation)
        {
            IReadOnlyList<Page> modalStack = navigation?.ModalStack;
            if (modalStack == null) return;
            if (modalStack.Count > 0) await navigation.PopModalAsync(true);
        }

        public static IIndeterminateProgressDialog GetDialog(string message)
        {
            // NewInstance gives each caller its own dialog, already showing when returned. Null is
            // returned when no implementation is registered.
            var dialog = DependencyService.Get<IIndeterminateProgressDialog>(DependencyFetchTarget.NewInstance);
            if (dialog != null)
            {
                dialog.Init(true);
                dialog.SetText(message);
                dialog.Show();
            }
            return dialog;
        }

        public static void GetLongToast(string message)
        {
            var toast = DependencyService.Get<IToast>(DependencyFetchTarget.NewInstance);
            // When no implementation is registered, nothing is shown and no error is raised.
            toast?.LongAlert(message);
        }

        public static FontImageSource GetFontImageSource(string glyph, string fontFamily, Color? color = null, double size = 20)
        {
            // The color defaults to black and the size to 20 when not given.
            var fontImageSource = new FontImageSource
            {
                Glyph = glyph,
                FontFamily = fontFamily,
                Color = color ?? Color.Black,
                Size = size
            };
            return fontImageSource;
        }
    }
}
