// Stands in for Xamarin.Essentials' Clipboard: the text the app copies is kept in clipboard.txt under the app data folder, where the user takes it.
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        public static Task SetTextAsync(string text)
        {
            Directory.CreateDirectory(AppData.Directory);
            File.WriteAllText(Path.Combine(AppData.Directory, "clipboard.txt"), text ?? string.Empty);
            return Task.CompletedTask;
        }
    }
}
