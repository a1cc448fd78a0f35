/*
 * Two-group split test whose CurrentGroup stays null until Init sets it.
 */
using System.Collections.Generic;

namespace SplitTesting.Tests
{
    public class MegaPackEverywhereSplitTest : ISplitTest
    {
        public SplitTestGroup CurrentGroup { get; private set; }

        public void Init(SplitTestGroup currentGroup)
        {
            CurrentGroup = currentGroup;
        }

        /// <summary>
        /// split= names this test by Identifier, as in MegaPackEverywhere:Enabled.
        /// </summary>
        public string Identifier { get; } = "MegaPackEverywhere";

        public string StorageKey { get; } = "megaPackEverywhere";

        public string PaymentParametersIdentifier { get; } = "MegaPackEverywhere";

        public IEnumerable<SplitTestGroup> TestGroups { get; } = new[] {Groups.Enabled, Groups.Disabled};


        public class Groups
        {
            /// <summary>
            /// Static fields shared by every instance; Program matches by Name within TestGroups,
            /// so it registers these same objects.
            /// </summary>
            public static SplitTestGroup Enabled = new SplitTestGroup("Enabled");
            public static SplitTestGroup Disabled = new SplitTestGroup("Disabled");
        }
    }
}
