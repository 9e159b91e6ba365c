/*
 * Checks each CRC class against the known check value for the ASCII string "123456789", and
 * STM32_CRC32 against a single four-byte input.
 */
using CRC;
using System.Text;
using Xunit;

namespace Tests
{
    public class CRCTests
    {
        /// <summary>
        /// "123456789" is the standard check input, so the expected constants are the published
        /// check values of each named CRC variant.
        /// </summary>
        private static readonly byte[] check = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void CRC8_Maxim()
        {
            Assert.Equal(0xA1, new CRC8().CalcuCRC8(check));
        }

        [Fact]
        public void CRC16_XModem()
        {
            Assert.Equal(0x31C3, new CRC16().CalcuCRC16(check));
        }

        [Fact]
        public void CRC32_Standard()
        {
            Assert.Equal(0xCBF43926u, new CRC32().CalcuCRC32(check));
        }

        [Fact]
        public void CRC32_2_Mpeg2AndStm32()
        {
            CRC32_2 c = new CRC32_2();
            Assert.Equal(0x0376E6E7u, c.CalcuCRC32(check));
            Assert.Equal(0xDF8A8A2Bu, c.STM32_CRC32(new byte[] { 0x78, 0x56, 0x34, 0x12 }));
            // 长度不是4的倍数时补0
            Assert.Equal(c.STM32_CRC32(new byte[] { 0x78, 0x56, 0x34, 0x12, 0x01, 0x00, 0x00, 0x00 }),
                c.STM32_CRC32(new byte[] { 0x78, 0x56, 0x34, 0x12, 0x01 }));
        }
    }
}
