using Android.Runtime;
using Android.Bluetooth;
using Arendi.BleLibrary;
using Arendi.DotNETLibrary;
using Newtonsoft.Json.Linq;

namespace Talraro.LanteTia
{
}
