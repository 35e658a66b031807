using System;

namespace MMLibD
{
    public static class Constants
    {
        /// <summary>
        /// The date that stands for "not set".
        /// </summary>
        public static readonly DateTime emptyDate = DateTime.MinValue;
    }
}
