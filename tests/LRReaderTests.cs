/*
 * Opens a pseudo-terminal through libc, points LRReader at the device name of its slave end, and
 * writes raw bytes to the master end so they reach the reader exactly as serial input would. Every
 * LRResponse event is added to a list under a lock, because the event may fire on a thread other
 * than the test's. Receive writes each chunk, pauses, and returns a snapshot of the list. Dispose
 * closes the reader before the two descriptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Threading;
using Xunit;

namespace DraneRio.Tests
{
    // ParseResponse's rules, reached as the program reaches it: bytes that arrive on the port,
    // here a pseudo-terminal whose far end the test writes as the reader would.
    public class LRReaderTests : IDisposable
    {
        /// <summary>
        /// IsoFrameNoCrc is the ISO frame from UtilityTests with its last two bytes set to zero, so
        /// it can only be delivered if those bytes go unchecked.
        /// </summary>
        const string FWReply = "0B0020352E382E33308BD6";
        const string IsoFrameNoCrc = "141121E0040100A1B2C3D40000000000002A0000";

        [DllImport("libc")]
        static extern int openpty(out int master, out int slave, IntPtr name, IntPtr termios, IntPtr winsize);

        [DllImport("libc")]
        static extern IntPtr ttyname(int fd);

        [DllImport("libc")]
        static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

        [DllImport("libc")]
        static extern int close(int fd);

        readonly int master, slave;
        readonly LRReader reader;
        readonly List<TagEventArgs> events = new List<TagEventArgs>();

        public LRReaderTests()
        {
            // The test writes to master; slave is the device the reader opens, found by the name
            // ttyname returns.
            openpty(out master, out slave, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            reader = new LRReader(Marshal.PtrToStringAnsi(ttyname(slave)), 9600);
            reader.LRResponse += (sender, args) => { lock (events) events.Add(args); };
            // Called once the handler is attached and before any test writes bytes.
            reader.LRReceiveReady();
        }

        public void Dispose()
        {
            // The reader is closed first, so it lets go of the slave device before the descriptors
            // are closed.
            reader.Close();
            close(slave);
            close(master);
        }

        // Sends each hex chunk in a read of its own and returns every event so far.
        TagEventArgs[] Receive(params string[] chunks)
        {
            foreach (string chunk in chunks)
            {
                byte[] bytes = SoapHexBinary.Parse(chunk).Value;
                write(master, bytes, (IntPtr)bytes.Length);
                // The pause gives the reader time to take each chunk as a read of its own, which
                // is what the split-frame test relies on.
                Thread.Sleep(300);
            }
            lock (events)
                return events.ToArray();
        }

        [Fact]
        public void SplitFrame_IsHeldUntilTheRestArrives()
        {
            // The first chunk alone raises no event; after the rest arrives, exactly one event
            // carries the two chunks joined into one frame.
            Assert.Empty(Receive("15200D3000E2003412DC03"));
            TagEventArgs args = Receive("0112345678900011732D").Single();
            Assert.Equal("15200D3000E2003412DC030112345678900011732D", Utility.ToHexString(args.data));
            // Here cmd and protocol equal the frame's third and second bytes.
            Assert.Equal(new byte[] { 0x0D, 0x20 }, new[] { args.cmd, args.protocol });
        }

        [Fact]
        public void CrcFailure_SkipsAByte_AndDeliversTheFrameBehind()
        {
            // A stray leading 07 spoils the first parse attempt; after one byte is dropped,
            // FWReply is found behind it and is the only event.
            TagEventArgs args = Receive("07" + FWReply).Single();
            Assert.Equal(FWReply, Utility.ToHexString(args.data));
        }

        [Fact]
        public void StatusBytes_Skipped6969_AndFFFrameStatus()
        {
            // 00 and FF each raise an event with a status and no data, the 6969 pair raises
            // nothing, and the frame that follows arrives with status 01.
            TagEventArgs[] received = Receive("00FF6969" + "06FFFF017FE4");
            Assert.Equal(3, received.Length);
            Assert.Equal(new byte[] { 0x00, 0xFF, 0x01 }, received.Select(e => e.status));
            Assert.Null(received[0].data);
            Assert.Null(received[1].data);
            Assert.Equal("06FFFF017FE4", Utility.ToHexString(received[2].data));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void IsoGarageAndAutoRead_Take20BytesUnchecked_AsCmd21(bool isoGarage)
        {
            // Both paths, the ISOGarageID command and AutoRead, must make the parser take 20 bytes
            // without checking them and report them as cmd 0x21 with the protocol set here.
            reader.Protocol = 0x11;
            if (isoGarage)
                reader.ISOGarageID();
            else
                reader.AutoRead = true;
            TagEventArgs args = Receive(IsoFrameNoCrc).Single();
            Assert.Equal(IsoFrameNoCrc, Utility.ToHexString(args.data));
            Assert.Equal(new byte[] { 0x21, 0x11 }, new[] { args.cmd, args.protocol });
        }
    }
}
