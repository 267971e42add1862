/*
 * Describes one delivery channel by id and name, with its direction and whether it is active.
 */
namespace eBuzz.BaseClassesNStructs
{
    public class ChannelInfo
    {
        public int ChannelId { get; set; }
        public string ChannelName { get; set; }
        public bool IsInBound { get; set; }
        public bool IsActive { get; set; }
    }
}
