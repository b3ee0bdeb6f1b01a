/*
 * Routes ammeter setup, teardown and current reads to one static driver class per meter model,
 * chosen by an integer type code. Each method first checks PubData.DebugEn.bAmmeter. When it is
 * set, no port is touched: setup and teardown report success and ReadCurrent returns a fixed 4.0.
 * Otherwise the call goes to the matching driver, which opens, uses and closes the Uart itself,
 * and the driver's boolean result is returned. Callers pass the same Uart and type code to each
 * method.
 */
namespace FenvoVel
{
    public class Ammeter
    {
        /// <summary>
        /// Model codes accepted as type; every switch below maps each code to the same driver
        /// class, and any other value falls to default and returns false.
        /// </summary>
        public const int AMMETER_8808A = 0;
        public const int AMMETER_DM3058 = 1;
        public const int AMMETER_34401A = 2;
        public const int AMMETER_VC8246B = 3;
        public const int AMMETER_34970A = 4;
        public const int AMMETER_VC8155 = 5;
        public const int AMMETER_VC8265 = 6;
        public const int AMMETER_VC8165 = 7;

        /// <summary>
        /// Prepares the meter for current readings and returns the driver's Init result; a VC8265
        /// is configured at 115200 baud, every other model at 9600.
        /// </summary>
        public static bool InitConfig(Uart uart, int type)
        {
            bool status = false;
            if (PubData.DebugEn.bAmmeter)
            {
                return true;
            }
            
            // Set before the switch so that a 115200 left on the port by an earlier VC8265 call is
            // undone for the other models.
            uart.mSerialPort.BaudRate = 9600;
            switch (type)
            {
                case AMMETER_8808A:
                    status = FenvoVel.Ammeter_8808A.Init(uart);
                    break;
                case AMMETER_DM3058:
                    status = FenvoVel.Ammeter_DM3058.Init(uart); 
                    break;
                case AMMETER_34401A:
                    status = FenvoVel.Ammeter_34401A.Init(uart);
                    break;
                case AMMETER_VC8246B:
                    status = FenvoVel.Ammeter_8246B.Init(uart);
                    break;
                case AMMETER_34970A:
                    status = FenvoVel.Ammeter_34970A.Init(uart);
                    break;
                case AMMETER_VC8155:
                    status = FenvoVel.Ammeter_8155.Init(uart);
                    break;
                case AMMETER_VC8265:
                    // Overrides the 9600 above; this must come before the driver call, which opens
                    // the port itself.
                    uart.mSerialPort.BaudRate = 115200;
                    status = FenvoVel.Ammeter_8265.Init(uart);
                    break;
                case AMMETER_VC8165:
                    status = FenvoVel.Ammeter_8165.Init(uart);
                    break;
                default:
                    break;
            }

            return status;
        }

        /// <summary>
        /// Only the 34401A and 34970A drivers send commands here; the other six return true at once
        /// without touching the port.
        /// </summary>
        public static bool DeInit(Uart uart, int type)
        {
            bool status = false;
            if (PubData.DebugEn.bAmmeter)
            {
                return true;
            }

            uart.mSerialPort.BaudRate = 9600;
            switch (type)
            {
                case AMMETER_8808A:
                    status = FenvoVel.Ammeter_8808A.DeInit(uart);
                    break;
                case AMMETER_DM3058:
                    status = FenvoVel.Ammeter_DM3058.DeInit(uart);
                    break;
                case AMMETER_34401A:
                    status = FenvoVel.Ammeter_34401A.DeInit(uart);
                    break;
                case AMMETER_VC8246B:
                    status = FenvoVel.Ammeter_8246B.DeInit(uart);
                    break;
                case AMMETER_34970A:
                    status = FenvoVel.Ammeter_34970A.DeInit(uart);
                    break;
                case AMMETER_VC8155:
                    status = FenvoVel.Ammeter_8155.DeInit(uart);
                    break;
                case AMMETER_VC8265:
                    uart.mSerialPort.BaudRate = 115200;
                    status = FenvoVel.Ammeter_8265.DeInit(uart);
                    break;
                case AMMETER_VC8165:
                    status = FenvoVel.Ammeter_8165.DeInit(uart);
                    break;
                default:
                    break;
            }

            return status;
        }

        /// <summary>
        /// Unlike the two methods above, this sets no baud rate except for VC8265. Any other model
        /// reads at whatever rate the port already has, which is 9600 after InitConfig or DeInit
        /// for that model.
        /// </summary>
        public static bool ReadCurrent(Uart uart, int type, out float current)
        {
            bool status = false;
            // Assigned first because current is an out parameter and the default path returns
            // without any driver setting it.
            current = 0;
            if (PubData.DebugEn.bAmmeter)
            {
                current = 4.0f;
                return true;
            }
            
            switch (type)
            {
                case AMMETER_8808A:
                    status = FenvoVel.Ammeter_8808A.ReadCurrent(uart, out current);
                    break;
                case AMMETER_DM3058:
                    status = FenvoVel.Ammeter_DM3058.ReadCurrent(uart, out current);
                    break;
                case AMMETER_34401A:
                    status = FenvoVel.Ammeter_34401A.ReadCurrent(uart, out current);
                    break;
                case AMMETER_VC8246B:
                    status = FenvoVel.Ammeter_8246B.ReadCurrent(uart, out current);
                    break;
                case AMMETER_34970A:
                    status = FenvoVel.Ammeter_34970A.ReadCurrent(uart, out current);
                    break;
                case AMMETER_VC8155:
                    status = FenvoVel.Ammeter_8155.ReadCurrent(uart, out current);
                    break;
                case AMMETER_VC8265:
                    uart.mSerialPort.BaudRate = 115200;
                    status = FenvoVel.Ammeter_8265.ReadCurrent(uart, out current);
                    break;
                case AMMETER_VC8165:
                    status = FenvoVel.Ammeter_8165.ReadCurrent(uart, out current);
                    break;
                default:
                    break;
            }

            return status;
        }
    }
}
