using System;
using System.Collections.Generic;

namespace SplitTesting
{
    /// <summary>
    /// The split tests of this session, one per test type. Adding a test again replaces it.
    /// </summary>
    public static class SplitTests
    {
        private static readonly Dictionary<Type, ISplitTest> _splitTests = new Dictionary<Type, ISplitTest>();

        public static void Add(ISplitTest splitTest, SplitTestGroup group)
        {
            splitTest.Init(group);
            _splitTests[splitTest.GetType()] = splitTest;
        }

        public static bool WasAdded<T>() where T : ISplitTest
        {
            return _splitTests.ContainsKey(typeof(T));
        }

        public static SplitTestGroup GetSplitTestGroupFor<T>() where T : ISplitTest
        {
            return _splitTests[typeof(T)].CurrentGroup;
        }
    }
}
