/*
 * Contract for parsing a controller message asynchronously, with a settable BaseMessageParser of
 * the same interface.
 */
using System.Threading.Tasks;

namespace Veltelio
{
    public interface IMessageParser
    {
        IMessageParser BaseMessageParser { get; set; }

        Task ParseMessageAsync(ControllerClient controllerClient, ControllerMessage message, string strOperation, int iPos);
    }
}
