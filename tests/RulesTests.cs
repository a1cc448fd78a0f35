/*
 * Checks two shared services: EmailValidator against a table of accepted and rejected addresses,
 * and SplitTests registration, where adding a split test sets its group and adding the same type
 * again replaces the stored group.
 */
using Common.Services;
using SplitTesting;
using SplitTesting.Tests;
using Xunit;

namespace Monetization.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Rejected inputs include empty, null, no at sign, an empty local part, a doubled at sign,
        /// a domain without a dot, an empty label on either side of the dot, and an inner space.
        /// </summary>
        [Theory]
        [InlineData("buyer@example.com", true)]
        [InlineData("first.last@mail.example.org", true)]
        [InlineData("", false)]
        [InlineData(null, false)]
        [InlineData("buyer.example.com", false)]
        [InlineData("@example.com", false)]
        [InlineData("buyer@@example.com", false)]
        [InlineData("buyer@example", false)]
        [InlineData("buyer@.com", false)]
        [InlineData("buyer@example.", false)]
        [InlineData("bu yer@example.com", false)]
        public void EmailValidator_AcceptsOnlyAPlainAddress(string email, bool valid)
        {
            // A new validator is built for each case, so the cases don't depend on each other.
            Assert.Equal(valid, new EmailValidator().IsEmailValid(email));
        }

        [Fact]
        public void SplitTests_AddInitsTheTestWithItsGroup_AndAddingAgainReplacesIt()
        {
            var test = new MegaPackEverywhereSplitTest();
            // Add gives the instance its group, marks the type as added, and makes the group
            // readable by type.
            SplitTests.Add(test, MegaPackEverywhereSplitTest.Groups.Enabled);
            Assert.True(SplitTests.WasAdded<MegaPackEverywhereSplitTest>());
            // Assert.Same requires the exact group object, not just an equal one.
            Assert.Same(MegaPackEverywhereSplitTest.Groups.Enabled, test.CurrentGroup);
            Assert.Same(MegaPackEverywhereSplitTest.Groups.Enabled, SplitTests.GetSplitTestGroupFor<MegaPackEverywhereSplitTest>());

            // Adding a fresh instance of the same type replaces the stored group, so later lookups
            // by type see Disabled.
            SplitTests.Add(new MegaPackEverywhereSplitTest(), MegaPackEverywhereSplitTest.Groups.Disabled);
            Assert.Same(MegaPackEverywhereSplitTest.Groups.Disabled, SplitTests.GetSplitTestGroupFor<MegaPackEverywhereSplitTest>());
        }
    }
}
