// Stand-in for the HART pressure transmitters behind the channel box (not the real devices):
// the HART line answers for the transmitter on the selected channel, and each transmitter keeps
// its address, unit, range, texts, fixed-current mode and trims, from which its pressure reading
// and loop current are computed.
using System;
using System.Collections.Generic;
using System.Text;

namespace Bench
{
    /// <summary>
    /// The HART modem line: frames with two or more FF preambles and delimiter 02 (short address,
    /// command 0 to polling address 0 only) or 82 (5-byte long address); answers are long frames
    /// (delimiter 86) from the transmitter on the selected channel.
    /// </summary>
    class HartLine
    {
        public Transmitter[] Devices;
        private Box mBox;
        private Controller mCtrl;

        public HartLine(Box box, Controller ctrl, int count)
        {
            mBox = box;
            mCtrl = ctrl;
            Devices = new Transmitter[count];
            for (int i = 0; i < count; i++)
            {
                Devices[i] = new Transmitter(i);
            }
        }

        public Transmitter Selected()
        {
            int ch = mBox.Channel();
            return ch >= 0 && ch < Devices.Length ? Devices[ch] : null;
        }

        /// <summary>
        /// Loop current in mA; 0 when no transmitter is in the loop.
        /// </summary>
        public double LoopCurrent()
        {
            Transmitter t = Selected();
            return t == null ? 0 : t.Current(mCtrl.Pressure);
        }

        public int Take(byte[] b, int len, List<byte> reply)
        {
            int i = 0;
            while (i < len && b[i] == 0xFF)
            {
                i++;
            }
            if (i == len)
            {
                return 0;
            }
            if (i < 2 || (b[i] != 0x02 && b[i] != 0x82))
            {
                return i + 1;
            }
            int h = i + (b[i] == 0x82 ? 6 : 2);   // command byte
            if (len < h + 2 || len < h + 3 + b[h + 1])
            {
                return 0;
            }
            int end = h + 2 + b[h + 1];           // checksum byte
            byte chk = 0;
            for (int k = i; k < end; k++)
            {
                chk ^= b[k];
            }
            Transmitter t = Selected();
            if (chk != b[end] || t == null)
            {
                return end + 1;
            }
            if (b[i] == 0x82 ? !t.Matches(b, i + 1) : (b[i + 1] & 0x3F) != 0 || b[h] != 0)
            {
                return end + 1;
            }

            byte[] data = new byte[b[h + 1]];
            Array.Copy(b, h + 2, data, 0, data.Length);
            List<byte> d = new List<byte>();
            byte code = t.Answer(b[h], data, mCtrl.Pressure, d);

            for (int k = 0; k < 5; k++)
            {
                reply.Add(0xFF);
            }
            reply.Add(0x86);
            reply.Add((byte)((b[i + 1] & 0x80) | (t.Mfr & 0x3F)));   // master bit as asked
            reply.AddRange(t.AddressTail());
            reply.Add(b[h]);
            reply.Add((byte)(d.Count + 2));
            reply.Add(code);
            reply.Add(t.Status());
            reply.AddRange(d);
            chk = 0;
            for (int k = 5; k < reply.Count; k++)
            {
                chk ^= reply[k];
            }
            reply.Add(chk);
            return end + 1;
        }
    }

    class Transmitter
    {
        public const byte OWN_BRAND = 248;
        public const byte OTHER_BRAND = 0x11;
        public const byte UNIT_KPA = 12;

        public byte Mfr;
        public double Fault;            // mA added to the loop outside fixed-current mode
        private byte mType;
        private int mId;
        private byte mUnit = UNIT_KPA;
        private double mUrv = 100;      // range, kPa
        private double mLrv = 0;
        private double mGain;           // PV (kPa) = gain * pressure + offset
        private double mOffset;
        private double mPivotP;         // last zero/lower trim point, about which the upper
        private double mPivotPv;        // trim turns the gain
        private double mErr4;           // output error in mA at 4 and 20 mA
        private double mErr20;
        private double mFixed;          // fixed current in mA, 0 = follows the pressure
        private int mChanges;           // configuration change counter
        private string mBoardSn;
        private string mSensorSn;

        public Transmitter(int ch)
        {
            bool own = ch % 2 == 0;
            Mfr = own ? OWN_BRAND : OTHER_BRAND;
            mType = own ? (byte)0x51 : (byte)0x06;
            mId = 0x2A0000 + ch + 1;
            // Small factory errors, different per channel, well inside the test tolerance.
            mGain = 1 + 0.0001 * (ch % 3);
            mErr4 = 0.002 * (ch % 2 == 0 ? 1 : -1);
            mErr20 = -0.002;
            mBoardSn = "BRD" + (240100001 + ch).ToString("D9");
            mSensorSn = "SNS" + (240200001 + ch).ToString("D9");
        }

        public byte[] AddressTail()
        {
            return new byte[] { mType, (byte)(mId >> 16), (byte)(mId >> 8), (byte)mId };
        }

        public bool Matches(byte[] b, int off)
        {
            byte[] tail = AddressTail();
            return (b[off] & 0x3F) == (Mfr & 0x3F) && b[off + 1] == tail[0] && b[off + 2] == tail[1]
                && b[off + 3] == tail[2] && b[off + 4] == tail[3];
        }

        /// <summary>
        /// Device status byte: 0x08 while the output is fixed.
        /// </summary>
        public byte Status()
        {
            return (byte)(mFixed != 0 ? 0x08 : 0);
        }

        /// <summary>
        /// kPa per unit, for the HART unit codes the program knows; 0 for others.
        /// </summary>
        public static double Factor(byte unit)
        {
            switch (unit)
            {
                case 1: return 0.249082052;
                case 2: return 3.3863786981;
                case 3: return 2.988984624;
                case 4: return 0.00980665;
                case 5: return 0.1333219921;
                case 6: return 6.894757;
                case 7: return 100;
                case 8: return 0.1;
                case 9: return 0.0980665;
                case 10: return 98.0665;
                case 11: return 0.001;
                case 12: return 1;
                case 13: return 0.13332199;
                case 14: return 101.3249966;
                case 237: return 1000;
                case 240: return 9.80665;
                case 241: return 133.3219921;
            }
            return 0;
        }

        private double PvKpa(double p)
        {
            return mGain * p + mOffset;
        }

        /// <summary>
        /// Loop current in mA at pressure p (kPa).
        /// </summary>
        public double Current(double p)
        {
            double i = mFixed;
            if (i == 0)
            {
                i = 4 + 16 * (PvKpa(p) - mLrv) / (mUrv - mLrv);
                i = Math.Max(3.8, Math.Min(20.8, i));
            }
            i += mErr4 + (mErr20 - mErr4) * (i - 4) / 16;
            return mFixed == 0 ? i + Fault : i;
        }

        private void UpperTrim(double v, double p)
        {
            if (Math.Abs(p - mPivotP) < 1e-6)
            {
                mOffset = v - mGain * p;
                return;
            }
            mGain = (v - mPivotPv) / (p - mPivotP);
            mOffset = mPivotPv - mGain * mPivotP;
        }

        private void LowerTrim(double v, double p)
        {
            mOffset = v - mGain * p;
            mPivotP = p;
            mPivotPv = v;
        }

        /// <summary>
        /// Carries out one command at pressure p (kPa); fills the answer data and returns the
        /// response code (0 done, 5 too few data bytes, 9/14 refused, 64 no such command).
        /// </summary>
        public byte Answer(byte cmd, byte[] q, double p, List<byte> d)
        {
            bool own = Mfr == OWN_BRAND;
            byte[] tail = AddressTail();
            int need = 0;
            switch (cmd)
            {
                case 35: need = 9; break;
                case 44: need = 1; break;
                case 18: need = 21; break;
                case 17: need = 24; break;
                case 40:
                case 45:
                case 46:
                case 151:
                case 152: need = 4; break;
                case 130: need = own ? 0 : 5; break;
                case 131: need = 5; break;
            }
            if (q.Length < need)
            {
                return 5;
            }

            switch (cmd)
            {
                case 0:
                    // HART 7 identity; bytes 17..18 hold the manufacturer code.
                    d.AddRange(new byte[] { 254, Mfr, mType, 5, 7, 1, 1, 0x08, 0, tail[1], tail[2], tail[3], 5, 1,
                        (byte)(mChanges >> 8), (byte)mChanges, 0, 0, Mfr, 0, Mfr, 1 });
                    return 0;
                case 1:
                    d.Add(mUnit);
                    PutFloat(d, PvKpa(p) / Factor(mUnit));
                    return 0;
                case 15:
                    d.AddRange(new byte[] { 0, 0, mUnit });
                    PutFloat(d, mUrv / Factor(mUnit));
                    PutFloat(d, mLrv / Factor(mUnit));
                    PutFloat(d, 0.5);
                    d.AddRange(new byte[] { 0, Mfr, 0 });
                    return 0;
                case 35:
                    double f = Factor(q[0]);
                    double urv = GetFloat(q, 1) * f;
                    double lrv = GetFloat(q, 5) * f;
                    if (f == 0)
                    {
                        return 2;
                    }
                    if (Math.Abs(urv - lrv) < 1e-6)
                    {
                        return 14;
                    }
                    mUrv = urv;
                    mLrv = lrv;
                    break;
                case 44:
                    if (Factor(q[0]) == 0)
                    {
                        return 2;
                    }
                    mUnit = q[0];
                    break;
                case 18:
                case 17:
                    break;
                case 40:
                    mFixed = GetFloat(q, 0);
                    d.AddRange(q);
                    return 0;
                case 45:
                case 46:
                    if (mFixed == 0)
                    {
                        return 9;
                    }
                    // The multimeter read q at the fixed current: shift the output by the
                    // difference.
                    double err = GetFloat(q, 0) - mFixed;
                    if (cmd == 45)
                    {
                        mErr4 -= err;
                    }
                    else
                    {
                        mErr20 -= err;
                    }
                    break;
                case 43:
                    LowerTrim(0, p);
                    break;
                case 130:
                    if (own)
                    {
                        d.AddRange(new byte[28]);
                        d.AddRange(Encoding.ASCII.GetBytes(mBoardSn));
                        d.AddRange(Encoding.ASCII.GetBytes(mSensorSn));
                        return 0;
                    }
                    UpperTrim(GetFloat(q, 1) * Factor(q[0]), p);
                    break;
                case 131:
                    if (own)
                    {
                        return 64;
                    }
                    LowerTrim(GetFloat(q, 1) * Factor(q[0]), p);
                    break;
                case 151:
                case 152:
                    if (!own)
                    {
                        return 64;
                    }
                    if (cmd == 151)
                    {
                        UpperTrim(GetFloat(q, 0) * Factor(mUnit), p);
                    }
                    else
                    {
                        LowerTrim(GetFloat(q, 0) * Factor(mUnit), p);
                    }
                    break;
                default:
                    return 64;
            }
            // Write commands answer with the data they were given.
            mChanges++;
            d.AddRange(q);
            return 0;
        }

        private static void PutFloat(List<byte> d, double v)
        {
            byte[] t = BitConverter.GetBytes((float)v);
            d.AddRange(new byte[] { t[3], t[2], t[1], t[0] });
        }

        private static float GetFloat(byte[] b, int off)
        {
            return BitConverter.ToSingle(new byte[] { b[off + 3], b[off + 2], b[off + 1], b[off] }, 0);
        }
    }
}
