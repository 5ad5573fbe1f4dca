/*
 * Collects the BLE UUIDs that the library uses and the size limit of its writes. The vendor
 * service and its three characteristics have UUIDs that differ only in the last two digits of the
 * first group. The standard 16-bit Generic Access and Device Information services are listed with
 * their characteristics.
 */
using Arendi.BleLibrary;

namespace Talraro.LanteTia {
    /// <summary>
    /// The GATT layout of the coffee machine and the limits of its link.
    /// </summary>
    public static class CoffeeMachineConstants {
        /// <summary>
        /// The largest chunk of a frame that one write carries.
        /// </summary>
        public const int MaximumPayload = 20;

        public static readonly Uuid CoffeeMachineService = new Uuid("b6f30100-4c2e-4a8f-9d3b-2e7a1c5f8d40");
        public static readonly Uuid ControlPointCharacteristic = new Uuid("b6f30101-4c2e-4a8f-9d3b-2e7a1c5f8d40");
        public static readonly Uuid NotifyCharacteristic = new Uuid("b6f30102-4c2e-4a8f-9d3b-2e7a1c5f8d40");
        public static readonly Uuid FrameCharacteristic = new Uuid("b6f30103-4c2e-4a8f-9d3b-2e7a1c5f8d40");

        /// <summary>
        /// These are 16-bit UUIDs assigned by the Bluetooth SIG: 0x1800 Generic Access with 0x2A00
        /// Device Name, and 0x180A Device Information with 0x2A24 to 0x2A29.
        /// </summary>
        public static readonly Uuid GenericAccessService = new Uuid("1800");
        public static readonly Uuid DeviceNameCharacteristic = new Uuid("2A00");

        public static readonly Uuid DeviceInformationService = new Uuid("180A");
        public static readonly Uuid ModelNumberCharacteristic = new Uuid("2A24");
        public static readonly Uuid SerialNumberCharacteristic = new Uuid("2A25");
        public static readonly Uuid FirmwareRevisionCharacteristic = new Uuid("2A26");
        public static readonly Uuid HardwareRevisionCharacteristic = new Uuid("2A27");
        public static readonly Uuid SoftwareRevisionCharacteristic = new Uuid("2A28");
        public static readonly Uuid ManufacturerNameCharacteristic = new Uuid("2A29");
    }
}
