/*
 * Contract for a message store whose entries carry a DebugOptions kind and can be cleared or
 * uploaded.
 */
namespace MobileAlarmCentral
{
    public interface IConnectionStateRepository
    {
        bool IsLogAllowed();

        void ClearRepo();

        void AddMessage(string message, DebugOptions bitKind);

        void UploadMessages();
    }
}
