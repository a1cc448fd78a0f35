/*
 * Describes a split test with two groups, Enabled and Disabled, under fixed identifier, storage
 * key and payment-parameters strings, and holds the group chosen through Init.
 */
using System.Collections.Generic;

namespace SplitTesting.Tests
{
    public class PriceSplitSplitTest : ISplitTest
    {
        public SplitTestGroup CurrentGroup { get; private set; }

        /// <summary>
        /// CurrentGroup stays null until this runs.
        /// </summary>
        public void Init(SplitTestGroup currentGroup)
        {
            CurrentGroup = currentGroup;
        }

        public string Identifier { get; } = "PriceSplit";

        public string StorageKey { get; } = "priceSplit";

        public string PaymentParametersIdentifier { get; } = "PriceSplit";

        /// <summary>
        /// Reads Groups' static fields as each instance is built, so instances share those group
        /// objects.
        /// </summary>
        public IEnumerable<SplitTestGroup> TestGroups { get; } = new[] {Groups.Enabled, Groups.Disabled};


        public class Groups
        {
            public static SplitTestGroup Enabled = new SplitTestGroup("Enabled");
            public static SplitTestGroup Disabled = new SplitTestGroup("Disabled");
        }
    }
}
