/*
 * An interface with no members; implementers owe nothing to it.
 */
namespace Monetization.ResultHandlers
{
    public interface IEnterKeyResultHandler
    {
    }
}
