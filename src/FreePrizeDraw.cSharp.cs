/*
 * Number helpers for a prize draw. GetBaseNumber finds the power of ten that turns every value in
 * a double array into a whole number. GetRandomNumber draws a long in a half-open range by
 * choosing its high and low 32-bit halves separately with System.Random.
 */
using System;
using System.Linq;
using System.Text;

namespace FreePrizeDraw
{
    /// <summary>
    /// 工具类.
    /// </summary>
    public static class ToolMethods
    {
        /// <summary>
        /// 获得基础数.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <returns></returns>
        public static long GetBaseNumber(double[] array)
        {
            // Returns 10^n, where n is the largest number of digits after the decimal point among
            // the values. It returns 0 for null, empty or all-integer input. Any exception is
            // swallowed and the value reached so far is returned. Example: [0.5, 0.25, 3] gives
            // "5" and "25", so n is 2 and the result is 100.
            long mResult = 0;
            try
            {
                // 验证数组有效性.
                if (array == null || array.Length == 0)
                {
                    return mResult;
                }
                // 获取小数位个数最大的数.
                string mMaxNumber = String.Empty;
                foreach (double tmp in array)
                {
                    // InvariantCulture fixes the decimal separator to '.', whatever the device
                    // locale.
                    string item = tmp.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // 是否存在点运算符.
                    if (!item.Contains('.'))
                    {
                        continue;
                    }
                    // Keeps only the digits after the point, so "0.25" becomes "25".
                    item = item.Substring(item.IndexOf('.')).Replace(".", String.Empty);
                    if (mMaxNumber.Length < item.Length)
                    {
                        mMaxNumber = item;
                    }
                }
                // 长度为0，表示为大于等于1的整数，即默认返回0.
                if (!String.IsNullOrEmpty(mMaxNumber))
                {
                    int count = mMaxNumber.Length;
                    mResult = (long)Math.Pow(10, count);
                }
            }
            catch { }
            return mResult;
        }
        /// <summary>
        /// 指定范围获得随机数.
        /// </summary>
        /// <param name="random">The random.</param>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        /// <returns></returns>
        public static long GetRandomNumber(Random random, long min, long max)
        {
            // 获得上下限的高低位值.
            byte[] tmpMinBytes = BitConverter.GetBytes(min);
            // On a little-endian machine, bytes 4 to 7 from GetBytes hold the high 32 bits and
            // bytes 0 to 3 the low 32 bits. The result is rebuilt with the same layout, so the
            // halves stay consistent.
            int tmpMinHigh = BitConverter.ToInt32(tmpMinBytes, 4);
            int tmpMinLow = BitConverter.ToInt32(new byte[] { tmpMinBytes[0], tmpMinBytes[1], tmpMinBytes[2], tmpMinBytes[3] }, 0);
            // 上限不含在内, 取 max - 1 的高低位.
            byte[] tmpMaxBytes = BitConverter.GetBytes(max - 1);
            int tmpMaxHigh = BitConverter.ToInt32(tmpMaxBytes, 4);
            int tmpMaxLow = BitConverter.ToInt32(new byte[] { tmpMaxBytes[0], tmpMaxBytes[1], tmpMaxBytes[2], tmpMaxBytes[3] }, 0);
            // 初始化随机对象.
            if (random == null)
            {
                random = new Random();
            }
            // 获取随机高位和低位.
            // 低位按无符号数取值: 高位等于下限时从下限低位起, 等于上限时到上限低位止.
            int high = (int)random.NextInt64(tmpMinHigh, tmpMaxHigh + 1L);
            int low = 0;
            if (high == tmpMinHigh)
            {
                // Low words are compared as unsigned, so a low word with all bits set counts as
                // the top of the range, and the cast back to int keeps the bit pattern. Example:
                // min 0 and max 10 give high halves of 0 for both bounds, so high is 0 and low is
                // drawn from 0 to 9.
                low = (int)random.NextInt64((uint)tmpMinLow, (high == tmpMaxHigh ? (uint)tmpMaxLow : uint.MaxValue) + 1L);
            }
            else
            {
                // When high is above the lower bound's high half, low may start at 0, and it ends
                // at the upper bound's low word only when high equals maxHigh.
                low = (int)random.NextInt64(0, (high == tmpMaxHigh ? (uint)tmpMaxLow : uint.MaxValue) + 1L);
            }
            // 计算最终随机值.
            byte[] tmpLowBytes = BitConverter.GetBytes(low);
            byte[] tmpHighBytes = BitConverter.GetBytes(high);
            byte[] tmpResultBytes = new byte[8];
            // Interleaves the halves: bytes 0 to 3 take the low word and bytes 4 to 7 the high
            // word.
            for (int i = 0; i < tmpLowBytes.Length; i++)
            {
                tmpResultBytes[i] = tmpLowBytes[i];
                tmpResultBytes[i + 4] = tmpHighBytes[i];
            }
            return BitConverter.ToInt64(tmpResultBytes, 0);
        }
    }
}
