/*
 * Contract for string ciphers: Decrypt must undo Encrypt when given the same key.
 */
namespace eBuzz.Common
{
    public abstract class Crypto
    {
        public abstract string Encrypt(string text, string key);
        public abstract string Decrypt(string text, string key);
    }
}
