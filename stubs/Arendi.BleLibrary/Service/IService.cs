// Stand-in for Arendi.BleLibrary's GATT service of a remote peripheral.
using System.Collections.Generic;
using Arendi.BleLibrary.Remote;

namespace Arendi.BleLibrary.Service
{
    public interface IService
    {
        Uuid Uuid { get; }

        IList<ICharacteristic> Characteristics { get; }
    }
}
