using System;
using Monetization.Packs.Web;
using Monetization.ResultHandlers;

namespace Monetization.Wizards.Web
{
    /// <summary>
    /// Controls entire process of purchase Web Pack including all GUI alerts
    /// </summary>
    public interface IWebPackSellingWizard 
        : IOfferResultHandler, 
          ICloseHandler,
          IEnterKeyResultHandler
    {
        void Start();

        /// <summary>
        /// Shows the key-entry step for an already installed Web Pack, separately from Start.
        /// </summary>
        void ShowEnterKeyInstalled();

        /// <summary>
        /// Full end of Web Pack selling wizard - does not refuse, user should restart wizard
        /// </summary>
        event Action Completed;

        /// <summary>
        /// Current step of the flow; handler calls are made against whatever state this reports.
        /// </summary>
        WebPackSellingState State { get; }
    }
}
