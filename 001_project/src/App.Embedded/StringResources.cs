namespace App.Embedded
{
    /// <summary>
    /// The texts of the embedded classes, by id.
    /// </summary>
    internal static class StringResources
    {
        internal static string GetString(int id)
        {
            switch (id)
            {
                case 19714: return "No customer key is set.";
                case 19749: return "Frame timeout.";
                case 19775: return "Frame receiver reset.";
                case 19785: return "Start of frame.";
                case 19811: return "Talraro.FrameReceiver";
                case 19838: return "protocol";
                case 19846: return "The address must have 2 bytes.";
                default: return string.Empty;
            }
        }
    }

    /// <summary>
    /// The numbers of the embedded classes, by id.
    /// </summary>
    internal static class ResourceReader
    {
        internal static int GetInt32(int id)
        {
            switch (id)
            {
                case 6: return 4;       // shortest frame: start, one command byte, CRC, end
                case 13: return 256;    // range of the bytes that overwrite a used key
                case 28: return 0x2A;   // start of frame
                case 30: return 0x0D;   // end of frame
                case 33: return 1000;   // time for a frame to complete, ms
                case 34: return System.Threading.Timeout.Infinite;
                default: return 0;
            }
        }

        internal static double GetDouble(int id)
        {
            switch (id)
            {
                case 0: return 60000;   // time after a salt is made while a customer key is accepted, ms
                default: return 0;
            }
        }
    }
}
