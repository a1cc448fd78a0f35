/*
 * Declares a selling wizard that callers launch with Start and that handles offer, close and
 * enter-key results, exposing its State and a Completed event.
 */
using System;
using Monetization.Packs.SuperSpeed;
using Monetization.ResultHandlers;

namespace Monetization.Wizards.SuperSpeed
{
    public interface ISuperSpeedPackSellingWizard 
        : IOfferResultHandler, 
          ICloseHandler,
          IEnterKeyResultHandler
    {
        event Action Completed;

        void Start();

        SuperSpeedPackSellingState State { get; }
    }
}
