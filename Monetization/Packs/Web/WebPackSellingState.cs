/*
 * Has no members; a variable of it holds zero unless cast.
 */
namespace Monetization.Packs.Web
{
    public enum WebPackSellingState
    {
    }
}
