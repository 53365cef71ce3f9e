using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    /// <summary>
    /// An identity provider the user can sign in with; the login page shows its logo and name, and
    /// passes Provider to the sign-in command.
    /// </summary>
    public class OidcProviderViewModel : ObservableObject
    {
        public GetOidcProviderResponseEntry Provider { get; }

        public OidcProviderViewModel(GetOidcProviderResponseEntry provider)
        {
            Provider = provider;
        }
    }
}
