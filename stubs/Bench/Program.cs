// Stand-in for the test bench's instruments (not the real devices): answers on the bench ends of
// pseudo-terminal pairs, one line each for the pressure controller, the multimeter, the CC08C
// channel box (Modbus RTU slave 1) and the HART line of the transmitters behind the box. Every
// answer is computed from one shared state: the controller's setpoint, the box's coils and each
// transmitter's settings.
//
// Usage: mono Bench.exe --ctrl PATH --meter PATH --box PATH --hart PATH
//            [--ctrl-model 0..6] [--meter-model 0..7] [--count N] [--fault CH:MA]
//   --ctrl-model  as PressureCtrl.PRE_GEN_*: 0 CPC4000, 1 CPC6000, 2 CPC6050 (default), 3 POC8,
//                 4 ConST82X, 5 PACE5000, 6 ConST860
//   --meter-model as Ammeter.AMMETER_*: 0 8808A (default), 1 DM3058, 2 34401A, 3 VC8246B,
//                 4 34970A, 5 VC8155, 6 VC8265, 7 VC8165
//   --count       transmitters on box channels 1..N (default 2, at most 32); odd channels are
//                 own brand (manufacturer 248), even channels another manufacturer
//   --fault CH:MA adds MA milliamps to the loop current of channel CH (1-based, as the program
//                 numbers them) outside fixed-current mode, so that channel tests NG
// Each exchange is printed on standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace Bench
{
    /// <summary>
    /// Takes one request from the start of buf (len bytes) and puts the answer, if any, in reply.
    /// Returns the bytes used, 0 while the request is still incomplete.
    /// </summary>
    delegate int Taker(byte[] buf, int len, List<byte> reply);

    class Program
    {
        public static readonly object Sync = new object();
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly string[] CTRL_NAMES = { "CPC4000", "CPC6000", "CPC6050", "POC8", "ConST82X", "PACE5000", "ConST860" };
        private static readonly string[] METER_NAMES = { "8808A", "DM3058", "34401A", "VC8246B", "34970A", "VC8155", "VC8265", "VC8165" };

        static int Main(string[] args)
        {
            string ctrlPath = null, meterPath = null, boxPath = null, hartPath = null;
            int ctrlModel = 2, meterModel = 0, count = 2, faultCh = 0;
            double fault = 0;

            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--ctrl": ctrlPath = v; break;
                    case "--meter": meterPath = v; break;
                    case "--box": boxPath = v; break;
                    case "--hart": hartPath = v; break;
                    case "--ctrl-model": ctrlModel = int.Parse(v); break;
                    case "--meter-model": meterModel = int.Parse(v); break;
                    case "--count": count = int.Parse(v); break;
                    case "--fault":
                        string[] parts = v.Split(':');
                        faultCh = int.Parse(parts[0]);
                        fault = double.Parse(parts[1], Inv);
                        break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }
            if (ctrlPath == null || meterPath == null || boxPath == null || hartPath == null
                || ctrlModel < 0 || ctrlModel > 6 || meterModel < 0 || meterModel > 7 || count < 0 || count > 32)
            {
                Console.Error.WriteLine("usage: Bench.exe --ctrl PATH --meter PATH --box PATH --hart PATH"
                    + " [--ctrl-model 0..6] [--meter-model 0..7] [--count 0..32] [--fault CH:MA]");
                return 2;
            }

            Controller ctrl = new Controller(ctrlModel);
            Box box = new Box();
            HartLine hart = new HartLine(box, ctrl, count);
            if (faultCh >= 1 && faultCh <= count)
            {
                hart.Devices[faultCh - 1].Fault = fault;
            }
            Meter meter = new Meter(meterModel, hart);

            Start("ctrl", ctrlPath, true, ctrl.Take);
            Start("meter", meterPath, true, meter.Take);
            Start("box", boxPath, false, box.Take);
            Start("hart", hartPath, false, hart.Take);
            Console.WriteLine("bench ready: controller " + CTRL_NAMES[ctrlModel] + ", multimeter " + METER_NAMES[meterModel]
                + ", " + count + " transmitter(s)" + (fault != 0 ? ", fault " + fault.ToString(Inv) + " mA on channel " + faultCh : ""));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static void Start(string name, string path, bool text, Taker take)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Thread t = new Thread(() => Serve(name, fs, text, take));
            t.IsBackground = true;
            t.Start();
        }

        static void Serve(string name, FileStream fs, bool text, Taker take)
        {
            byte[] buf = new byte[1024];
            byte[] chunk = new byte[256];
            int len = 0;
            DateTime last = DateTime.MinValue;

            while (true)
            {
                int n;
                try
                {
                    n = fs.Read(chunk, 0, chunk.Length);
                }
                catch (IOException ex)
                {
                    Console.WriteLine(name + ": line closed (" + ex.Message + ")");
                    Environment.Exit(1);
                    return;
                }
                if (n <= 0)
                {
                    Thread.Sleep(50);
                    continue;
                }
                // A pause between bytes starts a new request, so a broken one is not kept.
                if ((DateTime.Now - last).TotalMilliseconds > 200 || len + n > buf.Length)
                {
                    len = 0;
                }
                last = DateTime.Now;
                Array.Copy(chunk, 0, buf, len, n);
                len += n;

                while (len > 0)
                {
                    List<byte> reply = new List<byte>();
                    int used;
                    lock (Sync)
                    {
                        used = take(buf, len, reply);
                    }
                    if (used == 0)
                    {
                        break;
                    }
                    byte[] answer = reply.ToArray();
                    if (answer.Length > 0)
                    {
                        fs.Write(answer, 0, answer.Length);
                        fs.Flush();
                    }
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff", Inv) + " " + name + " < "
                        + Show(buf, used, text) + (answer.Length > 0 ? "  > " + Show(answer, answer.Length, text) : ""));
                    Array.Copy(buf, used, buf, 0, len - used);
                    len -= used;
                }
            }
        }

        static string Show(byte[] b, int n, bool text)
        {
            if (text)
            {
                return Encoding.ASCII.GetString(b, 0, n).Replace("\r", "\\r").Replace("\n", "\\n");
            }
            return BitConverter.ToString(b, 0, n).Replace('-', ' ');
        }

        /// <summary>
        /// Text lines end with '\n'; answer gets the line without its line end and returns the
        /// reply text, or null for none.
        /// </summary>
        public static int TakeLine(byte[] buf, int len, List<byte> reply, Func<string, string> answer)
        {
            int end = Array.IndexOf(buf, (byte)'\n', 0, len);
            if (end < 0)
            {
                return 0;
            }
            string line = Encoding.ASCII.GetString(buf, 0, end).Trim('\r', ' ');
            string r = answer(line);
            if (r != null)
            {
                reply.AddRange(Encoding.ASCII.GetBytes(r));
            }
            return end + 1;
        }

        /// <summary>
        /// The number after the first space; a decimal comma (from the sender's culture) is read
        /// as a point.
        /// </summary>
        public static double Arg(string line)
        {
            double v;
            int sp = line.IndexOf(' ');
            double.TryParse(sp < 0 ? "" : line.Substring(sp + 1).Replace(',', '.'), NumberStyles.Float, Inv, out v);
            return v;
        }
    }
}
