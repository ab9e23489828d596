namespace brideVo.Common
{
    /// <summary>
    /// Helpers shared by the message categories
    /// </summary>
    public static class CommonMethods
    {
        /// <summary>
        /// True when the value is a whole number that fits an int
        /// </summary>
        public static bool IsNumeric(string value)
        {
            return int.TryParse(value, out _);
        }
    }
}
