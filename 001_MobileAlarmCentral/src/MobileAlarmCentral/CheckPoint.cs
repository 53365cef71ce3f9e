/*
 * Keeps a checklist point's status string in step with its two check boxes, done and not
 * applicable, and raises a change notice whenever a value actually changes. The getters treat a
 * box as checked when either its flag is set or the status string matches. Setting one box clears
 * the other and rewrites the status. The status setter then announces all three properties, so
 * bound views reread both boxes.
 */
using System;

namespace MobileAlarmCentral
{
    public class CheckPoint : ObservableObject
    {
        private int id1;
        private int checkPointTemplateId1;
        private string text1;
        private string checkPointStatus;
        private bool checkPointDone;
        private bool checkIrrelevant;
        public int id
        {
            get => id1;
            set
            {
                if (id1 == value)
                    return;
                id1 = value;
                OnPropertyChanged(nameof(id));
            }
        }
        public int checkPointTemplateId
        {
            get => checkPointTemplateId1;
            set
            {
                if (checkPointTemplateId1 == value)
                    return;
                checkPointTemplateId1 = value;
                OnPropertyChanged(nameof(checkPointTemplateId));
            }
        }
        public string text
        {
            get => text1;
            set
            {
                if (string.Equals(text1, value, StringComparison.Ordinal))
                    return;
                text1 = value;
                OnPropertyChanged(nameof(text));
            }
        }

        public string CheckPointStatus
        {
            get => checkPointStatus;
            set
            {
	            if (string.Equals(checkPointStatus, value, StringComparison.Ordinal))
					return;
	            checkPointStatus = value;
	            // Both box getters read this string, so they are announced as well; otherwise
	            // views bound to them would keep showing the old state.
	            OnPropertyChanged(nameof(CheckPointDone));
                OnPropertyChanged(nameof(CheckIrrelevant));
                OnPropertyChanged(nameof(CheckPointStatus));
            }
        }

        public bool CheckPointDone
        {
            // Reading this property has a side effect: when the status is Done and the done flag
            // is set, the not-applicable flag is cleared.
            get
            {
                // CheckPointStatus may be null here; the static Equals handles that.
                if (string.Equals(CheckPointStatus, CheckPointStatusEnum.Done.ToString()) && checkPointDone)
                    checkIrrelevant = false;
                if (string.Equals(CheckPointStatus, CheckPointStatusEnum.Done.ToString()) || checkPointDone)
                    return true;
                else
                    return false;
            }
            set
            {
                // Compares against the derived getter rather than the field, so setting true while
                // the status is already Done does nothing.
                if (CheckPointDone == value)
                    return;
                checkPointDone = value;
                OnPropertyChanged(nameof(CheckPointDone));
                // Example: the status is NotApplicable and the not-applicable flag is set, then
                // true is assigned; the second branch clears that flag and sets the status to
                // Done. Assigning false while the not-applicable flag stays set leaves the status
                // untouched.
                if (checkPointDone == true && checkIrrelevant == false)
                    CheckPointStatus = CheckPointStatusEnum.Done.ToString();
                else if (checkPointDone == true && checkIrrelevant == true)
                {
                    checkIrrelevant = false;
                    CheckPointStatus = CheckPointStatusEnum.Done.ToString();
                }
                else if (checkIrrelevant == false && checkPointDone == false)
                    CheckPointStatus = CheckPointStatusEnum.Pending.ToString();
            }
        }

        public bool CheckIrrelevant
        {
            get
            {
                if (string.Equals(CheckPointStatus, CheckPointStatusEnum.NotApplicable.ToString()) && checkIrrelevant)
                    checkPointDone = false;
                if (string.Equals(CheckPointStatus, CheckPointStatusEnum.NotApplicable.ToString()) || checkIrrelevant)
                    return true;
                else
                    return false;
            }
            set
            {
                // Works as the mirror of CheckPointDone: setting true clears the done flag and
                // sets NotApplicable, and setting false while done is also false falls back to
                // Pending.
                if (CheckIrrelevant == value)
                    return;
                checkIrrelevant = value;
                OnPropertyChanged(nameof(CheckIrrelevant));
                if (checkIrrelevant == true && checkPointDone == false)
                    CheckPointStatus = CheckPointStatusEnum.NotApplicable.ToString();
                else if (checkIrrelevant == true && checkPointDone == true)
                {
                    checkPointDone = false;
                    CheckPointStatus = CheckPointStatusEnum.NotApplicable.ToString();
                }
                else if (checkIrrelevant == false && checkPointDone == false)
                    CheckPointStatus = CheckPointStatusEnum.Pending.ToString();
            }
        }
    }
}
