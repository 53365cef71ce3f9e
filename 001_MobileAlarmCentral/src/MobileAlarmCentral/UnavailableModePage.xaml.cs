/*
 * Sets up a page whose duration picker lists five choices from 10 to 50 minutes and starts with
 * the first one selected.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

using Acr.UserDialogs;
using MobileAlarmCentral.Resx;
using Plugin.InputKit.Shared.Controls;

using Microsoft.AppCenter.Crashes;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnavailableModePage : ContentPageBase
    {
        public UnavailableModePage()
        {
            InitializeComponent();
            // For i from 1 to 5, this adds "10 minutes" through "50 minutes".
            for (int i = 1; i < 6; i++)
                pickerDuration.Items.Add(String.Format("{0} {1}", (i * 10), AppResources.Minutes.ToLowerInvariant()));

            // Runs after the loop, because Items[0] exists only once the items are added.
            pickerDuration.SelectedItem = pickerDuration.Items[0];

        }
    }

}
