namespace MobileAlarmCentral
{
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Forming a base for page functionality between xaml and its c# back end.
    /// </summary>
    public interface IPage
    {
        /// <summary>
        /// Task that is called when page is navigating to a new page.
        /// </summary>
        void Start();

        /// <summary>
        /// Running when navigating away from a page.
        /// </summary>
        void Stop();
    }
}
