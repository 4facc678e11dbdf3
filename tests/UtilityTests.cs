/*
 * Checks Utility's static decoders against frames written as hex text and turned into bytes by
 * SoapHexBinary. Each decoder is also given a zero-length or too-short array to pin down its
 * fallback answer: an empty string, -1, false or a fixed message, never an exception.
 */
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using Xunit;

namespace DraneRio.Tests
{
    public class UtilityTests
    {
        static byte[] Bytes(string hex)
        {
            return SoapHexBinary.Parse(hex).Value;
        }

        [Fact]
        public void TagIDAndMeter_IsoAndG2Frames()
        {
            byte[] iso = Bytes("141121E0040100A1B2C3D40000000000002AE1DA");
            Assert.Equal("E0040100A1B2C3D4", Utility.TagID(iso));
            Assert.Equal(42, Utility.TagMeter(iso));
            Assert.Equal("E2003412DC03011234567890", Utility.TagID(Bytes("15201E3000E2003412DC0301123456789000110000")));
            Assert.Equal("1122334455667788", Utility.TagID(Bytes("11201E2000112233445566778800090000")));
            // A single zero byte gives an empty ID instead of throwing.
            Assert.Equal("", Utility.TagID(Bytes("00")));
        }

        [Fact]
        public void FWVersionAndTemperature_EmptyAnswersForShortOrZeroLength()
        {
            Assert.Equal("5.8.30", Utility.FWVersionString(Bytes("0B0020352E382E33308BD6")));
            // A short reply and a lone zero byte both give an empty version string.
            Assert.Equal("", Utility.FWVersionString(Bytes("05002000FF")));
            Assert.Equal("", Utility.FWVersionString(Bytes("00")));
            Assert.Equal("31 Celcius", Utility.TemperatureString(Bytes("070021013B0000")));
            Assert.Equal("", Utility.TemperatureString(Bytes("00")));
            // A zero-length array also gives an empty string rather than an exception.
            Assert.Equal("", Utility.TemperatureString(new byte[0]));
        }

        [Fact]
        public void ToHexString_LengthByteBoundsIt_ZeroTakesAll()
        {
            // With length byte 02 only two bytes are kept, so CD is dropped; with length 00 all
            // three bytes are kept.
            Assert.Equal("02AB", Utility.ToHexString(Bytes("02ABCD")));
            Assert.Equal("00ABCD", Utility.ToHexString(Bytes("00ABCD")));
        }

        [Fact]
        public void ShiftData_ShiftsEachByteWithTheNextOnesTopBit()
        {
            // A nine-byte frame decodes to four bytes here; a lone length byte or an empty array
            // gets a message string instead of hex.
            Assert.Equal("030003FE", Utility.ShiftData(Bytes("090000818001FF0000")));
            Assert.Equal("Nothing to shift with", Utility.ShiftData(Bytes("00")));
            Assert.Equal("Empty byte array", Utility.ShiftData(new byte[0]));
        }

        [Fact]
        public void ReadSettingDecoders_OneFrame_AndEmptyAnswers()
        {
            // One 20-byte read-setting frame feeds every RS decoder; the RF power level and the
            // write RF power level come out as different values, 27 and 20.
            byte[] setting = Bytes("1400000100030701000000000000000000001B14");
            Assert.True(Utility.RSRFPower(setting));
            Assert.Equal("0x03 - 920~925 Singapore, Thailand, Hong Kong", Utility.RSRegionCodeString(setting));
            Assert.Equal(3, Utility.RSRegionCode(setting));
            Assert.Equal(7, Utility.RSFrequencyIndex(setting));
            Assert.True(Utility.RSHoppingStatus(setting));
            Assert.Equal(27, Utility.RSRFPowerLevel(setting));
            Assert.Equal(20, Utility.RSWriteRFPowerLevel(setting));
            // A region code with no known name gives "Undefined Region".
            Assert.Equal("Undefined Region", Utility.RSRegionCodeString(Bytes("0600000000FF")));
            // A zero-length array and a three-byte reply both get the same failure answers: false,
            // an empty string or -1.
            foreach (byte[] empty in new[] { new byte[0], Bytes("05002B") })
            {
                Assert.False(Utility.RSRFPower(empty));
                Assert.Equal("", Utility.RSRegionCodeString(empty));
                Assert.Equal(-1, Utility.RSRegionCode(empty));
                Assert.Equal(-1, Utility.RSFrequencyIndex(empty));
                Assert.False(Utility.RSHoppingStatus(empty));
                Assert.Equal(-1, Utility.RSRFPowerLevel(empty));
                Assert.Equal(-1, Utility.RSWriteRFPowerLevel(empty));
            }
        }
    }
}
