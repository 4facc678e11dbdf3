using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;

namespace DraneRio
{
    /// <summary>
    /// Wraps one serial port. Commands go out through sendCommand, and replies come back as
    /// LRResponse events. Those events are raised on the serial or polling thread, not the UI
    /// thread.
    /// </summary>
    public class LRReader
    {
        private const int MAX_LENGTH = 64;
        /// <summary>
        /// Serves three roles: the CRC seed, the final XOR, and the value a whole received packet,
        /// CRC bytes included, must produce to be accepted.
        /// </summary>
        const ushort RECEIVE_CRC = 0xFFFF;

        //Declaring a delegate and an event
        public event LRResponseEvent LRResponse;
        public delegate void LRResponseEvent(object sender, TagEventArgs args);

        private SerialPort com;
        /// <summary>
        /// Holds the unparsed tail of the last read: a packet whose length byte asked for more
        /// bytes than had arrived. It is put in front of the next read.
        /// </summary>
        private byte[] remainder;
        private int total = 0;
        /// <summary>
        /// Set only by ISOGarageID and cleared only by the two G2 commands. While set, replies are
        /// not CRC checked.
        /// </summary>
        bool ISOSpecial = false;    //true: Only support 17 (0x11).  Will auto change to 20 (0x14) for response
        bool autoRead = false;   //auto mode
        byte protocol = 0;    //pass down protocol for auto mode.  There is no other way to pass the protocol to the parser

        //---------------------------------------------------------------------------
        // Property
        public byte Protocol
        {
            // Write-only. It is reported as the protocol of every ISO or auto-read event, and a
            // value of 0x11 switches on the fixed 20-byte ISO length.
            set { this.protocol = value; }
        }

        public bool AutoRead
        {
            // When true, every non-status packet is taken as 20 bytes and its CRC is not checked.
            set { this.autoRead = value; }
        }
        //---------------------------------------------------------------------------

        // Constructor.
        public LRReader(string portName, int baudRate)
        {
            try
            {
                // The port is opened here, so construction fails if the port is unavailable.
                // Incoming data is only handled after LRReceiveReady.
                com = new SerialPort(portName);
                com.BaudRate = baudRate;

                //Open serialport here
                com.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //---------------------------------------------------------------------------
        // Methods
        public void LRReceiveReady()
        {
            try
            {
                // Call this once, and subscribe to LRResponse first, because the parser raises it
                // directly. Each call adds another handler, and on Mono another polling thread, so
                // every reply would be parsed again.
                com.DataReceived +=
                    new System.IO.Ports.SerialDataReceivedEventHandler(com_DataReceived);
                if (Type.GetType("Mono.Runtime") != null)    //Mono never raises DataReceived
                    new Thread(PollSerialPort) { IsBackground = true }.Start();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Close()
        {
            // Closing before clearing com means the polling thread sees a closed port first, then
            // leaves its loop once com is null. After this, OpenSerialPort does nothing.
            CloseSerialPort();
            com = null;
        }

        public void CloseSerialPort()
        {
            // Keeps com, unlike Close, so OpenSerialPort can reopen the same port.
            com.Close();
        }

        public void OpenSerialPort()
        {
            try
            {
                // A null com means Close was called, and the port cannot be reopened.
                if ((com != null) && !com.IsOpen)
                {
                    com.Open();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool PortOpen
        {
            get
            {
                return com.IsOpen;
            }
        }

        // Command methods.

        // When the Stop command is sent to read only tag
        // a response of 04 09 09 FC CA could be the only
        // response coming back from the tag (the same could
        // be observed from some G2/ISO tags).
        //
        // With readers's firmware v4.4 or lower, Busy
        // (FF FF XX 04 09 09 FC CA) is sent back to the
        // Host.	If the Host does not see the tag response
        // (04 09 09 FC CA) then it will try to send the
        // Stop command again.  After 3 retries, the
        // stop_all() will be executed by the Host.
        public void Stop()
        {
            // A single zero byte goes out unchanged, because sendCommand adds no CRC when the
            // first byte is 0.
            byte[] cmdBytes = new byte[] { 0x00 };

            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request for retrieving the firmware version of
        // the magic card.

        // Response : 08 18 00 VV VV VV VV YY YY
        //
        // where VV VV VV VV is the firmware version and
        // YY YY is the CRC checksum bytes.
        public void FWVersion()
        {
            // This array is already five bytes with a matching length byte, so sendCommand sends
            // it as is. If the command byte changes, the two CRC bytes must be recomputed, or
            // removed so that sendCommand appends them.
            byte[] cmdBytes = new byte[] { 0x05, 0x00, 0x00, 0xD8, 0x93};

            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request for checking the status of the RFID reader.

        // Response : 05 00 2B NN EE
        //
        // Where NN contains the abnormal flag
        //
        // 0x00 - off
        // 0x01 - on
        //
        // EE contains the abnormal type
        //
        // 0x00 - no abnormal error
        // 0x01 - CRC calculation error
        // 0x02 - command error
        // 0x03 - over the current flow of RF board
        // 0x04 - under voltage of RF board
        // 0x05 - fail to calibrate the frequency of reader
        // 0x06 - RF signal lost (no signal from antenna)
        // 0x07 - OTL or OPL
        public void ReaderStatus()
        {
            byte[] cmdBytes = new byte[] { 0x05, 0x00, 0x0B, 0x69, 0xF8 };
            
            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request for retrieving the temperature value at
        // the RFID (not tag) reader board.  
        
        // Cannot access SiRFID's register EKLC_ADC0 in
        // memory.  Contact manufacturer to get more
        // information.

        // Response : 06 01 C8 TT TT YY YY
        // 
        // Where TT TT contains the temperature
        // value and YY YY is the CRC-16 checksum.
        //
        // (Temperature Value Register 0x13 (TL)
        //  Temperature Value Register 0x14 (TH) )
        //
        // TVR (0x13) and TH (0x14) are 8-bit binary values.
        // When they are combined together to form a 16-bit
        // binary, the 10 most significant bits are the
        // integral value and the 6 least significant bits
        // are the decimal value (the granularity is 0.25
        // degree Celsius). The calculator usually uses the
        // following formula to calculate the temperature
        // value:
        //
        // temperature
        // = GainRatio * (20+"TH(0x14)TD(0x13)0000"
        // – ("ADC0(0x5E) ADC1(0x5D)") )
        //
        // Where ADC0 and ADC1 are binary values loaded
        // at the time of booting.  GainRatio is avalue
        // read from the configuration file.  20 + ... is
        // relevant to the temperature the RFID reader
        // board should be biased.  
        public void Temperature()
        {
            byte[] cmdBytes = new byte[] { 0x05, 0x00, 0x01, 0xC8, 0xB2 };

            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request to turn on or off the RF Power toward
        // antenna.
        //
        // ON  - 05 00 05 FD 47
        // OFF - 05 00 06 BC 86
        //
        // Response (ON or OFF) : 05 00 26 FF AF
        public void RFPowerOnOff(bool setting)
        {
            // Three bytes under a length byte of 5, so sendCommand appends two CRC bytes to make
            // the five-byte frame.
            byte[] cmdBytes = new byte[] { 0x05, 0x00,(byte)(setting ? 0x05:0x06)};
            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request to set the RFID output power to be used,
        // it has 20~27 dBm for Rev 4.0 and 4.1 (xx) and
        // 0~27 (xxx) for Rev 4.3 and 4.4.
        //
        // Request : 06 00 12 XX
        //
        // XX between 0~20(14H) and 27(1BH) in Revision 4.0
        // XX between 0~27 (1BH) in Revision 4.2.
        // 27 is the default value. (61H)
        // 10 is the minimum value (2AH)
        //
        // Response : 06 00 FF FF XX YY
        //
        // XX = 00 success, otherwise fail
        //
        // YY YY is the CRC
        //
        // Read Setting include RF Power Setting value
        //
        // Note :
        // - Only 4.2 and above will respond back with
        // status byte.  Other firmware version will not
        // respond any command.
        public void RFPowerLevelControl(int setting)
        {
            // The cast keeps only the low byte and no range is checked. For example, 27 sends 0x1B
            // and 300 sends 0x2C.
            byte[] cmdBytes = new byte[] { 0x06, 0x00, 0x12, (byte)setting };
            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request to set the read/write repeat rate between
        // readers and tags in LR mode.  This command has to
        // be issued before  Type D read/write or certain
        // Type R (8 inventory) commands. Firmware version
        // 4.6 does not support 8 inventory command.
        //
        // Request : 06 00 10 XX
        //
        // XX (number of read between 1~12)
        //
        // Response : 06 00 FF FF XX YY
        //
        // where XX = 00 for success, otherwise error
        // YY YY is the CRC-16 checksum.
        //
        // Read Setting include Read Repeat Rate setting
        // value.
        //
        // Note :
        // - Only 4.2 and above will respond back with
        // status byte.  Other firmware version will not
        // respond any command.
        public void LRReadRepeatRate(byte setting)
        {
            // The byte is sent as given; the 1 to 12 range is not checked here.
            byte[] cmdBytes = new byte[] { 0x06, 0x00, 0x10, setting };
            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request to restart the frequency hopping sequence
        //
        // Command : 05 00 03 E8 F0
        // Response : 05 00 23 FF A0
        public void RestartFrequencyHopping()
        {
            byte[] cmdBytes = new byte[] { 0x05, 0x00, 0x03, 0xE8, 0xF0};

            sendCommand(cmdBytes);
        }

        // Request to stop the frequency hopping sequence in
        // all regions.
        //
        // Command : 05 00 04 98 17
        // Response : 05 00 24 FF 87
        public void StopFrequencyHopping()
        {
            byte[] cmdBytes = new byte[]{0x05, 0x00, 0x04, 0x98, 0x17};

            sendCommand(cmdBytes);
        }

        // Request to change to next available frequency
        // band in the current regulatory region.
        //
        // Command : 05 00 02 F8 D1
        // Response : 05 00 22 FF E1
        public void ChangeToNextFrequency()
        {
            const int CmdLength = 5;
            byte[] cmdBytes = new byte[CmdLength];

            // The length byte equals the array length, so no CRC is appended and bytes 3 and 4
            // must already hold it.
            cmdBytes[0] = CmdLength; // Length Byte
            cmdBytes[1] = 0x00;      // Address Byte
            cmdBytes[2] = 0x02;      // Command Byte
            cmdBytes[3] = 0xF8;      // CRC1
            cmdBytes[4] = 0xD1;      // CRC2

            sendCommand(cmdBytes);
        }

        // 05 00 80 49 F5
        public void SoftReset()
        {
            const int CmdLength = 5;
            // Only three bytes while the length byte says 5, so sendCommand appends the CRC to
            // complete the frame.
            byte[] cmdBytes = new byte[CmdLength - 2];

            cmdBytes[0] = CmdLength;
            cmdBytes[1] = 0x00;
            cmdBytes[2] = 0x80;

            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //ISO only.   Response is not CRC checked
        public void ISOGarageID()
        {
            const int CmdLength = 5;
            byte[] cmdBytes = new byte[CmdLength - 2];

            cmdBytes[0] = CmdLength;
            cmdBytes[1] = 0x11;
            cmdBytes[2] = 0x21; //Revision 5.2.  0x21 will have a faster tag detection
            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Reached only if the send did not throw. From here on, replies skip the CRC check,
            // and when Protocol is 0x11 every packet except an 06 is taken as 20 bytes.
            ISOSpecial = true;
        }

        //GEN2 Portal ID.  timeOut is from 0~63 (increment by 10ms).  repeat is 0~32
        public void G2PortalIDs(int timeOut, int repeat)
        {
            // Cleared before sending, so replies to this command get length and CRC checks again
            // unless AutoRead is on.
            ISOSpecial = false;
            const int CmdLength = 7;
            byte[] cmdBytes = new byte[CmdLength - 2];

            cmdBytes[0] = CmdLength;
            cmdBytes[1] = 0x20;
            cmdBytes[2] = 0x1E;
            // Both values are cast to a byte without range checks. With the 10 ms step, a timeOut
            // of 63 means 630 ms.
            cmdBytes[3] = (byte)timeOut;
            cmdBytes[4] = (byte)repeat;

            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the six-byte command, waits tryTime * 10 ms (50 gives 500 ms), then resends the
        /// same four bytes with the length byte set to zero.
        /// </summary>
        public void G2GarageID(int tryTime) //tryTime is each increment is 1/100th of a second
        {
            ISOSpecial = false;
            const int CmdLength = 6;
            byte[] cmdBytes = new byte[CmdLength - 2];

            cmdBytes[0] = CmdLength;
            cmdBytes[1] = 0x20;
            cmdBytes[2] = 0x0D;
            cmdBytes[3] = 0x3;  //2 slots, no Q on sending, Q on reply

            try
            {
                sendCommand(cmdBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Blocks the calling thread for the whole wait.
            Thread.Sleep(tryTime * 10); //v5.6.2

            // With a zero first byte, sendCommand writes 00 20 0D 03 as is, without a CRC.
            cmdBytes[0] = 0x00; //v5.6.2
            sendCommand(cmdBytes);  //send single slot Q
        }

        //---------------------------------------------------------------------------
        // private methods
        private void com_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Reads only what is buffered now. A packet split across reads is completed through
            // remainder.
            int count = com.BytesToRead;
            if (count > 0)
            {
                byte[] buffer = new byte[count];
                com.Read(buffer, 0, count);

                if (remainder == null)
                    ParseResponse(buffer);
                else
                {
                    // The old tail goes first and the new bytes after it, so the length byte at
                    // the start of the tail still lines up.
                    byte[] temp = new byte[remainder.Length + count];
                    Array.Copy(remainder, 0, temp, 0, remainder.Length);
                    Array.Copy(buffer, 0, temp, remainder.Length, count);
                    // Cleared before parsing because ParseResponse may store a new tail.
                    Array.Clear(remainder, 0, remainder.Length);
                    remainder = null;

                    ParseResponse(temp);
                }
            }
        }

        /// <summary>
        /// Catches every exception so a closed or failing port does not end the thread. It checks
        /// every 10 ms and stops only once com is null.
        /// </summary>
        private void PollSerialPort()
        {
            while (com != null)
            {
                try
                {
                    if (com.IsOpen && com.BytesToRead > 0)
                        com_DataReceived(com, null);
                }
                catch (Exception)
                {
                }
                Thread.Sleep(10);
            }
        }

        private void sendCommand(byte[] cmd)
        {
            // Reset on every send, so total counts the events parsed since the latest command.
            total = 0;  //clear total from previous.  use like a begin sendCommand stamp

            try
            {
                // A leading 0, or a length byte equal to the array length, marks a frame that is
                // sent as is. A shorter array gets a CRC over all its bytes. Example: 06 00 12 1B
                // is four bytes under a length of 6, so two CRC bytes make six.
                if (cmd[0] == 0 || cmd.Length == cmd[0])    //if len = 0 or len == rest of bytes
                {
                    com.Write(cmd, 0, cmd.Length);
                }
                else //doesn't have CRC bytes at end
                {
                    byte[] buff = new byte[cmd.Length + 2];
                    Array.Copy(cmd, 0, buff, 0, cmd.Length);
                    // BitConverter uses the host byte order. On a little-endian host crc[1] is the
                    // high byte.
                    byte[] crc = BitConverter.GetBytes(CRC(cmd, cmd.Length));
                    buff[cmd.Length] = crc[1];    //CRC high byte first
                    buff[cmd.Length + 1] = crc[0];
                    com.Write(buff, 0, buff.Length);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal static ushort CRC(byte[] buffer, int len)
        {
            return CRC(buffer, 0, len);
        }

        /// <summary>
        /// CRC-16 with polynomial 0x1021, seed 0xFFFF, and the result inverted. end is an exclusive
        /// index, not a count: CRC(buf, 4, 10) covers bytes 4 to 9.
        /// </summary>
        internal static ushort CRC(byte[] buffer, int index, int end)
        {
            int wCrc = RECEIVE_CRC;
            for (int i = index; i < end; ++i)
            {
                wCrc = ((buffer[i] << 8) ^ wCrc);
                for (int k = 0; k < 8; ++k)
                {
                    if ((wCrc & 0x8000) != 0)
                        wCrc = (ushort)((wCrc << 1) ^ 0x1021);
                    else
                        wCrc <<= 1;
                }
            }
            return (ushort)(wCrc ^ RECEIVE_CRC);
        }

        /// <summary>
        /// Gives the same result as CRC(bytedata, 0, len).
        /// </summary>
        private static ushort CRC_Check(byte[] bytedata, int len)
        {
            int wCrc = RECEIVE_CRC;
            for (int i = 0; i < len; ++i)
            {
                wCrc = ((bytedata[i] << 8) ^ wCrc);
                for (int j = 0; j < 8; ++j)
                {
                    if ((wCrc & 0x8000) != 0)
                        wCrc = (0x1021 ^ (wCrc << 1));
                    else
                        wCrc <<= 1;
                }
            }
            return (ushort)(wCrc ^ RECEIVE_CRC);
        }

        /// <summary>
        /// Spaces are removed first; an odd number of hex digits then throws. Example: "0A 1b"
        /// gives {0x0A, 0x1B}.
        /// </summary>
        private byte[] HexStringToByteArray(String s)
        {
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        /// <summary>
        /// Each byte becomes two upper-case digits and a space, including after the last byte:
        /// {0x0A, 0xFF} gives "0A FF ".
        /// </summary>
        private string ByteArrayToHexString(byte[] data)
        {
            StringBuilder hexString = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                hexString.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            return hexString.ToString().ToUpper();
        }

        /// <summary>
        /// Returns true when too few bytes have arrived to judge, or when byte idx+2 is 0x0D, 0x1D
        /// or 0x7D. Otherwise the length byte minus 9 must equal (data[idx+3] / 8) * 2, or that
        /// value plus one unless byte idx+2 is 0x11. Example: 0x30 gives 12, so the length byte
        /// must be 21, or 22 where allowed.
        /// </summary>
        private bool G2LengthValid(byte[] data, int idx, int dlen)
        {
            if (idx + 2 >= dlen)
                return true;

            if ((data[idx + 2] == 0xD) || (data[idx + 2] == 0x1D) || (data[idx + 2] == 0x7D))
                return true;

            if (idx + 4 >= dlen)
                return true;

            int len;
            int epclen;
            len = data[idx] - 9; //ID data length
            epclen = (data[idx + 3] / 8) * 2; //ID len information
            if (data[idx + 2] == 0x11)
                return (epclen == len);
            return ((epclen == len) || ((epclen + 1) == len)); //G2 and G2 no-TID are 1 bytes :(
        }

        /// <summary>
        /// Splits a read into packets, each starting with its length byte. A lone 0x00 or 0xFF is
        /// raised as a status with null data. A 69 69 pair is skipped. A packet that would run past
        /// the buffer ends the loop.
        /// </summary>
        private void ParseResponse(byte[] _buffer)
        {
            int len = _buffer.Length;
            int i = 0;
            int l = 0;
            int remainLen = 0;

            while (i >= 0 && i < len)
            {
                l = _buffer[i];
                if (l == 0 || l == 0xFF)
                {
                    total++;
                    TagEventArgs args = new TagEventArgs(null, 0x00, 0x00, (byte)l);   //Catch status. 04, FF and 00 (from a single G2 tag stopped)
                    LRResponse(this, args);
                    i++;
                }
                else if (l == 0x69 && i + 1 < len && _buffer[i + 1] == 0x69)
                    i += 2;
                else
                {
                    // In these modes the length byte is ignored and each packet is taken as 0x14 =
                    // 20 bytes; only an ISO 06 packet keeps its own length.
                    if (ISOSpecial && protocol == 0x11 && l != 0x06) //auto inv mode in garage reader
                        l = 0x14;   //length count starts after len, addr, cmd, rssi.  Like EPC packet
                    else if (autoRead)
                        l = 0x14;

                    remainLen = len - i;    //Same as Array.Length - index

                    // Incomplete packet: stop here and keep the bytes from i onward for the next
                    // read.
                    if (l > remainLen)
                        break;

                    // The CRC runs over the whole packet, including its trailing CRC bytes. ISO
                    // and auto-read packets are never checked.
                    if (!ISOSpecial && !autoRead && CRC(_buffer, i, i + l) != RECEIVE_CRC)    //byte after rssi count starts from rssi, not rssi-1
                    {
                        //CRC failed.  Assume i is one off from actual start.  Jump forward 1 byte and see if it succeeds
                        i++;
                    }
                    else
                    {
                        byte[] packet = new byte[l];
                        Array.Copy(_buffer, i, packet, 0, l);
                        
                        total++;

                        TagEventArgs args;
                        // ISO and auto-read events report command 0x21 and the Protocol value
                        // instead of bytes taken from the packet.
                        if (ISOSpecial || autoRead)
                            args = new TagEventArgs(packet, 0x21, protocol, 0x00); //v5.8.30: 0x21
                        else
                            args = new TagEventArgs(packet, packet[2], packet[1], 0x00);

                        // A second byte of 0xFF marks a reader status packet; its fourth byte
                        // becomes the event status.
                        if (packet[1] == 0xFF)
                            args.status = packet[3];

                        LRResponse(this, args);
                        i += l;
                    }
                }
            }
            // i never passes len here. Leftover bytes replace any earlier tail; otherwise the tail
            // is cleared.
            remainLen = len - i;
            if (remainLen > 0)   //If there are bytes remaining
            {
                if (remainder != null)
                    remainder = null;
                remainder = new byte[remainLen];
                Array.Copy(_buffer, i, remainder, 0, remainLen);
            }
            else
                if (remainder != null)
                {
                    Array.Clear(remainder, 0, remainder.Length);
                    remainder = null;
                }
        }
    }
}
