/*
 * Computes an 8-bit reflected CRC with polynomial 0x8C by default, a zero start value and no final
 * XOR. It uses a 256-entry table filled by the constructor; a bit-by-bit routine gives the same
 * result without the table.
 */
namespace CRC
{
    /// <summary>
    /// CRC8 计算
    /// </summary>
    public class CRC8
    {
        public byte Poly { get { return poly; } }
        public byte[] crcTbl { get { return crc8tbl; } }

        private byte poly = 0x8C;
        private byte[] crc8tbl = new byte[256];

        public CRC8()
        {
            GenerateCRCTable();
        }
        public CRC8(byte poly)
        {
            this.poly = poly;
            GenerateCRCTable();
        }

        /// <summary>
        /// 生成表
        /// </summary>
        private void GenerateCRCTable()
        {
            // The entry for a byte is that byte run through eight right-shift steps; for 1 the
            // steps give 8C, 46, 23, 9D, C2, 61, BC, 5E, so crc8tbl[1] = 0x5E.
            byte remainder = 0;

            /* 计算256中可能的字节数据 */
            for (int dividend = 0; dividend < 256; ++dividend)
            {
                remainder = ((byte)dividend);

                /* 对数据的每一位做计算 */
                for (byte bit = 0; bit < 8; ++bit)
                {
                    if ((remainder & 1) != 0)
                    {
                        remainder = (byte)((remainder >> 1) ^ poly);
                    }
                    else
                    {
                        remainder >>= 1;
                    }
                }

                /* 存储中crcTable */
                crc8tbl[dividend] = remainder;
            }
        }
        /// <summary>
        /// CRC8  直接算
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        private byte CalcuCRC8_2(byte[] datas)
        {
            byte remainder = 0;

            for (int i = 0; i < datas.Length; ++i)
            {
                // XORing the byte into the register and then shifting eight times is exactly the
                // work one table lookup replaces.
                remainder ^= datas[i];

                /* 对数据的每一位做计算 */
                for (byte bit = 0; bit < 8; ++bit)
                {
                    if ((remainder & 1) != 0)
                    {
                        remainder = (byte)((remainder >> 1) ^ poly);
                    }
                    else
                    {
                        remainder = (byte)(remainder >> 1);
                    }
                }
            }
            return remainder;
        }
        /// <summary>
        /// CRC8 计算
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public byte CalcuCRC8(byte[] datas)
        {
            byte remainder = 0;

            for (int i = 0; i < datas.Length; i++)
            {
                // Because the register is only 8 bits wide, one lookup per byte covers the whole
                // update; empty input returns 0.
                remainder = crc8tbl[datas[i] ^ remainder];
            }
            return remainder;
        }
    }
}
