/*
 * Holds program-wide static state and lookup tables for pressure devices: constants, per-role
 * serial port and type slots, HART unit and command codes, and a Param block that other code fills
 * in and reads. The unit helpers each keep a copy of one 17-entry table of HART unit codes, and
 * its order also serves as a selection index. GetUnitString, GetUnitValue and GetUnitSelectIdx
 * therefore agree only while those copies keep the same order. PresUnitConvert converts pressures
 * between unit codes by passing through pascals with the two coefficient tables.
 */
using System;
using System.Windows.Forms;

namespace FenvoVel
{
    public class PubData
    {
        public static byte MFR_ZENTANIA_ID = 248;
        public static byte DEVICE_MAX_NUM = 32;
        public static byte FACTORY_TEST_PRESS_NUM = 5;
        /// <summary>
        /// Sensor type codes 0 to 2. GetSensorTypeStr indexes its labels in this same order.
        /// </summary>
        public static byte SENSOR_TYPE_BIAOYA = 0;
        public static byte SENSOR_TYPE_JUEYA = 1;
        public static byte SENSOR_TYPE_CHAYA = 2;
        public static int CALIB_P_COEFF = 1000;
        public static int CALIB_A_COEFF = 10000;
        public static float CURRENT_4MA = 4f;
        public static float CURRENT_20MA = 20f;

        public static class ControllerType
        {
            /// <summary>
            /// This must stay a const, so CtrlBoard.CTRL_BOX_NONE must also be a compile-time
            /// constant.
            /// </summary>
            public const int SINGLE_CTRL = CtrlBoard.CTRL_BOX_NONE;
        }

        public static class DebugEn
        {
            public static bool bPresCtrl = false;
            public static bool bAmmeter = false;
            public static bool bCtrlBoard = false;
            public static bool bHart = false;
        }

        public static class DevType
        {
            public static int presCtrl;
            public static int ammeter;
            public static int measure;
            public static int chCtrl;
            public static int valve;
        }

        /// <summary>
        /// One shared Uart slot per role. Each starts null until other code assigns it.
        /// </summary>
        public static class DevUart
        {
            public static Uart presCtrl;
            public static Uart ammeter;
            public static Uart chCtrl;
            public static Uart hart;
        }

        public static class HartUnit
        {
            /// <summary>
            /// Numeric HART unit codes. The same values, in a different order, make up the
            /// u8UnitCode tables below; for example 0x0B = 11 is Pa and 0xF0 = 240 is mH2O.
            /// </summary>
            public static int UNIT_Pa = 0x0B;
            public static int UNIT_kPa = 0x0C;
            public static int UNIT_MPa = 237;
            public static int UNIT_psi = 6;
            public static int UNIT_bar = 7;
            public static int UNIT_mbar = 8;
            public static int UNIT_torr = 13;
            public static int UNIT_ATM = 14;
            public static int UNIT_InH2O = 1;
            public static int UNIT_InHg = 2;
            public static int UNIT_FtH2O = 3;
            public static int UNIT_mmH2O = 4;
            public static int UNIT_mmHg = 5;
            public static int UNIT_mH2O = 0xF0;
            public static int UNIT_mHg = 0xF1;
            public static int UNIT_g_cm2 = 9;
            public static int UNIT_kg_cm2 = 10;
        }

        public static class HartCmd
        {
            /// <summary>
            /// Each command number is sent as one byte. LoopMode is written in decimal, so 40
            /// equals 0x28.
            /// </summary>
            public static byte Scan = 0;
            public static byte WrMsg = 0x11;
            public static byte WrTag = 0x12;
            public static byte WrDamp = 0x22;
            public static byte WrUnit = 0x2C;
            public static byte WrRange = 0x23;
            public static byte LoopMode = 40;
            public static byte Trim4mA = 0x2D;
            public static byte Trim20mA = 0x2E;
            public static byte WrTranf = 0x2F;
            public static byte TrimUpper = 0x82;
            public static byte TrimLower = 0x83;
            public static byte TrimUpperVL = 0xA1;
            public static byte TrimLowerVL = 0xA2;
        }

        public static class Check
        {
            public static int currentDelay = 6;
            public static int currentCheckNum = 3;
            public static int currentInterval = 3;
            public static int presCheckNum = 3;
            public static int presInterval = 3;
        }

        public static class Param
        {
            public static byte pressUnit;
            public static float URV;
            public static float LRV;
            public static byte sensorType;
            public static string tag;
            public static string desc;
            public static string msg;
            public static string date;
            public static float testUpper;
            public static float testLower;
            /// <summary>
            /// Both arrays are sized once, when Param is first used, from FACTORY_TEST_PRESS_NUM
            /// (5). Later changes to that field do not resize them.
            /// </summary>
            public static float[] testPoint = new float[PubData.FACTORY_TEST_PRESS_NUM];
            public static float[] current = new float[PubData.FACTORY_TEST_PRESS_NUM];
            public static bool writeParam;
            public static bool trim4mA;
            public static bool trim20mA;
            public static bool pvZero;
            public static bool trimLower;
            public static float lowerTrimVal;
            public static bool trimUpper;
            public static float upperTrimVal;
            public static float deviation;
            /// <summary>
            /// Sized once from DEVICE_MAX_NUM (32), following the same rule as the arrays above.
            /// </summary>
            public static string[] tags = new string[PubData.DEVICE_MAX_NUM];
            public static int retryNum;
        }

        public static int deviceNum = 0;
        public static float presAllowDiff = 0;
        public static int pressDelay = 0;
        public static string pressDotNum = "";
        public class Item
        {
            public int row;
            public int col;
            public string value;
        }
        /// <summary>
        /// Does a linear search of the code table and returns the label at the matching index; for
        /// example, 237 sits at index 2 and yields "MPa". A code not in the table yields an empty
        /// string.
        /// </summary>
        public static string GetUnitString(byte unitVal)
        {
            // The two arrays are parallel and must keep the same length and order, which also
            // matches GetUnitValue and GetUnitSelectIdx.
            byte[] u8UnitCode = new byte[] { 11, 12, 237, 6, 7, 8, 13, 14, 1, 2, 3, 4, 5, 240, 241, 9, 10 };
            string[] strUnit = new string[] { "Pa", "kPa", "MPa", "psi", "bar", "mbar", "Torr", "atm", "inH2O", "inHg", "ftH2O", "mmH2O", "mmHg", "mH2O", "mHg", "g/cm2", "kg/cm2" };
            string strText = "";
            int i = 0;
            for (i = 0; i < u8UnitCode.Length; ++i)
            {
                if (u8UnitCode[i] == unitVal)
                {
                    strText = strUnit[i];
                    break;
                }
            }
            return strText;
        }
        /// <summary>
        /// Maps a selection index to its unit code using the shared table order; index 1 gives 12
        /// (kPa). A negative index returns 0, which is not in the table, and an index of 17 or more
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static byte GetUnitValue(int selectIdx)
        {
            byte[] u8UnitCode = new byte[] { 11, 12, 237, 6, 7, 8, 13, 14, 1, 2, 3, 4, 5, 240, 241, 9, 10 };
            byte retUnitVal;
            if (selectIdx >= 0)
            {
                retUnitVal = u8UnitCode[selectIdx];
            }
            else
            {
                retUnitVal = 0;
            }
            return retUnitVal;
        }
        /// <summary>
        /// Inverse of GetUnitValue: finds the index of unitVal, so 240 gives 13. An unknown code
        /// returns 0, the same index as Pa, and cannot be told apart from it.
        /// </summary>
        public static int GetUnitSelectIdx(byte unitVal)
        {
            byte[] u8UnitCode = new byte[] { 11, 12, 237, 6, 7, 8, 13, 14, 1, 2, 3, 4, 5, 240, 241, 9, 10 };
            int retUnitSelectIdx = 0;
            for (int i = 0; i < u8UnitCode.Length; ++i)
            {
                if (u8UnitCode[i] == unitVal)
                {
                    retUnitSelectIdx = i;
                    break;
                }
            }
            return retUnitSelectIdx;
        }
        public class Convert
        {
            public int unit;
            public double fCoeff;
        }
        /// <summary>
        /// Multipliers from each unit to pascals, looked up by unit code in PresUnitConvert. Pa has
        /// no entry because that method skips the lookup when the unit is Pa.
        /// </summary>
        public static Convert[] mCoeffOther2Pa = new Convert[]
        {
            new Convert(){unit = HartUnit.UNIT_kPa, fCoeff = 1000},
            new Convert(){unit = HartUnit.UNIT_MPa, fCoeff = 1000000},
            new Convert(){unit = HartUnit.UNIT_psi, fCoeff = 6894.757},
            new Convert(){unit = HartUnit.UNIT_bar, fCoeff = 100000},
            new Convert(){unit = HartUnit.UNIT_mbar, fCoeff = 100},
            new Convert(){unit = HartUnit.UNIT_torr, fCoeff = 133.321990},
            new Convert(){unit = HartUnit.UNIT_ATM, fCoeff = 101324.99660},
            new Convert(){unit = HartUnit.UNIT_InH2O, fCoeff = 249.0820520},
            new Convert(){unit = HartUnit.UNIT_InHg, fCoeff = 3386.3786981},
            new Convert(){unit = HartUnit.UNIT_FtH2O, fCoeff = 2988.984624},
            new Convert(){unit = HartUnit.UNIT_mmH2O, fCoeff = 9.80665},
            new Convert(){unit = HartUnit.UNIT_mmHg, fCoeff = 133.3219921},
            new Convert(){unit = HartUnit.UNIT_mH2O, fCoeff = 9806.65},
            new Convert(){unit = HartUnit.UNIT_mHg, fCoeff = 133321.9921},
            new Convert(){unit = HartUnit.UNIT_g_cm2, fCoeff = 98.0665},
            new Convert(){unit = HartUnit.UNIT_kg_cm2, fCoeff = 98066.5},
        };
        /// <summary>
        /// Each entry is the reciprocal of its mCoeffOther2Pa entry, given to fewer digits, so
        /// converting there and back is approximate. For example, 1 atm goes to 101324.9966 Pa,
        /// then * 0.0000098692327 = about 1.0000 atm.
        /// </summary>
        public static Convert[] mCoeffPa2Other = new Convert[]
        {
            new Convert(){unit = HartUnit.UNIT_kPa, fCoeff = 0.001},
            new Convert(){unit = HartUnit.UNIT_MPa, fCoeff = 0.000001},
            new Convert(){unit = HartUnit.UNIT_psi, fCoeff = 0.00014503774},
            new Convert(){unit = HartUnit.UNIT_bar, fCoeff = 0.00001},
            new Convert(){unit = HartUnit.UNIT_mbar, fCoeff = 0.01},
            new Convert(){unit = HartUnit.UNIT_torr, fCoeff = 0.0075006 },           
            new Convert(){unit = HartUnit.UNIT_ATM, fCoeff = 0.0000098692327},
            new Convert(){unit = HartUnit.UNIT_InH2O, fCoeff = 0.0040147},
            new Convert(){unit = HartUnit.UNIT_InHg, fCoeff = 0.0002953},
            new Convert(){unit = HartUnit.UNIT_FtH2O, fCoeff = 0.0003346},
            new Convert(){unit = HartUnit.UNIT_mmH2O, fCoeff = 0.1019716},
            new Convert(){unit = HartUnit.UNIT_mmHg, fCoeff = 0.0075006 },
            new Convert(){unit = HartUnit.UNIT_mH2O, fCoeff = 0.0001019716},
            new Convert(){unit = HartUnit.UNIT_mHg, fCoeff = 0.0000075006},
            new Convert(){unit = HartUnit.UNIT_g_cm2, fCoeff = 0.01019716},
            new Convert(){unit = HartUnit.UNIT_kg_cm2, fCoeff = 0.0000101971621}
        };
        /// <summary>
        /// Index 0 is high alarm and 1 is low alarm. Any other value returns an empty string
        /// instead of throwing.
        /// </summary>
        public static string GetAlarmModeStr(byte alarmMode)
        {
            string[] strAlarmMode = new string[] { "高报警", "低报警" };
            if (alarmMode < strAlarmMode.Length)
            {
                return strAlarmMode[alarmMode];
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Index 0 is linear and 1 is square root. Other values give an empty string.
        /// </summary>
        public static string GetTranCodeStr(byte codeMode)
        {
            string[] strCodeMode = new string[] { "线性", "开方" };
            if (codeMode < strCodeMode.Length)
            {
                return strCodeMode[codeMode];
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Labels for gauge, absolute and differential, at indexes matching the SENSOR_TYPE_
        /// constants 0 to 2. Other values give an empty string.
        /// </summary>
        public static string GetSensorTypeStr(byte sensorType)
        {
            string[] strSensorType = new string[] { "表压", "绝压", "差压" };
            if (sensorType < strSensorType.Length)
            {
                return strSensorType[sensorType];
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Indexes six tolerance fractions; for example, 2 gives 0.001. A negative index falls back
        /// to 0.00075, the same as index 1, and an index above 5 throws.
        /// </summary>
        public static float GetDeviationValue(int selectIdx)
        {
            float[] valDeviation = new float[] { 0.0005f, 0.00075f, 0.001f, 0.002f, 0.0025f, 0.005f };
            if (selectIdx >= 0)
            {
                return valDeviation[selectIdx];
            }
            else
            {
                return 0.00075F;
            }
        }

        public static byte u8RespCode2;

        /// <summary>
        /// Converts in two steps through pascals: multiply by the source unit's mCoeffOther2Pa
        /// entry, then by the destination's mCoeffPa2Other entry. Each product is computed in
        /// double and cast to float. Example: 2 bar to kPa gives 2 * 100000 = 200000 Pa, then *
        /// 0.001 = 200 kPa.
        /// </summary>
        public static float PresUnitConvert(float fRawValue, int srcUnit, int dstUnit)
        {
            float fValue = fRawValue;
            // Identical units return the input exactly, with no rounding from a round trip through
            // pascals.
            if (srcUnit == dstUnit)
            {
                return fValue;
            }

            // An unknown source code finds no entry, so fRawValue passes on unchanged and is
            // treated as pascals.
            if (srcUnit != HartUnit.UNIT_Pa)
            {
                for (int i = 0; i < mCoeffOther2Pa.Length; ++i)
                {
                    if (srcUnit == mCoeffOther2Pa[i].unit)
                    {
                        fValue = (float)(fRawValue * mCoeffOther2Pa[i].fCoeff);
                        break;
                    }
                }
            }

            // An unknown destination code likewise leaves the value in pascals.
            if (dstUnit != HartUnit.UNIT_Pa)
            {
                for (int i = 0; i < mCoeffPa2Other.Length; ++i)
                {
                    if (dstUnit == mCoeffPa2Other[i].unit)
                    {
                        fValue = (float)(fValue * mCoeffPa2Other[i].fCoeff);
                        break;
                    }
                }
            }

            return fValue;
        }
    }
}
