/*
 * Names of commands, from project, panel and zone updates to logging, status and software update.
 */
namespace Veltelio
{
    public enum CommandType
    {
        UpdateProject,
        UpdatePanelInfo,
        UpdateZoneInfo,
        QuitApp,
        SendFatalLog,
        DebugLog,
        ShowMessage,
        LogState,
        WriteLogLine,
        GetStatus,
        UpdateSoftware
    }
}
