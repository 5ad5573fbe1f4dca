// Stand-in for a Talraro coffee machine (a device) in radio range of the phone's in-process radio (Android.Bluetooth).
// It advertises vendor id, customer id and status word, serves device information and the device name, and speaks
// the machine side of the frame protocol with its own framing, CRC and RC4: the key handshake, software version,
// ping, and the parameter frames over a table of numbers and texts: an id that was never written (or was set back with
// HD or a factory reset) reads its factory value (SimulatedCoffeeMachine.Factory.cs), a text reads empty. HE runs the
// machine's commands: preparing the temporary recipe, cancel, confirm, factory resets (SimulatedCoffeeMachine.Process.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Android.Bluetooth;

namespace CoffeeMachineSimulator
{
    public partial class SimulatedCoffeeMachine : IDisposable
    {
        public const ushort VendorId = 0x0A57;
        public const string SoftwareRevision = "02.15.001";

        private const byte FrameStart = 0x2A;
        private const byte FrameEnd = 0x0D;
        private const int ChunkSize = 20;
        private const int TextSize = 20;
        private const uint StatusConnected = 1;
        private const uint StatusPairable = 2;
        private const string MachineBase = "-4c2e-4a8f-9d3b-2e7a1c5f8d40";
        private const string SigBase = "-0000-1000-8000-00805f9b34fb";

        // Requests that the machine takes: command, whether the session address precedes the payload, payload size.
        private static readonly Dictionary<string, (bool Address, int Size)> Requests = new Dictionary<string, (bool, int)>
        {
            ["CH"] = (false, 14), ["SV"] = (true, 0), ["PI"] = (true, 0),
            ["HR"] = (true, 2), ["HW"] = (true, 6), ["HA"] = (true, 2), ["HB"] = (true, 2 + TextSize), ["HE"] = (true, 2), ["HD"] = (true, 2)
        };

        private static readonly string[] TalraroSeries =
        {
            "660", "670", "675", "680", "756", "758", "759", "768", "769", "778", "779", "788", "789",
            "790", "791", "792", "793", "794", "795", "796", "797", "799", "960", "965", "970"
        };

        private readonly object _sync = new object();
        private readonly ushort _customerId;
        private readonly byte[] _customerKey;
        private readonly string _stateFile;
        private readonly MachineState _state;
        private readonly BluetoothDevice _device;
        private readonly BluetoothGattCharacteristic _notify;
        private readonly Dictionary<BluetoothGatt, Session> _sessions = new Dictionary<BluetoothGatt, Session>();

        public SimulatedCoffeeMachine(string serialNumber, ushort customerId, byte[] customerKey, string stateFile = null)
        {
            SerialNumber = serialNumber;
            _customerId = customerId;
            _customerKey = (byte[])customerKey.Clone();
            _stateFile = stateFile;
            _state = stateFile != null && File.Exists(stateFile)
                ? JsonSerializer.Deserialize<MachineState>(File.ReadAllText(stateFile))
                : new MachineState { DeviceName = "Talraro " + serialNumber };
            _line = Lines.TryGetValue(LineOf(Model) ?? string.Empty, out Line line) ? line : null;
            _strength = new[] { "756", "758", "759" }.Any(Model.EndsWith) ? 1 : 2;
            // switched on: ready, no message
            _state.Numbers.Remove(ProcessStateId);
            _state.Numbers.Remove(MessageStateId);

            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(serialNumber));
            hash[0] |= 0xC0;
            _device = new BluetoothDevice(string.Join(":", hash.Take(6).Select(b => b.ToString("X2")))) { Name = _state.DeviceName };
            _device.Connected += (sender, gatt) => OnConnection(gatt, true);
            _device.Disconnected += (sender, gatt) => OnConnection(gatt, false);

            var machine = new BluetoothGattService(Guid.Parse("b6f30100" + MachineBase));
            machine.AddCharacteristic(new BluetoothGattCharacteristic(Guid.Parse("b6f30101" + MachineBase), GattProperty.Write));
            _notify = new BluetoothGattCharacteristic(Guid.Parse("b6f30102" + MachineBase), GattProperty.Notify);
            machine.AddCharacteristic(_notify);
            machine.AddCharacteristic(new BluetoothGattCharacteristic(Guid.Parse("b6f30103" + MachineBase), GattProperty.Write) { WriteRequest = OnFrameWritten });
            _device.Services.Add(machine);

            var access = new BluetoothGattService(Sig("1800"));
            access.AddCharacteristic(new BluetoothGattCharacteristic(Sig("2A00"), GattProperty.Read | GattProperty.Write)
            {
                ReadRequest = gatt => Encoding.UTF8.GetBytes(_state.DeviceName),
                WriteRequest = (gatt, value) => Change(() => _device.Name = _state.DeviceName = Encoding.UTF8.GetString(value))
            });
            _device.Services.Add(access);

            var information = new BluetoothGattService(Sig("180A"));
            foreach (var (uuid, text) in new[] { ("2A24", Model), ("2A25", serialNumber), ("2A26", "2.15"), ("2A27", "1.0"), ("2A28", SoftwareRevision), ("2A29", "Talraro") })
            {
                information.AddCharacteristic(new BluetoothGattCharacteristic(Sig(uuid), GattProperty.Read) { Value = Encoding.UTF8.GetBytes(text) });
            }
            _device.Services.Add(information);
            Advertise();
        }

        public string SerialNumber { get; }

        /// <summary>Gets the model that the serial number names, as the device information reports it.</summary>
        public string Model
        {
            get
            {
                if (SerialNumber.Length < 3)
                    return "Unknown";
                string series = SerialNumber.Substring(0, 3);
                if (SerialNumber.Length >= 4 && new[] { "8101", "8103", "8107" }.Contains(SerialNumber.Substring(0, 4)))
                    return "NICR" + SerialNumber.Substring(0, 4);
                if (series == "030" || series == "040")
                    return "NICR1" + series;
                if (series == "920" || series == "930")
                    return "NICR" + series;
                return TalraroSeries.Contains(series) ? "Talraro" + series : "Unknown";
            }
        }

        /// <summary>Puts the machine in radio range.</summary>
        public void Start()
        {
            _device.StartAdvertising();
        }

        /// <summary>Takes the machine out of radio range; connections drop.</summary>
        public void Stop()
        {
            _device.StopAdvertising();
        }

        public void Dispose()
        {
            lock (_sync)
                _run = 0;
            Stop();
        }

        public int GetNumber(short id)
        {
            lock (_sync)
                return Number(id);
        }

        public void SetNumber(short id, int value)
        {
            Change(() => _state.Numbers[id] = value);
        }

        public string GetText(short id)
        {
            lock (_sync)
                return _state.Texts.TryGetValue(id, out string text) ? text : string.Empty;
        }

        private static Guid Sig(string uuid)
        {
            return Guid.Parse("0000" + uuid + SigBase);
        }

        private void Change(Action change)
        {
            lock (_sync)
            {
                change();
                if (_stateFile != null)
                    File.WriteAllText(_stateFile, JsonSerializer.Serialize(_state));
            }
        }

        private void OnConnection(BluetoothGatt gatt, bool connected)
        {
            lock (_sync)
            {
                if (connected)
                    _sessions[gatt] = new Session();
                else
                    _sessions.Remove(gatt);
                Advertise();
            }
        }

        // Flags, then manufacturer specific data: vendor id and customer id little-endian, status word big-endian.
        private void Advertise()
        {
            uint status = StatusPairable | (_sessions.Count > 0 ? StatusConnected : 0);
            _device.ScanRecord = new byte[]
            {
                2, 0x01, 0x06,
                9, 0xFF, VendorId & 0xFF, VendorId >> 8, (byte)_customerId, (byte)(_customerId >> 8),
                (byte)(status >> 24), (byte)(status >> 16), (byte)(status >> 8), (byte)status
            };
        }

        private void OnFrameWritten(BluetoothGatt gatt, byte[] data)
        {
            var answers = new List<byte[]>();
            lock (_sync)
            {
                if (!_sessions.TryGetValue(gatt, out Session session))
                    return;
                foreach (byte value in data)
                {
                    List<byte> buffer = session.Buffer;
                    if (buffer.Count == 0 && value != FrameStart)
                        continue;
                    buffer.Add(value);
                    if (buffer.Count < 3)
                        continue;
                    string command = Encoding.ASCII.GetString(buffer.ToArray(), 1, 2);
                    if (!Requests.TryGetValue(command, out var layout))
                    {
                        buffer.Clear();
                        continue;
                    }
                    int addressSize = layout.Address ? 2 : 0;
                    if (buffer.Count < 1 + 2 + addressSize + layout.Size + 2)
                        continue;
                    byte[] frame = buffer.ToArray();
                    buffer.Clear();
                    if (frame[frame.Length - 1] != FrameEnd)
                        continue;
                    Rc4(frame, 3, addressSize + layout.Size + 1);
                    if ((byte)frame.Skip(1).Take(frame.Length - 2).Sum(b => b) != 0xFF)
                        continue;
                    if (layout.Address && (session.Address == null || frame[3] != session.Address[0] || frame[4] != session.Address[1]))
                        continue;
                    byte[] answer = Answer(session, command, frame.Skip(3 + addressSize).Take(layout.Size).ToArray());
                    if (answer != null)
                        answers.Add(answer);
                }
            }
            foreach (byte[] answer in answers)
            {
                for (int offset = 0; offset < answer.Length; offset += ChunkSize)
                    gatt.NotifyCharacteristicChanged(_notify, answer.Skip(offset).Take(ChunkSize).ToArray());
            }
        }

        private byte[] Answer(Session session, string command, byte[] payload)
        {
            short id = payload.Length >= 2 ? (short)(payload[0] << 8 | payload[1]) : (short)0;
            switch (command)
            {
                case "CH":
                    if (!Crc16(payload, 6).SequenceEqual(payload.Skip(6).Take(2)))
                        return null;
                    var response = new byte[16];
                    Array.Copy(payload, response, 6);
                    RandomNumberGenerator.Fill(new Span<byte>(response, 6, 8));
                    session.Address = response.Skip(6).Take(2).ToArray();
                    Crc16(response, 14).CopyTo(response, 14);
                    return Build("CH", response);
                case "SV":
                    string unit = SerialNumber.PadRight(4, '0').Substring(0, 4);
                    return Build("SV", Encoding.ASCII.GetBytes(unit + SoftwareRevision.Replace(".", string.Empty)));
                case "PI":
                    return Build("PI", Text(SerialNumber, 21));
                case "HR":
                    int number = Number(id);
                    return Build("HR", payload.Concat(new[] { (byte)(number >> 24), (byte)(number >> 16), (byte)(number >> 8), (byte)number }).ToArray());
                case "HA":
                    return Build("HA", payload.Concat(Text(_state.Texts.TryGetValue(id, out string text) ? text : string.Empty, TextSize)).ToArray());
                case "HW":
                    Change(() => _state.Numbers[id] = payload[2] << 24 | payload[3] << 16 | payload[4] << 8 | payload[5]);
                    break;
                case "HB":
                    Change(() => _state.Texts[id] = Encoding.UTF8.GetString(payload, 2, TextSize).TrimEnd('\0'));
                    break;
                case "HD":
                    Change(() => _state.Numbers.Remove(id));
                    break;
                case "HE":
                    RunCommand(id);
                    break;
            }
            return Build("A", new byte[0]);
        }

        private static byte[] Text(string text, int size)
        {
            var bytes = new byte[size];
            byte[] encoded = Encoding.UTF8.GetBytes(text);
            Array.Copy(encoded, bytes, Math.Min(size, encoded.Length));
            return bytes;
        }

        // Start, command, payload, checksum (inverted byte sum of command and payload), end; payload and checksum RC4-encrypted.
        private byte[] Build(string command, byte[] payload)
        {
            byte[] head = Encoding.ASCII.GetBytes(command);
            var frame = new List<byte> { FrameStart };
            frame.AddRange(head);
            frame.AddRange(payload);
            frame.Add((byte)~frame.Skip(1).Sum(b => b));
            frame.Add(FrameEnd);
            byte[] bytes = frame.ToArray();
            Rc4(bytes, 1 + head.Length, payload.Length + 1);
            return bytes;
        }

        private void Rc4(byte[] data, int offset, int count)
        {
            byte[] s = Enumerable.Range(0, 256).Select(n => (byte)n).ToArray();
            for (int n = 0, j = 0; n < 256; n++)
            {
                j = (j + s[n] + _customerKey[n % _customerKey.Length]) & 0xFF;
                (s[n], s[j]) = (s[j], s[n]);
            }
            for (int p = 0, i = 0, j = 0; p < count; p++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                (s[i], s[j]) = (s[j], s[i]);
                data[offset + p] ^= s[(s[i] + s[j]) & 0xFF];
            }
        }

        // CRC-16/CCITT (polynomial 0x1021, start 0xFFFF) of the first bytes, big-endian.
        private static byte[] Crc16(byte[] data, int count)
        {
            int crc = 0xFFFF;
            for (int n = 0; n < count; n++)
            {
                crc ^= data[n] << 8;
                for (int bit = 0; bit < 8; bit++)
                    crc = ((crc & 0x8000) != 0 ? (crc << 1) ^ 0x1021 : crc << 1) & 0xFFFF;
            }
            return new[] { (byte)(crc >> 8), (byte)crc };
        }

        private class Session
        {
            public List<byte> Buffer { get; } = new List<byte>();
            public byte[] Address { get; set; }
        }

        private class MachineState
        {
            public Dictionary<short, int> Numbers { get; set; } = new Dictionary<short, int>();
            public Dictionary<short, string> Texts { get; set; } = new Dictionary<short, string>();
            public string DeviceName { get; set; }
        }
    }
}
