/*
 * Subscriber key; default struct equality compares both UserId and GroupId.
 */
namespace eBuzz.BaseClassesNStructs
{
    public struct UserInfoKey
    {
        public string UserId;
        public string GroupId;
    }
}
