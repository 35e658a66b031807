namespace MMLibL
{
    public static class Variables
    {
        /// <summary>
        /// The executable that log lines name; set by the caller after its lookup.
        /// </summary>
        public static string executableKeyword = "";
    }
}
