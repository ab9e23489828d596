/*
 * Runs one cipher grid request from the command line. It fills the static channel, subscription
 * and category tables that the alert draws on, then encrypts args[0] into a queue message.
 * CipherGrid turns that message into an alert, and the program prints the alert's fields. The
 * tables are static and shared, so they must be filled before ProcessMessage is called. args[0]
 * must be given, or indexing it throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Messaging;
using brideVo.Common;
using brideVo.BaseClassesNStructs;
using brideVo.Messages;

namespace brideVo.Example
{
    /// <summary>
    /// Plays the engine: loads channels, one subscribed user and the category, then hands CipherGrid the request of args[0]
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // Channel 3 is inbound and channel 4 inactive; with a setup of the same shape, the
            // tests expect inbound, inactive and BROADCAST channels to be left out of
            // PreferredChannelIds.
            ChannelManager.ChannelInfoList[1] = new ChannelInfo { ChannelId = 1, ChannelName = "SMS", IsActive = true };
            ChannelManager.ChannelInfoList[2] = new ChannelInfo { ChannelId = 2, ChannelName = "EMAIL", IsActive = true };
            ChannelManager.ChannelInfoList[3] = new ChannelInfo { ChannelId = 3, ChannelName = "SMS_IN", IsActive = true, IsInBound = true };
            ChannelManager.ChannelInfoList[4] = new ChannelInfo { ChannelId = 4, ChannelName = "FAX", IsActive = false };
            ChannelManager.ChannelInfoList[5] = new ChannelInfo { ChannelId = 5, ChannelName = "BROADCAST", IsActive = true };
            ConcurrentDictionary<UserInfoKey, UserInfo> users = new ConcurrentDictionary<UserInfoKey, UserInfo>();
            users[new UserInfoKey { UserId = "U1001", GroupId = "TRADERS" }] = new UserInfo();
            // Users go under MSGCAT_ALL rather than the category code; a request whose user field
            // is U1001$TRADERS matches the key here.
            BaseMessageCategory.SubscriptionLists["MSGCAT_ALL"] = users;
            // Settings are keyed by the category code set on cipherGrid below, and SMSVenderId 7
            // comes back as PreferredSMSVendor.
            BaseMessageCategory.msgCatInfoList["CIPHERGRID"] = new MessageCategoryInfo { SMSVenderId = 7 };
            CipherGrid cipherGrid = new CipherGrid
            {
                MessageCatCode = "CIPHERGRID",
                MessageFormatter = "Grid of %%=DATE=%% %%=TIME=%%, valid for %%=VALIDITY=%% from %%=VALID_FROM_TIME=%% to %%=VALID_TO_TIME=%%"
            };
            // The body is the base64 Triple DES ciphertext of args[0] under the configured API
            // key, encrypted the same way the tests do it.
            Message request = new Message(new TDESCrypto().Encrypt(args[0], GenericConfigManager.BRIDEVO_API_KEY)) { Label = "CIPHERGRID" };
            brideVoMessage alert = cipherGrid.ProcessMessage(request);
            Console.WriteLine($"Subject: {alert.Subject}");
            Console.WriteLine($"MessageContent: {alert.MessageContent}");
            Console.WriteLine($"AlternateMsg: {alert.AlternateMsg}");
            Console.WriteLine($"HideMsg: {alert.HideMsg}");
            // The tests show SubscribedUsers coming back null for a short request or an unknown
            // user, so this line and the SubscribedUsers line guard against null.
            Console.WriteLine($"PreferredChannelIds: {string.Join(",", alert.PreferredChannelIds ?? new int[0])}");
            Console.WriteLine($"PreferredSMSVendor: {alert.PreferredSMSVendor}");
            Console.WriteLine($"SubscribedUsers: {alert.SubscribedUsers?.Length ?? 0}");
            if (alert.AdditionParams != null)
            {
                // Index 0 holds the grid codes keyed A, B, C in request order, and index 1 holds
                // the grid size; the cast throws if index 0 holds another type.
                foreach (KeyValuePair<string, string> code in (Dictionary<string, string>)alert.AdditionParams[0])
                {
                    Console.WriteLine($"Code {code.Key}: {code.Value}");
                }
                Console.WriteLine($"GridSize: {alert.AdditionParams[1]}");
            }
        }
    }
}
