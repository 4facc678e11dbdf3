/*
 * Static helpers that turn reply packets carried by TagEventArgs into display values, reading
 * fields at fixed offsets with byte 0 as the whole packet's length, CRC included. Several guard
 * against an empty array, a zero length byte or too short an array, returning an empty string, -1
 * or false instead; ToHex formats every hex string they produce.
 */
using System;
using System.Text;

namespace DraneRio
{
    public static class Utility
    {
        /// <summary>
        /// Writes each byte as two uppercase hex digits with no separator, so { 0x0A, 0xFF } gives
        /// "0AFF"; index + count must stay within the array.
        /// </summary>
        internal static string ToHex(byte[] bytes, int index, int count)
        {
            if (bytes == null) return String.Empty;

            StringBuilder sb = new StringBuilder();
            for (int i = index; i < index + count; ++i)
            {
                sb.AppendFormat("{0:x2}", bytes[i]);
            }
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Converts a Byte[] to a Hexadecimal string value 
        /// </summary>
        /// <param name="bytes">A Byte[] to be converted.</param>
        /// <returns>A string containing Hexadecimal characters representing the Byte[].</returns>
        public static string ToHexString(byte[] bytes)
        {
            // A zero length byte, as in a lone status byte, falls back to the array length, so {
            // 0x00 } prints "00".
            int length = bytes[0];
            if (length == 0)
                length = bytes.Length;

            return ToHex(bytes, 0, length);
        }


        /// <summary>
        /// Return the firmware version string.
        /// </summary>
        public static string FWVersionString(byte[] rspPkt)
        {
            // The version text lies between the 3-byte header and the 2-byte CRC: a length of 9
            // gives 4 characters from bytes 3 to 6, each byte cast directly to a char.
            int length = rspPkt[0];
            if (length > 5)
            {
                char[] versionChar = new char[length - 3 - 2];
                for (int i = 0; i < versionChar.Length; i++)
                    versionChar[i] = Convert.ToChar(rspPkt[i + 3]);
                return new string(versionChar);
            }
            else
                return "";
        }

        public static string TemperatureString(byte[] rspPkt)
        {
            // Bytes 3 and 4 form a big-endian value that is integer-divided by 10, so 0x01 0x2C
            // (300) gives "30 Celcius" and any fraction is dropped.
            if (rspPkt.Length > 0 && rspPkt[0] != 0)
                return ((Convert.ToInt16(rspPkt[3]) * 256 + Convert.ToInt16(rspPkt[4])) / 10).ToString() + " Celcius";
            else
                return "";
        }

        public static int TagMeter(byte[] rspPkt)
        {
            if (rspPkt.Length <= 0)
                return 0;
            // Uses the array length, not byte 0, and returns the byte just before the two trailing
            // CRC bytes.
            return rspPkt[rspPkt.Length - 3];
        }

        public static string TagID(byte[] rspPkt)
        {
            if (rspPkt.Length <= 0 || rspPkt[0] == 0)
                return "";
            int idLen = 8;
            int idOff = 3;
            int pktLen = rspPkt[0];
            // ISO packets and unknown protocols take 8 ID bytes from offset 3; for G2, byte 3 of
            // 0x30 selects 12 bytes and 0x20 selects 8 bytes, both from offset 5, matching the
            // byte 3 / 8 * 2 length that LRReader.G2LengthValid checks.
            switch (rspPkt[1])
            {
                case 0x11: //ISO
                    idLen = 8;
                    idOff = 3;
                    break;

                case 0x20: //G2
                    if (rspPkt[3] == 0x30)
                    {
                        idLen = 12;
                        idOff = 5;
                    }
                    else if (rspPkt[3] == 0x20)
                    {
                        idLen = 8;
                        idOff = 5;
                    }
                    break;
            }
            byte[] tempBytes = new byte[idLen];
            for (int i = 0; i < idLen; i++)
                tempBytes[i] = rspPkt[i + idOff];
            return Utility.ToHex(tempBytes, 0, tempBytes.Length);
        }

        /// <summary>
        /// 7bytes id shift.  ID4-ID10
        /// </summary>
        public static string ShiftData(byte[] rspPkt)
        {
            if (rspPkt.Length <= 0) return "Empty byte array";
            string shifted = "";
            int plen = rspPkt[0];
            if (plen <= 0)
                shifted = "Nothing to shift with";
            else
            {
                // Each output byte is one ID byte moved up one bit, with the top bit of the
                // following byte as its low bit: 0x81 then 0xC0 gives 0x02 + 1 = 0x03.
                byte[] temp = new byte[plen - 5];   //len - cmd - status - id - id - crc - len
                for (int i = 0; i < temp.Length; i++)   //with a len of 9, temp is 3 long
                {
                    temp[i] = rspPkt[i + 3];
                    temp[i] = (byte)(temp[i] << 1); //first one is never used
                    if ((rspPkt[i + 4] & 0x80) == 0x80)
                        temp[i]++;
                }
                shifted = Utility.ToHex(temp, 0, temp.Length);
            }
            return shifted;
        }

        public static bool RSRFPower(byte[] rspPkt)
        {
            if (rspPkt.Length <= 0 || rspPkt[0] == 0 || rspPkt.Length < 4)
                return false;
            return rspPkt[3] == 1;
        }

        /// <summary>
        /// as per Read Setting
        /// </summary>
        public static string RSRegionCodeString(byte[] rspPkt)
        {
            // Codes 11, 12 and anything above 14 have no entry and fall through to "Undefined
            // Region".
            if (rspPkt.Length <= 0 || rspPkt[0] == 0 || rspPkt.Length < 6)
                return "";
            byte i = rspPkt[5];
            switch (i)
            {
                case 0: return "0x00 - 902~928 North America";
                case 1: return "0x01 - 902~928 North America";
                case 2: return "0x02 - 922~928 Taiwan";
                case 3: return "0x03 - 920~925 Singapore, Thailand, Hong Kong";
                case 4: return "0x04 - 910~914 Korea";
                case 5: return "0x05 - 920~925 China";
                case 6: return "0x06 - 919~923 Malaysia";
                case 7: return "0x07 - 918~920 Philippines";
                case 8: return "0x08 - 920~926 Australia";
                case 9: return "0x09 - 915.4~919 South Africa";
                case 10: return "0x0A - 902~907.5 Brazil 1";
                case 13: return "0x0D - 915~928 Brazil 2";
                case 14: return "0x0E - 952~954 Japan";
            }
            return "Undefined Region";
        }

        /// <summary>
        /// return the Region byte as per Read Setting
        /// </summary>
        public static int RSRegionCode(byte[] rspPkt)
        {
            // The Read Setting reply puts the region at byte 5, the frequency index at 6, hopping
            // at 7 and the RF power level at 18; -1 marks a packet too short for the field, since
            // a valid byte is 0 to 255.
            if (rspPkt.Length <= 0 || rspPkt[0] == 0 || rspPkt.Length < 6)
                return -1;
            return rspPkt[5];
        }

        public static int RSFrequencyIndex(byte[] rspPkt)
        {
            if (rspPkt.Length <= 0 || rspPkt[0] == 0 || rspPkt.Length < 7)
                return -1;
            return rspPkt[6];
        }

        /// <summary>
        /// true = on    false = off
        /// </summary>
        public static bool RSHoppingStatus(byte[] rspPkt)
        {
            if (rspPkt.Length <= 0 || rspPkt[0] == 0 || rspPkt.Length < 8)
                return false;
            return rspPkt[7] == 1;
        }

        /// <summary>
        /// return the RF Power Level byte as per Read Setting
        /// </summary>
        public static int RSRFPowerLevel(byte[] rspPkt)
        {
            if (rspPkt.Length <= 0 || rspPkt[0] == 0 || rspPkt.Length < 19)
                return -1;
            return rspPkt[18];
        }

        /// <summary>
        /// as per Write Setting
        /// </summary>
        public static int RSWriteRFPowerLevel(byte[] rspPkt)
        {
            // The Write Setting reply carries the RF power level one byte later, at offset 19.
            if (rspPkt.Length <= 0 || rspPkt[0] == 0 || rspPkt.Length < 20)
                return -1;
            return rspPkt[19];
        }
    }
}
