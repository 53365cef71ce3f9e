using System;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// La plupart des écrans de l'application ont un comportement de "lazyloading" : il s'agit de ne
    /// déclencher les calculs que lorsque l'écran est actif. Les calculs sont en effet souvent longs,
    /// et il est frustrant de devoir attendre que l'écran ait chargé sans voir encore apparaître le titre
    /// Pour implémenter de façon la plus directe possible ce lazyloading, on ajoute une propriété Bindable
    /// aux écrans et on déclenche des événements lorsque l'écran passe à l'avant ou à l'arrière plan.
    /// </summary>
    public class LazyLoadedContentPage : ContentPageBase, IActiveAware
    {
        #region Data members

        private bool _isActive;

        #endregion
        #region Delegates

        /// <summary>
        /// Raised after IsActive changes; handlers read IsActive to tell activation from
        /// deactivation.
        /// </summary>
        public event EventHandler IsActiveChanged;

        #endregion

        #region Properties

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Equal values return early, so PropertyChanged and IsActiveChanged fire only on a
                // real change; repeated activation never restarts a slow calculation.
                if (_isActive == value) return;

                _isActive = value;
                // PropertyChanged is raised before IsActiveChanged, so bindings already see the
                // new value when event handlers run.
                OnPropertyChanged();
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        public LazyLoadedContentPage()
        {
        }
    }
}
