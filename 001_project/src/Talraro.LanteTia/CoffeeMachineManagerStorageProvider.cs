/*
 * Stores the coffee-machine manager's configuration string as a whole text file. The default path
 * is in the user's application-data folder. Saving logs errors and rethrows them, while loading
 * logs errors and returns null.
 */
using System;

using System.IO;
using System.Diagnostics;
using System.Reflection;
using Arendi.DotNETLibrary.Log;

namespace Talraro.LanteTia
{
	public class CoffeeMachineManagerStorageProvider : ICoffeeMachineManagerStorageProvider
	{
		private string _filename;
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		public CoffeeMachineManagerStorageProvider()
		{
			string designatedFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			_filename = Path.Combine(designatedFolder, "ef_coffeemachine_customer");
		}

		public CoffeeMachineManagerStorageProvider(string filename)
		{
			_filename = filename;
		}

		#region ICoffeeMachineManagerStorageProvider Members

		public void SaveConfiguration(string configuration)
		{
			try
			{
				// The file is created or overwritten, never appended to.
				using (StreamWriter w = new StreamWriter(_filename))
				{
					w.Write(configuration);

					w.Close();
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Error writing configuration", ex);
				// Rethrowing lets the manager's SaveCoffeeMachine log the failure as well.
				throw;
			}
		}

		public string LoadConfiguration()
		{
			try
			{
				string line;
				using (StreamReader r = new StreamReader(_filename))
				{
					line = r.ReadToEnd();

					r.Close();
				}

				_logger.Debug(line);

				return line;
			}
			catch (Exception ex)
			{
				// A missing or unreadable file ends here, and the manager treats the null result
				// as no stored selection.
				_logger.Error("Error reading configuration", ex);
			}

			return null;
		}

		#endregion
	}
}
