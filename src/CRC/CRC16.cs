/*
 * Computes a 16-bit CRC with a lookup table built from a polynomial (0x1021 by default). Bytes are
 * processed most significant bit first, starting from zero, with no final XOR.
 */
using System;

namespace CRC
{
    /// <summary>
    /// CRC16 计算
    /// </summary>
    public class CRC16
    {
        public UInt16 Poly { get { return poly; } }
        public UInt16[] crcTbl { get { return crctbl; } }

        private UInt16 poly = 0x1021;
        private UInt16[] crctbl = new UInt16[256];

        public CRC16()
        {
            GenerateTbl();
        }
        public CRC16(UInt16 poly)
        {
            this.poly = poly;
            GenerateTbl();
        }

        /// <summary>
        /// Each entry is the CRC of one byte shifted into the top of a zero register; for i = 1 the
        /// set bit reaches bit 15 on the eighth step, so crctbl[1] = 0x1021.
        /// </summary>
        private void GenerateTbl()
        {
            UInt16 crc, c;

            for (int i = 0; i < 256; i++)
            {
                c = (UInt16)(i << 8);
                crc = 0;
                for (int j = 8; j > 0; j--)
                {
                    if (((c ^ crc) & 0x8000) != 0)
                    {
                        crc = (UInt16)((crc << 1) ^ poly);
                    }
                    else
                    {
                        crc <<= 1;
                    }
                    c <<= 1;
                }
                crctbl[i] = crc;
            }
        }
        /// <summary>
        /// CRC16 计算
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        public UInt16 CalcuCRC16(byte[] bt)
        {
            UInt16 crc = 0;
            UInt16 da;

            for (int i = 0; i < bt.Length; i++)
            {
                // The register's high byte XOR the input byte picks the table entry, then the
                // register shifts left by 8; empty input returns 0.
                da = (UInt16)(crc >> 8);
                crc = (UInt16)((crc << 8) ^ crctbl[(da ^ bt[i]) & 0xff]);
            }
            return crc;
        }
    }
}
