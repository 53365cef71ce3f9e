namespace MobileAlarmCentral
{
    public static class Consts
    {
        /// <summary>
        /// Where the identity provider sends the browser back after an OpenID sign-in; the scheme
        /// is the app's package name.
        /// </summary>
        public const string CallbackUrl = "no.veltelio.pocket://callback";
    }
}
