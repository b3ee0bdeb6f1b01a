/*
 * Static helpers with no shared state: a sleep that keeps the form responsive, a byte checksum and
 * a CRC-16 over buffer ranges, MD5 and hex text conversions, struct-to-byte marshaling in both
 * directions, Unix time stamps, tolerance comparison, round-half-to-even rounding, averaging, and
 * WMI reads of hardware serials. The buffer helpers build or check raw frames. The text helpers
 * turn such bytes into hex for display, or parse hex text back into a string.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;

namespace FenvoVel
{
    /// <summary>
    /// 文件名：common.cs
    /// 文件功能描述：通用函数
    /// </summary>

    public class Common
    {
        /// <summary>
        /// Sleeps in 100 ms slices, rounding the request up, and pumps the message queue after each
        /// slice so the form keeps working. 250 gives three slices, 300 ms in all, and zero or less
        /// returns at once. Other event handlers may run during the wait.
        /// </summary>
        public static void COM_Sleep(int sleepMs)
        {
            int sleepCnt = (sleepMs + 99) / 100;
            while (sleepCnt > 0)
            {
                System.Threading.Thread.Sleep(100);
                sleepCnt--;
                
                Application.DoEvents();
            }
        }

        //校验
        public static byte COM_CheckSum(byte[] data, int start, int len)
        {
            byte sum = 0;
            // len is used as an end position, not a count: start 2 with len 5 sums data[2] to
            // data[4]. The byte sum wraps modulo 256, so 0xF0 plus 0x20 gives 0x10.
            for (int i = start; i < len && i < data.Length; i++)
            {
                sum += data[i];
            }
            return sum;
        }

        //crc校验
        public static UInt16 COM_Crc16(byte[] pBuf, int startPos, int len)
        {
            // Starts at 0xFFFF and folds in one byte per step with shifts and XORs instead of a
            // lookup table, the CCITT polynomial 0x1021 form. As in the checksum, len is an end
            // position.
            UInt16 crc = 0xFFFF;
            for (int i = startPos; i < len && i < pBuf.Length; i++)
            {
                crc = (UInt16)((crc >> 8) | (crc << 8));
                crc ^= pBuf[i];
                crc ^= (UInt16)((crc & 0xFF) >> 4);
                crc ^= (UInt16)(crc << 12);
                crc ^= (UInt16)((crc & 0x00FF) << 5);
            }
            return crc;
        }

        //反转字符串
        public static string COM_ReverseStr(string str)
        {
            //将字符串写入char数组
            char[] cArray = str.ToCharArray();

            //反转char数组
            Array.Reverse(cArray);

            //将char数组专程string类型并返回
            return new string(cArray);
        }

        //MD5加密字符串
        public static string COM_Md5(string strText)
        {
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // The bytes come from Encoding.Default, so non-ASCII text hashes according to the
            // platform's default encoding. The 16 hash bytes come back as 32 lowercase hex digits.
            byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(strText));
            return BitConverter.ToString(hash).ToLower().Replace("-", "");
        }

        //把byte[]转换成string
        public static string COM_Bytes2String(byte[] data, int length)
        {
            StringBuilder sb = new System.Text.StringBuilder(length * 2);

            for (int i = 0; i < length; i++)
            {
                // Each byte gives two uppercase hex digits and a space, so {0x0A, 0xFF} becomes
                // "0A FF " with a trailing space.
                sb.AppendFormat("{0:X2} ", data[i]);
            }
            // Format this value to "string"
            return string.Format("{0}", sb);
        }

        //把从Excel得到的byte[]转换成string
        public static string COM_ByteStr2String(string data)
        {
            string rtnstr = "";
            int j;
            byte tbyte = 0;
            byte[] tbuf = new byte[data.Length / 2 + 1];
            int k = 0;

            j = 0;
            // Takes hex digits in pairs and skips other characters, so "41 42" gives bytes 0x41
            // and 0x42 and then the text "AB". Two 4-bit shifts push out the previous byte's bits,
            // so tbyte needs no reset. A final lone digit is never stored.
            for (int i = 0; i < data.Length; i++)
            {
                if(data[i] >= '0' &&  (data[i] <= '9') )
                {
                    tbyte <<= 4;
                    tbyte += (byte)(data[i] - '0');
                    j++;
                }
                else if(data[i] >= 'a' && (data[i] <= 'z'))
                {
                    tbyte <<= 4;
                    tbyte += (byte)(data[i] - 'a' + 10);
                    j++;
                }
                else if (data[i] >= 'A' && (data[i] <= 'Z'))
                {
                    tbyte <<= 4;
                    tbyte += (byte)(data[i] - 'A' + 10);
                    j++;
                }
                else
                {
                    continue;
                }

                if(j >= 2)
                {
                    tbuf[k++] = tbyte;
                    j = 0;
                }
            }

            // Trimming NUL at both ends drops zero padding from fixed-length fields.
            rtnstr = Encoding.Default.GetString(tbuf, 0, k).Trim('\0');

            return rtnstr;
        }

        //转换，结构体转为byte数组
        public static int COM_StructToBytes(object stObj, byte[] bytes)
        {
            // bytes must hold at least Marshal.SizeOf bytes. The size is returned so the caller
            // knows how much of the array was filled.
            int size = Marshal.SizeOf(stObj);
            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(stObj, ptr, false);
            Marshal.Copy(ptr, bytes, 0, size);
            Marshal.FreeHGlobal(ptr);
            return size;
        }
        /// <summary>
        /// 转换，结构体转为byte数组
        /// </summary>
        /// <param name="stObj"></param>
        /// <returns>转换后的byte数组</returns>
        public static byte[] COM_StructToBytes(object stObj)
        {
            int size = Marshal.SizeOf(stObj);
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);

            Marshal.StructureToPtr(stObj, ptr, false);
            Marshal.Copy(ptr, bytes, 0, size);
            Marshal.FreeHGlobal(ptr);
            return bytes;
        }

        /// <summary>
        /// 转换，byte数组转为结构体
        /// </summary>
        /// <param name="bytes">byte[] bytes</param>
        /// <param name="start">从这个位置开始转换</param>
        /// <param name="byteCnt">字节数据的总长度</param>
        /// <param name="type">结构体类型</param>
        /// <returns>转换后的指定类型结构体</returns>
        public static object COM_BytesToStruct(byte[] bytes, int start, int byteCnt, Type type)
        {
            // byteCnt is the total valid length, not a count after start: a 16-byte struct read at
            // start 10 of 20 bytes copies 10 bytes. The block is always the full struct size, so
            // PtrToStructure never reads past it.
            int size = Math.Min(Marshal.SizeOf(type), byteCnt - start);
            IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(type));
            // Fields past the given bytes read as zero.
            Marshal.Copy(new byte[Marshal.SizeOf(type)], 0, intPtr, Marshal.SizeOf(type));
            Marshal.Copy(bytes, start, intPtr, size);
            object obj = Marshal.PtrToStructure(intPtr, type);
            Marshal.FreeHGlobal(intPtr);
            return obj;
        }

        //时间戳转为C#格式时间
        public static DateTime UnixTimeStampToDateTime( double unixTimeStamp)
        {
            // Unix timestamp is seconds past epoch
            DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // The epoch has Kind Unspecified, which ToLocalTime treats as UTC, so the result is in
            // local time.
            dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
            return dtDateTime;
        }

        //获取时间戳,秒为单位
        public static string GetTimeStampString()
        {
            // Convert.ToInt64 rounds to the nearest second while GetTimeStampSeconds truncates: at
            // 100.6 s past the epoch this gives "101" and that method gives 100.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        public static UInt32 GetTimeStampSeconds()
        {
            return (UInt32)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
        }

        //毫秒为单位，取低32位，约49.7天回绕一次
        public static UInt32 GetTimeStampMilliSeconds()
        {
            // The cast through UInt64 keeps the double in range. Narrowing to UInt32 then drops
            // the high bits in the default unchecked context.
            return (UInt32)(UInt64)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds;
        }

        //比较两个数值是否在允许的误差范围内  
        //coeff:精度，0.1时精度0.1，0.01时精度0.01，---取值1，10,100---仅用于当前函数计算
        public static bool CompareValue(float dest, float cur, float deviation, int coeff)
        {
            bool flag = false;
            float diff = Math.Abs(dest - cur);
            //注意浮点数的计算精度问题,这里乘以精度再比较
            if ((((long)(diff * coeff)) > ((long)(deviation * coeff))))
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }


        //按4舍6入函数
        public static int COM_ftoi(float fVal)
        {
            // Rounds half to even using only the first two decimals. A tenths digit of 6 or more
            // rounds up and 4 or less rounds down. On 5, a nonzero hundredths digit rounds up,
            // otherwise an odd integer part does. So 2.5 stays 2, 3.5 gives 4, 2.53 gives 3 and
            // -3.5 gives -4.
            int flag = 1;
            if (fVal < 0)
            {
                flag = -1;
                fVal *= -1;
            }
            int temp1, temp2, intVal;
            temp1 = (int)fVal;
            temp2 = (int)((fVal - temp1) * 100);
            int rn = temp2 / 10;
            if (rn >= 6)
            {
                temp1++;
            }
            if (rn == 5)
            {
                if (temp2 % 10 != 0)
                {
                    temp1++;
                }
                else if (temp1 % 10 % 2 != 0)
                {
                    temp1++;
                }
            }
            temp1 *= flag;
            intVal = temp1;

            return intVal;
        }

        /// <summary>
        /// Applies the same rule at iPrecision decimals, capped at 4: the value is scaled by
        /// 10^iPrecision, rounded and divided back. So 1.25 at one decimal gives 1.2, and 1.75
        /// gives 1.8.
        /// </summary>
        public static float COM_ftof(float fVal, int iPrecision)
        {
            int flag = 1;
            float afterVal = 0;
            if (fVal < 0)
            {
                flag = -1;
                fVal *= -1;
            }
            //限制iPrecision<=4
            if (iPrecision > 4)
            {
                iPrecision = 4;
            }
            fVal *= (float)Math.Pow(10, iPrecision);
            int temp1, temp2;
            temp1 = (int)fVal;
            temp2 = (int)((fVal - temp1) * 100);
            int rn = temp2 / 10;
            if (rn >= 6)
            {
                temp1++;
            }
            if (rn == 5)
            {
                if (temp2 % 10 != 0)
                {
                    temp1++;
                }
                else if (temp1 % 10 % 2 != 0)
                {
                    temp1++;
                }
            }
            temp1 *= flag;
            afterVal = (float)(temp1 / Math.Pow(10, iPrecision));
            return afterVal;
        }

        //求平均
        public static int CalcAvageValue(int[] data, int count)
        {
            int temp = 0;
            int i, j;
            bool flag = true;
            // Sorts the caller's array in place, drops the count / 3 lowest and highest values,
            // and averages the rest with integer division: count 7 averages data[2] to data[4]
            // over 3. Below 3 values realNum is 0, and data[0] is returned unsorted.
            int realNum = count / 3;
            if (count < 3)
            {
                return data[realNum];
            }
            //冒泡排序
            for (i = 0; i < count - 1; i++)
            {
                // A pass with no swap leaves flag true and ends the sort early.
                flag = true;
                for (j = 0; j < count - i - 1; j++)
                {
                    if (data[j] > data[j + 1])
                    {
                        flag = false;
                        temp = data[j];
                        data[j] = data[j + 1];
                        data[j + 1] = temp;
                    }
                }
                if (flag)
                {
                    break;
                }
            }
            //中间部分求平均
            temp = 0;
            for (i = realNum; i < count - realNum; i++)
            {

                if (i == realNum)
                {
                    temp = data[i];
                }
                else
                {
                    temp = temp + data[i];
                }
            }
            return temp / (count - 2 * realNum);
        }

        //求平均
        public static float CalcAvageValue(float[] data, int count)
        {
            // Sorts the caller's array in place, then averages every value, so the sort does not
            // change the result. Count 0 gives NaN.
            float avage = 0;
            float temp = 0;
            int i, j;
            bool flag = true;
            //冒泡排序
            for (i = 0; i < count - 1; i++)
            {
                flag = true;
                for (j = 0; j < count - i - 1; j++)
                {
                    if (data[j] > data[j + 1])
                    {
                        flag = false;
                        temp = data[j];
                        data[j] = data[j + 1];
                        data[j + 1] = temp;
                    }
                }
                if (flag)
                {
                    break;
                }
            }

            for (i = 0; i < count; i++)
            {
                avage += data[i];
            }
            
            temp = avage / count;
            return temp;
        }

        //获取CPU序列号 注意 Processorid
        public static string GetCpuSN()
        {
            string strCpuId = null;
            // Takes ProcessorId from the first Win32_Processor instance only, and returns null if
            // WMI returns none.
            ManagementClass cimobject1 = new ManagementClass("win32_Processor");
            ManagementObjectCollection moc1 = cimobject1.GetInstances();
            foreach (ManagementObject mo in moc1)
            {
                strCpuId = mo.Properties["Processorid"].Value.ToString();
                break;
            }
            return strCpuId;
        }

        //获取硬盘序列号
        public static string GetDiskSN()
        {
            string sn = "";
            // Binds to drive D: by key, so the value is that volume's serial, not a physical disk
            // serial.
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"d:\"");
            //在这里查询硬盘序列号
            disk.Get();
            //读取D盘的卷序列号
            sn = disk.GetPropertyValue("VolumeSerialNumber").ToString();
            return sn;
        }
    }
}
