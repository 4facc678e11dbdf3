/*
 * Connects to an RFID reader over a serial port, sends it commands from button clicks and logs its
 * replies to a list box. The LRReader is created on Connect and dropped on Disconnect, and
 * UpdateControls keeps the command group enabled only while its port is open. Replies arrive as
 * events on another thread and are passed to ShowResponse on the UI thread.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace DraneRio
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Null until Connect succeeds and again after Disconnect; every command handler uses it
        /// without a null check.
        /// </summary>
        private LRReader reader;

        public Form1()
        {
            InitializeComponent();
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
        }

        private void UpdateControls()
        {
            // The command group is disabled while this is false, so the command handlers only run
            // with an open reader.
            bool connected = reader != null && reader.PortOpen;
            groupBoxCommands.Enabled = connected;
            buttonConnect.Enabled = !connected;
            buttonDisconnect.Enabled = connected;
        }

        private void Log(string text)
        {
            listBoxLog.Items.Add(text);
            // Making the last index the top row scrolls the list to the newest entry: with 30
            // items, TopIndex becomes 29.
            listBoxLog.TopIndex = listBoxLog.Items.Count - 1;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // A baud text that is not a number makes int.Parse throw before any reader exists;
                // the message is logged and reader keeps its old value.
                reader = new LRReader(comboBoxPort.Text, int.Parse(comboBoxBaud.Text));
                reader.LRResponse += new LRReader.LRResponseEvent(reader_LRResponse);
                reader.LRReceiveReady();
                // Sends the current ISO/G2 and auto-read choices to the new reader, since those
                // controls may have changed while disconnected.
                checkBoxAutoRead_CheckedChanged(sender, e);
                Log("Connected to " + comboBoxPort.Text);
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
            // Runs after success or failure, so the buttons always match the reader's PortOpen
            // state.
            UpdateControls();
        }

        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            reader.Close();
            reader = null;
            Log("Disconnected");
            UpdateControls();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (reader != null)
                reader.Close();
        }

        //LRResponse comes on the serial port's thread
        private void reader_LRResponse(object sender, TagEventArgs args)
        {
            // BeginInvoke queues ShowResponse on the UI thread without blocking the serial thread,
            // because list box items may only be changed on the UI thread.
            BeginInvoke(new Action<TagEventArgs>(ShowResponse), args);
        }

        private void ShowResponse(TagEventArgs args)
        {
            // The order of tests matters: a reply whose protocol is 0x11 or 0x20 is logged as a
            // tag even if its cmd is 0x20, 0x21 or 0x2B.
            if (args.data == null)
                Log("Status: " + args.status.ToString("X2"));
            else if (args.data[1] == 0xFF)
                Log("Status: " + args.status.ToString("X2") + (args.status == 0 ? " success" : " fail"));
            else if (args.protocol == 0x11 || args.protocol == 0x20)
                Log("Tag " + Utility.TagID(args.data) + ", meter " + Utility.TagMeter(args.data));
            else if (args.cmd == 0x20)
                Log("FW version: " + Utility.FWVersionString(args.data));
            else if (args.cmd == 0x21)
                Log("Temperature: " + Utility.TemperatureString(args.data));
            else if (args.cmd == 0x2B)
                Log("Reader status: abnormal flag " + args.data[3] + ", abnormal type " + args.data[4]);
            else
                Log("Reply: " + Utility.ToHexString(args.data));
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            reader.Stop();
        }

        private void buttonFWVersion_Click(object sender, EventArgs e)
        {
            reader.FWVersion();
        }

        private void buttonReaderStatus_Click(object sender, EventArgs e)
        {
            reader.ReaderStatus();
        }

        private void buttonTemperature_Click(object sender, EventArgs e)
        {
            reader.Temperature();
        }

        private void buttonSoftReset_Click(object sender, EventArgs e)
        {
            reader.SoftReset();
        }

        private void buttonRFOn_Click(object sender, EventArgs e)
        {
            reader.RFPowerOnOff(true);
        }

        private void buttonRFOff_Click(object sender, EventArgs e)
        {
            reader.RFPowerOnOff(false);
        }

        private void buttonRestartHopping_Click(object sender, EventArgs e)
        {
            reader.RestartFrequencyHopping();
        }

        private void buttonStopHopping_Click(object sender, EventArgs e)
        {
            reader.StopFrequencyHopping();
        }

        private void buttonNextFrequency_Click(object sender, EventArgs e)
        {
            reader.ChangeToNextFrequency();
        }

        private void buttonPowerLevel_Click(object sender, EventArgs e)
        {
            // The decimal casts cannot overflow: the designer limits power to 0–27 and repeat rate
            // to 1–12.
            reader.RFPowerLevelControl((int)numericUpDownPowerLevel.Value);
        }

        private void buttonRepeatRate_Click(object sender, EventArgs e)
        {
            reader.LRReadRepeatRate((byte)numericUpDownRepeatRate.Value);
        }

        private void buttonISOGarage_Click(object sender, EventArgs e)
        {
            reader.Protocol = 0x11;    //ParseResponse's garage mode needs the ISO protocol
            reader.ISOGarageID();
        }

        private void buttonG2Portal_Click(object sender, EventArgs e)
        {
            // The designer limits time-out to 0–63, repeat to 0–32 and try time to the default
            // 0–100.
            reader.G2PortalIDs((int)numericUpDownTimeOut.Value, (int)numericUpDownRepeat.Value);
        }

        private void buttonG2Garage_Click(object sender, EventArgs e)
        {
            reader.G2GarageID((int)numericUpDownTryTime.Value);
        }

        /// <summary>
        /// Also handles the ISO radio button's CheckedChanged; choosing G2 unchecks ISO, so both
        /// choices land here, mapping ISO to 0x11 and G2 to 0x20.
        /// </summary>
        private void checkBoxAutoRead_CheckedChanged(object sender, EventArgs e)
        {
            reader.Protocol = (byte)(radioButtonISO.Checked ? 0x11 : 0x20);
            reader.AutoRead = checkBoxAutoRead.Checked;
        }
    }
}
