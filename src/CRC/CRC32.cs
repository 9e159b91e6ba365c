/*
 * Two table-driven 32-bit CRCs. CRC32_2 is MSB-first with polynomial 0x04C11DB7, start value
 * 0xFFFFFFFF and no final XOR. CRC32 is the reflected form with polynomial 0xEDB88320, start value
 * and final XOR both 0xFFFFFFFF. Each class fills its 256-entry table in the constructor and
 * reuses it on every call.
 */
using System;
using System.Collections.Generic;
namespace CRC
{
    public class CRC32_2
    {
        public uint Poly { get { return QUOTIENT; } }
        public uint[] crc32Tbl { get { return this.crc32tbl; } }

        private uint[] crc32tbl = new uint[256];
        static readonly uint QUOTIENT = 0x04C11DB7;

        public CRC32_2()
        {
            BuildTable32();
        }
        private void BuildTable32()
        {
            for (uint i = 0; i < 256; i++)
            {
                uint j;
                // The byte sits in the top 8 bits, so the MSB-first loop treats it like the first
                // byte of a message.
                uint crc = i << 24;
                uint tmp = 0;
                for (j = 0; j < 8; j++)
                {
                    if (((crc ^ tmp) & 0x80000000) != 0)
                    {
                        tmp = (tmp << 1) ^ QUOTIENT;
                    }
                    else
                    {
                        tmp <<= 1;
                    }
                    crc <<= 1;
                }
                crc32tbl[i] = tmp;
            }
        }

        /// <summary>
        /// CRC32-MPEG-2算法
        /// </summary>
        /// <param name="aData"></param>
        /// <returns></returns>
        public uint CalcuCRC32(byte[] aData)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < aData.Length; i++)
            {
                // crc >> 24 is at most 255, so XOR with a byte always indexes inside the table;
                // empty input returns 0xFFFFFFFF.
                crc = (crc << 8) ^ crc32tbl[((crc >> 24) ^ aData[i])];
            }
            return crc;
        }
        /// <summary>
        /// Hashes the UTF-16 little-endian bytes, so "A" feeds 0x41 0x00.
        /// </summary>
        public uint CalcuCRC32(string aData)
        {
            return CalcuCRC32(System.Text.Encoding.Unicode.GetBytes(aData));
        }
        /// <summary>
        /// STM32算法
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public uint STM32_CRC32(byte[] datas)
        {
            // Reverses each 4-byte group and zero-pads the last group to four bytes: {1,2,3,4,5}
            // becomes {4,3,2,1,0,0,0,5} before the CRC.
            List<byte> bts = new List<byte>(datas.Length);
            for (int i = 0; i < (int)Math.Ceiling(datas.Length / 4.0); ++i)
            {
                for (int k = 3; k >= 0; k--)
                {
                    if (i * 4 + k < datas.Length)
                    {
                        bts.Add(datas[i * 4 + k]);
                    }
                    else
                    {
                        bts.Add(0x00);
                    }
                }
            }
            return CalcuCRC32(bts.ToArray());
        }
    }
    public class CRC32
    {
        public UInt32 Ploly { get { return ploly; } }
        public UInt32[] rc32Tbl { get { return crc32tbl; } }

        private UInt32[] crc32tbl = new uint[256];
        private UInt32 ploly = 0xEDB88320;

        public CRC32()
        {
            CalcuCRC32Table(ploly);
        }
        /// <summary>
        /// Reflected table: each step shifts right and XORs in the polynomial when the low bit was
        /// 1, giving crc32tbl[1] = 0x77073096.
        /// </summary>
        private void CalcuCRC32Table(UInt32 ploly)
        {
            UInt32 crc = 0;
            for (int i = 0; i < 256; i++)
            {
                crc = (UInt32)i;
                for (int j = 0; j < 8; j++)
                {
                    if ((crc & 1) == 1)
                    {
                        crc = (crc >> 1) ^ ploly;
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }
                crc32tbl[i] = crc;
            }
        }
        /// <summary>
        /// CRC32标准算法（反射多项式0xEDB88320）
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public UInt32 CalcuCRC32(byte[] datas)
        {
            UInt32 crc = 0xFFFFFFFF;
            for (int i = 0; i < datas.Length; i++)
            {
                // The register's low byte XOR the input picks the entry; because of the final XOR,
                // empty input returns 0.
                crc = crc32tbl[(crc ^ datas[i]) & 0xff] ^ (crc >> 8);
            }
            return (crc ^ 0xFFFFFFFF);
        }
        /// <summary>
        /// Hashes UTF-16 little-endian bytes, so the result differs from a CRC over the ASCII bytes
        /// of the same text.
        /// </summary>
        public UInt32 CalcuCRC32(string datas)
        {
            return CalcuCRC32(System.Text.Encoding.Unicode.GetBytes(datas));
        }
    }
}
