/*
 * Callback type, with no parameters and no result, for trust failures.
 */
namespace Veltelio
{
    public delegate void TrustFailureCallbackDelegate();
}
