// Stands in for Xamarin.Essentials' Browser: opens a web address through Xamarin.Forms' Device.OpenUri, which the platform serves.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Device.OpenUri(new Uri(uri));
            return Task.CompletedTask;
        }
    }
}
