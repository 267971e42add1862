/*
 * Checks ECipher through Program's setup: one full request, two requests that must yield an empty
 * message, and the worded form of each validity type.
 */
using eBuzz.BaseClassesNStructs;
using eBuzz.Common;
using eBuzz.Messages;
using Xunit;

namespace eBuzz.Tests
{
    public class ECipherTests
    {
        [Fact]
        public void ProcessMessageKeepsGoodChannelsForSubscriber()
        {
            ECipher category = Program.CreateCategory();
            // Field 0 lists channel ids separated by $. Channel 3 is inbound, 4 is inactive, 99 is
            // absent from the table and abc is not numeric, and only 1 and 2 are expected, in
            // order.
            string line = "1$3$4$5$99$abc$2|13/12/2026|10:15|Login cipher|482913|U1001$G1|1|";
            eBuzzMessage msg = category.ProcessMessage(Program.CreateRequest(line, GenericConfigManager.EBUZZ_API_KEY));
            Assert.Equal(new[] { 1, 2 }, msg.PreferredChannelIds);
            Assert.Equal("Login cipher", msg.Subject);
            Assert.Equal("Your cipher 482913 of 13/12/2026 10:15 is valid for one session.", msg.MessageContent);
            Assert.Equal(Program.CategoryCode, msg.MessageCatCode);
            Assert.Equal(7, msg.PreferredSMSVendor);
            Assert.True(msg.HideMsg);
            Assert.Equal("Your 2FA Password for Secure Online Trading generated on 13/12/2026 at 10:15", msg.AlternateMsg);
            Assert.Single(msg.SubscribedUsers);
        }

        [Theory]
        [InlineData("U9999$G1", null)]
        [InlineData("U1001$G1", "another key")]
        public void UnusableRequestGivesEmptyMessage(string user, string otherKey)
        {
            ECipher category = Program.CreateCategory();
            string line = "1|13/12/2026|10:15|Login cipher|482913|" + user + "|0|";
            eBuzzMessage msg = category.ProcessMessage(Program.CreateRequest(line, otherKey ?? GenericConfigManager.EBUZZ_API_KEY));
            Assert.Null(msg.SubscribedUsers);
            Assert.Null(msg.MessageContent);
        }

        [Theory]
        [InlineData("0", "", "one time use")]
        [InlineData("1", "", "one session")]
        [InlineData("2", "1:01", "1 hr 1 min")]
        [InlineData("2", "2:30", "2 hrs 30 mins")]
        [InlineData("3", "1", "1 day")]
        [InlineData("3", "5", "5 days")]
        public void FormatMessageWordsEachValidity(string validityType, string validityUnits, string validity)
        {
            ECipher category = Program.CreateCategory();
            // Splitting on '|' puts the validity type at index 6 and its units at index 7; type 2
            // takes hours:minutes and type 3 a day count, each worded in the singular at 1.
            string[] fields = ("1|13/12/2026|10:15|Login cipher|482913|U1001$G1|" + validityType + "|" + validityUnits).Split('|');
            Assert.Equal("Your cipher 482913 of 13/12/2026 10:15 is valid for " + validity + ".", category.FormatMessage(fields));
        }
    }
}
