/*
 * Splits a fixed 11-byte software-version record into four UTF-8 text fields and formats them for
 * display. The constructor rejects null and any other length.
 */
using System;

namespace Talraro.LanteTia
{
    public class CoffeeMachineSoftwareVersion
    {
        public string UnitId { get; private set; }
        public string Major { get; private set; }
        public string Minor { get; private set; }
        public string Parameter { get; private set; }

        public CoffeeMachineSoftwareVersion(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("Data");
            }

            // The layout is bytes 0–3 for the unit id, 4–5 for major, 6–7 for minor and 8–10 for
            // the parameter, so the slices cover exactly 11 bytes.
            if (data.Length != 11)
            {
                throw new ArgumentException("Array does not have the required size", "Data");
            }

            // Each slice is decoded on its own, so the fields stay text and are not parsed as
            // numbers.
            UnitId = System.Text.UTF8Encoding.UTF8.GetString(data, 0, 4);
            Major = System.Text.UTF8Encoding.UTF8.GetString(data, 4, 2);
            Minor = System.Text.UTF8Encoding.UTF8.GetString(data, 6, 2);
            Parameter = System.Text.UTF8Encoding.UTF8.GetString(data, 8, 3);
        }

        public override string ToString()
        {
            return string.Format("<CoffeeMachineSoftwareVersion ({0}) Major={1} Minor={2} Param={3}>", this.UnitId, this.Major, this.Minor, this.Parameter);
        }
    }
}
