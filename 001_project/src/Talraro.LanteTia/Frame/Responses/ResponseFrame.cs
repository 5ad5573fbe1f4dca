using System;

namespace Talraro.LanteTia
{
    public static class ResponseFrame
    {
        /// <summary>
        /// The commands of the frames that the library sends and receives itself.
        /// </summary>
        public static class Command
        {
            public const String Advertising = "AD";
            public const String Description = "DE";
            public const String Challenge = "CH";
            public const String SoftwareVersion = "SV";
            public const String InitialListButtons = "IB";
            public const String Ping = "PI";
        }
    }
}
