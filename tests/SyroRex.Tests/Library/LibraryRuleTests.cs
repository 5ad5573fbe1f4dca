/*
 * Checks the rules beneath the library's tasks one at a time. These are the frame checksum, the
 * stream cipher, frame building and receiving, the handshake of PayloadExchangeTask, response
 * timeouts, and software version parsing. The key set by CustomerKeyTests is in force throughout.
 * The task checks run against FakeCoffeeMachine, which answers each transmitted frame
 * synchronously through FrameReceived with a frame computed from the request, so no radio or
 * simulator is involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App.Embedded;
using Arendi.BleLibrary;
using Arendi.BleLibrary.Extention;
using Talraro.LanteTia;
using Xunit;

namespace SyroRex.Tests.Library
{
    /// <summary>
    /// The rules of frames, checksums, encryption, handshake and responses that the library's jobs rest on.
    /// </summary>
    public class LibraryRuleTests : CustomerKeyTests
    {
        [Fact]
        public void CrcIsTheInvertedByteSum()
        {
            // From offset 1 the bytes 1, 2 and 3 sum to 6, which inverts to 0xF9, while an empty
            // range inverts 0 to 0xFF. Offset 1 with count 3 runs past a 3-byte array and throws.
            Assert.Equal(0xF9, Frame.CalculateCrc(new byte[] { 9, 1, 2, 3 }, 1, 3));
            Assert.Equal(0xFF, Frame.CalculateCrc(new byte[0], 0, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => Frame.CalculateCrc(new byte[3], 1, 3));
        }

        [Fact]
        public void Rc4IsTheStandardStreamAndUndoesItself()
        {
            var data = new byte[18];
            // Processing zeros yields the bare keystream, written back in place from offset 2; the
            // two leading bytes are left untouched.
            Rc4Cipher.Process(data, 2, data, 2, 16);
            Assert.Equal("9AC7CC9A609D1EF7B2932899CDE41B97", Convert.ToHexString(data, 2, 16));
            // A second call restores all zeros, so each call must start the keystream afresh.
            Rc4Cipher.Process(data, 2, data, 2, 16);
            Assert.All(data, b => Assert.Equal(0, b));
        }

        [Fact]
        public void FramesRoundTripAndBadOnesAreDropped()
        {
            // TQ is registered with a three-byte payload before it is used.
            FrameDefinitionManager.Add(new FrameDefinition("TQ", 3, true, true));
            byte[] address = { 0x12, 0x34 };
            byte[] payload = { 7, 8, 0x0D };
            var received = new List<Frame>();
            var receiver = new FrameReceiver { Address = address };
            receiver.FrameReceived += (sender, e) => received.Add(e.Frame);

            byte[] frame = FrameBuilder.Build("TQ", address, payload);
            // A frame begins with 0x2A and the two command letters and ends with 0x0D. The
            // payload's own 0x0D does not cut the frame short, since the payload still
            // round-trips.
            Assert.Equal(new byte[] { 0x2A, (byte)'T', (byte)'Q' }, frame.Take(3));
            Assert.Equal(0x0D, frame[^1]);
            receiver.Append(frame, 0, frame.Length);
            Assert.Equal(payload, Assert.Single(received).Payload);

            byte[] corrupted = FrameBuilder.Build("TQ", address, payload);
            // One flipped bit makes the frame be dropped, and so does an address that differs in
            // its last byte, so only one frame is received.
            corrupted[5] ^= 0x40;
            receiver.Append(corrupted, 0, corrupted.Length);
            byte[] foreign = FrameBuilder.Build("TQ", new byte[] { 0x12, 0x35 }, payload);
            receiver.Append(foreign, 0, foreign.Length);
            Assert.Single(received);

            // A challenge frame with no address, fed in two parts, is joined back together and
            // delivered.
            byte[] challenge = FrameBuilder.Build(ResponseFrame.Command.Challenge, null, new byte[16]);
            receiver.Append(challenge, 0, 5);
            receiver.Append(challenge, 5, challenge.Length - 5);
            Assert.Equal(new byte[16], received.Last().Payload);
        }

        [Theory]
        [InlineData(0, null)]
        [InlineData(1, "challenge")]
        [InlineData(2, "check")]
        public async Task HandshakeAcceptsOnlyItsChallengeWithAValidCheck(int fault, string error)
        {
            // The fake answers with a challenge payload. It holds the first 6 request bytes, then
            // 0xBE 0xEF, zeros up to byte 13, and at byte 14 the check that GetResponseDefinition
            // computes over bytes 0 to 13.
            var task = new PayloadExchangeTask();
            var machine = new FakeCoffeeMachine(request =>
            {
                // The handshake request must not ask for an acknowledgement.
                Assert.False(request.RequiresAck);
                var payload = new byte[16];
                Array.Copy(request.Payload, payload, 6);
                payload[6] = 0xBE;
                payload[7] = 0xEF;
                // Fault 1 alters the echoed challenge and fault 2 alters the last check byte. Each
                // makes Execute throw a message containing the word given in error.
                payload[0] ^= (byte)(fault == 1 ? 1 : 0);
                task.GetResponseDefinition(payload, 0, 14).CopyTo(payload, 14);
                payload[15] ^= (byte)(fault == 2 ? 1 : 0);
                return new Frame(ResponseFrame.Command.Challenge, payload);
            });

            if (error == null)
            {
                await task.Execute(machine);
                // Only 0xBE 0xEF, the bytes after the echo, come out as ResponseBytes.
                Assert.Equal(new byte[] { 0xBE, 0xEF }, task.ResponseBytes);
            }
            else
            {
                var exception = await Assert.ThrowsAsync<Exception>(() => task.Execute(machine));
                Assert.Contains(error, exception.Message);
            }
        }

        [Fact]
        public async Task RequestWithoutResponseTimesOut()
        {
            var request = new Frame("HR", new byte[2]);
            // The answer carries 5 bytes while HR is expected with 6, so it never matches and the
            // timeout of 50 runs out. The exception carries the very request that was sent.
            var machine = new FakeCoffeeMachine(r => new Frame("HR", new byte[5]));
            var exception = await Assert.ThrowsAsync<ResponseTimeoutException>(() => CoffeeMachineTask.RequestResponse(machine, request, new[] { new FrameDefinition("HR", 6) }, 50));
            Assert.Same(request, exception.Request);
        }

        [Fact]
        public void SoftwareVersionNeedsElevenBytes()
        {
            // Eleven ASCII bytes split as 4, 2, 2 and 3, so EF01 1234 567 gives minor 34.
            // Seventeen bytes and null are both rejected.
            Assert.Equal("34", new CoffeeMachineSoftwareVersion(System.Text.Encoding.ASCII.GetBytes("EF01" + "1234" + "567")).Minor);
            Assert.Throws<ArgumentException>(() => new CoffeeMachineSoftwareVersion(new byte[17]));
            Assert.Throws<ArgumentNullException>(() => new CoffeeMachineSoftwareVersion(null));
        }

        /// <summary>
        /// A machine that answers each frame at once with the answer given.
        /// </summary>
        private class FakeCoffeeMachine : ICoffeeMachine
        {
            private readonly Func<Frame, Frame> _answer;

            public FakeCoffeeMachine(Func<Frame, Frame> answer)
            {
                _answer = answer;
            }

            public event EventHandler<FrameReceivedEventArgs> FrameReceived;
            public event EventHandler<StatusUpdatedEventArgs> StatusUpdated;
            public Uuid Uuid => new Uuid("2A00");
            public string Name => "fake";
            public PeripheralMode Mode { get; set; }
            public PeripheralState State => PeripheralState.Activated;
            public uint Status { get; private set; }

            public Task TransmitFrame(Frame frame)
            {
                // The answer is raised before TransmitFrame returns, so a waiting task receives
                // its response during the send itself.
                FrameReceived?.Invoke(this, new FrameReceivedEventArgs(_answer(frame)));
                return Task.CompletedTask;
            }

            /// <summary>
            /// Stores the status and raises no event, whatever triggerEvent says; StatusUpdated is
            /// never raised.
            /// </summary>
            public void UpdateStatus(uint status, bool triggerEvent) => Status = status;

            /// <summary>
            /// Runs the task straight against this machine, without any queue.
            /// </summary>
            public Task RunAsync(ICoffeeMachineTask task) => task.Execute(this);
        }
    }
}
