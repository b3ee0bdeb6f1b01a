// Stand-in for NModbus4 (the Modbus library): a Modbus RTU master over a SerialPort that writes
// multiple coils (function 0x0F), the one request the control box code sends.
using System;
using System.IO;
using System.IO.Ports;

namespace Modbus.IO
{
    /// <summary>
    /// The serial line of a master: how many times a failed request is sent again, and how long
    /// one read of the answer waits (the port's own ReadTimeout).
    /// </summary>
    public class ModbusTransport
    {
        private SerialPort mPort;

        public ModbusTransport(SerialPort port)
        {
            mPort = port;
            Retries = 3;
        }

        internal SerialPort Port
        {
            get { return mPort; }
        }

        public int Retries { get; set; }

        public int ReadTimeout
        {
            get { return mPort.ReadTimeout; }
            set { mPort.ReadTimeout = value; }
        }
    }
}

namespace Modbus.Device
{
    using Modbus.IO;

    public interface IModbusMaster
    {
        ModbusTransport Transport { get; }

        void WriteMultipleCoils(byte slaveAddress, ushort startAddress, bool[] data);
    }

    /// <summary>
    /// Modbus RTU master on a serial port.
    /// </summary>
    public class ModbusSerialMaster : IModbusMaster
    {
        private const byte WRITE_MULTIPLE_COILS = 0x0F;
        private const int WRITE_ANSWER_LEN = 8;

        private ModbusTransport mTransport;

        private ModbusSerialMaster(SerialPort port)
        {
            mTransport = new ModbusTransport(port);
        }

        public static ModbusSerialMaster CreateRtu(SerialPort serialPort)
        {
            if (serialPort == null)
            {
                throw new ArgumentNullException("serialPort");
            }
            return new ModbusSerialMaster(serialPort);
        }

        public ModbusTransport Transport
        {
            get { return mTransport; }
        }

        /// <summary>
        /// Writes data to the coils from startAddress on: request slave, 0x0F, start, quantity,
        /// byte count, coils packed 8 to a byte with the first coil in bit 0, CRC. The answer
        /// repeats slave, function, start and quantity. A request without a good answer is sent
        /// again Retries times; then an IOException is thrown.
        /// </summary>
        public void WriteMultipleCoils(byte slaveAddress, ushort startAddress, bool[] data)
        {
            if (data == null || data.Length == 0 || data.Length > 1968)
            {
                throw new ArgumentException("Coil count must be 1 to 1968.", "data");
            }

            int byteCount = (data.Length + 7) / 8;
            byte[] frame = new byte[7 + byteCount + 2];
            frame[0] = slaveAddress;
            frame[1] = WRITE_MULTIPLE_COILS;
            frame[2] = (byte)(startAddress >> 8);
            frame[3] = (byte)startAddress;
            frame[4] = (byte)(data.Length >> 8);
            frame[5] = (byte)data.Length;
            frame[6] = (byte)byteCount;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i])
                {
                    frame[7 + i / 8] |= (byte)(1 << (i % 8));
                }
            }
            AppendCrc(frame);

            SerialPort port = mTransport.Port;
            string error = "no answer";
            for (int attempt = 0; attempt <= mTransport.Retries; attempt++)
            {
                port.DiscardInBuffer();
                port.Write(frame, 0, frame.Length);

                byte[] answer = new byte[WRITE_ANSWER_LEN];
                try
                {
                    int count = 0;
                    while (count < answer.Length)
                    {
                        count += port.Read(answer, count, answer.Length - count);
                    }
                }
                catch (TimeoutException)
                {
                    error = "no answer within " + port.ReadTimeout + " ms";
                    continue;
                }

                if (!CheckCrc(answer))
                {
                    error = "answer with a bad CRC";
                }
                else if (!EchoMatches(answer, frame))
                {
                    error = "answer does not match the request";
                }
                else
                {
                    return;
                }
            }
            throw new IOException("Write multiple coils to slave " + slaveAddress + ": " + error);
        }

        /// <summary>
        /// Modbus CRC-16 (polynomial 0xA001 reflected, start 0xFFFF) of all but the last two
        /// bytes, written into them low byte first.
        /// </summary>
        private static void AppendCrc(byte[] frame)
        {
            ushort crc = Crc16(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
        }

        /// <summary>
        /// The answer repeats slave, function, start and quantity of the request.
        /// </summary>
        private static bool EchoMatches(byte[] answer, byte[] request)
        {
            for (int i = 0; i < 6; i++)
            {
                if (answer[i] != request[i])
                {
                    return false;
                }
            }
            return true;
        }

        private static bool CheckCrc(byte[] frame)
        {
            ushort crc = Crc16(frame, frame.Length - 2);
            return frame[frame.Length - 2] == (byte)crc && frame[frame.Length - 1] == (byte)(crc >> 8);
        }

        private static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 1) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    }
                    else
                    {
                        crc = (ushort)(crc >> 1);
                    }
                }
            }
            return crc;
        }
    }
}
