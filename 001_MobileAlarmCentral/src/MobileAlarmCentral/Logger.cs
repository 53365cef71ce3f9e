namespace MobileAlarmCentral
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using System.Text.RegularExpressions;
    using Veltelio;

    /// <summary>
    /// Logger repo.
    /// </summary>
    public class Logger : IConnectionStateRepository
    {
        /// <summary>
        /// Instance.
        /// </summary>
        private static Logger _instance;

        /// <summary>
        /// Method for setting locks ontop of each other.
        /// Generates a lock if instance is null.
        /// </summary>
        public static Logger Instance
        {
            // Double-checked lock: the outer check skips locking once the instance exists, and the
            // inner check stops two threads from both creating one.
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new Logger();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Generates a debug log.
        /// </summary>
        public ConcurentDebugLog DebugLog
        {
            get;
            private set;
        }

        /// <summary>
        /// Value of the debug log display.
        /// </summary>
        public int DebugLogOptions
        {
            // Bit mask of DebugOptions. It changes only through the bit methods and StopLog.
            get;
            private set;
        }

        /// <summary>
        /// Prompt if the log is being activated.
        /// </summary>
        public bool IsDebugLogActive
        {
            get;
            private set;
        }

        /// <summary>
        /// Check if log is allowed. Requires access to prompt Yes or No.
        /// </summary>
        public bool IsDebugLogAllowed
        {
            get;
            private set;
        }

        /// <summary>
        /// Return a string with selected debug log options.
        /// </summary>
        public string SupportMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Support subject. (Unused)
        /// </summary>
        public string SupportSubject
        {
            get;
            set;
        }

        public string SupportOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Lock object, for which the logger should do a lock to.
        /// </summary>
        private static readonly object SyncRoot = new Object();

        /// <summary>
        /// Logger.
        /// </summary>
        public Logger()
        {
            DebugLog = new ConcurentDebugLog();
            // Runs before any bit has been set in this instance.
            IsDebugLogAllowed = IsDebugBitSet(DebugOptions.Active);
            // Seeds SupportOptions from the current bits, so StartLog can parse them back.
            SupportOptions = DebugLogOptionsString;
        }

        /// <summary>
        /// Sets a bit only when it is clear. This matters because SetDebugBit toggles, and calling
        /// it on a bit that is already set would clear it. Returns whether anything changed.
        /// </summary>
        private bool SetDebugLog(DebugOptions option)
        {
            var set = false;
            if (!IsDebugBitSet(option))
            {
                SetDebugBit(option);
                set = true;
            }

            return set;
        }

        /// <summary>
        /// Default method to determine whether log is allowed.
        /// </summary>
        /// <returns>Result of whether log is allowed.</returns>
        public bool IsLogAllowed()
        {
            return IsDebugLogAllowed;
        }

        public void AddMessage(string message, DebugOptions bitKind)
        {
            // All three must hold: allowed, active, and the message's own bit set.
            if (IsDebugLogAllowed && IsDebugLogActive && IsDebugBitSet(bitKind))
            {
                // Cmd messages get no timestamp. All other kinds get a UTC timestamp with
                // milliseconds.
                DebugLog.Add((bitKind != DebugOptions.Cmd ? System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " : "") + message);
            }
        }

        /// <summary>
        /// Clear the debug log.
        /// </summary>
        public void ClearRepo()
        {
            DebugLog.Clear();
        }

        /// <summary>
        /// Upload of the saved debug log messages (does nothing).
        /// </summary>
        public void UploadMessages()
        {
        }

        /// <summary>
        /// Create an instance to keep everything we want to observe.
        /// </summary>
        /// <param name="value">String value.</param>
        /// <param name="type">The boolean kind of value.</param>
        public static void Debug(
            string value, DebugOptions type = DebugOptions.App)
        {
            // The backlog always gets the message. The debug log gets it only when AddMessage's
            // conditions hold.
            BackLog.AddBackLog(value);
            Instance.AddMessage(value, type);
        }

        /// <summary>
        /// Clears everything in the debug log settings.
        /// </summary>
        public void Clear()
        {
            // Support texts and log entries are cleared, but the option bits and flags stay as
            // they are.
            SupportMessage = null;
            SupportSubject = null;
            SupportOptions = null;
            ClearRepo();
        }

        /// <summary>
        /// Check to see if the DebugBit is under debug.
        /// </summary>
        /// <param name="bit">The value of the debug log.</param>
        /// <returns>When the bits values are true, it will return true.
        /// Else it will return false.</returns>
        public bool IsDebugBitSet(DebugOptions bit)
        {
            // Every bit of the mask must be set. For example, a mask of Cmd|Api with only Cmd set
            // gives false.
            return (DebugLogOptions & (int)bit) == (int)bit;
        }

        /// <summary>
        /// Reset the debug bit option.
        /// </summary>
        /// <param name="bit">The value of wanted to reset.</param>
        public void ResetDebugBit(DebugOptions bit)
        {
            if (IsDebugBitSet(bit))
            {
                // XOR here only ever clears, because it runs only when the bit is set.
                this.DebugLogOptions ^= (int)bit;
            }

            // Passing Active also revokes permission, even when the bit was already clear.
            if (bit == DebugOptions.Active)
            {
                this.IsDebugLogAllowed = false;
            }
        }

        /// <summary>
        /// Toggle the value based on a bit.
        /// </summary>
        /// <param name="bit">The value that is wanted to set.</param>
        public void SetDebugBit(DebugOptions bit)
        {
            // Toggles despite the name: a bit that is already set is cleared. Use SetDebugLog to
            // set a bit without that risk.
            if (IsDebugBitSet(bit))
            {
                this.DebugLogOptions ^= (int)bit;
            }
            else
            {
                this.DebugLogOptions |= (int)bit;
            }

            // Passing Active marks the log allowed whichever way the bit flipped.
            if (bit == DebugOptions.Active)
            {
                this.IsDebugLogAllowed = true;
            }
        }

        /// <summary>
        /// Method to activate the debug log.
        /// </summary>
        public void ActivateLog()
        {
            this.IsDebugLogActive = true;
        }

        /// <summary>
        /// Method to deactivate the debug log.
        /// </summary>
        public void DeactivateLog()
        {
            this.IsDebugLogActive = false;
        }

        /// <summary>
        /// Returns a space separated string of the selected debug log options,
        /// such as "live", "deep" or a list of "cmd", "api", "socket", "sip" and "app".
        /// </summary>
        /// <returns>Returns a string value to see what type of debug log that
        /// is being displayed.</returns>
        public string DebugLogOptionsString
        {
            get
            {
                var stringBuilder = new StringBuilder();

                // Live takes priority over every other bit. "deep" needs all five of Cmd, Api,
                // Sip, Socket and App set.
                if (IsDebugBitSet(DebugOptions.Live))
                {
                    stringBuilder.Append(" live");
                }
                else if (IsDebugBitSet(DebugOptions.Cmd 
                    | DebugOptions.Api 
                    | DebugOptions.Sip 
                    | DebugOptions.Socket 
                    | DebugOptions.App))
                {
                    stringBuilder.Append(" deep");
                }
                else
                {
                    if (IsDebugBitSet(DebugOptions.Cmd))
                    {
                        stringBuilder.Append(" cmd");
                    }

                    if (IsDebugBitSet(DebugOptions.Api))
                    {
                        stringBuilder.Append(" api");
                    }

                    if (IsDebugBitSet(DebugOptions.Socket))
                    {
                        stringBuilder.Append(" socket");
                    }

                    if (IsDebugBitSet(DebugOptions.Sip))
                    {
                        stringBuilder.Append(" sip");
                    }

                    if (IsDebugBitSet(DebugOptions.App))
                    {
                        stringBuilder.Append(" app");
                    }
                }

                // Each part is added with a leading space, and the first one is dropped, so " cmd
                // api" becomes "cmd api".
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Remove(0, 1);
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Start logger.
        /// </summary>
        public void StartLog()
        {
            // Marks the log active and sets Active if it was clear, which also sets allowed.
            ActivateLog();
            SetDebugLog(DebugOptions.Active);

            // With no options given, only Cmd is logged.
            if (string.IsNullOrEmpty(SupportOptions))
            {
                SetDebugLog(DebugOptions.Cmd);
            }
            else
            {
                // Lower-cased, then everything but a to z and spaces is stripped, so "Live, API"
                // becomes "live api". Unknown words are ignored.
                foreach (string x in Regex.Replace(SupportOptions.ToLower(),
                    pattern: "[^a-z ]*",
                    (match) => "").Split(
                        " ", StringSplitOptions.RemoveEmptyEntries))
                {
                    switch (x)
                    {
                        case "live":
                            SetDebugLog(DebugOptions.Live);
                            // Live also turns on Cmd. SetDebugLog keeps a later "cmd" from
                            // toggling it back off.
                            SetDebugLog(DebugOptions.Cmd);
                            break;
                        case "cmd":
                            SetDebugLog(DebugOptions.Cmd);
                            break;
                        case "api":
                            SetDebugLog(DebugOptions.Api);
                            break;
                        case "socket":
                            SetDebugLog(DebugOptions.Socket);
                            break;
                        case "sip":
                            SetDebugLog(DebugOptions.Sip);
                            break;
                        case "app":
                            SetDebugLog(DebugOptions.App);
                            break;
                        case "deep":
                            SetDebugLog(DebugOptions.Cmd);
                            SetDebugLog(DebugOptions.Api);
                            SetDebugLog(DebugOptions.Socket);
                            SetDebugLog(DebugOptions.Sip);
                            SetDebugLog(DebugOptions.App);
                            break;
                        default:
                            // Unknown option ignore
                            break;
                    }
                }
            }

            // The log starts empty, with the raw options text as its first entry.
            DebugLog.Clear();
            DebugLog.Add(SupportOptions);
        }

        /// <summary>
        /// Stop logger.
        /// </summary>
        public void StopLog()
        {
            // Clears every bit and both flags but keeps the log entries, so they can still be read
            // afterwards.
            DebugLogOptions = 0;
            IsDebugLogActive = false;
            IsDebugLogAllowed = false;
        }
    }
}
