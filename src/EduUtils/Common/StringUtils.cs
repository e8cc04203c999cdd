namespace EduUtils.Common
{
    public class StringUtils
    {
        /// <summary>
        /// True for the digits '0'..'9'.
        /// </summary>
        public static bool isInt(char c)
        {
            return c >= '0' && c <= '9';
        }
    }
}
