/*
 * A split test: its groups, the one chosen through Init, and the names it is known and stored by.
 */
using System.Collections.Generic;

namespace SplitTesting
{
    public interface ISplitTest
    {
        SplitTestGroup CurrentGroup { get; }

        void Init(SplitTestGroup currentGroup);

        string Identifier { get; }

        string StorageKey { get; }

        string PaymentParametersIdentifier { get; }

        IEnumerable<SplitTestGroup> TestGroups { get; }
    }
}
