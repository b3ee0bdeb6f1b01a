// Stand-ins for the bench's pressure controller, multimeter and CC08C channel box (not the real
// devices): each keeps its own state and answers the commands the program's drivers send, in
// the format those drivers parse.
using System;
using System.Collections.Generic;

namespace Bench
{
    /// <summary>
    /// Pressure controller. The pressure follows the setpoint at once; venting sets it to 0.
    /// Numbers are taken as kPa whatever unit is named.
    /// </summary>
    class Controller
    {
        private int mModel;
        private double mSetpoint;
        private string mChannel = "A";

        public Controller(int model)
        {
            mModel = model;
        }

        public double Pressure
        {
            get { return mSetpoint; }
        }

        public int Take(byte[] buf, int len, List<byte> reply)
        {
            return Program.TakeLine(buf, len, reply, Answer);
        }

        private static string F(double v)
        {
            return v.ToString("F5", Program.Inv);
        }

        private string Answer(string line)
        {
            string u = line.ToUpperInvariant();
            switch (mModel)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    // CPC family and POC8: replies start with one byte the driver skips.
                    if (u == "?")
                    {
                        return " " + F(Pressure) + "\r\n";
                    }
                    if (u == "SETPT?")
                    {
                        return " " + F(mSetpoint) + "\r\n";
                    }
                    if (u.StartsWith("SETPT "))
                    {
                        mSetpoint = Program.Arg(line);
                    }
                    else if (u == "MODE VENT")
                    {
                        mSetpoint = 0;
                    }
                    else if (u == "LEAK_PASS?" && mModel != 3)
                    {
                        // The bench holds pressure, so a leak test always passes.
                        return " YES\r\n";
                    }
                    else if (u == "CHAN?" && mModel == 2)
                    {
                        return " " + mChannel + "\r\n";
                    }
                    else if (u.StartsWith("CHAN ") && mModel == 2)
                    {
                        mChannel = line.Substring(5).Trim();
                    }
                    return null;
                case 4:
                    // ConST82X
                    if (u == "PRESSURE?")
                    {
                        return F(mSetpoint) + ",kPa\r\n";
                    }
                    if (u == "MEASURE:PRESSURE1?")
                    {
                        return F(Pressure) + ",kPa\r\n";
                    }
                    if (u.StartsWith("PRESSURE "))
                    {
                        mSetpoint = Program.Arg(line);
                    }
                    else if (u == "OUTPUT:MODE VENT")
                    {
                        mSetpoint = 0;
                    }
                    return null;
                case 6:
                    // ConST860
                    if (u == "PRESSURE:TARGET?")
                    {
                        return F(mSetpoint) + ",kPa\r\n";
                    }
                    if (u == "PRESSURE?")
                    {
                        return F(Pressure) + ",kPa\r\n";
                    }
                    if (u.StartsWith("PRESSURE:TARGET "))
                    {
                        mSetpoint = Program.Arg(line);
                    }
                    else if (u == "PRESSURE:MODULE:CONTROL VENT")
                    {
                        mSetpoint = 0;
                    }
                    return null;
                default:
                    // PACE5000: replies name the query, the driver takes the word after the space.
                    if (u == ":SOUR:PRES?")
                    {
                        return ":SOUR:PRES " + F(mSetpoint) + "\r\n";
                    }
                    if (u == ":SENS?")
                    {
                        return ":SENS:PRES " + F(Pressure) + "\r\n";
                    }
                    if (u.StartsWith(":SOUR:PRES "))
                    {
                        mSetpoint = Program.Arg(line);
                    }
                    else if (u == ":SOUR:VENT 1")
                    {
                        mSetpoint = 0;
                    }
                    return null;
            }
        }
    }

    /// <summary>
    /// Multimeter measuring the loop current of the transmitter on the selected channel. Each
    /// model's reading has one fixed length, because the drivers parse a buffer they never clear.
    /// </summary>
    class Meter
    {
        private int mModel;
        private HartLine mLine;
        private string mFunction = "DCV";

        public Meter(int model, HartLine line)
        {
            mModel = model;
            mLine = line;
        }

        public int Take(byte[] buf, int len, List<byte> reply)
        {
            return Program.TakeLine(buf, len, reply, Answer);
        }

        /// <summary>
        /// Amperes in scientific notation with a sign, e.g. +1.200000E-02 for 12 mA.
        /// </summary>
        private static string Sci(double amps, int digits, string e)
        {
            string m = "0." + new string('0', digits);
            return amps.ToString("+" + m + e + "+00;-" + m + e + "+00", Program.Inv);
        }

        private string Answer(string line)
        {
            string u = line.ToUpperInvariant();
            double mA = mLine.LoopCurrent();
            double a = mA / 1000;

            if (u.StartsWith("CONF") && u.Contains("CURR") || u.StartsWith(":FUNCTION:CURRENT:DC") || u == "ADC")
            {
                mFunction = "DCI";
            }
            switch (mModel)
            {
                case 0:
                    // 8808A: every command is acknowledged with the prompt.
                    if (u == "VAL1?")
                    {
                        return mA.ToString("+00.0000;-00.0000", Program.Inv) + "E-3 ADC\r\n";
                    }
                    return "=>\r\n";
                case 1:
                    // DM3058 ends its replies with '\n' only.
                    if (u == ":FUNCTION?")
                    {
                        return mFunction + "\n";
                    }
                    if (u == ":MEAS:CURR:DC?")
                    {
                        mFunction = "DCI";
                        return Sci(a, 6, "e") + "\n";
                    }
                    return null;
                case 2:
                    // 34401A
                    return u == "READ?" ? Sci(a, 8, "E") + "\r\n" : null;
                case 3:
                    // VC8246B: reading in mA at a fixed position; other commands get OK.
                    if (u == "#*RD?")
                    {
                        return "#*RD " + mA.ToString("0.000", Program.Inv).PadLeft(6) + "\r\n";
                    }
                    return u.StartsWith("#*") ? "OK\r\n" : null;
                case 4:
                    // 34970A: channel, then the reading.
                    return u == "READ?" ? "101," + Sci(a, 8, "E") + "\r\n" : null;
                case 5:
                    // VC8155: reading in mA.
                    if (u == "CONF?")
                    {
                        return mFunction + "\r\n";
                    }
                    return u == "READ?" ? mA.ToString("+00.0000;-00.0000", Program.Inv) + "\r\n" : null;
                case 6:
                    // VC8265
                    return u == "READ?" || u.StartsWith("MEAS:CURR?") ? Sci(a, 6, "E") + "\r\n" : null;
                default:
                    // VC8165
                    return u == "READ?" ? Sci(a, 6, "E") + "\r\n" : null;
            }
        }
    }

    /// <summary>
    /// CC08C channel box: Modbus RTU slave 1 with 64 coils (0..31 channels, 32..35 valve,
    /// 36..39 alarm lamps and beeper). Write multiple coils (0x0F) is the one function it has.
    /// </summary>
    class Box
    {
        public bool[] Coils = new bool[64];

        /// <summary>
        /// The one channel coil that is on, or -1 when none or several are.
        /// </summary>
        public int Channel()
        {
            int ch = -1;
            for (int i = 0; i < 32; i++)
            {
                if (Coils[i])
                {
                    if (ch >= 0)
                    {
                        return -1;
                    }
                    ch = i;
                }
            }
            return ch;
        }

        public int Take(byte[] b, int len, List<byte> reply)
        {
            if (len < 8)
            {
                return 0;
            }
            int n = 9 + b[6];
            if (len < n)
            {
                return 0;
            }
            if (Crc(b, n - 2) != (b[n - 2] | b[n - 1] << 8))
            {
                return 1;   // not a frame start: slide on
            }
            if (b[0] != 1)
            {
                return n;
            }
            int start = b[2] << 8 | b[3];
            int qty = b[4] << 8 | b[5];
            for (int i = 0; i < qty; i++)
            {
                Coils[start + i] = (b[7 + i / 8] & (1 << (i % 8))) != 0;
            }
            for (int i = 0; i < 6; i++)
            {
                reply.Add(b[i]);
            }
            int crc = Crc(reply.ToArray(), reply.Count);
            reply.Add((byte)crc);
            reply.Add((byte)(crc >> 8));
            return n;
        }

        private static int Crc(byte[] b, int n)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < n; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            return crc;
        }
    }
}
