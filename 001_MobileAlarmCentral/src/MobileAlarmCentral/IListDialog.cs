/*
 * Contract that shows a titled list of items and asynchronously completes with an int result.
 */
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    public interface IListDialog
    {
        Task<int> ShowDialogAsync(string title, string[] tableItems);
    }
}
