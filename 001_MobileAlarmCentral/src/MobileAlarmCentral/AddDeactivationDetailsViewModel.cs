/*
 * Backs a form where the user picks a deactivation reason and a resolution for the alarm held by a
 * parent AlarmDetailsViewModel. The constructor stores the parent, preselects any list that has
 * exactly one entry, and passes the parent's alarm to the base class's UpdateAlarm. Every change
 * to a selection or an error flag also raises a change notice for AddDeactivationDetailsCommand,
 * so bound controls fetch the command again. Running the command checks both selections. Only when
 * both are made and nothing is loading does it hand this view model to the parent's
 * DeactivateCommand.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class AddDeactivationDetailsViewModel : AlarmViewModel
    {
        private AlarmDetailsViewModel _parentModel;
        /// <summary>
        /// An index of -1 means nothing is picked. The hint visibility properties and the command's
        /// checks both treat -1 as the empty state, so any valid choice is 0 or more.
        /// </summary>
        private int _reasonSelectedIndex = -1;
        private int _resolutionSelectedIndex = -1;
        /// <summary>
        /// The error flags change only when the command runs. Picking a value afterwards does not
        /// clear them until the next run.
        /// </summary>
        private bool _isReasonsError = false;
        private bool _isResolutionsError = false;

        public AlarmDetailsViewModel ParentModel
        {
            get => _parentModel;
            // Only the constructor assigns this, so the parent stays the same for the life of the
            // view model.
            private set
            {
                if (Equals(_parentModel, value))
                {
                    return;
                }
                _parentModel = value;
                OnPropertyChanged(nameof(AddDeactivationDetailsCommand));
                OnPropertyChanged("ParentModel");
            }
        }         

        public int ReasonSelectedIndex
        {
            get => _reasonSelectedIndex;
            set
            {
                if (_reasonSelectedIndex == value)
                {
                    return;
                }
                _reasonSelectedIndex = value;
                // Hide/Show corresponding hint label
                OnPropertyChanged(nameof(IsReasonsHintVisible));
                OnPropertyChanged(nameof(AddDeactivationDetailsCommand));
                OnPropertyChanged("ReasonSelectedIndex");
            }
        }

        public int ResolutionSelectedIndex
        {
            get => _resolutionSelectedIndex;
            set
            {
                if (_resolutionSelectedIndex == value)
                {
                    return;
                }
                _resolutionSelectedIndex = value;
                // Hide/Show corresponding hint label
                OnPropertyChanged(nameof(IsResolutionsHintVisible));
                OnPropertyChanged(nameof(AddDeactivationDetailsCommand));
                OnPropertyChanged("ResolutionSelectedIndex");
            }
        }

        public bool IsReasonsError
        {
            get => _isReasonsError;
            private set
            {
                if (_isReasonsError == value)
                {
                    return;
                }
                _isReasonsError = value;
                OnPropertyChanged(nameof(AddDeactivationDetailsCommand));
                OnPropertyChanged(nameof(IsReasonsError));
            }
        }

        public bool IsResolutionsError
        {
            get => _isResolutionsError;
            private set
            {
                if (_isResolutionsError == value)
                {
                    return;
                }
                _isResolutionsError = value;
                OnPropertyChanged(nameof(AddDeactivationDetailsCommand));
                OnPropertyChanged(nameof(IsResolutionsError));
            }
        }

        public bool IsReasonsHintVisible
        {
            // True as soon as any entry is picked, meaning an index of 0 or more shows the label
            // and -1 hides it.
            get { return ReasonSelectedIndex > -1; }
        }

        public bool IsResolutionsHintVisible
        {
            get { return ResolutionSelectedIndex > -1; }
        }

        public AddDeactivationDetailsViewModel(AlarmDetailsViewModel alarmDetailsViewModel) 
            : base(alarmDetailsViewModel.AlarmOrAlert, AlarmViewType.JournalDetails)
        {
            ParentModel = alarmDetailsViewModel;

            // Auto select if only one value
            if (ParentModel.Reasons.Count == 1)
            {
                ReasonSelectedIndex = 0;
            }
            if (ParentModel.Resolutions.Count == 1)
            {
                ResolutionSelectedIndex = 0;
            }

            UpdateAlarm(alarmDetailsViewModel.AlarmOrAlert);
        }
        
        public ICommand AddDeactivationDetailsCommand 
        {
            get
            {
                // A new Command is built on every read and has no can-execute check, so it is
                // always enabled and the checks run inside it. Raising a change notice for this
                // property therefore hands bindings a fresh instance.
                return new Command(() =>
                {
                    // Both flags are set before the early return so the view can mark every
                    // missing field at once. For example, reason 0 and resolution -1 gives
                    // IsResolutionsError true and stops here.
                    IsReasonsError = ReasonSelectedIndex == -1;
                    IsResolutionsError = ResolutionSelectedIndex == -1;

                    if (IsLoading || IsReasonsError || IsResolutionsError)
                    {
                        return;
                    }

                    // The parent receives this instance, so it can read both selected indexes from
                    // it.
                    ParentModel.DeactivateCommand.Execute(this);
                });
            }
        }        
    }
}
