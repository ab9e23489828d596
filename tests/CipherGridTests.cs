/*
 * Checks CipherGrid against the static tables the engine fills. xUnit runs the constructor before
 * each test, so each test loads the same five channels, one user and the category settings,
 * overwriting the same entries. Process encrypts a request string as Program does. A request has
 * eleven pipe-separated fields: channel ids joined by $, date, time, subject, comma-separated
 * codes, user and group joined by $, validity type, validity units, grid size, valid-from and
 * valid-to. The facts cover a full request and the cases that leave the alert empty, while the
 * theory covers how each validity type is worded.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Messaging;
using brideVo.Common;
using brideVo.BaseClassesNStructs;
using brideVo.Messages;
using Xunit;

namespace brideVo.Tests
{
    /// <summary>
    /// CipherGrid as the engine joins it: channels, users and the category loaded, then an encrypted request handed in
    /// </summary>
    public class CipherGridTests
    {
        /// <summary>
        /// The placeholders show where the date, time, validity wording and the two times land, as
        /// the first fact's expected MessageContent shows.
        /// </summary>
        private readonly CipherGrid cipherGrid = new CipherGrid
        {
            MessageCatCode = "CIPHERGRID",
            MessageFormatter = "%%=DATE=%% %%=TIME=%%: %%=VALIDITY=%% (%%=VALID_FROM_TIME=%%-%%=VALID_TO_TIME=%%)"
        };

        public CipherGridTests()
        {
            ChannelManager.ChannelInfoList[1] = new ChannelInfo { ChannelId = 1, ChannelName = "SMS", IsActive = true };
            ChannelManager.ChannelInfoList[2] = new ChannelInfo { ChannelId = 2, ChannelName = "IN", IsActive = true, IsInBound = true };
            // FAX is left inactive by default, while channel 2 is inbound and 4 is BROADCAST, so
            // the first fact can show which kinds of channel are kept.
            ChannelManager.ChannelInfoList[3] = new ChannelInfo { ChannelId = 3, ChannelName = "FAX" };
            ChannelManager.ChannelInfoList[4] = new ChannelInfo { ChannelId = 4, ChannelName = "BROADCAST", IsActive = true };
            ChannelManager.ChannelInfoList[5] = new ChannelInfo { ChannelId = 5, ChannelName = "EMAIL", IsActive = true };
            ConcurrentDictionary<UserInfoKey, UserInfo> users = new ConcurrentDictionary<UserInfoKey, UserInfo>();
            users[new UserInfoKey { UserId = "U1", GroupId = "G1" }] = new UserInfo();
            BaseMessageCategory.SubscriptionLists["MSGCAT_ALL"] = users;
            BaseMessageCategory.msgCatInfoList["CIPHERGRID"] = new MessageCategoryInfo { SMSVenderId = 7 };
        }

        private brideVoMessage Process(string request)
        {
            // The label is L, not the category code, yet the alert is expected to carry
            // CIPHERGRID.
            return cipherGrid.ProcessMessage(new Message(new TDESCrypto().Encrypt(request, GenericConfigManager.BRIDEVO_API_KEY)) { Label = "L" });
        }

        [Fact]
        public void ProcessMessage_FillsAlertForSubscribedUser()
        {
            // Validity type 2 is Hours in CipherGridValidityType, so units 2:30 become "2 hrs 30
            // mins" in the content, and grid size 6 comes back as an int.
            brideVoMessage alert = Process("1$2$3$4$5$x$9$|13-12-2026|10:15|Grid|K7,Q2,Z9|U1$G1|2|2:30|6|10:15|12:45");

            // Only 1 and 5 are expected: x is not numeric, 9 is not loaded, and the other dropped
            // ids are the inbound, inactive and BROADCAST channels.
            Assert.Equal(new[] { 1, 5 }, alert.PreferredChannelIds);
            // Codes are keyed A, B, C in the order they appear in the request.
            Assert.Equal(new Dictionary<string, string> { { "A", "K7" }, { "B", "Q2" }, { "C", "Z9" } }, alert.AdditionParams[0]);
            Assert.Equal(6, alert.AdditionParams[1]);
            Assert.Equal("Grid", alert.Subject);
            Assert.Equal("CIPHERGRID", alert.MessageCatCode);
            Assert.Equal(7, alert.PreferredSMSVendor);
            Assert.True(alert.HideMsg);
            Assert.Single(alert.SubscribedUsers);
            Assert.Equal("Your 2FA Password Grid for Secure Online Trading generated on 13-12-2026 at 10:15", alert.AlternateMsg);
            Assert.Equal("13-12-2026 10:15: 2 hrs 30 mins (10:15-12:45)", alert.MessageContent);
        }

        /// <summary>
        /// Units are not used for types 0 and 1. Hours take h:mm with "hr" and "min" in the
        /// singular at 1, and days take a plain count with "day" in the singular at 1.
        /// </summary>
        [Theory]
        [InlineData("0", "", "one time use")]
        [InlineData("1", "", "one session")]
        [InlineData("2", "1:01", "1 hr 1 min")]
        [InlineData("2", "2:30", "2 hrs 30 mins")]
        [InlineData("3", "1", "1 day")]
        [InlineData("3", "3", "3 days")]
        public void FormatMessage_WordsEachValidity(string validityType, string validityUnits, string validity)
        {
            // Only indices 1, 2, 6, 7, 9 and 10 are filled, so FormatMessage is expected to need
            // just those fields.
            string[] request = { "", "d", "t", "", "", "", validityType, validityUnits, "", "f", "e" };

            Assert.Equal($"d t: {validity} (f-e)", cipherGrid.FormatMessage(request));
        }

        [Fact]
        public void ProcessMessage_LeavesAlertEmptyForUnknownUserOrShortRequest()
        {
            // A full-length request whose user U2$G1 is not subscribed leaves SubscribedUsers
            // null.
            Assert.Null(Process("1|d|t|Grid|K7|U2$G1|0||6|f|e").SubscribedUsers);
            // Four fields are too few; Subject and SubscribedUsers are expected to stay null, with
            // no exception.
            brideVoMessage alert = Process("1|d|t|Grid");
            Assert.Null(alert.Subject);
            Assert.Null(alert.SubscribedUsers);
        }
    }
}
