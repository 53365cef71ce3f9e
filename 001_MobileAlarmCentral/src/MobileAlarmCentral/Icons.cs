using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The fields are static readonly rather than const. Their values are set once when the type
    /// initializes, so they cannot appear where C# needs a compile-time constant, such as switch
    /// case labels or attribute arguments. They can still be read from code or through x:Static in
    /// XAML.
    /// </summary>
    public static class Icons
    {
        /// <summary>
        /// Each value is exactly one UTF-16 char, so comparing a string against one of these fields
        /// checks a single code point.
        /// </summary>
        public static readonly string IMCross = "\ued6c";
        public static readonly string IMCheckMark = "\ued6f";
        public static readonly string IMSoundMedium = "\ued90";
        public static readonly string IMMenuDots = "\uec6a";
        public static readonly string IMMenu7 = "\uec71";
        public static readonly string IMSearch = "\ueb36";
        public static readonly string IMWarning = "\ued50";
        public static readonly string IMInfo = "\ued64";
        public static readonly string IMArrowDown = "\uedc9";
        public static readonly string IMPhone = "\uea1d";
        public static readonly string IMThumbsUp = "\uecf8";
        public static readonly string IMPics = "\ue93a";
        public static readonly string IMLocation = "\uea39";
        public static readonly string IMLocation2 = "\uea3b";
        public static readonly string IMCircle = "\uee78";
        public static readonly string IMEmergency = "\ue806";
        /// <summary>
        /// The same code point can draw a different symbol in a different font, so a value here
        /// only has meaning together with the font family it is rendered with.
        /// </summary>
        public static readonly string FOLostConnection = "\ue847";
        public static readonly string FAPhone = "\uf095";
        public static readonly string FAPhoneSlash = "\uf3dd";
        public static readonly string FAThumbsUp = "\uf164";
        public static readonly string FAThumbsDown = "\uf165";
        public static readonly string FAToggleOff = "\uf204";
        public static readonly string FAGavel = "\uf0e3";
        public static readonly string FARoute = "\uf4d7";
        public static readonly string FABell = "\uf0f3";
        public static readonly string FAMapMarkerAlt = "\uf3c5";
        public static readonly string FACog = "\uf013";
        public static readonly string FAUser = "\uf007";
        public static readonly string FAVolumeMute = "\uf6a9";
        public static readonly string FAClock = "\uf017";
        public static readonly string FACheck = "\uf00c";
        public static readonly string FAExclamationCircle = "\uf06a";
        public static readonly string FAClipBoardCheck = "\uf46c";
        public static readonly string FAImage = "\uf03e";
        public static readonly string FABellSlash = "\uf1f6";
        public static readonly string FASignOut = "\uf08b";
        public static readonly string FATimes = "\uf00d";
        public static readonly string FAWalking = "\uf554";
        public static readonly string FAMapMarkerCheck = "\uf606";
        public static readonly string FAExclamation = "\uf12a";
        public static readonly string FAVolumeSlash = "\uf2e2";
        public static readonly string FAInfoCircle = "\uf05a";
        public static readonly string FAAngleRight = "\uf105";
        public static readonly string FASearch = "\uf002";
        public static readonly string FAVolumeUp = "\uf028";
        public static readonly string FAMic = "\uf130";
        public static readonly string FAMicSlash = "\uf131";
        public static readonly string FABars = "\uf0c9";
        /// <summary>
        /// This value lies just below U+F8FF, the top of the private use range. Every value in the
        /// class lies between U+E000 and that limit.
        /// </summary>
        public static readonly string FACameraHome = "\uf8fe";
        public static readonly string FAVideoSlash = "\uf4e2";
        public static readonly string FAMapMarked = "\uf59f";
        public static readonly string FAPlay = "\uf04b";
        public static readonly string FAQuestionCircle = "\uf059";
        public static readonly string FAExternalLink = "\uf08e";
        public static readonly string FAHospitalUser = "\uf80d";
        public static readonly string FAWatchCalculator = "\uf8f0";        
        public static readonly string FAPlusCircle = "\uF055";
        public static readonly string FATrash = "\uf2ed";
        public static readonly string FAInfo = "\uf129";
        public static readonly string FABan = "\uf05e";
        public static readonly string FATimesCircle = "\uf057";
        public static readonly string FAComment = "\uf4a5";
        public static readonly string MenuAlarms = "\uea58";
        public static readonly string MenuDiscreetMode = "\ued95";
        public static readonly string MenuPositioning = "\uEA38";
        public static readonly string MenuSettings = "\ueb61";
        public static readonly string MenuDiagnostic = "\ueb30";
        public static readonly string MenuPrivacyPolicy = "\ueb4a";
        public static readonly string MenuLogOut = "\ued7b";
        public static readonly string DSensor = "\ue840";
        public static readonly string DWatch = "\ue801";
        public static readonly string Test = "\ue814";
        public static readonly string DorvovoCreateMessage = "\uf0e0";
        public static readonly string DorvovoSort = "\uf160";
    }
}
