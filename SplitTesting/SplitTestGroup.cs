/*
 * Named group without an equality override, so instances compare by reference.
 */
namespace SplitTesting
{
    public class SplitTestGroup
    {
        public SplitTestGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
