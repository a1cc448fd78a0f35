namespace Monetization.Wizards
{
    /// <summary>
    /// Declares nothing, so any class may implement it without members.
    /// </summary>
    public interface IOneClickToCheckoutSellingWizard
    {
    }
}
