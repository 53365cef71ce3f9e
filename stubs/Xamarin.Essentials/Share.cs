// Stands in for Xamarin.Essentials' Share: files shared from the app are copied to the "shared" folder under the app data folder, where the user takes them.
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Share
    {
        public static Task RequestAsync(ShareMultipleFilesRequest request)
        {
            var folder = Path.Combine(AppData.Directory, "shared");
            Directory.CreateDirectory(folder);
            foreach (var file in request.Files)
                File.Copy(file.FullPath, Path.Combine(folder, Path.GetFileName(file.FullPath)), true);
            return Task.CompletedTask;
        }
    }

    public class ShareMultipleFilesRequest
    {
        /// <summary>
        /// The title of the share dialog.
        /// </summary>
        public string Title { get; set; }

        public System.Collections.Generic.List<ShareFile> Files { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }
}
