namespace DraneRio
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.labelBaud = new System.Windows.Forms.Label();
            this.comboBoxBaud = new System.Windows.Forms.ComboBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.groupBoxCommands = new System.Windows.Forms.GroupBox();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonFWVersion = new System.Windows.Forms.Button();
            this.buttonReaderStatus = new System.Windows.Forms.Button();
            this.buttonTemperature = new System.Windows.Forms.Button();
            this.buttonSoftReset = new System.Windows.Forms.Button();
            this.buttonRFOn = new System.Windows.Forms.Button();
            this.buttonRFOff = new System.Windows.Forms.Button();
            this.buttonRestartHopping = new System.Windows.Forms.Button();
            this.buttonStopHopping = new System.Windows.Forms.Button();
            this.buttonNextFrequency = new System.Windows.Forms.Button();
            this.numericUpDownPowerLevel = new System.Windows.Forms.NumericUpDown();
            this.buttonPowerLevel = new System.Windows.Forms.Button();
            this.numericUpDownRepeatRate = new System.Windows.Forms.NumericUpDown();
            this.buttonRepeatRate = new System.Windows.Forms.Button();
            this.buttonISOGarage = new System.Windows.Forms.Button();
            this.labelTimeOut = new System.Windows.Forms.Label();
            this.numericUpDownTimeOut = new System.Windows.Forms.NumericUpDown();
            this.labelRepeat = new System.Windows.Forms.Label();
            this.numericUpDownRepeat = new System.Windows.Forms.NumericUpDown();
            this.buttonG2Portal = new System.Windows.Forms.Button();
            this.labelTryTime = new System.Windows.Forms.Label();
            this.numericUpDownTryTime = new System.Windows.Forms.NumericUpDown();
            this.buttonG2Garage = new System.Windows.Forms.Button();
            this.checkBoxAutoRead = new System.Windows.Forms.CheckBox();
            this.radioButtonISO = new System.Windows.Forms.RadioButton();
            this.radioButtonG2 = new System.Windows.Forms.RadioButton();
            this.listBoxLog = new System.Windows.Forms.ListBox();
            this.groupBoxCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = global::DraneRio.Properties.Resources.GARLEREN_Logo_16dpi;
            this.pictureBoxLogo.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(160, 48);
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(190, 15);
            this.labelPort.Name = "labelPort";
            this.labelPort.Text = "Port";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.Location = new System.Drawing.Point(250, 12);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(200, 21);
            // 
            // labelBaud
            // 
            this.labelBaud.AutoSize = true;
            this.labelBaud.Location = new System.Drawing.Point(190, 42);
            this.labelBaud.Name = "labelBaud";
            this.labelBaud.Text = "Baud rate";
            // 
            // comboBoxBaud
            // 
            this.comboBoxBaud.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBoxBaud.Location = new System.Drawing.Point(250, 39);
            this.comboBoxBaud.Name = "comboBoxBaud";
            this.comboBoxBaud.Size = new System.Drawing.Size(200, 21);
            this.comboBoxBaud.Text = "9600";
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(466, 10);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(100, 23);
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.Enabled = false;
            this.buttonDisconnect.Location = new System.Drawing.Point(466, 37);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(100, 23);
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            // 
            // groupBoxCommands
            // 
            this.groupBoxCommands.Controls.Add(this.buttonStop);
            this.groupBoxCommands.Controls.Add(this.buttonFWVersion);
            this.groupBoxCommands.Controls.Add(this.buttonReaderStatus);
            this.groupBoxCommands.Controls.Add(this.buttonTemperature);
            this.groupBoxCommands.Controls.Add(this.buttonSoftReset);
            this.groupBoxCommands.Controls.Add(this.buttonRFOn);
            this.groupBoxCommands.Controls.Add(this.buttonRFOff);
            this.groupBoxCommands.Controls.Add(this.buttonRestartHopping);
            this.groupBoxCommands.Controls.Add(this.buttonStopHopping);
            this.groupBoxCommands.Controls.Add(this.buttonNextFrequency);
            this.groupBoxCommands.Controls.Add(this.numericUpDownPowerLevel);
            this.groupBoxCommands.Controls.Add(this.buttonPowerLevel);
            this.groupBoxCommands.Controls.Add(this.numericUpDownRepeatRate);
            this.groupBoxCommands.Controls.Add(this.buttonRepeatRate);
            this.groupBoxCommands.Controls.Add(this.buttonISOGarage);
            this.groupBoxCommands.Controls.Add(this.labelTimeOut);
            this.groupBoxCommands.Controls.Add(this.numericUpDownTimeOut);
            this.groupBoxCommands.Controls.Add(this.labelRepeat);
            this.groupBoxCommands.Controls.Add(this.numericUpDownRepeat);
            this.groupBoxCommands.Controls.Add(this.buttonG2Portal);
            this.groupBoxCommands.Controls.Add(this.labelTryTime);
            this.groupBoxCommands.Controls.Add(this.numericUpDownTryTime);
            this.groupBoxCommands.Controls.Add(this.buttonG2Garage);
            this.groupBoxCommands.Controls.Add(this.checkBoxAutoRead);
            this.groupBoxCommands.Controls.Add(this.radioButtonISO);
            this.groupBoxCommands.Controls.Add(this.radioButtonG2);
            this.groupBoxCommands.Enabled = false;
            this.groupBoxCommands.Location = new System.Drawing.Point(12, 70);
            this.groupBoxCommands.Name = "groupBoxCommands";
            this.groupBoxCommands.Size = new System.Drawing.Size(554, 170);
            this.groupBoxCommands.Text = "Commands";
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(6, 19);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(100, 23);
            this.buttonStop.Text = "Stop";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonFWVersion
            // 
            this.buttonFWVersion.Location = new System.Drawing.Point(112, 19);
            this.buttonFWVersion.Name = "buttonFWVersion";
            this.buttonFWVersion.Size = new System.Drawing.Size(100, 23);
            this.buttonFWVersion.Text = "FW Version";
            this.buttonFWVersion.Click += new System.EventHandler(this.buttonFWVersion_Click);
            // 
            // buttonReaderStatus
            // 
            this.buttonReaderStatus.Location = new System.Drawing.Point(218, 19);
            this.buttonReaderStatus.Name = "buttonReaderStatus";
            this.buttonReaderStatus.Size = new System.Drawing.Size(100, 23);
            this.buttonReaderStatus.Text = "Reader Status";
            this.buttonReaderStatus.Click += new System.EventHandler(this.buttonReaderStatus_Click);
            // 
            // buttonTemperature
            // 
            this.buttonTemperature.Location = new System.Drawing.Point(324, 19);
            this.buttonTemperature.Name = "buttonTemperature";
            this.buttonTemperature.Size = new System.Drawing.Size(100, 23);
            this.buttonTemperature.Text = "Temperature";
            this.buttonTemperature.Click += new System.EventHandler(this.buttonTemperature_Click);
            // 
            // buttonSoftReset
            // 
            this.buttonSoftReset.Location = new System.Drawing.Point(430, 19);
            this.buttonSoftReset.Name = "buttonSoftReset";
            this.buttonSoftReset.Size = new System.Drawing.Size(100, 23);
            this.buttonSoftReset.Text = "Soft Reset";
            this.buttonSoftReset.Click += new System.EventHandler(this.buttonSoftReset_Click);
            // 
            // buttonRFOn
            // 
            this.buttonRFOn.Location = new System.Drawing.Point(6, 48);
            this.buttonRFOn.Name = "buttonRFOn";
            this.buttonRFOn.Size = new System.Drawing.Size(100, 23);
            this.buttonRFOn.Text = "RF On";
            this.buttonRFOn.Click += new System.EventHandler(this.buttonRFOn_Click);
            // 
            // buttonRFOff
            // 
            this.buttonRFOff.Location = new System.Drawing.Point(112, 48);
            this.buttonRFOff.Name = "buttonRFOff";
            this.buttonRFOff.Size = new System.Drawing.Size(100, 23);
            this.buttonRFOff.Text = "RF Off";
            this.buttonRFOff.Click += new System.EventHandler(this.buttonRFOff_Click);
            // 
            // buttonRestartHopping
            // 
            this.buttonRestartHopping.Location = new System.Drawing.Point(218, 48);
            this.buttonRestartHopping.Name = "buttonRestartHopping";
            this.buttonRestartHopping.Size = new System.Drawing.Size(100, 23);
            this.buttonRestartHopping.Text = "Restart Hopping";
            this.buttonRestartHopping.Click += new System.EventHandler(this.buttonRestartHopping_Click);
            // 
            // buttonStopHopping
            // 
            this.buttonStopHopping.Location = new System.Drawing.Point(324, 48);
            this.buttonStopHopping.Name = "buttonStopHopping";
            this.buttonStopHopping.Size = new System.Drawing.Size(100, 23);
            this.buttonStopHopping.Text = "Stop Hopping";
            this.buttonStopHopping.Click += new System.EventHandler(this.buttonStopHopping_Click);
            // 
            // buttonNextFrequency
            // 
            this.buttonNextFrequency.Location = new System.Drawing.Point(430, 48);
            this.buttonNextFrequency.Name = "buttonNextFrequency";
            this.buttonNextFrequency.Size = new System.Drawing.Size(100, 23);
            this.buttonNextFrequency.Text = "Next Frequency";
            this.buttonNextFrequency.Click += new System.EventHandler(this.buttonNextFrequency_Click);
            // 
            // numericUpDownPowerLevel
            // 
            this.numericUpDownPowerLevel.Location = new System.Drawing.Point(6, 80);
            this.numericUpDownPowerLevel.Maximum = new decimal(new int[] {
            27,
            0,
            0,
            0});
            this.numericUpDownPowerLevel.Name = "numericUpDownPowerLevel";
            this.numericUpDownPowerLevel.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownPowerLevel.Value = new decimal(new int[] {
            27,
            0,
            0,
            0});
            // 
            // buttonPowerLevel
            // 
            this.buttonPowerLevel.Location = new System.Drawing.Point(62, 77);
            this.buttonPowerLevel.Name = "buttonPowerLevel";
            this.buttonPowerLevel.Size = new System.Drawing.Size(110, 23);
            this.buttonPowerLevel.Text = "RF Power Level";
            this.buttonPowerLevel.Click += new System.EventHandler(this.buttonPowerLevel_Click);
            // 
            // numericUpDownRepeatRate
            // 
            this.numericUpDownRepeatRate.Location = new System.Drawing.Point(190, 80);
            this.numericUpDownRepeatRate.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numericUpDownRepeatRate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRepeatRate.Name = "numericUpDownRepeatRate";
            this.numericUpDownRepeatRate.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownRepeatRate.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // buttonRepeatRate
            // 
            this.buttonRepeatRate.Location = new System.Drawing.Point(246, 77);
            this.buttonRepeatRate.Name = "buttonRepeatRate";
            this.buttonRepeatRate.Size = new System.Drawing.Size(110, 23);
            this.buttonRepeatRate.Text = "Read Repeat Rate";
            this.buttonRepeatRate.Click += new System.EventHandler(this.buttonRepeatRate_Click);
            // 
            // buttonISOGarage
            // 
            this.buttonISOGarage.Location = new System.Drawing.Point(430, 77);
            this.buttonISOGarage.Name = "buttonISOGarage";
            this.buttonISOGarage.Size = new System.Drawing.Size(100, 23);
            this.buttonISOGarage.Text = "ISO Garage ID";
            this.buttonISOGarage.Click += new System.EventHandler(this.buttonISOGarage_Click);
            // 
            // labelTimeOut
            // 
            this.labelTimeOut.AutoSize = true;
            this.labelTimeOut.Location = new System.Drawing.Point(6, 111);
            this.labelTimeOut.Name = "labelTimeOut";
            this.labelTimeOut.Text = "Time-out";
            // 
            // numericUpDownTimeOut
            // 
            this.numericUpDownTimeOut.Location = new System.Drawing.Point(58, 109);
            this.numericUpDownTimeOut.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.numericUpDownTimeOut.Name = "numericUpDownTimeOut";
            this.numericUpDownTimeOut.Size = new System.Drawing.Size(44, 20);
            this.numericUpDownTimeOut.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelRepeat
            // 
            this.labelRepeat.AutoSize = true;
            this.labelRepeat.Location = new System.Drawing.Point(112, 111);
            this.labelRepeat.Name = "labelRepeat";
            this.labelRepeat.Text = "Repeat";
            // 
            // numericUpDownRepeat
            // 
            this.numericUpDownRepeat.Location = new System.Drawing.Point(160, 109);
            this.numericUpDownRepeat.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDownRepeat.Name = "numericUpDownRepeat";
            this.numericUpDownRepeat.Size = new System.Drawing.Size(44, 20);
            this.numericUpDownRepeat.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // buttonG2Portal
            // 
            this.buttonG2Portal.Location = new System.Drawing.Point(218, 106);
            this.buttonG2Portal.Name = "buttonG2Portal";
            this.buttonG2Portal.Size = new System.Drawing.Size(100, 23);
            this.buttonG2Portal.Text = "G2 Portal IDs";
            this.buttonG2Portal.Click += new System.EventHandler(this.buttonG2Portal_Click);
            // 
            // labelTryTime
            // 
            this.labelTryTime.AutoSize = true;
            this.labelTryTime.Location = new System.Drawing.Point(324, 111);
            this.labelTryTime.Name = "labelTryTime";
            this.labelTryTime.Text = "Try time";
            // 
            // numericUpDownTryTime
            // 
            this.numericUpDownTryTime.Location = new System.Drawing.Point(375, 109);
            this.numericUpDownTryTime.Name = "numericUpDownTryTime";
            this.numericUpDownTryTime.Size = new System.Drawing.Size(49, 20);
            this.numericUpDownTryTime.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // buttonG2Garage
            // 
            this.buttonG2Garage.Location = new System.Drawing.Point(430, 106);
            this.buttonG2Garage.Name = "buttonG2Garage";
            this.buttonG2Garage.Size = new System.Drawing.Size(100, 23);
            this.buttonG2Garage.Text = "G2 Garage ID";
            this.buttonG2Garage.Click += new System.EventHandler(this.buttonG2Garage_Click);
            // 
            // checkBoxAutoRead
            // 
            this.checkBoxAutoRead.AutoSize = true;
            this.checkBoxAutoRead.Location = new System.Drawing.Point(6, 141);
            this.checkBoxAutoRead.Name = "checkBoxAutoRead";
            this.checkBoxAutoRead.Text = "Auto read";
            this.checkBoxAutoRead.CheckedChanged += new System.EventHandler(this.checkBoxAutoRead_CheckedChanged);
            // 
            // radioButtonISO
            // 
            this.radioButtonISO.AutoSize = true;
            this.radioButtonISO.Checked = true;
            this.radioButtonISO.Location = new System.Drawing.Point(112, 141);
            this.radioButtonISO.Name = "radioButtonISO";
            this.radioButtonISO.Text = "ISO";
            this.radioButtonISO.CheckedChanged += new System.EventHandler(this.checkBoxAutoRead_CheckedChanged);
            // 
            // radioButtonG2
            // 
            this.radioButtonG2.AutoSize = true;
            this.radioButtonG2.Location = new System.Drawing.Point(170, 141);
            this.radioButtonG2.Name = "radioButtonG2";
            this.radioButtonG2.Text = "G2";
            // 
            // listBoxLog
            // 
            this.listBoxLog.Location = new System.Drawing.Point(12, 246);
            this.listBoxLog.Name = "listBoxLog";
            this.listBoxLog.Size = new System.Drawing.Size(554, 225);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 483);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.labelBaud);
            this.Controls.Add(this.comboBoxBaud);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.buttonDisconnect);
            this.Controls.Add(this.groupBoxCommands);
            this.Controls.Add(this.listBoxLog);
            this.Name = "Form1";
            this.Text = "RFID Reader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.groupBoxCommands.ResumeLayout(false);
            this.groupBoxCommands.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.ComboBox comboBoxPort;
        private System.Windows.Forms.Label labelBaud;
        private System.Windows.Forms.ComboBox comboBoxBaud;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonDisconnect;
        private System.Windows.Forms.GroupBox groupBoxCommands;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonFWVersion;
        private System.Windows.Forms.Button buttonReaderStatus;
        private System.Windows.Forms.Button buttonTemperature;
        private System.Windows.Forms.Button buttonSoftReset;
        private System.Windows.Forms.Button buttonRFOn;
        private System.Windows.Forms.Button buttonRFOff;
        private System.Windows.Forms.Button buttonRestartHopping;
        private System.Windows.Forms.Button buttonStopHopping;
        private System.Windows.Forms.Button buttonNextFrequency;
        private System.Windows.Forms.NumericUpDown numericUpDownPowerLevel;
        private System.Windows.Forms.Button buttonPowerLevel;
        private System.Windows.Forms.NumericUpDown numericUpDownRepeatRate;
        private System.Windows.Forms.Button buttonRepeatRate;
        private System.Windows.Forms.Button buttonISOGarage;
        private System.Windows.Forms.Label labelTimeOut;
        private System.Windows.Forms.NumericUpDown numericUpDownTimeOut;
        private System.Windows.Forms.Label labelRepeat;
        private System.Windows.Forms.NumericUpDown numericUpDownRepeat;
        private System.Windows.Forms.Button buttonG2Portal;
        private System.Windows.Forms.Label labelTryTime;
        private System.Windows.Forms.NumericUpDown numericUpDownTryTime;
        private System.Windows.Forms.Button buttonG2Garage;
        private System.Windows.Forms.CheckBox checkBoxAutoRead;
        private System.Windows.Forms.RadioButton radioButtonISO;
        private System.Windows.Forms.RadioButton radioButtonG2;
        private System.Windows.Forms.ListBox listBoxLog;
    }
}
