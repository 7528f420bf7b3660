namespace Obsalin
{
    public static class Module1
    {
        /// <summary>
        /// How this code hides its own strings; here it gives back its string as it stands.
        /// </summary>
        public static string SERT(this string text, int key)
        {
            return text;
        }
    }
}
