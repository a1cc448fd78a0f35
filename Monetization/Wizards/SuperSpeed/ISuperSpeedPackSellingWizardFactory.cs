/*
 * Factory interface producing either the standard super speed pack selling wizard or a
 * one-click-to-checkout selling wizard.
 */
namespace Monetization.Wizards.SuperSpeed
{
    public interface ISuperSpeedPackSellingWizardFactory
    {
        ISuperSpeedPackSellingWizard CreateInstance();

        IOneClickToCheckoutSellingWizard CreateOneClickToCheckoutInstance();
    }
}
