/*
 * View model for the department selection popup. The login flow fills it through
 * GetDepartmentList, binds it to the popup and awaits DepartmentTcs. The two commands complete
 * that task, with the chosen department or with null, and close the popup. A confirmed choice is
 * also written to KeyStore.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    public class DepartmentViewModel : BaseViewModel
    {
        private ObservableCollection<Department> departmentsCollection;

        public ObservableCollection<Department> DepartmentsCollection
        {
            get { return departmentsCollection; }
            set
            {
                if (Equals(departmentsCollection, value))
                {
                    return;
                }

                departmentsCollection = value;
                OnPropertyChanged(nameof(DepartmentsCollection));
            }
        }

        /// <summary>
        /// The caller sets this before showing the popup. TrySetResult is used, so only the first
        /// completion counts and any later ones are ignored. If it is null, the commands still
        /// close the popup but nothing is notified.
        /// </summary>
        public TaskCompletionSource<Department> DepartmentTcs;

        public DepartmentViewModel()
        {
            DepartmentsCollection = new ObservableCollection<Department>();
        }

        /// <summary>
        /// Departments are sorted by name, and the one whose id matches KeyStore.DepartmentId is
        /// marked selected so the popup opens on the current choice. Items are appended without
        /// clearing, so a second call adds duplicates. A null list changes nothing.
        /// </summary>
        public void GetDepartmentList(List<Department> departments)
        {
            if (departments != null)
            {
                var orderedDepartments = departments.OrderBy(t => t.name);

                foreach (var department in orderedDepartments)
                {
                    if (department.id == KeyStore.DepartmentId)
                    {
                        department.IsSelected = true;
                    }
                    DepartmentsCollection.Add(department);
                }
            }
        }

        /// <summary>
        /// The getter builds a new Command on every read. The IsBusy guard drops taps while a
        /// previous tap is still running. With no department marked, nothing happens. The result is
        /// set before the popup is popped, so the awaiting code can continue while the popup is
        /// still closing. Exceptions are swallowed so that IsBusy is always reset.
        /// </summary>
        public ICommand SelectDepartmentPopupCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (IsBusy)
                    {
                        return; // Ignore the selection, if you are busy
                    }

                    IsBusy = true;

                    var selectedDepartment = DepartmentsCollection.FirstOrDefault(r => r.IsSelected);
                    if (selectedDepartment != null)
                    {
                        try
                        {
                            DepartmentTcs?.TrySetResult(selectedDepartment);
                            SaveDepartmentInfoToKeyStore(selectedDepartment);
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    IsBusy = false;
                });
            }
        }

        private void SaveDepartmentInfoToKeyStore(Department department)
        {
            KeyStore.DepartmentId = department.id;
            KeyStore.DepartmentName = department.name;
        }

        /// <summary>
        /// The cancel path pops the popup first and then completes the task with null, which the
        /// awaiting code treats as no choice.
        /// </summary>
        public ICommand ClosePopupCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (IsBusy)
                    {
                        return; // Ignore the selection, if you are busy
                    }

                    IsBusy = true;
                    try
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                        DepartmentTcs?.TrySetResult(null);

                    }
                    catch (Exception)
                    {
                    }
                    IsBusy = false;

                });
            }
        }
    }
}
