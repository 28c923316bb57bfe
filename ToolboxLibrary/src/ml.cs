namespace MultiLang
{
    /// <summary>
    /// Texts of the user interface in the current UI language.
    /// </summary>
    public static class ml
    {
        /// <summary>
        /// Returns the text of string StringID in the current UI language. The library holds only
        /// the language written in its code, so that text is returned as given.
        /// </summary>
        /// <param name="StringID">Number of the string.</param>
        /// <param name="Text">Text of the string as written in the code.</param>
        public static string ml_string(int StringID, string Text)
        {
            return Text;
        }
    }
}
