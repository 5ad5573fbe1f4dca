using System;
using App.Embedded;


namespace Talraro.LanteTia
{
    /// <summary>
    /// Class for setting the customer key used by TalraroBLE library
    /// </summary>
    public abstract class KeyManager
    {
        protected KeyManager()
        {
           
        }

        /// <summary>
        /// Gets the current value of the SALT property
        /// </summary>
        public static byte[] Salt
        {
            get { return App.Embedded.Buffer.a().Salt; }
        }

        /// <summary>
        /// Sets the customer key of the library
        /// </summary>
        /// <param name="key">New customer key</param>
        public static void SetCustomerKey(byte[] key)
        {
            App.Embedded.Buffer.a().Send(key);
        }
    }
}
