/*
 * IsNumeric accepts only what int.TryParse parses; null, empty, fractional or overflowing input
 * gives false.
 */
namespace eBuzz.Common
{
    public static class CommonMethods
    {
        public static bool IsNumeric(string value)
        {
            int number;
            return int.TryParse(value, out number);
        }
    }
}
