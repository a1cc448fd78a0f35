/*
 * Factory interface through which callers obtain Web Pack selling wizard instances.
 */
namespace Monetization.Wizards.Web
{
    public interface IWebPackSellingWizardFactory
    {
        IWebPackSellingWizard CreateInstance();
    }
}
