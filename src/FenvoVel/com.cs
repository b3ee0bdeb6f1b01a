/*
 * Serial-line helpers for three kinds of equipment: a HART field device, a Modbus RTU control box
 * and a family of pressure controllers. Hart builds a request into a shared static buffer and
 * sends it through a Uart. It then feeds the growing receive buffer into a byte-by-byte parser
 * until a frame with a valid checksum fills the shared HartFrame, and leaves the outcome in static
 * fields. CtrlBoard writes blocks of coils, opening and closing the port around each write.
 * PressureCtrl holds a one-count semaphore around each operation and hands it to a model-specific
 * driver chosen by an integer type. Debug flags in PubData make the command entry points of each
 * class report success without touching the port.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Net.Sockets;

namespace FenvoVel
{
    #region HART COM
    /// <summary>
    /// Every member is static, and requests, responses and the parsed frame share one set of
    /// buffers. Only one HART command can be in flight at a time. A value read from mHartFrame
    /// stays valid only until the next DoCommand.
    /// </summary>
    public class Hart
    {
        /// <summary>
        /// Parser states for HART_ParseFrame, listed in the order their bytes arrive: preambles,
        /// delimiter, address, command number, byte count, response code, data, checksum.
        /// </summary>
        private const byte HART_IO_IDLE = 0;
        private const byte HART_WAIT_NEXT_PREAMBLE = 1;
        private const byte HART_WAIT_DELIMETER = 2;
        private const byte HART_WAIT_ADDRESS = 3;
        private const byte HART_WAIT_CMD_NO = 4;
        private const byte HART_WAIT_LEN = 5;
        private const byte HART_WAIT_RESP_CODE = 6;
        private const byte HART_WAIT_DATA = 7;
        private const byte HART_WAIT_CHK = 8;
        /// <summary>
        /// Values stored in mHartErrorType. DoCommand resets it to ERROR_NONE, and _doCommand sets
        /// one of the other two when the port fails to open or no valid reply arrives.
        /// </summary>
        public const byte ERROR_NONE = 0;
        public const byte ERROR_UART_BAD = 1;
        public const byte ERROR_DEVICE_BAD = 2;

        /// <summary>
        /// Count of 0xFF preamble bytes that DoCommand places in front of every request.
        /// </summary>
        private static byte PREAMBLE_NUM = 5;
        public static HartFrame mHartFrame = new HartFrame();
        /// <summary>
        /// A long-frame request with 5 preambles and 255 data bytes takes 5+1+5+1+1+255+1 = 269
        /// bytes, which fits in 300.
        /// </summary>
        public static byte[] mRequestBuf = new byte[300];
        /// <summary>
        /// RecvResp appends each received chunk at mRespLen. It re-parses the whole buffer from
        /// index 0 after every chunk, so a frame split across reads is found once its last byte
        /// arrives.
        /// </summary>
        public static byte[] mRespBuf = new byte[300];
        public static int mRequestLen;
        public static int mRespLen;
        /// <summary>
        /// Holds the failure reason of the latest DoCommand and stays ERROR_NONE on success or in
        /// debug mode.
        /// </summary>
        public static byte mHartErrorType = 0;

        ///////////////////////////////////////////////////
        /// Private method

        static bool hartIsValidDelimeter(Byte c)
        {
            // Accepts exactly six delimiter bytes. Bit 0x80 selects the five-byte long address,
            // and the low bits give the frame kind: 0x02 request, 0x06 response, 0x01 burst, as in
            // the HART standard.
            switch (c)
            {
                //short frame
                case 0x01:
                case 0x02:
                case 0x06:
                //long frame
                case 0x81:
                case 0x82:
                case 0x86:
                    return true;
            }
            return false;
        }

        public static void HART_PutInt8(Byte[] mem, int offset, Byte value)
        { mem[offset] = value; }

        /// <summary>
        /// Writes big-endian by reversing BitConverter's bytes, which are little-endian on the
        /// usual host. For example, 0x1234 gives mem[offset]=0x12 and mem[offset+1]=0x34.
        /// </summary>
        public static void HART_PutInt16(Byte[] mem, int offset, Int16 value)
        {
            Byte[] temp = BitConverter.GetBytes(value);
            mem[offset] = temp[1];
            mem[offset + 1] = temp[0];
        }

        /// <summary>
        /// Keeps only the low three bytes, most significant first. For example, 0x01020304 is
        /// written as 02 03 04.
        /// </summary>
        public static void HART_PutInt24(Byte[] mem, int offset, int value)
        {
            Byte[] temp = BitConverter.GetBytes(value);
            mem[offset] = temp[2];
            mem[offset + 1] = temp[1];
            mem[offset + 2] = temp[0];
        }

        public static void HART_PutInt32(Byte[] mem, int offset, Int32 value)
        {
            Byte[] temp = BitConverter.GetBytes(value);
            mem[offset] = temp[3];
            mem[offset + 1] = temp[2];
            mem[offset + 2] = temp[1];
            mem[offset + 3] = temp[0];
        }

        /// <summary>
        /// Writes the IEEE 754 single-precision bytes most significant first, the same order
        /// HART_PickFloat expects.
        /// </summary>
        public static void HART_PutFloat(Byte[] mem, int offset, float value)
        {
            Byte[] temp = BitConverter.GetBytes(value);
            mem[offset] = temp[3];
            mem[offset + 1] = temp[2];
            mem[offset + 2] = temp[1];
            mem[offset + 3] = temp[0];
        }

        /// <summary>
        /// Expects year-month-day separated by '-', and stores day, month, then year minus 1900 in
        /// that order. Input that does not split into exactly three parts leaves mem untouched. A
        /// day or month that fails to parse is written as 0.
        /// </summary>
        public static void HART_PutDate(Byte[] mem, int offset, String value)
        {
            String[] temp1 = value.Split('-');
            if (temp1 != null && temp1.Length == 3)
            {
                Byte.TryParse(temp1[2], out mem[offset]);
                Byte.TryParse(temp1[1], out mem[offset + 1]);
                Int32 temp2;
                Int32.TryParse(temp1[0], out temp2);
                mem[offset + 2] = (byte)(temp2 - 1900);
            }
        }

        /// <summary>
        /// Packs four 6-bit characters into three bytes. The text is uppercased, cut to
        /// packedLen/3*4 characters, and padded with spaces. Example for "AB" with packedLen 3:
        /// codes 0x01, 0x02, 0x20, 0x20 pack to 04 28 20. Always returns 0.
        /// </summary>
        public static int HART_PutPackedASCII(Byte[] mem, int offset, String src, int packedLen)
        {
            int i = 0, j = 0;
            Byte[] buf = new Byte[4];
            Byte[] buf1 = new Byte[3];
            Byte[] buf2 = System.Text.Encoding.Default.GetBytes(src.ToUpper());
            // Maximum characters that fit. For example, packedLen 24 holds 32 characters, and any
            // longer text is cut.
            int srcLen = Math.Min(buf2.Length, (packedLen / 3 * 4));

            //fill all package length with 0xFF
            for (i = 0; i < packedLen; i++)
            { mem[offset + i] = 0xFF; }

            // i walks source characters four at a time and j walks output bytes three at a time.
            // Once the source runs out, each remaining group packs four spaces.
            for (i = 0, j = 0; j < packedLen; j += 3)
            {
                buf[0] = buf[1] = buf[2] = buf[3] = 0x20;

                if (i < srcLen)
                {
                    Array.Copy(buf2, i, buf, 0, Math.Min(4, srcLen - i));
                    i += 4;
                }

                // Keeping the low six bits maps 0x40-0x5F to 0x00-0x1F and leaves 0x20-0x3F as
                // they are. HART_PickPackedASCII reverses this mapping.
                buf[0] &= 0x3F;
                buf[1] &= 0x3F;
                buf[2] &= 0x3F;
                buf[3] &= 0x3F;
                buf1[0] = (byte)((buf[0] << 2) | (buf[1] >> 4));
                buf1[1] = (byte)((buf[1] << 4) | (buf[2] >> 2));
                buf1[2] = (byte)((buf[2] << 6) | buf[3]);

                // If packedLen is not a multiple of 3, the last group writes only the bytes that
                // still fit.
                Array.Copy(buf1, 0, mem, offset + j, Math.Min(3, packedLen - j));
            }
            return 0;
        }

        public static Byte HART_PickInt8(Byte[] mem, int offset)
        {
            return mem[offset];
        }

        /// <summary>
        /// Swaps the two bytes in place with an XOR swap, then reads little-endian. The bytes in
        /// mem stay reversed after the call, so picking the same offset twice returns the
        /// byte-swapped value.
        /// </summary>
        public static Int16 HART_PickInt16(Byte[] mem, int offset)
        {
            short data = 0;

            mem[offset] = (byte)(mem[offset] ^ mem[offset + 1]);
            mem[offset + 1] = (byte)(mem[offset] ^ mem[offset + 1]);
            mem[offset] = (byte)(mem[offset] ^ mem[offset + 1]);

            data = BitConverter.ToInt16(mem, offset);
            return data;
        }

        /// <summary>
        /// Swaps the outer two bytes in place, then adds a zero top byte, so the result is unsigned
        /// 0 to 0xFFFFFF. For example, bytes 01 02 03 give 0x010203 = 66051. mem stays altered.
        /// </summary>
        public static int HART_PickInt24(Byte[] mem, int offset)
        {
            int data;
            Byte[] temp = new Byte[4];

            mem[offset] = (byte)(mem[offset] ^ mem[offset + 2]);
            mem[offset + 2] = (byte)(mem[offset] ^ mem[offset + 2]);
            mem[offset] = (byte)(mem[offset] ^ mem[offset + 2]);

            temp[0] = mem[offset];
            temp[1] = mem[offset + 1];
            temp[2] = mem[offset + 2];
            temp[3] = 0;

            data = BitConverter.ToInt32(temp, 0);

            return data;
        }

        /// <summary>
        /// Reverses the four bytes in place with two XOR swaps (0&lt;-&gt;3, 1&lt;-&gt;2) before
        /// reading. The buffer is left in the reversed order.
        /// </summary>
        public static int HART_PickInt32(Byte[] mem, int offset)
        {
            mem[offset] = (byte)(mem[offset] ^ mem[offset + 3]);
            mem[offset + 3] = (byte)(mem[offset] ^ mem[offset + 3]);
            mem[offset] = (byte)(mem[offset] ^ mem[offset + 3]);
            mem[offset + 1] = (byte)(mem[offset + 1] ^ mem[offset + 2]);
            mem[offset + 2] = (byte)(mem[offset + 1] ^ mem[offset + 2]);
            mem[offset + 1] = (byte)(mem[offset + 1] ^ mem[offset + 2]);

            int data = BitConverter.ToInt32(mem, offset);
            return data;
        }

        /// <summary>
        /// Same in-place four-byte reversal as HART_PickInt32, then reads an IEEE single.
        /// </summary>
        public static float HART_PickFloat(Byte[] mem, int offset)
        {
            mem[offset] = (byte)(mem[offset] ^ mem[offset + 3]);
            mem[offset + 3] = (byte)(mem[offset] ^ mem[offset + 3]);
            mem[offset] = (byte)(mem[offset] ^ mem[offset + 3]);
            mem[offset + 1] = (byte)(mem[offset + 1] ^ mem[offset + 2]);
            mem[offset + 2] = (byte)(mem[offset + 1] ^ mem[offset + 2]);
            mem[offset + 1] = (byte)(mem[offset + 1] ^ mem[offset + 2]);

            float data = BitConverter.ToSingle(mem, offset);
            return data;
        }

        /// <summary>
        /// Inverse of HART_PutDate: reads day, month and year-offset bytes and formats them as a
        /// four-digit year, month and day joined by '-'.
        /// </summary>
        public static String HART_PickDate(Byte[] mem, int offset)
        {
            int day = mem[offset];
            int month = mem[offset + 1];
            int year = mem[offset + 2] + 1900;

            return string.Format("{0:D4}-{1:D2}-{2:D2}", year, month, day);
        }

        /// <summary>
        /// Decodes len raw bytes with the system default code page and drops trailing NUL padding.
        /// </summary>
        public static String HART_PickASCII(Byte[] mem, int offset, int len)
        {
            Byte[] temp = new Byte[len];
            Array.Copy(mem, offset, temp, 0, len);
            return System.Text.Encoding.Default.GetString(temp).TrimEnd('\0');
        }

        /// <summary>
        /// Turns each three-byte group back into four 6-bit codes. Codes below 0x20 get 0x40 added,
        /// which restores the 0x40-0x5F range that HART_PutPackedASCII folded down.
        /// </summary>
        public static String HART_PickPackedASCII(Byte[] mem, int offset, int packedLen)
        {
            Byte[] buf = new Byte[packedLen / 3 * 4];
            Byte[] buf1 = new Byte[3];
            Byte[] buf2 = new Byte[4];
            int i, j;
            int k = 0;

            for (i = 0; i < packedLen; i += 3)
            {
                // This seed unpacks to 0x20 0x20 0x20 0x20, four spaces: 0x82>>2=0x20,
                // (0x82&3)<<4=0x20, (0x08&0xF)<<2=0x20, 0x20&0x3F=0x20. Bytes missing from a short
                // final group therefore decode as spaces.
                buf1[0] = 0x82;
                buf1[1] = 0x08;
                buf1[2] = 0x20;
                Array.Copy(mem, offset + i, buf1, 0, Math.Min(3, packedLen - i));

                buf2[0] = (byte)(buf1[0] >> 2);
                buf2[1] = (byte)((buf1[0] & 0x3) << 4 | (buf1[1] >> 4));
                buf2[2] = (byte)((buf1[1] & 0xF) << 2 | (buf1[2] >> 6));
                buf2[3] = (byte)(buf1[2] & 0x3F);

                for (j = 0; j < 4; j++)
                {
                    if (buf2[j] < 0x20)
                    { buf2[j] += 0x40; }
                }

                Array.Copy(buf2, 0, buf, k, 4);

                k += 4;
            }

            // Trailing spaces become NULs, which TrimEnd then removes. The loop stops before index
            // 0, so an all-space field returns one space, not an empty string.
            for (i = k - 1; i != 0 && buf[i] == 0x20; i--)
            { buf[i] = 0x00; }

            return System.Text.Encoding.Default.GetString(buf).TrimEnd('\0');
        }

        /// <summary>
        /// XOR of len bytes starting at offset. A len of 0 gives 0.
        /// </summary>
        public static byte HART_CalcCheckSum(Byte[] mem, int offset, int len)
        {
            byte bChk = 0;
            int i;
            
            for (i = 0; i < len; i++)
            { bChk ^= mem[offset + i]; }

            return bChk;
        }

        /// <summary>
        /// Long-address request: preambles, delimiter 0x82, five address bytes, command, byte
        /// count, data, checksum. Returns the total length. With 5 preambles and no data, the
        /// checksum sits at index 13 and the method returns 14.
        /// </summary>
        public static int HART_BuildRequest(Byte[] outBuf, Byte preambleNum, Byte[] address, Byte cmd, Byte[] data, Byte dataLen)
        {
            int i, offset = 0;

            for (i = 0; i < preambleNum; i++)
            { outBuf[offset++] = 0xFF; }

            outBuf[offset++] = 0x82;
            // Masking with 0x3F clears the top two bits of the first address byte, while the other
            // four bytes pass through unchanged.
            outBuf[offset++] = (byte)(address[0] & 0x3F);
            outBuf[offset++] = address[1];
            outBuf[offset++] = address[2];
            outBuf[offset++] = address[3];
            outBuf[offset++] = address[4];
            outBuf[offset++] = cmd;
            outBuf[offset++] = dataLen;
            if (data != null && dataLen > 0)
            {
                Array.Copy(data, 0, outBuf, offset, dataLen);
                offset += dataLen;
            }

            // The checksum covers every byte after the preambles, from delimiter to last data
            // byte, which is offset - preambleNum bytes.
            outBuf[offset] = HART_CalcCheckSum(outBuf, preambleNum, (offset - preambleNum));
            offset++;

            return offset;
        }

        /// <summary>
        /// Short-frame request with delimiter 0x02 and a one-byte address cut to six bits, so 0x45
        /// becomes 0x05. With 5 preambles and no data it returns 10.
        /// </summary>
        public static int HART_BuildRequest(Byte[] outBuf, Byte preambleNum, Byte address, Byte cmd, Byte[] data, Byte dataLen)
        {
            int i, offset = 0;

            for (i = 0; i < preambleNum; i++)
            { outBuf[offset++] = 0xFF; }

            outBuf[offset++] = 0x02;
            outBuf[offset++] = (byte)(address & 0x3F);
            outBuf[offset++] = cmd;
            outBuf[offset++] = dataLen;
            if (data != null && dataLen > 0)
            {
                Array.Copy(data, 0, outBuf, offset, dataLen);
                offset += dataLen;
            }

            outBuf[offset] = HART_CalcCheckSum(outBuf, preambleNum, (offset - preambleNum));
            offset++;

            return offset;
        }

        /// <summary>
        /// Scans the buffer from the start each call and fills frame field by field, XOR-ing every
        /// byte from the delimiter onward. It returns true at the first frame whose checksum byte
        /// matches. If the data ends mid-frame, it returns false. Fields of a frame that fails its
        /// checksum stay written in frame.
        /// </summary>
        public static bool HART_ParseFrame(HartFrame frame, Byte[] data, int dataLen)
        {
            Byte state = HART_IO_IDLE,
                count = 0,
                tempLen = 0,
                bChk = 0,
                i;
            int j = 0;

            for (j = 0; j < dataLen; j++)
            {
                i = data[j];
                
                switch (state)
                {
                    case HART_IO_IDLE:
                        {
                            // A lone 0xFF followed by another byte falls back to idle, so at least
                            // two consecutive 0xFF bytes must come before a delimiter.
                            if (i == 0xff)
                            { state = HART_WAIT_NEXT_PREAMBLE; }
                            break;
                        }
                    case HART_WAIT_NEXT_PREAMBLE:
                        {
                            if (i == 0xff)
                            { state = HART_WAIT_DELIMETER; }
                            else
                            { state = HART_IO_IDLE; }
                            break;
                        }

                    case HART_WAIT_DELIMETER:
                        {
                            // Any further preamble bytes are skipped while still waiting for the
                            // delimiter.
                            if (i == 0xff)
                            {
                                break;
                            }
                            else if (hartIsValidDelimeter(i))
                            {
                                if (((i & 0x3F) == 2) || ((i & 0x3F) == 6) || ((i & 0x3F) == 1))
                                {
                                    // The checksum starts from the delimiter itself, matching the
                                    // range HART_BuildRequest covers.
                                    state = HART_WAIT_ADDRESS;
                                    frame.delimeter = i;
                                    count = 0;
                                    bChk = i;
                                }
                                else
                                {
                                    state = HART_IO_IDLE;
                                }
                            }
                            else
                            {
                                state = HART_IO_IDLE;
                            }
                            break;
                        }
                    case HART_WAIT_ADDRESS:
                        {
                            // Long frames (bit 0x80) collect five address bytes. Short frames take
                            // one byte and go straight to the command number.
                            if ((frame.delimeter & 0x80) == 0x80)
                            {
                                frame.address[count++] = i;
                                bChk ^= i;
                                if (count >= 5)
                                {
                                    state = HART_WAIT_CMD_NO;
                                    count = 0;
                                }
                            }
                            else
                            {
                                frame.address[0] = i;
                                bChk ^= i;
                                state = HART_WAIT_CMD_NO;
                            }
                            break;
                        }
                    case HART_WAIT_CMD_NO:
                        {
                            frame.commandNo = i;
                            bChk ^= i;
                            state = HART_WAIT_LEN;
                            break;
                        }

                    case HART_WAIT_LEN:
                        {
                            frame.byteCount = i;
                            bChk ^= i;
                            count = 0;
                            // A byte count of 0 goes straight to the checksum. In response and
                            // burst frames the first two counted bytes are the response code.
                            // tempLen=2 makes frame.data hold byteCount-2 bytes: for byteCount 5,
                            // two code bytes and then data bytes 1..3, because 3+2>=5.
                            if (i == 0)
                            {
                                state = HART_WAIT_CHK;
                            }
                            else if (((frame.delimeter & 0x3F) == 6) || ((frame.delimeter & 0x3F) == 1))
                            {
                                state = HART_WAIT_RESP_CODE;
                                tempLen = 2;
                            }
                            else
                            {
                                state = HART_WAIT_DATA;
                                tempLen = 0;
                            }
                            break;
                        }
                    case HART_WAIT_RESP_CODE:
                        {
                            frame.respCode[count++] = i;
                            bChk ^= i;
                            if (count >= 2)
                            {
                                state = HART_WAIT_DATA;
                                count = 0;
                                // A byte count of exactly 2 means the frame carries the response
                                // code and no data.
                                if (frame.byteCount == 2)
                                { state = HART_WAIT_CHK; }
                            }
                            break;
                        }
                    case HART_WAIT_DATA:
                        {
                            frame.data[count++] = i;
                            bChk ^= i;
                            // Request frames have tempLen 0, so all byteCount bytes land in
                            // frame.data.
                            if (count + tempLen >= frame.byteCount)
                            {
                                state = HART_WAIT_CHK;
                                count = 0;
                            }
                            break;
                        }
                    case HART_WAIT_CHK:
                        {
                            // On a mismatch, parsing resumes at the next byte by looking for new
                            // preambles.
                            state = HART_IO_IDLE;
                            if (bChk == i)
                            { return true; }
                            break;
                        }
                    default:
                        {
                            state = HART_IO_IDLE;
                            break;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Polls uart.Receive up to 75 times. Each chunk that arrives raises the remaining budget
        /// to at least 25. For example, data arriving when 15 polls remain resets the budget to 25,
        /// so a reply still streaming in keeps being read. On success it logs the bytes and copies
        /// the second response-code byte to PubData.u8RespCode2.
        /// </summary>
        public static bool RecvResp(Uart uart, byte cmd)
        {
            int count = 0, recvData = 25 * 3;
            mRespLen = 0;
            bool bDone = false;
            while (recvData-- > 0)
            {
                // New bytes are appended after those already collected in this call, because
                // mRespLen was reset to 0 above.
                count = uart.Receive(mRespBuf, mRespLen, mRespBuf.Length);
                if (count > 0)
                {
                    if (recvData < 25)
                    { recvData = 25; }
                    mRespLen += count;

                    bDone = HART_ParseFrame(mHartFrame, mRespBuf, mRespLen);
                    if (bDone)
                    {
                        String strRecv = Common.COM_Bytes2String(mRespBuf, mRespLen);
                        String s = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "]: " + strRecv + "\r\n";
                        Log.Write(s, MsgType.Information);

                        PubData.u8RespCode2 = mHartFrame.respCode[1];
                        break;
                    }
                }
            }

            return bDone;
        }

        /// <summary>
        /// Sends the request already built in mRequestBuf/mRequestLen, so DoCommand must build it
        /// first. Each try resends and waits for a reply until one parses. The port is closed
        /// afterwards, and a failure records ERROR_DEVICE_BAD. With tryTimes of 0 or less, nothing
        /// is sent and the result is ERROR_DEVICE_BAD.
        /// </summary>
        public static bool _doCommand(Uart uart, Byte cmd, int tryTimes)
        {
            bool result = false;
            // A WriteTimeout of -1 is SerialPort's infinite timeout, so Send blocks until the
            // write completes.
            uart.mSerialPort.WriteTimeout = -1;
            bool b = uart.Open();
            if (b)
            {
                for (int i = 0; i < tryTimes && !result; i++)
                {
                    String sRequest = Common.COM_Bytes2String(mRequestBuf, mRequestLen);
                    String s = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "]: " + sRequest + "\r\n";
                    Log.Write(s, MsgType.Information);
                    uart.Send(mRequestBuf, mRequestLen);

                    result = RecvResp(uart, cmd);
                }
                uart.Close();
                if (!result)
                { mHartErrorType = Hart.ERROR_DEVICE_BAD; }
            }
            else
            {
                // When the port cannot be opened, the log line asks to check the port number and
                // whether another tool holds the port, and ERROR_UART_BAD is recorded.
                String s = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "]: HART通口无法打开，请确认端口号正确且未被其他工具占用\r\n";
                Log.Write(s, MsgType.Information);
                mHartErrorType = Hart.ERROR_UART_BAD;
            }

            return result;
        }

        /// <summary>
        /// Short-address command. In debug mode it returns true without sending anything, so
        /// mHartFrame keeps whatever the previous command left in it. Makes two tries unless told
        /// otherwise.
        /// </summary>
        public static bool DoCommand(Uart uart, Byte address, Byte cmd, Byte[] data, Byte dataLen, int tryTimes = 2)
        {
            bool result = false;
            mHartErrorType = ERROR_NONE;

            if (PubData.DebugEn.bHart)
            { return true; }
            
            mRequestLen = HART_BuildRequest(mRequestBuf, PREAMBLE_NUM, address, cmd, data, dataLen);
            result = _doCommand(uart, cmd, tryTimes);

            return result;
        }

        /// <summary>
        /// Long-address counterpart: the five-byte address is placed in an 0x82 frame. Otherwise it
        /// behaves like the short overload.
        /// </summary>
        public static bool DoCommand(Uart uart, Byte[] address, Byte cmd, Byte[] data, Byte dataLen, int tryTimes = 2)
        {
            bool result = false;
            mHartErrorType = ERROR_NONE;

            if (PubData.DebugEn.bHart)
            { return true; }

            mRequestLen = HART_BuildRequest(mRequestBuf, PREAMBLE_NUM, address, cmd, data, dataLen);
            result = _doCommand(uart, cmd, tryTimes);

            return result;
        }
    }

    /// <summary>
    /// Packed, sequential layout with fixed array sizes for marshalling. The parser writes into
    /// these arrays by index, and 255 data bytes cover the largest byte count one byte can express.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class HartFrame
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte delimeter;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] address;
        [MarshalAs(UnmanagedType.U1)]
        public byte commandNo;
        [MarshalAs(UnmanagedType.U1)]
        public byte byteCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] respCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public byte[] data;

        /// <summary>
        /// Allocates each array at its marshalled size. HART_ParseFrame writes into them directly,
        /// so replacing them with shorter arrays would make it index out of range.
        /// </summary>
        public HartFrame()
        {
            address = new byte[5];
            respCode = new byte[2];
            data = new byte[255];
        }
    }
    #endregion

    #region 控制盒通讯
    /// <summary>
    /// Writes coils over Modbus RTU to slave 1 through uart.mSerialPort, and only when the box type
    /// is CC08C. Other types and debug mode return true without I/O. Each call creates a master,
    /// opens the port, writes, and closes the port. Exceptions from the write are caught and
    /// reported as false.
    /// </summary>
    public class CtrlBoard
    {
        public const int CTRL_BOX_NONE  = 0;
        public const int CTRL_BOX_CC08C = 1;
        public const int CTRL_BOX_M195C = 2;

        /// <summary>
        /// Starting coil addresses for the channel, valve and alarm blocks.
        /// </summary>
        private static byte    SLAVE_ADDRESS = 1;
        private static ushort  DEVICE_CHANNEL_REG = 0;
        private static ushort  PRESSURE_VALVE_REG = 32;
        private static ushort  ALARM_LED_REG      = 36;


        /// <summary>
        /// Writes a one-hot block of channelNum coils. For channelNo 3 and 32 channels, coil 3 is
        /// on and the rest are off. A channelNo outside 0..channelNum-1 turns every coil off. After
        /// a successful write it sleeps via Common.COM_Sleep(500) before closing the port.
        /// </summary>
        public static bool SwitchDevChannel(Uart uart, int type, int channelNo, int channelNum = 32)
        {
            bool result = false;
            if (PubData.DebugEn.bCtrlBoard)
            { return true; }
            if (PubData.DevType.chCtrl != CTRL_BOX_CC08C)
            { return true; }

            Modbus.Device.IModbusMaster master = Modbus.Device.ModbusSerialMaster.CreateRtu(uart.mSerialPort);

            // One retry, with NModbus's read timeout given in milliseconds.
            master.Transport.Retries = 1;
            master.Transport.ReadTimeout = 1000;
            bool b = uart.Open();
            // Returns false if the port will not open. Nothing was opened, so nothing needs
            // closing.
            if (!b)
            { return result; }

            try
            {
                bool[] channel = new bool[channelNum];

                for (int i = 0; i < channelNum; i++)
                {
                    if (i == channelNo)
                    { channel[i] = true; }
                    else
                    { channel[i] = false; }
                }

                master.WriteMultipleCoils(SLAVE_ADDRESS, DEVICE_CHANNEL_REG, channel);
                result = true;
                Common.COM_Sleep(500);
            }
            catch
            {
            }
            uart.Close();

            return result;
        }

        /// <summary>
        /// Also does nothing and returns true when PubData.DevType.valve is 0. Four coils from
        /// address 32: presMode 1 writes off,on,off,on; -1 writes on,off,on,off; any other value
        /// writes off,on,on,off.
        /// </summary>
        public static bool SwitchValveMode(Uart uart, int type, int presMode)
        {
            bool result = false;
            if (PubData.DebugEn.bCtrlBoard)
            { return true; }
            if (PubData.DevType.chCtrl != CTRL_BOX_CC08C || PubData.DevType.valve == 0)
            { return true; }

            Modbus.Device.IModbusMaster master = Modbus.Device.ModbusSerialMaster.CreateRtu(uart.mSerialPort);
            master.Transport.Retries = 1;
            master.Transport.ReadTimeout = 2000;
            bool b = uart.Open();
            if (!b)
            { return result; }

            try
            {
                bool[] data = new bool[4];
                if (presMode == 1)
                {
                    data[0] = false;
                    data[1] = true;
                    data[2] = false;
                    data[3] = true;
                }
                else if (presMode == -1)
                {
                    data[0] = true;
                    data[1] = false;
                    data[2] = true;
                    data[3] = false;
                }
                else
                {
                    data[0] = false;
                    data[1] = true;
                    data[2] = true;
                    data[3] = false;

                }

                master.WriteMultipleCoils(SLAVE_ADDRESS, PRESSURE_VALVE_REG, data);
                result = true;
            }
            catch
            {
            }
            uart.Close();

            return result;
        }

        /// <summary>
        /// Four coils from address 36 in the order red, yellow, green, beeper. Every call rewrites
        /// all four, so a light not passed as true is switched off.
        /// </summary>
        public static bool SetAlarmLedStatus(Uart uart, int type, bool bRed, bool bYellow, bool bGreen, bool bBeeper)
        {
            bool result = false;
            bool[] data = new bool[4];
            if (PubData.DebugEn.bCtrlBoard)
            { return true; }
            if (PubData.DevType.chCtrl != CTRL_BOX_CC08C)
            { return true; }

            Modbus.Device.IModbusMaster master = Modbus.Device.ModbusSerialMaster.CreateRtu(uart.mSerialPort);
            master.Transport.Retries = 1;
            master.Transport.ReadTimeout = 1000;
            bool b = uart.Open();
            if (!b)
            { return result; }

            try
            {
                data[0] = bRed;
                data[1] = bYellow;
                data[2] = bGreen;
                data[3] = bBeeper;
                master.WriteMultipleCoils(SLAVE_ADDRESS, ALARM_LED_REG, data);
                result = true;
            }
            catch
            {
            }
            uart.Close();

            return result;
        }
    }
    #endregion

    #region 气压控制器
    /// <summary>
    /// Routes each operation to the driver for the model chosen by type. A one-count semaphore lets
    /// only one operation reach the controller at a time. Each call waits up to 1000 ms for it and
    /// returns false on timeout. An unknown type acquires and releases the semaphore and returns
    /// false.
    /// </summary>
    public class PressureCtrl
    {
        private static System.Threading.Semaphore mSem = new System.Threading.Semaphore(1, 1);
        public const int PRE_GEN_CPC4000 = 0;
        public const int PRE_GEN_CPC6000 = 1;
        public const int PRE_GEN_CPC6050 = 2;
        public const int PRE_GEN_BEAMEX_POC8 = 3;
        public const int PRE_GEN_CONST82X = 4;
        public const int PRE_GEN_PACE5000 = 5;
        public const int PRE_GEN_CONST860 = 6;


        /// <summary>
        /// Debug-mode setpoint: SetPressure stores it and GetPressure returns it, as if the
        /// controller reached its target at once.
        /// </summary>
        private static float mSetPressure;

        /// <summary>
        /// CPC4000 and CPC6000 share PresGen_CPC, while CPC6050 has its own Init.
        /// </summary>
        public static bool InitConfig(Uart uart, int type)
        {
            bool result = false;
            if (PubData.DebugEn.bPresCtrl)
            { return true; }

            if (!mSem.WaitOne(1000)) { return result; }

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    result = PresGen_CPC.Init(uart);
                    break;
                case PRE_GEN_CPC6000:
                    result = PresGen_CPC.Init(uart);
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC6050.Init(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    result = PresGen_BeamexPOC8.Init(uart);
                    break;
                case PRE_GEN_CONST82X:
                    result = PresGen_ConST82X.Init(uart);
                    break;
                case PRE_GEN_PACE5000:
                    result = PresGen_PACE5000.Init(uart);
                    break;
                case PRE_GEN_CONST860:
                    result = PresGen_ConST860.Init(uart);
                    break;
            }
            mSem.Release();
            return result;
        }

        /// <summary>
        /// All three CPC models, including CPC6050, zero through PresGen_CPC.
        /// </summary>
        public static bool StartZero(Uart uart, int type)
        {
            bool result = false;
            if (PubData.DebugEn.bPresCtrl)
            { return true; }

            if (!mSem.WaitOne(1000)) { return result; }

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    result = PresGen_CPC.StartZero(uart);
                    break;
                case PRE_GEN_CPC6000:
                    result = PresGen_CPC.StartZero(uart);
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC.StartZero(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    result = PresGen_BeamexPOC8.StartZero(uart);
                    break;
                case PRE_GEN_CONST82X:
                    result = PresGen_ConST82X.StartZero(uart);
                    break;
                case PRE_GEN_PACE5000:
                    result = PresGen_PACE5000.StartZero(uart);
                    break;
                case PRE_GEN_CONST860:
                    result = PresGen_ConST860.StartZero(uart);
                    break;
            }

            mSem.Release();
            return result;
        }

        /// <summary>
        /// Only the CPC models support a leak test. Other types return false without sending
        /// anything.
        /// </summary>
        public static bool StartLeakTest(Uart uart, int type)
        {
            bool result = false;
            if (PubData.DebugEn.bPresCtrl)
            { return true; }

            if (!mSem.WaitOne(1000)) { return result; }

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    result = PresGen_CPC.StartLeakTest(uart);
                    break;
                case PRE_GEN_CPC6000:
                    result = PresGen_CPC.StartLeakTest(uart);
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC.StartLeakTest(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    break;
                case PRE_GEN_CONST82X:
                    break;
                case PRE_GEN_PACE5000:
                    break;
                case PRE_GEN_CONST860:
                    break;
            }

            mSem.Release();
            return result;
        }

        /// <summary>
        /// The return value says whether the query worked, and result carries the test outcome.
        /// Debug mode reports both as true, and unsupported models leave both false.
        /// </summary>
        public static bool GetLeakTestResult(Uart uart, int type, out bool result)
        {
            bool ok = false;
            result = false;
            if (PubData.DebugEn.bPresCtrl)
            { result = true; return true; }

            if (!mSem.WaitOne(1000)) { return ok; }
            switch (type)
            {
                case PRE_GEN_CPC4000:
                    ok = PresGen_CPC.GetLeakTestResult(uart, out result);
                    break;
                case PRE_GEN_CPC6000:
                    ok = PresGen_CPC.GetLeakTestResult(uart, out result);
                    break;
                case PRE_GEN_CPC6050:
                    ok = PresGen_CPC.GetLeakTestResult(uart, out result);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    break;
                case PRE_GEN_CONST82X:
                    break;
                case PRE_GEN_PACE5000:
                    break;
                case PRE_GEN_CONST860:
                    break;
            }
            mSem.Release();
            return ok;
        }

        /// <summary>
        /// Only CPC6050 has channel selection. Every other type returns false.
        /// </summary>
        public static bool SetChannel(Uart uart, int type, string chName)
        {
            bool result = false;
            if (PubData.DebugEn.bPresCtrl)
            { return true; }

            if (!mSem.WaitOne(1000)) { return result; }

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    break;
                case PRE_GEN_CPC6000:
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC6050.SetChannel(uart, chName);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    break;
                case PRE_GEN_CONST82X:
                    break;
                case PRE_GEN_PACE5000:
                    break;
                case PRE_GEN_CONST860:
                    break;
            }
            mSem.Release();
            return result;
        }

        /// <summary>
        /// CPC6050 vents through its own driver, and the other CPC models go through PresGen_CPC.
        /// </summary>
        public static bool SetVentMode(Uart uart, int type)
        {
            bool result = false;
            if(PubData.DebugEn.bPresCtrl)
            { return true; }

            if(!mSem.WaitOne(1000)) { return result; }

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    result = PresGen_CPC.SetVentMode(uart);
                    break;
                case PRE_GEN_CPC6000:
                    result = PresGen_CPC.SetVentMode(uart);
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC6050.SetVentMode(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    result = PresGen_BeamexPOC8.SetVentMode(uart);
                    break;
                case PRE_GEN_CONST82X:
                    result = PresGen_ConST82X.SetVentMode(uart);
                    break;
                case PRE_GEN_PACE5000:
                    result = PresGen_PACE5000.SetVentMode(uart);
                    break;
                case PRE_GEN_CONST860:
                    result = PresGen_ConST860.SetVentMode(uart);
                    break;
            }
            mSem.Release();
            return result;
        }

        /// <summary>
        /// Unlike venting, CPC6050 switches to control mode through the shared PresGen_CPC driver.
        /// </summary>
        public static bool SetControlMode(Uart uart, int type)
        {
            bool result = false;
            if (PubData.DebugEn.bPresCtrl)
            { return true; }

            if(!mSem.WaitOne(1000)) { return result; }

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    result = PresGen_CPC.SetControlMode(uart);
                    break;
                case PRE_GEN_CPC6000:
                    result = PresGen_CPC.SetControlMode(uart);
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC.SetControlMode(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    result = PresGen_BeamexPOC8.SetControlMode(uart);
                    break;
                case PRE_GEN_CONST82X:
                    result = PresGen_ConST82X.SetControlMode(uart);
                    break;
                case PRE_GEN_PACE5000:
                    result = PresGen_PACE5000.SetControlMode(uart);
                    break;
                case PRE_GEN_CONST860:
                    result = PresGen_ConST860.SetControlMode(uart);
                    break;
            }

            mSem.Release();
            return result;
        }

        public static bool SetMeasureMode(Uart uart, int type)
        {
            bool result = false;
            if (PubData.DebugEn.bPresCtrl)
            { return true; }

            if(!mSem.WaitOne(1000)) { return result; }

            switch (type)
            {
                case PRE_GEN_CPC4000:
                    result = PresGen_CPC.SetMeasureMode(uart);
                    break;
                case PRE_GEN_CPC6000:
                    result = PresGen_CPC.SetMeasureMode(uart);
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC.SetMeasureMode(uart);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    result = PresGen_BeamexPOC8.SetMeasureMode(uart);
                    break;
                case PRE_GEN_CONST82X:
                    result = PresGen_ConST82X.SetMeasureMode(uart);
                    break;
                case PRE_GEN_PACE5000:
                    result = PresGen_PACE5000.SetMeasureMode(uart);
                    break;
                case PRE_GEN_CONST860:
                    result = PresGen_ConST860.SetMeasureMode(uart);
                    break;
            }
            mSem.Release();
            return result;
        }

        /// <summary>
        /// When a valve is fitted, negative setpoints become positive, so -5 is sent as 5; this
        /// also happens before the debug store. A setpoint of 0 is turned into venting for every
        /// model except PACE5000.
        /// </summary>
        public static bool SetPressure(Uart uart, int type, float pressure)
        {
            bool result = false;
            if (PubData.DevType.valve != 0)
            { pressure = Math.Abs(pressure); }
            if (PubData.DebugEn.bPresCtrl)
            { mSetPressure = pressure; return true; }

            if (pressure == 0 && type != PRE_GEN_PACE5000)
            {
                // Returns before taking the semaphore because SetVentMode takes it itself. The
                // semaphore is not re-entrant, so holding it here would make SetVentMode time out.
                return SetVentMode(uart, type);
            }

            if (!mSem.WaitOne(1000)) { return result; }
            switch (type)
            {
                case PRE_GEN_CPC4000:
                    result = PresGen_CPC.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_CPC6000:
                    result = PresGen_CPC.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    result = PresGen_BeamexPOC8.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_CONST82X:
                    result = PresGen_ConST82X.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_PACE5000:
                    result = PresGen_PACE5000.SetPressure(uart, pressure);
                    break;
                case PRE_GEN_CONST860:
                    result = PresGen_ConST860.SetPressure(uart, pressure);
                    break;
            }
            mSem.Release();
            return result;
        }

        /// <summary>
        /// pressure stays 0 if the semaphore times out or the type is unknown. In debug mode it
        /// returns the last value given to SetPressure.
        /// </summary>
        public static bool GetPressure(Uart uart, int type, out float pressure)
        {
            bool result = false;
            pressure = 0;
            if (PubData.DebugEn.bPresCtrl)
            { pressure = mSetPressure; return true; }

            if (!mSem.WaitOne(1000)) { return result; }
            switch (type)
            {
                case PRE_GEN_CPC4000:
                    result = PresGen_CPC.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_CPC6000:
                    result = PresGen_CPC.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_CPC6050:
                    result = PresGen_CPC.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_BEAMEX_POC8:
                    result = PresGen_BeamexPOC8.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_CONST82X:
                    result = PresGen_ConST82X.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_PACE5000:
                    result = PresGen_PACE5000.GetPressure(uart, out pressure);
                    break;
                case PRE_GEN_CONST860:
                    result = PresGen_ConST860.GetPressure(uart, out pressure);
                    break;
            }
            mSem.Release();
            return result;
        }
    }
    #endregion
}
