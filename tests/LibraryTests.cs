/*
 * Unit tests for the program's library code: HART framing and field coding, unit tables and
 * conversion, rounding and averaging helpers, INI profile access, the daily log, and HTTP and FTP
 * transfers. The HTTP and FTP tests start real local servers: an HttpListener on a random port and
 * a Python pyftpdlib process on port 21. Each test builds its own data and cleans up its own
 * files, so none depends on another.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenvoVel;
using Xunit;

namespace Tests
{
    public class HartTests
    {
        [Fact]
        public void LongRequestIsFramedWithChecksum()
        {
            byte[] buf = new byte[64];
            byte[] data = new byte[5];
            Hart.HART_PutInt8(data, 0, 12);
            Hart.HART_PutFloat(data, 1, 12.5f);
            // The long-frame request is built after five preamble bytes: a 5-byte address, command
            // 44 and 5 data bytes.
            int len = Hart.HART_BuildRequest(buf, 5, new byte[] { 0xF8, 0x38, 0x01, 0x02, 0x03 }, 44, data, 5);

            // The expected length is 5 preambles, plus 8 (delimiter, five address bytes, command,
            // byte count), plus 5 data bytes, plus 1 checksum: 19 in all.
            Assert.Equal(5 + 8 + 5 + 1, len);
            // The first address byte comes out as 0x38, so only the low six bits of 0xF8 survive.
            // 12.5f is 0x41480000 big-endian.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x82, 0x38, 0x38, 0x01, 0x02, 0x03, 44, 5, 12, 0x41, 0x48, 0x00, 0x00 },
                Sub(buf, len - 1));
            // The checksum covers the delimiter through the last data byte: len − 6 bytes starting
            // after the preambles.
            Assert.Equal(Hart.HART_CalcCheckSum(buf, 5, len - 6), buf[len - 1]);

            len = Hart.HART_BuildRequest(buf, 5, (byte)0x41, 0, null, 0);
            // A single address byte gives a short frame: delimiter 0x02, then the address byte,
            // the command, the zero byte count and the checksum.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x02, 0x01, 0x00, 0x00, 0x03 }, Sub(buf, len));
        }

        [Fact]
        public void AnswerIsParsedAndBadChecksumRefused()
        {
            // This is a long-frame reply after three preamble bytes. It has 7 bytes of content:
            // the two response-code bytes 0x00 and 0x40, unit 12 and the float 12.5. The last byte
            // is then set to the proper checksum.
            byte[] answer = { 0x00, 0xFF, 0xFF, 0xFF, 0x86, 0x38, 0x01, 0x00, 0x00, 0x01, 0x01, 0x07, 0x00, 0x40, 0x0C, 0x41, 0x48, 0x00, 0x00, 0x00 };
            answer[answer.Length - 1] = Hart.HART_CalcCheckSum(answer, 4, answer.Length - 5);
            HartFrame frame = new HartFrame();

            Assert.True(Hart.HART_ParseFrame(frame, answer, answer.Length));
            Assert.Equal(1, frame.commandNo);
            Assert.Equal(0x40, frame.respCode[1]);
            Assert.Equal(12, frame.data[0]);
            Assert.Equal(12.5f, Hart.HART_PickFloat(frame.data, 1));

            // Flipping bits in the checksum alone must make the parse fail.
            answer[answer.Length - 1] ^= 0x55;
            Assert.False(Hart.HART_ParseFrame(new HartFrame(), answer, answer.Length));
            // one preamble only is not a frame
            answer = new byte[] { 0xFF, 0x06, 0x00, 0x00, 0x00, 0x06 };
            Assert.False(Hart.HART_ParseFrame(new HartFrame(), answer, answer.Length));
        }

        [Fact]
        public void PackedAsciiDateAndNumbersRoundTrip()
        {
            byte[] mem = new byte[24];
            Hart.HART_PutPackedASCII(mem, 0, "ab", 6);
            // Packed ASCII puts four 6-bit characters into every 3 bytes. So 6 bytes hold 8
            // characters, padded with spaces, and they read back in upper case.
            Assert.Equal(new byte[] { 0x04, 0x28, 0x20, 0x82, 0x08, 0x20 }, Sub(mem, 6));
            Assert.Equal("AB", Hart.HART_PickPackedASCII(mem, 0, 6));
            Hart.HART_PutPackedASCII(mem, 0, "PT-100 TAG LONGER", 6);
            // A tag longer than 8 characters is cut to its first 8.
            Assert.Equal("PT-100 T", Hart.HART_PickPackedASCII(mem, 0, 6));

            Hart.HART_PutDate(mem, 0, "2016-05-09");
            // The date is stored as day, month and year minus 1900: 2016 becomes 116.
            Assert.Equal(new byte[] { 9, 5, 116 }, Sub(mem, 3));
            Assert.Equal("2016-05-09", Hart.HART_PickDate(mem, 0));

            Hart.HART_PutInt24(mem, 0, 0x12ABCDEF);
            // Int24 keeps the low three bytes, big-endian, so the 0x12 of 0x12ABCDEF is dropped.
            Assert.Equal(new byte[] { 0xAB, 0xCD, 0xEF }, Sub(mem, 3));
            Assert.Equal(0xABCDEF, Hart.HART_PickInt24(mem, 0));
            Hart.HART_PutInt32(mem, 0, 0x01020304);
            Assert.Equal(0x01020304, Hart.HART_PickInt32(mem, 0));
            Hart.HART_PutInt16(mem, 0, 0x1234);
            Assert.Equal(new byte[] { 0x12, 0x34 }, Sub(mem, 2));
            Assert.Equal(0x1234, Hart.HART_PickInt16(mem, 0));
        }

        private static byte[] Sub(byte[] a, int len)
        {
            byte[] r = new byte[len];
            Array.Copy(a, r, len);
            return r;
        }
    }

    public class PubDataTests
    {
        [Fact]
        public void UnitTablesAgree()
        {
            // The 17 unit-list indexes must map to unit codes and back to the same index. Each
            // code must have a non-empty name.
            for (int i = 0; i < 17; i++)
            {
                byte code = PubData.GetUnitValue(i);
                Assert.Equal(i, PubData.GetUnitSelectIdx(code));
                Assert.NotEqual("", PubData.GetUnitString(code));
            }
            Assert.Equal("kPa", PubData.GetUnitString(12));
            Assert.Equal("", PubData.GetUnitString(200));
            // Unknown codes give an empty name, and an index out of range gives code 0.
            Assert.Equal(0, PubData.GetUnitValue(-1));
        }

        [Fact]
        public void PressureConvertsThroughPascal()
        {
            // Converting through pascal: 100 kPa = 100000 Pa ≈ 14.503774 psi, and 101.325 kPa is
            // one standard atmosphere.
            Assert.Equal(14.503774f, PubData.PresUnitConvert(100f, PubData.HartUnit.UNIT_kPa, PubData.HartUnit.UNIT_psi), 4);
            Assert.Equal(1500f, PubData.PresUnitConvert(1.5f, PubData.HartUnit.UNIT_kPa, PubData.HartUnit.UNIT_Pa), 3);
            Assert.Equal(0.25f, PubData.PresUnitConvert(250f, PubData.HartUnit.UNIT_kPa, PubData.HartUnit.UNIT_MPa), 6);
            Assert.Equal(3.3f, PubData.PresUnitConvert(3.3f, PubData.HartUnit.UNIT_bar, PubData.HartUnit.UNIT_bar));
            Assert.Equal(1f, PubData.PresUnitConvert(101.325f, PubData.HartUnit.UNIT_kPa, PubData.HartUnit.UNIT_ATM), 4);
        }
    }

    public class CommonTests
    {
        [Fact]
        public void RoundingIsFourDownSixUpFiveToEven()
        {
            Assert.Equal(2, Common.COM_ftoi(2.4f));
            Assert.Equal(3, Common.COM_ftoi(2.6f));
            // Halves go to the even neighbour (2.5 → 2, 3.5 → 4, −3.5 → −4). 2.55 lies above the
            // half, so it rounds up to 3.
            Assert.Equal(2, Common.COM_ftoi(2.5f));
            Assert.Equal(4, Common.COM_ftoi(3.5f));
            Assert.Equal(3, Common.COM_ftoi(2.55f));
            Assert.Equal(-4, Common.COM_ftoi(-3.5f));
            // COM_ftof rounds to the given decimals: 1.2375 × 100 = 123.75 rounds to 124, giving
            // 1.24.
            Assert.Equal(1.24f, Common.COM_ftof(1.2375f, 2), 4);
        }

        [Fact]
        public void AveragesAndChecks()
        {
            // Each expected average equals the mean of the sorted values with a third (rounded
            // down) cut from each end. For example, 10, 20 and 60 average to 30, where the plain
            // mean is about 77.3.
            Assert.Equal(5, Common.CalcAvageValue(new int[] { 9, 1, 5, 5, 5, 100 }, 6));
            Assert.Equal(30, Common.CalcAvageValue(new int[] { 1, 2, 3, 10, 20, 60, 100, 200, 300 }, 9));
            Assert.Equal(2.5f, Common.CalcAvageValue(new float[] { 4, 1, 3, 2 }, 4));
            // 0x29B1 is the standard check value of CRC-16/CCITT-FALSE over "123456789".
            Assert.Equal(0x29B1, Common.COM_Crc16(Encoding.ASCII.GetBytes("123456789"), 0, 9));
            Assert.Equal(6, Common.COM_CheckSum(new byte[] { 1, 2, 3 }, 0, 3));
            // A difference of 0.004 is within the 0.005 tolerance and must compare equal. A
            // difference of 0.02 is outside it.
            Assert.True(Common.CompareValue(10f, 10.004f, 0.005f, 1000));
            Assert.False(Common.CompareValue(10f, 10.02f, 0.005f, 1000));
            Assert.Equal("01 AB ", Common.COM_Bytes2String(new byte[] { 1, 0xAB }, 2));
        }
    }

    public class ProfileAndLogTests
    {
        [Fact]
        public void ProfileWritesThenReads()
        {
            string ini = Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid().ToString("N") + ".ini");
            // Windows line ends are written explicitly, as INI files on the platform use them.
            File.WriteAllText(ini, "[VERSION]\r\nAppVerCode=4\r\n");
            Assert.Equal(4, Profile.ReadIntValue("VERSION", "AppVerCode", ini));
            Profile.WriteStringValue("VERSION", "AppVerName", "V1.0.4", ini);
            Profile.WriteIntValue("VERSION", "AppVerCode", 5, ini);
            Profile.WriteStringValue("OTHER", "Name", "压力", ini);

            Assert.Equal(5, Profile.ReadIntValue("VERSION", "AppVerCode", ini));
            Assert.Equal("V1.0.4", Profile.ReadStringValue("VERSION", "AppVerName", ini));
            Assert.Equal("压力", Profile.ReadStringValue("OTHER", "Name", ini));
            // A missing key reads as an empty string.
            Assert.Equal("", Profile.ReadStringValue("VERSION", "Missing", ini));
            File.Delete(ini);
        }

        [Fact]
        public void LogAppendsLineToDailyFile()
        {
            string text = "log-test-" + Guid.NewGuid().ToString("N");
            Log.Write(text, MsgType.Information);
            Log.Dispose();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            // Each entry is written as a tab, the text and a newline into log/yyyy-MM-dd.log under
            // the base directory. Dispose must flush it so the file can be read here.
            Assert.Contains("\t" + text + "\n", File.ReadAllText(file));
            // Writing again after Dispose must still reach the same daily file.
            Log.Write(text + "-after", MsgType.Error);
            Log.Dispose();
            Assert.Contains(text + "-after", File.ReadAllText(file));
        }
    }

    public class HttpTests
    {
        [Fact]
        public void GetPostAndDownloadReachLocalServer()
        {
            WebRequest.DefaultWebProxy = null;
            // The port is drawn from 18000–18999.
            int port = 18000 + new Random().Next(1000);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread server = new Thread(() =>
            {
                // The server thread answers exactly the four requests below: Get, Post and the two
                // downloads. Each reply echoes the method, path and body.
                for (int i = 0; i < 4; i++)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string path = ctx.Request.Url.AbsolutePath;
                    // The missing file gets a 404 with no body, and Download must then return
                    // false.
                    if (path == "/missing.ini")
                    {
                        ctx.Response.StatusCode = 404;
                        ctx.Response.Close();
                        continue;
                    }
                    byte[] reply = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + " " + path + " " + body);
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                }
            });
            server.IsBackground = true;
            server.Start();
            string url = "http://127.0.0.1:" + port + "/";

            Assert.Equal("GET /ver ", HttpUitls.Get(url + "ver"));
            Assert.Equal("POST /data {\"p\":\"压力\"}", HttpUitls.Post(url + "data", "{\"p\":\"压力\"}"));
            string dir = Path.GetTempPath();
            Assert.True(Upgrade.Download(url, "config.ini", dir, "config_.ini"));
            Assert.Equal("GET /config.ini ", File.ReadAllText(dir + "config_.ini"));
            Assert.False(Upgrade.Download(url, "missing.ini", dir, "missing_.ini"));
            server.Join(5000);
            listener.Stop();
            // With the listener stopped, Get must give an empty string instead of throwing.
            Assert.Equal("", HttpUitls.Get(url + "ver"));
        }
    }

    public class FtpTests
    {
        [Fact]
        public void UploadFileArrivesInCalibration()
        {
            string home = Path.Combine(Path.GetTempPath(), "ftp-home-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Calibration"));
            string local = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N") + ".xlsx");
            byte[] bytes = new byte[3000];
            new Random().NextBytes(bytes);
            File.WriteAllBytes(local, bytes);
            // pyftpdlib serves the temporary home folder on port 21 with the given account, and -w
            // allows writes.
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -p 21 -u FTP_USER_PLACEHOLDER -P FTP_PASSWORD_PLACEHOLDER -d " + home + " -w") { UseShellExecute = false });
            try
            {
                // The wait lasts up to 50 × 100 ms = 5 s, until a TCP connection to port 21
                // succeeds.
                for (int i = 0; i < 50 && !Listening(21); i++)
                {
                    Thread.Sleep(100);
                }
                Ftp.UploadFile(local);
                // The upload must land under the Calibration folder of the FTP home, byte for
                // byte.
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(home, "Calibration", Path.GetFileName(local))));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        private static bool Listening(int port)
        {
            try
            {
                // Connecting and closing at once is enough; a refused connection shows up as a
                // SocketException.
                using (new System.Net.Sockets.TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }
    }

    public class UartTests
    {
        [Fact]
        public void BaudRateStaysWhenTheTextIsNoNumber()
        {
            Uart uart = new Uart(new System.IO.Ports.SerialPort(), 9600);
            // Empty text is not a number, so the baud rate stays at the 9600 set in the
            // constructor.
            uart.SetBaudRate("");
            Assert.Equal(9600, uart.mSerialPort.BaudRate);
        }
    }

    public class TemplateTests
    {
        [Fact]
        public void VarItemInitMakesOneRowPerChannel()
        {
            DataTable table = new DataTable();
            DataGridView grid = new DataGridView();
            Template_HB.VarItemInit(table, grid);
            Assert.Equal(new[] { "CH", "&number", "&tag" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
            Assert.Equal(3, grid.Columns.Count);
            // One row per channel up to DEVICE_MAX_NUM. CH counts from 1 as text, so row 31 holds
            // "32", and the tag column starts empty.
            Assert.Equal(PubData.DEVICE_MAX_NUM, table.Rows.Count);
            Assert.Equal("32", table.Rows[31]["CH"]);
            Assert.Equal("", table.Rows[0]["&tag"]);
        }
    }
}
