/*
 * Declares no members, so its only value is the default zero.
 */
namespace Monetization.Packs.SuperSpeed
{
    public enum SuperSpeedPackSellingState
    {
    }
}
