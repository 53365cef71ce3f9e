/*
 * Drives the login screen. The username and password setters refresh CanLogin and the login
 * command's enabled state. Login validates the input, authenticates, stores the token and full
 * name, resolves a department (through a popup when there are several), loads user access and then
 * replaces MainPage. The order matters because each step reads KeyStore values written by the step
 * before. The skip command turns login off and goes straight to MainPage.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class LoginViewModelDorvoVo : BaseViewModel
    {
        private ObservableCollection<Department> departmentsCollection;
        private Command loginCommand;
        private Command skipDorvovoCommand;
        /// <summary>
        /// Invoked only when validation fails, which lets the page react to missing input.
        /// </summary>
        private Action onValidation;
        
        private bool isUsernameError;
        private bool isPasswordError;
        private bool isHostNameError;
        private string dorvovoUserName;
        private string password;
        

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

        public Command LoginCommand
        {
            get { return loginCommand; }
            set
            {
                if (Equals(loginCommand, value))
                {
                    return;
                }

                loginCommand = value;
                OnPropertyChanged(nameof(LoginCommand));
            }
        }

        public Command SkipDorvovoCommand
        {
            get { return skipDorvovoCommand; }
            set
            {
                if (Equals(skipDorvovoCommand, value))
                {
                    return;
                }

                skipDorvovoCommand = value;
                OnPropertyChanged(nameof(SkipDorvovoCommand));
            }
        }

        public Action OnValidation
        {
            get { return onValidation; }
            set
            {
                if (Equals(onValidation, value))
                {
                    return;
                }

                onValidation = value;
                OnPropertyChanged(nameof(OnValidation));
            }
        }

        public bool IsUsernameError
        {
            get { return isUsernameError; }
            private set
            {
                if (isUsernameError == value)
                {
                    return;
                }

                isUsernameError = value;
                OnPropertyChanged(nameof(IsUsernameError));
            }
        }

        public bool IsPasswordError
        {
            get { return isPasswordError; }
            private set
            {
                if (isPasswordError == value)
                {
                    return;
                }

                isPasswordError = value;
                OnPropertyChanged(nameof(IsPasswordError));
            }
        }

        /// <summary>
        /// Reflects the server path read from KeyStore, not a field the user types into.
        /// </summary>
        public bool IsHostNamedError
        {
            get { return isHostNameError; }
            private set
            {
                if (isHostNameError == value)
                {
                    return;
                }

                isHostNameError = value;
                OnPropertyChanged(nameof(IsHostNamedError));
            }
        }

        public string DorvovoUserName
        {
            get { return dorvovoUserName; }
            set
            {
                if (string.Equals(dorvovoUserName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                dorvovoUserName = value;
                // Announcing CanLogin and calling ChangeCanExecute enables the button as soon as
                // both fields and the server path are non-empty.
                OnPropertyChanged(nameof(CanLogin));
                LoginCommand?.ChangeCanExecute();
                OnPropertyChanged(nameof(DorvovoUserName));
            }
        }

        public string Password
        {
            get { return password; }
            set
            {
                if (string.Equals(password, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                password = value;
                OnPropertyChanged(nameof(CanLogin));
                LoginCommand?.ChangeCanExecute();
                OnPropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        /// Read from KeyStore on every access; a missing value becomes "", so checks treat it as
        /// empty.
        /// </summary>
        public string Serverpath => KeyStore.ServerPath ?? "";

        /// <summary>
        /// This uses IsNullOrEmpty while validation uses IsNullOrWhiteSpace. For example, a
        /// password of three spaces enables the button, but Login rejects it and sets
        /// IsPasswordError.
        /// </summary>
        public bool CanLogin => !string.IsNullOrEmpty(DorvovoUserName) && !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Serverpath);

        public LoginViewModelDorvoVo()
        {
            // The bool parameter is ignored by both the action and CanUpdate; only CanLogin
            // decides.
            LoginCommand = new Command<bool>(Login, CanUpdate);

            DepartmentsCollection = new ObservableCollection<Department>();
            SkipDorvovoCommand = new Command(SkipDorvovoMethod);
        }

        /// <summary>
        /// The token is saved first because fetching departments and user access both need it. The
        /// department is resolved before access because GetUserAccess needs a non-zero
        /// DepartmentId. If no department ends up stored, GetUserAccess does nothing but MainPage
        /// is still replaced. An empty token keeps the user on this screen with no message.
        /// </summary>
        private async void Login(bool canLogin)
        {
            if (IsNotReadyForLogin())
            {
                return;
            }

            IsBusy = true;

            Authentication authentication = new Authentication();
            authentication = await authentication.AuthenticateUser(DorvovoUserName, Password);

            if (!string.IsNullOrEmpty(authentication.token))
            {
                SaveUserInfoToKeyStore(authentication);
                await ShowDepartmentPopUp();

                //Get user access:
                await GetUserAccess();

                //Start app if department is choosen
                Application.Current.MainPage = new MainPage();
            } 

            IsBusy = false;
        }

        /// <summary>
        /// Runs only when both a token and a department are stored; UserAccess handles the result
        /// itself.
        /// </summary>
        public async Task GetUserAccess()
        {
            if (!string.IsNullOrEmpty(KeyStore.AuthToken) && KeyStore.DepartmentId != 0)
            {
                UserAccess userAccess = new UserAccess();
                await userAccess.GetUserAccess();
            }
        }

        private bool CanUpdate(bool canLogin)
        {
            return CanLogin;
        }

        /// <summary>
        /// All three flags are set on every call, so errors from an earlier attempt clear once
        /// fixed. Whitespace-only values count as missing.
        /// </summary>
        private bool IsNotReadyForLogin()
        {
            IsUsernameError = string.IsNullOrWhiteSpace(DorvovoUserName);
            IsPasswordError = string.IsNullOrWhiteSpace(Password);
            IsHostNamedError = string.IsNullOrWhiteSpace(Serverpath);

            var isNotReady = IsUsernameError || IsPasswordError || IsHostNamedError;

            if (isNotReady)
            {
                onValidation?.Invoke();
            }

            return isNotReady;
        }

        private void SaveDepartmentInfoToKeyStore(Department department)
        {
            KeyStore.DepartmentId = department.id;
            KeyStore.DepartmentName = department.name;
        }

        private void SaveUserInfoToKeyStore(Authentication authentication)
        {
            KeyStore.AuthToken = authentication.token;
            KeyStore.UserFullName = authentication.userFullName;
        }

        /// <summary>
        /// Runs only when no department is stored, with 0 meaning none. More than one department
        /// shows the popup and waits for the user. Exactly one is stored directly. A null or empty
        /// list stores nothing and leaves DepartmentId at 0.
        /// </summary>
        private async Task ShowDepartmentPopUp()
        {
            if (KeyStore.DepartmentId == 0)
            {
                DepartmentsCollection.Clear();
                Department _department = new Department();

                DepartmentViewModel departmentViewModel = new DepartmentViewModel();
                var departments = await _department.GetDepartments();
                departmentViewModel.GetDepartmentList(departments);

                if (departments != null && departments.Any() && departments.Count > 1)
                {
                    DepartmentPopup popup = new DepartmentPopup
                    {
                        BindingContext = departmentViewModel
                    };

                    // The task source is created before the push so the popup's commands can
                    // complete it. The await below blocks until the user confirms or closes. A
                    // confirmed choice is saved here and also by the popup's own command.
                    departmentViewModel.DepartmentTcs = new TaskCompletionSource<Department>();

                    await PopupNavigation.Instance.PushAsync(popup, true);

                    Department selectedDepartment = await departmentViewModel.DepartmentTcs.Task;
                    if (selectedDepartment != null)
                    {
                        SaveDepartmentInfoToKeyStore(selectedDepartment);
                    }
                }
                else if (departments != null && departments.Any() && departments.Count == 1)
                {
                    SaveDepartmentInfoToKeyStore(departments.First());
                }
            }
        }

        /// <summary>
        /// Marks login as inactive in KeyStore and opens the main page without authenticating.
        /// </summary>
        private void SkipDorvovoMethod()
        {
            KeyStore.DorvovoLoginActive = false;
            Application.Current.MainPage = new MainPage();
        }
    }
}
