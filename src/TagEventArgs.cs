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

        public TagEventArgs(byte[] d, byte c, byte p, byte s)
        {
            this._data = d;
            this._cmd = c;
            this._protocol = p;
            this._status = s;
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
            set
            {
                _status = value;
            }
        }
    }
}
