/*
 * Reasons a controller client can disconnect; Exception is zero and each later member counts up by
 * one, so GoTo is eleven.
 */
namespace Veltelio
{
    public enum ControllerClientDisconnectedReason
    {
        Exception = 0,
        EndOfStream,
        ControllerOffline,
        BadKarma,
        InvalidToken,
        UnknownController,
        InsufficientAccess,
        SubscriptionExpired,
        InvalidCredentials,
        NotAnAdmin,
        Failed,
        GoTo
    }
}
