/*
 * Holds the search view model currently shown on a tabbed page and raises a change notification
 * only when a different instance, compared with Equals, is assigned.
 */
namespace MobileAlarmCentral
{
    /// <summary>
    /// Basic viewModel to support for searching in a viewModel.
    /// </summary>
    public class BaseTabbedSearchViewModel : BaseViewModel
    {
        #region Fields
        
        private BaseSearchViewModel currentModel;

        #endregion

        #region Properties
        
        public BaseSearchViewModel CurrentModel
        {
            get => currentModel;
            set
            {
                if (Equals(currentModel, value))
                    return;

                currentModel = value;

                OnPropertyChanged();
            }
        }
        
        #endregion
    }
}
