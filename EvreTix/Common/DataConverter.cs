/*
 * Lenient conversions of database values: numbers are parsed from the value's text and fall back
 * to 0, and booleans accept a few spellings.
 */
namespace EvreTix.Common
{
    public static class DataConverter
    {
        public static int CLng(object input)
        {
            int result;
            // Null, DBNull (whose text is empty) and text such as "12.5" all give 0, because
            // int.TryParse accepts only whole numbers.
            return input != null && int.TryParse(input.ToString(), out result) ? result : 0;
        }

        public static double CDouble(object input)
        {
            double result;
            return input != null && double.TryParse(input.ToString(), out result) ? result : 0;
        }

        public static float CFloat(object input)
        {
            float result;
            return input != null && float.TryParse(input.ToString(), out result) ? result : 0;
        }

        public static bool CBool(string input)
        {
            // Comparison is exact, so "TRUE", " 1" or null give false.
            return input == "True" || input == "true" || input == "1";
        }
    }
}
