/*
 * Declares no members, so implementing it adds no obligations.
 */
namespace Monetization.ResultHandlers
{
    public interface ICloseHandler
    {
    }
}
