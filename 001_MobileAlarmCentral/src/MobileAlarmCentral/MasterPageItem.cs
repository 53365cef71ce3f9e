using System;

namespace MobileAlarmCentral
{
    /// <summary>
    /// One entry of the side menu. MainPage opens TargetType when the entry is tapped, or when it
    /// appears selected while another page is shown or IsForced is set.
    /// </summary>
    public class MasterPageItem : ObservableObject
    {
        public string Title { get; set; }

        /// <summary>
        /// A FontAwesome glyph from Icons.
        /// </summary>
        public string IconSource { get; set; }

        /// <summary>
        /// The page type; it needs a public parameterless constructor.
        /// </summary>
        public Type TargetType { get; set; }

        public bool IsSeparatorVisible { get; set; }

        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Makes MainPage open the page again even when it is already shown; MainPage clears it.
        /// </summary>
        public bool IsForced { get; set; }
    }
}
