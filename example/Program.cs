/*
 * Reads a firmware image, packs it with BinGenerate.Encrypt into firmware.bin in the output
 * directory, then reads that file back with Decrypt. It prints the recovered header fields and
 * several CRC checksums of the recovered data. It then renders a bitmap as an LCD-style dot-matrix
 * image saved as lcd.png. Arguments are taken by position: args[0] firmware, args[1] bitmap,
 * args[2] output directory.
 */
using BINGenerate;
using CRC;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Example
{
    class Program
    {
        // 用法: Example <固件文件> <位图文件> <输出目录>
        static int Main(string[] args)
        {
            BinInfo info = new BinInfo();
            info.productName = "DemoBoard";
            info.softVersion = "V1.0.0";
            info.HWVersion = "V2.1";
            info.startAddr = 0x08004000;
            info.data = File.ReadAllBytes(args[0]);
            // len is set to the full length of the loaded image, so the printed length after the
            // round trip can be compared with the input file size.
            info.len = (uint)info.data.Length;

            string binPath = Path.Combine(args[2], "firmware.bin");
            if (!BinGenerate.Encrypt(binPath, info))
            {
                Console.WriteLine("Encrypt failed: " + binPath);
                // Exit code 1 covers both a failed Encrypt and a failed Decrypt; 0 is returned
                // only after all steps finish.
                return 1;
            }
            BinInfo read;
            if (!BinGenerate.Decrypt(binPath, out read))
            {
                Console.WriteLine("Decrypt failed: " + binPath);
                return 1;
            }
            Console.WriteLine("Product:    " + read.productName);
            Console.WriteLine("Software:   " + read.softVersion);
            Console.WriteLine("Hardware:   " + read.HWVersion);
            Console.WriteLine("Start addr: 0x{0:X8}", read.startAddr);
            Console.WriteLine("Length:     {0}", read.len);

            // Every checksum is taken over read.data, the payload recovered by Decrypt, not over
            // the bytes of firmware.bin on disk.
            Console.WriteLine("CRC8:       0x{0:X2}", new CRC8().CalcuCRC8(read.data));
            Console.WriteLine("CRC16:      0x{0:X4}", new CRC16().CalcuCRC16(read.data));
            Console.WriteLine("CRC32:      0x{0:X8}", new CRC32().CalcuCRC32(read.data));
            // A single CRC32_2 instance serves both the MPEG-2 style CRC and the STM32 style CRC.
            CRC32_2 crc32_2 = new CRC32_2();
            Console.WriteLine("CRC32/MPEG: 0x{0:X8}", crc32_2.CalcuCRC32(read.data));
            Console.WriteLine("STM32 CRC:  0x{0:X8}", crc32_2.STM32_CRC32(read.data));

            using (Bitmap bmp = new Bitmap(args[1]))
            {
                DotMatrix.DotMatrix.Create(bmp).Save(Path.Combine(args[2], "lcd.png"), ImageFormat.Png);
            }
            return 0;
        }
    }
}
