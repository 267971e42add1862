/*
 * Empty per-user record; subscribers are stored in maps keyed by UserInfoKey.
 */
namespace eBuzz.BaseClassesNStructs
{
    public class UserInfo
    {
    }
}
