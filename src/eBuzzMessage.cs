/*
 * Result of ProcessMessage, carrying subject, text, recipients, channel and vendor choices, and an
 * alternate text. Array and string fields stay null unless set, and callers check for that.
 */
using System;

namespace eBuzz.BaseClassesNStructs
{
    public class eBuzzMessage
    {
        public DateTime RecDataTime { get; set; }
        public string MessageCatCode { get; set; }
        public string Subject { get; set; }
        public string MessageContent { get; set; }
        public UserInfo[] SubscribedUsers { get; set; }
        public int[] PreferredGatewayIds { get; set; }
        public int[] PreferredChannelTemplateIds { get; set; }
        public string[] MessageCategories { get; set; }
        public string[] PreferredUserCategories { get; set; }
        public int[] PreferredChannelIds { get; set; }
        public int PreferredSMSVendor { get; set; }
        public bool HideMsg { get; set; }
        public string AlternateMsg { get; set; }
    }
}
