/*
 * Carries one reply from LRReader.ParseResponse to LRResponse handlers: either a whole packet with
 * its command and protocol bytes, or null data with only a status for a lone 0x00 or 0xFF byte.
 */
using System;

namespace DraneRio
{
    public class TagEventArgs : EventArgs
    {
        private byte[] _data;
        private byte _cmd;
        private byte _protocol;
        private byte _status;

        public TagEventArgs() { }

        public TagEventArgs(byte[] data, byte cmd, byte protocol, byte status)
        {
            this._data = data;
            this._cmd = cmd;
            this._protocol = protocol;
            this._status = status;
        }

        public byte[] data
        {
            get { return _data; }
        }

        public byte cmd
        {
            get { return _cmd; }
        }

        public byte protocol
        {
            get { return _protocol; }
        }

        public byte status
        {
            get { return _status; }
            // Settable so the parser can overwrite status with packet byte 3 after construction
            // when the packet's address byte is 0xFF.
            set
            {
                _status = value;
            }
        }
    }
}
