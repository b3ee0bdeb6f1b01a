/*
 * Wraps a SerialPort supplied by the caller. The constructor sets the framing and a 20 ms read
 * timeout, and works out mByteDelay, the time one byte takes on the line. Open, Close and the
 * port-name methods swallow errors and report state through IsOpen. The byte Send clears both
 * buffers and holds RTS high for the whole transmit time. The Receive overloads read whatever
 * arrives until the timeout.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace FenvoVel
{
    /// <summary>
    /// 文件名：uart.cs
    /// 文件功能描述：uart关联
    /// 串口通信
    /// </summary>

    //串口功能
    public class Uart
    {
        /// <summary>
        /// Milliseconds per byte, never less than 5. At 9600 baud 8N1 it counts 1 start, 8 data and
        /// 1 stop bit, 10 bits or about 1.04 ms, which is raised to 5. The StopBits enum value is
        /// added as the stop-bit count.
        /// </summary>
        public float mByteDelay;

        public SerialPort mSerialPort;

        public Uart(SerialPort serialPort, int baudRate = 9600, int dataBits = 8, Parity parity = Parity.None, StopBits stopBits = StopBits.One)
        {
            int bitNum = 1;

            mSerialPort = serialPort;

            mSerialPort.BaudRate = baudRate;
            mSerialPort.DataBits = dataBits;
            mSerialPort.Parity = parity;
            mSerialPort.StopBits = stopBits;
            mSerialPort.RtsEnable = false;
            mSerialPort.DtrEnable = false;

            mSerialPort.Handshake = Handshake.None;

            // Read throws after 20 ms without data. The Receive methods catch that and treat it as
            // the end of input.
            mSerialPort.ReadTimeout = 20;

            //计算每个字节发送的时间
            bitNum += mSerialPort.DataBits + (int)mSerialPort.StopBits;
            if (mSerialPort.Parity != Parity.None)
            {
                bitNum++;
            }
            mByteDelay = (float)(bitNum * 1000.0 / mSerialPort.BaudRate);

            if (mByteDelay < 5)
            {
                mByteDelay = 5;
            }
        }

        /// <summary>
        /// A value that is not an integer is ignored. Otherwise mByteDelay is recomputed as in the
        /// constructor.
        /// </summary>
        public void SetBaudRate(string baudRate)
        {
            int bitNum = 1;
            int iBaudRate;
            if (!int.TryParse(baudRate, out iBaudRate))
            {
                return;
            }

            mSerialPort.BaudRate = iBaudRate;

            //计算每个字节发送的时间
            bitNum += mSerialPort.DataBits + (int)mSerialPort.StopBits;
            if (mSerialPort.Parity != Parity.None)
            {
                bitNum++;
            }
            mByteDelay = (float)(bitNum * 1000.0 / mSerialPort.BaudRate);

            if (mByteDelay < 5)
            {
                mByteDelay = 5;
            }
        }


        //刷新串口列表
        public void Refresh(ComboBox comNo)
        {
            // Lists the system's port names and selects the first one, if any.
            string[] portList = SerialPort.GetPortNames();

            comNo.Items.Clear();
            foreach (String s in portList)
            {
                comNo.Items.Add(s);
            }
            if (comNo.Items.Count > 0)
            {
                comNo.SelectedIndex = 0;
            }
        }

        //默认打开串口，是否打开成功请  调用  IsOpen（）
        public bool Open()
        {
            if (mSerialPort.IsOpen == false)
            {
                try
                {
                    mSerialPort.Open();
                }
                catch
                {
                    //清除可能生成的错误。
                }
            }
            return mSerialPort.IsOpen;
        }

        //传入串口名打开串口, 是否打开成功请  调用  IsOpen
        public bool Open(string portName)
        {
            // An empty name fails at once, and the same port already open counts as success. Any
            // other name closes the current port before switching, and a failed open shows only in
            // the return value.
            if (portName.Length == 0)
            {
                return false;
            }
            else if (mSerialPort.IsOpen == true && mSerialPort.PortName.Equals(portName)) //当串口已经打开
            {
                return true;        //直接返回串口可用
            }
            else
            {
                if (mSerialPort.IsOpen == true)
                {
                    try
                    {
                        mSerialPort.Close();
                    }
                    catch
                    {
                    }

                }
                mSerialPort.PortName = portName;
                try
                {
                    mSerialPort.Open();
                }
                catch
                {
                    //清除可能生成的错误。
                }

                return mSerialPort.IsOpen;
            }
        }

        //关闭串口
        public void Close()
        {
            if (mSerialPort.IsOpen == true)
            {
                try
                {
                    mSerialPort.Close();
                }
                catch
                {
                    //	清除可能生成的错误。
                }
            }
        }

        public bool IsOpen()
        {
            return mSerialPort.IsOpen;
        }

        //设置串口
        public void SetPortName(string portName)
        {
            // The name changes only while the port is closed, since SerialPort refuses a new name
            // on an open port. Empty names are ignored.
            if (mSerialPort.IsOpen == false && portName != "")
            {
                mSerialPort.PortName = portName;
            }
        }

        //得到串口号
        public string GetPortName()
        {
            return mSerialPort.PortName;
        }

        //接收数据
        public int Receive(byte[] recvBuf, int bufOffset, int bufLen)
        {
            int recvLen = 0;

            try
            {
                // bufLen is the buffer end, so one read fills at most bufLen - bufOffset bytes. A
                // timeout or error gives 0.
                recvLen = mSerialPort.Read(recvBuf, bufOffset, bufLen - bufOffset);
            }
            catch
            {
            }

            return recvLen;
        }
        public int Receive(byte[] recvBuf, int bufLen)
        {
            int recvLen = 0;
            int len = 0;

            // Keeps reading until a read returns nothing, the buffer is full or the port closes,
            // so a reply ends at the first 20 ms gap.
            do
            {
                len = 0;

                try
                {
                    len = mSerialPort.Read(recvBuf, recvLen, bufLen - recvLen);
                }
                catch
                {

                }

                if (len > 0)
                {
                    recvLen += len;
                }
            }
            while (len > 0 && recvLen < bufLen && mSerialPort.IsOpen);

            return recvLen;
        }

        //发送数据
        public void Send(byte[] data, int dataLen)
        {
            // The wait is the byte time times the byte count, less the time Write took. For 10
            // bytes at 5 ms that is 50 ms; if Write took 12 ms, the thread sleeps 38 ms before RTS
            // drops. Discarding the buffers first keeps stale bytes out of the reply.
            int delayMs = (int)Math.Ceiling(mByteDelay * dataLen);
            try
            {
                if (mSerialPort.IsOpen)
                {
                    mSerialPort.DiscardOutBuffer();
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.RtsEnable = true;

                    double msStart = Common.GetTimeStampMilliSeconds();
                    mSerialPort.Write(data, 0, dataLen);
                    double msSpan = Common.GetTimeStampMilliSeconds() - msStart;
                    delayMs -= (int)msSpan;

                    if (delayMs > 0)
                    {
                        System.Threading.Thread.Sleep(delayMs);
                    }

                    mSerialPort.RtsEnable = false;
                }
            }
            catch
            {
                //清除可能生成的错误。
            }
        }

        //发送数据
        public void Send(string data)
        {
            // Unlike the byte overload, this sends without RTS control or any wait.
            try
            {
                if (mSerialPort.IsOpen)
                {
                    mSerialPort.DiscardOutBuffer();
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.Write(data);
                }
            }
            catch
            {
                //清除可能生成的错误。
            }
        }
    }
}
