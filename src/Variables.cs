/*
 * Keeps process-wide state shared by the lookup and time-check classes: the application and
 * executable identity filled in by WebApplicationLookup, the session model copied into each
 * request, and the results and messages of the web-to-local clock comparison.
 */
using System;
using MMLibD; 

namespace EvroNo 
{ 
    public static class Variables 
    { 
        public static string softwareCompanyName = "Brightfield Software LLC"; 

        public static string applicationKeyword = "";
        public static string applicationName = "MM"; 
        public static string applicationDescription = ""; 
        /// <summary>
        /// Stays -1 until a successful WebApplicationLookup replaces it with the service's id.
        /// </summary>
        public static int applicationId = -1; 

        public static string executableKeyword = "";
        public static string executableName = "MM"; 
        public static string executableDescription = ""; 
        public static int executableId = -1; 

        public static string ipAddress = ""; 
        public static string machineName = ""; 

        public static WebServiceCommonModel sessionCommon = new WebServiceCommonModel(); 

        public static Boolean WebConnectionChecked = false; 
        public static Boolean WebToLocalTimeMismatch = true; 
        public static Boolean WebConnectionSlow = true; 
        public static DateTime WebUTCDateTime = MMLibD.Constants.emptyDate; 
        public static DateTime LocalUTCDateTime = MMLibD.Constants.emptyDate; 
        /// <summary>
        /// Static fields initialize in text order, so both dates are already set here and the
        /// difference starts at zero.
        /// </summary>
        public static TimeSpan WebToLocalUTCDifference = LocalUTCDateTime - WebUTCDateTime; 
        public static string WebToLocalMessage = ""; 
        public static string WebToLocalMessage2 = ""; 
        public static string WebToLocalException = ""; 
    } 
} 
