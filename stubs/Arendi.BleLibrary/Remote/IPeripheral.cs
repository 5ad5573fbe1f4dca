// Stand-in for Arendi.BleLibrary's remote peripheral and characteristic interfaces: only the members that the project calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Arendi.BleLibrary.Service;

namespace Arendi.BleLibrary.Remote
{
    public interface IPeripheral
    {
        Uuid Uuid { get; }

        string Name { get; }

        bool IsConnected { get; }

        IList<IService> Services { get; }

        /// <summary>Occurs when the connection ended.</summary>
        event EventHandler Disconnected;

        Task ConnectAsync(int timeout);

        Task DisconnectAsync(int timeout);

        Task<IList<IService>> DiscoverServicesAsync(int timeout);

        Task<byte[]> ReadDataAsync(ICharacteristic characteristic, int timeout);
    }

    [Flags]
    public enum CharacterisicOptions
    {
        None = 0
    }

    public interface ICharacteristic
    {
        Uuid Uuid { get; }

        event EventHandler<NotificationReceivedEventArgs> NotificationReceived;

        Task<byte[]> ReadDataAsync(int timeout, CharacterisicOptions options = CharacterisicOptions.None);

        Task WriteDataAsync(byte[] data, int timeout);

        Task EnableNotificationAsync(int timeout);
    }

    public class NotificationReceivedEventArgs : EventArgs
    {
        public NotificationReceivedEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }
}
