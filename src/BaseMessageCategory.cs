/*
 * Abstract base for a message category. A creator fills the shared fields (category code,
 * per-category info, subscription lists and template), and then ProcessMessage turns a queue
 * Message into an eBuzzMessage. FormatMessage fills the template from split request fields.
 */
using System;
using System.Collections.Generic;
using System.Messaging;

namespace eBuzz.BaseClassesNStructs
{
    public abstract class BaseMessageCategory
    {
        protected internal string messageFormatter;
        protected internal Message rawMessage;
        protected internal eBuzzMessage enrichedMessage;
        protected internal string messageCatCode;
        protected internal Dictionary<string, MsgCatInfo> msgCatInfoList;
        protected internal Dictionary<string, Dictionary<UserInfoKey, UserInfo>> SubscriptionLists;
        public abstract String MessageFormatter
        {
            get;
            set;
        }
        public abstract eBuzzMessage ProcessMessage(Message oMessage);
        public abstract string FormatMessage(string[] inputMessage);
    }
}
