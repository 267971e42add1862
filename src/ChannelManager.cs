/*
 * Process-wide channel table keyed by channel id; Program.CreateCategory clears and refills it.
 */
using eBuzz.BaseClassesNStructs;
using System.Collections.Generic;

namespace eBuzz.Common
{
    public static class ChannelManager
    {
        public static Dictionary<int, ChannelInfo> ChannelInfoList = new Dictionary<int, ChannelInfo>();
    }
}
