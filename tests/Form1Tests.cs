/*
 * Drives the real window: each test builds Form1, shows it, sets controls by name and clicks
 * buttons through PerformClick, then lets the message loop run until the expected lines show up in
 * the log list box. Find looks up a control by name anywhere in the form, and Log takes a fresh
 * copy of the list box items each time it is read. Tests that talk to a reader call Connect first,
 * because the command group is enabled only while a port is open. xUnit builds a new instance for
 * every test, so each test gets its own window, which Dispose closes.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DraneRio.Tests
{
    // The window's commands through Form1, made as Program.Main makes it, against the reader stand-ins that
    // stubs/reader.sh starts at $READER_PORT and $READER_AUTO_PORT with these tags.
    public class Form1Tests : IDisposable
    {
        const string IsoTag = "Tag E0040100A1B2C3D4, meter 42";
        const string G2Tag1 = "Tag E2003412DC03011234567890, meter 17";
        const string G2Tag2 = "Tag E2003412DC03019876543210, meter 9";

        /// <summary>
        /// Made once per test instance, so no connection state carries over from one test to the
        /// next.
        /// </summary>
        readonly Form1 form = new Form1();

        public Form1Tests()
        {
            // Showing the form is what makes it report Visible, which Start_ShowsLogoAndListsPorts
            // checks.
            form.Show();
        }

        public void Dispose()
        {
            // Closing a shown form also disposes it, so this window is gone before the next test
            // builds its own.
            form.Close();
        }

        T Find<T>(string name) where T : Control
        {
            // Passing true searches nested containers such as group boxes; Single throws when the
            // name matches no control or several, so a renamed control fails the test instead of
            // being skipped.
            return (T)form.Controls.Find(name, true).Single();
        }

        string[] Log
        {
            // Read again on every access, so the predicates polled by Pump see lines added since
            // the last check; Cast throws if any log item is not a string.
            get { return Find<ListBox>("listBoxLog").Items.Cast<string>().ToArray(); }
        }

        void Click(string name)
        {
            Find<Button>(name).PerformClick();
        }

        void Connect(string variable)
        {
            Find<ComboBox>("comboBoxPort").Text = Environment.GetEnvironmentVariable(variable);
            Click("buttonConnect");
        }

        void Pump(int milliseconds, Func<bool> done)
        {
            // DoEvents processes messages queued to the window while the test thread waits,
            // polling every 20 ms until done returns true or the time runs out; it never fails by
            // itself, so callers assert afterwards.
            for (Stopwatch watch = Stopwatch.StartNew(); !done() && watch.ElapsedMilliseconds < milliseconds; Thread.Sleep(20))
                Application.DoEvents();
        }

        // Waits for a log line that starts with each prefix, and fails when one doesn't come.
        void Expect(params string[] prefixes)
        {
            // Waits up to 5 seconds; the asserts that follow report which prefix never arrived.
            Pump(5000, () => prefixes.All(p => Log.Any(line => line.StartsWith(p))));
            foreach (string prefix in prefixes)
                Assert.Contains(Log, line => line.StartsWith(prefix));
        }

        [Fact]
        public void Start_ShowsLogoAndListsPorts()
        {
            Assert.True(form.Visible);
            // Width and height are compared as one pair, 160 by 48, so a single assertion shows
            // both values.
            Assert.Equal(new[] { 160, 48 }, new[] { Find<PictureBox>("pictureBoxLogo").Image.Width, Find<PictureBox>("pictureBoxLogo").Image.Height });
            // The combo box must hold exactly the system's port names, in the order GetPortNames
            // returns them.
            Assert.Equal(SerialPort.GetPortNames(), Find<ComboBox>("comboBoxPort").Items.Cast<string>());
        }

        [Fact]
        public void Connect_PortThatCannotOpen_IsLoggedAndCommandsStayDisabled()
        {
            // A device path that does not exist, so opening the port fails.
            Find<ComboBox>("comboBoxPort").Text = "/dev/no-such-reader";
            Click("buttonConnect");
            // The failure leaves exactly one log line, and that line must not report a connection.
            Assert.Single(Log);
            Assert.DoesNotContain("Connected", Log[0]);
            Assert.False(Find<GroupBox>("groupBoxCommands").Enabled);
            // Connect stays enabled so the user can try another port.
            Assert.True(Find<Button>("buttonConnect").Enabled);
        }

        [Fact]
        public void ConnectDisconnect_CommandsOnlyWhileConnected()
        {
            Connect("READER_PORT");
            Assert.True(Find<GroupBox>("groupBoxCommands").Enabled);
            Click("buttonDisconnect");
            Assert.False(Find<GroupBox>("groupBoxCommands").Enabled);
            // Connecting again after Disconnect must succeed, which shows the port can be reopened
            // after Disconnect.
            Connect("READER_PORT");
            Assert.True(Find<GroupBox>("groupBoxCommands").Enabled);
        }

        [Fact]
        public void FWVersion()
        {
            Connect("READER_PORT");
            Click("buttonFWVersion");
            Expect("FW version: 5.8.30");
        }

        [Fact]
        public void ReaderStatus()
        {
            Connect("READER_PORT");
            Click("buttonReaderStatus");
            Expect("Reader status: abnormal flag 0, abnormal type 0");
        }

        [Fact]
        public void Temperature()
        {
            Connect("READER_PORT");
            Click("buttonTemperature");
            Expect("Temperature: 31 Celcius");
        }

        [Fact]
        public void RFPowerOff_ReadFindsNoTags_UntilOnAgain()
        {
            Connect("READER_PORT");
            Click("buttonRFOff");
            Expect("Reply: 050026");
            Click("buttonG2Portal");
            // With done always false this waits the full second, since the absence of tag lines
            // can't be polled for.
            Pump(1000, () => false);
            Assert.DoesNotContain(Log, line => line.StartsWith("Tag"));
            Click("buttonRFOn");
            Click("buttonG2Portal");
            // Once RF is back on, the same portal read reports both tags.
            Expect("Reply: 050025", G2Tag1, G2Tag2);
        }

        [Fact]
        public void RFPowerLevel_AndReadRepeatRate_ReportSuccess()
        {
            Connect("READER_PORT");
            Click("buttonPowerLevel");
            Expect("Status: 00 success");
            // The log is cleared so the second Expect can't be satisfied by the first command's
            // status line.
            Find<ListBox>("listBoxLog").Items.Clear();
            Click("buttonRepeatRate");
            Expect("Status: 00 success");
        }

        [Fact]
        public void FrequencyHopping_RestartStopNext()
        {
            Connect("READER_PORT");
            Click("buttonRestartHopping");
            Click("buttonStopHopping");
            Click("buttonNextFrequency");
            // All three clicks go out before any wait; Expect then only needs each reply to
            // appear, in any order.
            Expect("Reply: 050023", "Reply: 050024", "Reply: 050022");
        }

        [Fact]
        public void SoftReset_TurnsRFOnAgain()
        {
            Connect("READER_PORT");
            Click("buttonRFOff");
            Click("buttonSoftReset");
            // RF is switched off first, so the tags read after the reset show that the reset
            // turned RF back on.
            Expect("Reply: 0500A0");
            Click("buttonG2Garage");
            Expect(G2Tag1, G2Tag2);
        }

        [Fact]
        public void Stop_LogsStatusByte()
        {
            Connect("READER_PORT");
            Click("buttonStop");
            Expect("Status: 00");
        }

        [Fact]
        public void ISOGarageID()
        {
            Connect("READER_PORT");
            Click("buttonISOGarage");
            Expect(IsoTag);
        }

        [Fact]
        public void G2PortalIDs()
        {
            Connect("READER_PORT");
            Click("buttonG2Portal");
            Expect(G2Tag1, G2Tag2);
        }

        [Fact]
        public void G2GarageID()
        {
            Connect("READER_PORT");
            Click("buttonG2Garage");
            Expect(G2Tag1, G2Tag2);
            // This overload looks for a line equal to "Status: 00", not one starting with it, so
            // longer status lines still pass.
            Assert.DoesNotContain("Status: 00", Log);
        }

        [Fact]
        public void AutoRead_DecodesTagsTheReaderSends()
        {
            // No read button is clicked here: the auto port sends tags on its own, and checking
            // the box is what must get them decoded and logged.
            Connect("READER_AUTO_PORT");
            Find<CheckBox>("checkBoxAutoRead").Checked = true;
            Expect(IsoTag, G2Tag1, G2Tag2);
        }
    }
}
