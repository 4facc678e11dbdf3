// Stand-in for the RFID reader, a device that is not attached here. It opens a pseudo-terminal, links
// the terminal's far end at the path given on its command line (the port to type into the program's
// port box) and answers the frames that src/LRReader.cs sends, as a reader would.
//
// ReaderStub PATH [--auto] [--fw VERSION] [--temp DEGREES] [TAG[:METER]]...
//   TAG is an ISO tag's ID as 16 hex digits or a G2 tag's EPC as 24; --auto makes it a reader set
//   to auto read, which sends its tags by itself once a second until it is stopped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

static class ReaderStub
{
    [DllImport("libc")] static extern int openpty(out int master, out int slave, IntPtr name, IntPtr termios, IntPtr winsize);
    [DllImport("libc")] static extern IntPtr ttyname(int fd);
    [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
    [DllImport("libc")] static extern int tcsetattr(int fd, int action, byte[] termios);
    [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
    [DllImport("libc")] static extern int tcflush(int fd, int queue);
    [DllImport("libc")] static extern nint read(int fd, byte[] buffer, nint count);
    [DllImport("libc")] static extern nint write(int fd, byte[] buffer, nint count);

    static readonly object Lock = new object();
    static readonly List<byte[]> IsoTags = new List<byte[]>();
    static readonly List<byte[]> G2Tags = new List<byte[]>();
    static readonly List<byte[]> NoTags = new List<byte[]>();    // what a read finds while RF is off
    static int master;
    static string firmware = "5.0";
    static int temperature = 250;    // tenths of a degree
    static bool startAuto, autoRead, rfOn = true;

    static void Main(string[] args)
    {
        for (int i = 1; i < args.Length; i++)
        {
            if (args[i] == "--auto")
                startAuto = true;
            else if (args[i] == "--fw")
                firmware = args[++i];
            else if (args[i] == "--temp")
                temperature = (int)Math.Round(double.Parse(args[++i], CultureInfo.InvariantCulture) * 10);
            else
            {
                string[] tag = args[i].Split(':');
                byte[] id = Convert.FromHexString(tag[0]);
                byte meter = tag.Length > 1 ? byte.Parse(tag[1]) : (byte)0;
                (id.Length == 8 ? IsoTags : G2Tags).Add(id.Append(meter).ToArray());
            }
        }
        autoRead = startAuto;

        byte[] termios = new byte[256];
        openpty(out master, out int slave, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        tcgetattr(slave, termios);
        cfmakeraw(termios);
        tcsetattr(slave, 0, termios);
        File.Delete(args[0]);
        File.CreateSymbolicLink(args[0], Marshal.PtrToStringAnsi(ttyname(slave)));

        new Thread(() =>
        {
            while (true)
            {
                Thread.Sleep(1000);
                lock (Lock)
                {
                    if (!autoRead || !rfOn)
                        continue;
                    tcflush(slave, 0);    // drop what no program read since the last round
                    foreach (byte[] tag in IsoTags)
                        SendIsoTag(tag);
                    foreach (byte[] tag in G2Tags)
                        Send(0x20, 0x21, new byte[] { 0x30, 0x00 }, tag);
                }
            }
        }) { IsBackground = true }.Start();

        List<byte> input = new List<byte>();
        byte[] buffer = new byte[256];
        while (true)
        {
            nint count = read(master, buffer, buffer.Length);
            if (count <= 0)
            {
                Thread.Sleep(10);
                continue;
            }
            lock (Lock)
            {
                input.AddRange(buffer.Take((int)count));
                Answer(input);
            }
        }
    }

    static void Answer(List<byte> input)
    {
        while (input.Count > 0)
        {
            if (input[0] == 0x00)
            {
                // G2GarageID's bare follow-up 00 20 0D 03 asks for no reply; a lone 00 is Stop.
                bool followUp = input.Count >= 4 && input[1] == 0x20 && input[2] == 0x0D && input[3] == 0x03;
                input.RemoveRange(0, followUp ? 4 : 1);
                if (!followUp)
                {
                    autoRead = false;
                    write(master, new byte[] { 0x00 }, 1);
                }
                continue;
            }
            int length = input[0];
            if (input.Count < length)
                return;
            byte[] frame = input.GetRange(0, length).ToArray();
            input.RemoveRange(0, length);
            if (length >= 5 && Crc(frame, length - 2) == (frame[length - 2] << 8 | frame[length - 1]))
                Reply(frame);
        }
    }

    static void Reply(byte[] frame)
    {
        byte cmd = frame[2];
        switch (frame[1] << 8 | cmd)
        {
            case 0x0000:
                Send(0x00, 0x20, Encoding.ASCII.GetBytes(firmware));
                break;
            case 0x0001:
                Send(0x00, 0x21, new byte[] { (byte)(temperature >> 8), (byte)temperature });
                break;
            case 0x0002:
            case 0x0003:
            case 0x0004:
                Send(0x00, (byte)(cmd + 0x20));
                break;
            case 0x0005:
            case 0x0006:
                rfOn = cmd == 0x05;
                Send(0x00, (byte)(cmd + 0x20));
                break;
            case 0x000B:
                Send(0x00, 0x2B, new byte[] { 0x00, 0x00 });
                break;
            case 0x0010:
                Send(0xFF, 0xFF, new byte[] { (byte)(frame[3] >= 1 && frame[3] <= 12 ? 0x00 : 0x01) });
                break;
            case 0x0012:
                Send(0xFF, 0xFF, new byte[] { (byte)(frame[3] <= 27 ? 0x00 : 0x01) });
                break;
            case 0x0080:
                rfOn = true;
                autoRead = startAuto;
                Send(0x00, 0xA0);
                break;
            case 0x1121:
                foreach (byte[] tag in rfOn ? IsoTags : NoTags)
                    SendIsoTag(tag);
                break;
            case 0x201E:
            case 0x200D:
                for (int round = 0; round < (cmd == 0x1E ? Math.Max(1, (int)frame[4]) : 1); round++)
                    foreach (byte[] tag in rfOn ? G2Tags : NoTags)
                        Send(0x20, cmd, new byte[] { 0x30, 0x00 }, tag[..12], new byte[] { 0x00 }, tag[12..]);
                break;
        }
    }

    // An ISO tag, as ISO Garage ID and auto read both send it: 14 11 21 ID 00x6 meter crc.
    static void SendIsoTag(byte[] tag)
    {
        Send(0x11, 0x21, tag[..8], new byte[6], tag[8..]);
    }

    // Sends len addr cmd data crc, its crc making LRReader.CRC over the whole frame FFFF.
    static void Send(byte addr, byte cmd, params byte[][] data)
    {
        byte[] body = new byte[] { 0x00, addr, cmd }.Concat(data.SelectMany(d => d)).ToArray();
        body[0] = (byte)(body.Length + 2);
        ushort crc = (ushort)(Crc(body, body.Length) ^ 0xFFFF);
        byte[] frame = body.Append((byte)(crc >> 8)).Append((byte)crc).ToArray();
        write(master, frame, frame.Length);
    }

    // LRReader.CRC: CRC-16, polynomial 1021, start FFFF, result xor FFFF.
    static int Crc(byte[] data, int count)
    {
        int crc = 0xFFFF;
        for (int i = 0; i < count; i++)
        {
            crc ^= data[i] << 8;
            for (int k = 0; k < 8; k++)
                crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
        }
        return crc ^ 0xFFFF;
    }
}
