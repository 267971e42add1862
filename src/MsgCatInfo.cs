/*
 * Per-category settings, here only the SMS vendor id.
 */
namespace eBuzz.BaseClassesNStructs
{
    public class MsgCatInfo
    {
        public int SMSVenderId { get; set; }
    }
}
