/*
 * Console driver for the cipher category. CreateCategory builds the shared channel table,
 * subscribers and template; Main then encrypts each stdin line with the configured key through
 * CreateRequest, runs ProcessMessage and prints the result. The tests reuse CreateCategory and
 * CreateRequest to get the same setup.
 */
using eBuzz.BaseClassesNStructs;
using eBuzz.Common;
using System;
using System.Collections.Generic;
using System.Messaging;

namespace eBuzz.Messages
{
    public class Program
    {
        public const string CategoryCode = "ECIPHER";

        public static void Main(string[] args)
        {
            ECipher category = CreateCategory();
            string line;
            // Console.ReadLine returns null at end of input, which ends the loop.
            while ((line = Console.ReadLine()) != null)
            {
                eBuzzMessage msg = category.ProcessMessage(CreateRequest(line, GenericConfigManager.EBUZZ_API_KEY));
                Console.WriteLine("Subject: " + msg.Subject);
                Console.WriteLine("Text: " + msg.MessageContent);
                // Array fields can be null, as on an unusable request, so empty arrays are printed
                // in their place.
                Console.WriteLine("Channels: " + string.Join(",", msg.PreferredChannelIds ?? new int[0]));
                Console.WriteLine("SMS vendor: " + msg.PreferredSMSVendor);
                Console.WriteLine("Hide: " + msg.HideMsg);
                Console.WriteLine("Alternate: " + msg.AlternateMsg);
                Console.WriteLine("Subscribers: " + (msg.SubscribedUsers ?? new UserInfo[0]).Length);
                Console.WriteLine();
            }
        }

        public static ECipher CreateCategory()
        {
            // The channel table is static, so it is cleared first; AddChannel assigns through the
            // indexer, so an existing id is overwritten rather than throwing.
            ChannelManager.ChannelInfoList.Clear();
            AddChannel(1, "SMS", false, true);
            AddChannel(2, "EMAIL", false, true);
            // Channel 3 is inbound and channel 4 is inactive.
            AddChannel(3, "SMS_REPLY", true, true);
            AddChannel(4, "FAX", false, false);
            AddChannel(5, "BROADCAST", false, true);
            Dictionary<UserInfoKey, UserInfo> subscribers = new Dictionary<UserInfoKey, UserInfo>();
            // UserInfoKey is a struct, so lookups match on field values; adding the same UserId
            // and GroupId twice would throw.
            subscribers.Add(new UserInfoKey { UserId = "U1001", GroupId = "G1" }, new UserInfo());
            subscribers.Add(new UserInfoKey { UserId = "U1002", GroupId = "G2" }, new UserInfo());
            ECipher category = new ECipher();
            category.messageCatCode = CategoryCode;
            category.msgCatInfoList = new Dictionary<string, MsgCatInfo>();
            category.msgCatInfoList.Add(CategoryCode, new MsgCatInfo { SMSVenderId = 7 });
            category.SubscriptionLists = new Dictionary<string, Dictionary<UserInfoKey, UserInfo>>();
            category.SubscriptionLists.Add("MSGCAT_ALL", subscribers);
            // FormatMessage fills these placeholders; the tests show that CIPHER, DATE and TIME
            // come from fields 4, 1 and 2, and VALIDITY is a worded form of fields 6 and 7.
            category.MessageFormatter = "Your cipher %%=CIPHER=%% of %%=DATE=%% %%=TIME=%% is valid for %%=VALIDITY=%%.";
            return category;
        }

        public static Message CreateRequest(string line, string key)
        {
            Message message = new Message(new TDESCrypto().Encrypt(line, key));
            message.Label = CategoryCode;
            return message;
        }

        private static void AddChannel(int channelId, string channelName, bool isInBound, bool isActive)
        {
            ChannelManager.ChannelInfoList[channelId] = new ChannelInfo { ChannelId = channelId, ChannelName = channelName, IsInBound = isInBound, IsActive = isActive };
        }
    }
}
