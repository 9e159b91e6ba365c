/*
 * Packs firmware code and its descriptive fields into an RC4-encrypted image file, and unpacks
 * such images back into a BinInfo. Encrypt lays out a 92-byte big-endian header: three 16-byte
 * ASCII fields, a 32-byte time text, the length, the start address and a CRC32 of the code. It
 * then appends the code and a CRC32 of everything before it, and encrypts the whole buffer with
 * the shared static key. Both Decrypt overloads reverse this: decrypt, check the trailing CRC,
 * parse the fixed offsets, check the code CRC, and only then fill binInfo. The encoder and
 * decoders must agree on every offset, the key and the CRC32 class.
 */
using CRC;
using RC4;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BINGenerate
{
    /// <summary>
    /// 编码方式
    /// key为固定的字符串
    /// 用ASCII码编码
    /// 包含：(CRC32采用标准算法，反射多项式为0xEDB88320)
    /// 产品名 占16字节
    /// 软件版本号 占16字节
    /// 硬件版本号 占16字节
    /// 生成时间 占32字节
    /// 数据段长度 占4字节
    /// 写入代码段的起始地址 占4字节  
    /// 数据段CRC32校验 占4字节
    /// 任意长度代码数据段
    /// CRC32校验 占4字节
    /// </summary>

    public struct BinInfo
    {
        /// <summary>
        /// ASCII text of at most 16 characters; the encoder does not truncate longer text, which
        /// would shift every later field.
        /// </summary>
        public string productName;//产品名称
        public string softVersion;//软件版本
        public string HWVersion;//硬件版本;
        public UInt32 startAddr;//代码段起始地址
        /// <summary>
        /// Written to the header as-is and used by the decoder to slice out the code, so it must
        /// equal data.Length for an image to decode.
        /// </summary>
        public UInt32 len;//代码段长度
        /// <summary>
        /// Covered by its own CRC32 in the header and copied verbatim starting at offset 92.
        /// </summary>
        public byte[] data;//代码段
    }
    public class BinGenerate
    {
        /// <summary>
        /// Static key shared by Encrypt and both Decrypt overloads; RC4 turns it into UTF-16 bytes,
        /// so changing it makes existing images undecodable.
        /// </summary>
        private static string key = "RC4_KEY_PLACEHOLDER";
        /// <summary>
        /// 编码生成bin文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="binInfo">产品名称、软件版本、硬件版本、代码段数据、代码段起始地址及长度</param>
        /// <returns></returns>
        public static bool Encrypt(string path, BinInfo binInfo)
        {
            // Collects the plain image in file order; the decoders read product at 0, software at
            // 16, hardware at 32, time at 48, length at 80, start address at 84, code CRC at 88
            // and code from 92.
            List<byte> bts = new List<byte>();
            // Any exception, such as a null string or null data, lands in the catch and yields
            // false; nothing is written, because the file is opened only after the buffer is
            // complete.
            try
            {
                // PadRight fills with NUL up to 16 characters so the decoder can trim them off;
                // under ASCII encoding, non-ASCII characters become '?'.
                bts.AddRange(Encoding.ASCII.GetBytes(binInfo.productName.PadRight(16, '\0')));
                bts.AddRange(Encoding.ASCII.GetBytes(binInfo.softVersion.PadRight(16, '\0')));
                bts.AddRange(Encoding.ASCII.GetBytes(binInfo.HWVersion.PadRight(16, '\0')));
                // The local time text is formatted by the current culture and padded to the
                // 32-byte slot; the decoders read it but do not return it.
                bts.AddRange(Encoding.ASCII.GetBytes(DateTime.Now.ToLocalTime().ToString().PadRight(32, '\0')));
                // Length goes out big-endian, most significant byte first: 0x00012345 becomes 00
                // 01 23 45.
                bts.Add((byte)(binInfo.len >> 24));
                bts.Add((byte)(binInfo.len >> 16));
                bts.Add((byte)(binInfo.len >> 8));
                bts.Add((byte)(binInfo.len));
                bts.Add((byte)(binInfo.startAddr >> 24));
                bts.Add((byte)(binInfo.startAddr >> 16));
                bts.Add((byte)(binInfo.startAddr >> 8));
                bts.Add((byte)(binInfo.startAddr));

                // The same reflected CRC32 class the decoders use; its check value for "123456789"
                // is 0xCBF43926.
                CRC32 c = new CRC32();
                // This CRC covers the code bytes alone, so the decoder can verify them separately
                // from the header.
                uint crc32 = c.CalcuCRC32(binInfo.data);
                bts.Add((byte)(crc32 >> 24));
                bts.Add((byte)(crc32 >> 16));
                bts.Add((byte)(crc32 >> 8));
                bts.Add((byte)(crc32));
                bts.AddRange(binInfo.data);


                // The second CRC covers the header plus code, i.e. everything before the last 4
                // bytes; with 1000 code bytes it covers 1092 bytes and the file is 1096 bytes.
                crc32 = c.CalcuCRC32(bts.ToArray());
                bts.Add((byte)(crc32 >> 24));
                bts.Add((byte)(crc32 >> 16));
                bts.Add((byte)(crc32 >> 8));
                bts.Add((byte)(crc32));

                // A fresh RC4 instance starts the keystream at its first byte, which is what the
                // decoders rely on.
                RC4.RC4 rc4 = new RC4.RC4(key);
                byte[] bts_encryt = rc4.rc4_crypt(bts.ToArray());
                string dir = Path.GetDirectoryName(path);
                // GetDirectoryName yields an empty string for a bare file name; then the current
                // directory is used and nothing is created.
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // FileMode.Create overwrites an existing file of the same name.
                FileStream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);
                writer.Write(bts_encryt);
                writer.Flush();
                // Closing the writer also closes the stream it wraps.
                writer.Close();
                stream.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the whole file and decodes it as the byte-array overload does. It returns false
        /// for a missing file, a CRC mismatch or any exception, leaving binInfo as a default struct
        /// with null strings and data.
        /// </summary>
        public static bool Decrypt(string path, out BinInfo binInfo)
        {
            bool isConvert = false;
            binInfo = new BinInfo();
            try
            {
                if (File.Exists(path))
                {
                    FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(stream, Encoding.ASCII);
                    // The whole file is read at once; the length is cast to int, so the file must
                    // fit in an int-sized array.
                    byte[] bts = reader.ReadBytes((int)reader.BaseStream.Length);
                    reader.Close();

                    RC4.RC4 rc4 = new RC4.RC4(key);
                    // RC4 is symmetric: running the same keystream over the ciphertext restores
                    // the plain image.
                    bts = rc4.rc4_crypt(bts);

                    CRC32 c = new CRC32();

                    {
                        // The trailing CRC is checked first; a file under 4 bytes makes the array
                        // size negative, and the resulting exception is caught so false is
                        // returned.
                        byte[] bt = new byte[bts.Length - 4];
                        Array.Copy(bts, 0, bt, 0, bts.Length - 4);
                        var crcCalcu = c.CalcuCRC32(bt);
                        Array.Copy(bts, bts.Length - 4, bt, 0, 4);
                        // Rebuilds the big-endian trailing CRC: bytes 12 34 56 78 give 0x12345678.
                        var crcTag = ((UInt32)bt[0] << 24) + (((UInt32)bt[1]) << 16) + ((UInt32)bt[2] << 8) + bt[3];
                        if (crcTag == crcCalcu)
                        {
                            {//解析产品名称、软件版本、硬件版本、代码段长度、代码段起始地址
                                // One 16-byte buffer is reused for all three text fields, because
                                // each GetString copies the bytes out before the next Array.Copy
                                // overwrites them.
                                bt = new byte[16];
                                Array.Copy(bts, 0, bt, 0, 16);
                                string productName = Encoding.ASCII.GetString(bt);
                                Array.Copy(bts, 16, bt, 0, 16);
                                string softVersion = Encoding.ASCII.GetString(bt);
                                Array.Copy(bts, 32, bt, 0, 16);
                                string HWVersion = Encoding.ASCII.GetString(bt);
                                // The 32-byte buffer is also reused for the three 4-byte integers,
                                // which read only its first four bytes.
                                bt = new byte[32];
                                Array.Copy(bts, 48, bt, 0, 32);
                                string time = Encoding.ASCII.GetString(bt);
                                Array.Copy(bts, 80, bt, 0, 4);
                                var len = ((UInt32)bt[0] << 24) + (((UInt32)bt[1]) << 16) + ((UInt32)bt[2] << 8) + bt[3];
                                Array.Copy(bts, 84, bt, 0, 4);
                                var startAddr = ((UInt32)bt[0] << 24) + (((UInt32)bt[1]) << 16) + ((UInt32)bt[2] << 8) + bt[3];
                                Array.Copy(bts, 88, bt, 0, 4);
                                // Read as int while crcCalcu is uint; the cast in the comparison
                                // keeps the same 32 bits, so equal values match.
                                int crc32 = ((bt[0] << 24) + (bt[1] << 16) + (bt[2] << 8) + bt[3]);
                                // len comes from the header; if it exceeds the bytes after offset
                                // 92, the copy throws and the catch returns false.
                                bt = new byte[len];
                                Array.Copy(bts, 92, bt, 0, len);
                                crcCalcu = c.CalcuCRC32(bt);
                                if (crc32 == (int)crcCalcu)
                                {
                                    char[] ch = new char[] { '\0' };
                                    // Trimming NUL removes the padding Encrypt added; NULs in the
                                    // middle of the text stay.
                                    binInfo.productName = productName.Trim(ch);
                                    binInfo.softVersion = softVersion.Trim(ch);
                                    binInfo.HWVersion = HWVersion.Trim(ch);
                                    binInfo.startAddr = startAddr;
                                    binInfo.len = len;
                                    binInfo.data = bt;
                                    isConvert = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
            return isConvert;
        }
        /// <summary>
        /// Same decoding as the file overload but from memory and with no try/catch, so input under
        /// 4 bytes or an oversized length field surfaces as an exception rather than as false.
        /// </summary>
        public static bool Decrypt(byte[] datas, out BinInfo binInfo)
        {
            bool isConvert = false;
            binInfo = new BinInfo();
            {

                RC4.RC4 rc4 = new RC4.RC4(key);
                // Reassigning the parameter changes only the local reference; rc4_crypt returns a
                // new array, so the caller's bytes stay encrypted.
                datas = rc4.rc4_crypt(datas);

                CRC32 c = new CRC32();

                byte[] bt = new byte[datas.Length - 4];
                Array.Copy(datas, 0, bt, 0, datas.Length - 4);
                var crcCalcu = c.CalcuCRC32(bt);
                Array.Copy(datas, datas.Length - 4, bt, 0, 4);
                var crcTag = ((UInt32)bt[0] << 24) + (((UInt32)bt[1]) << 16) + ((UInt32)bt[2] << 8) + bt[3];
                if (crcTag == crcCalcu)
                {
                    {//解析产品名称、软件版本、硬件版本、代码段长度、代码段起始地址
                        bt = new byte[16];
                        Array.Copy(datas, 0, bt, 0, 16);
                        string productName = Encoding.ASCII.GetString(bt);
                        Array.Copy(datas, 16, bt, 0, 16);
                        string softVersion = Encoding.ASCII.GetString(bt);
                        Array.Copy(datas, 32, bt, 0, 16);
                        string HWVersion = Encoding.ASCII.GetString(bt);
                        bt = new byte[32];
                        Array.Copy(datas, 48, bt, 0, 32);
                        string time = Encoding.ASCII.GetString(bt);
                        Array.Copy(datas, 80, bt, 0, 4);
                        var len = ((UInt32)bt[0] << 24) + (((UInt32)bt[1]) << 16) + ((UInt32)bt[2] << 8) + bt[3];
                        Array.Copy(datas, 84, bt, 0, 4);
                        var startAddr = ((UInt32)bt[0] << 24) + (((UInt32)bt[1]) << 16) + ((UInt32)bt[2] << 8) + bt[3];
                        Array.Copy(datas, 88, bt, 0, 4);
                        int crc32 = ((bt[0] << 24) + (bt[1] << 16) + (bt[2] << 8) + bt[3]);
                        // bt becomes the returned code array, so binInfo.data is a fresh array
                        // that does not share storage with datas.
                        bt = new byte[len];
                        Array.Copy(datas, 92, bt, 0, len);
                        crcCalcu = c.CalcuCRC32(bt);
                        if (crc32 == (int)crcCalcu)
                        {
                            char[] ch = new char[] { '\0' };
                            binInfo.productName = productName.Trim(ch);
                            binInfo.softVersion = softVersion.Trim(ch);
                            binInfo.HWVersion = HWVersion.Trim(ch);
                            binInfo.startAddr = startAddr;
                            binInfo.len = len;
                            binInfo.data = bt;
                            isConvert = true;
                        }
                    }
                }
            }
            return isConvert;
        }
    }
}
