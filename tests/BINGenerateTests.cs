/*
 * Checks that BinGenerate.Encrypt and Decrypt round-trip a BinInfo through a file. It also checks
 * that Decrypt returns false for a missing file or for a file with one flipped bit. Each test
 * writes to its own temporary path from NewPath.
 */
using BINGenerate;
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class BINGenerateTests
    {
        private static string NewPath()
        {
            // The GUID-named folder keeps runs from sharing a file; nothing here creates the
            // folder, so Encrypt is expected to create it.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "fw.bin");
        }

        private static BinInfo Sample()
        {
            BinInfo info = new BinInfo();
            info.productName = "Board";
            info.softVersion = "V1.2.3";
            info.HWVersion = "HW2";
            info.startAddr = 0x08004000;
            info.data = new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50 };
            // len must match data, here 5 bytes, for the round-trip comparison of len to hold.
            info.len = (uint)info.data.Length;
            return info;
        }

        [Fact]
        public void EncryptThenDecrypt()
        {
            string path = NewPath();
            BinInfo info = Sample();
            Assert.True(BinGenerate.Encrypt(path, info));

            BinInfo fromFile, fromBytes;
            Assert.True(BinGenerate.Decrypt(path, out fromFile));
            // Both Decrypt overloads, from a path and from raw bytes, must give identical fields.
            Assert.True(BinGenerate.Decrypt(File.ReadAllBytes(path), out fromBytes));
            foreach (BinInfo r in new[] { fromFile, fromBytes })
            {
                Assert.Equal(info.productName, r.productName);
                Assert.Equal(info.softVersion, r.softVersion);
                Assert.Equal(info.HWVersion, r.HWVersion);
                Assert.Equal(info.startAddr, r.startAddr);
                Assert.Equal(info.len, r.len);
                Assert.Equal(info.data, r.data);
            }
        }

        [Fact]
        public void DecryptRejectsMissingOrChangedFile()
        {
            BinInfo r;
            string path = NewPath();
            // Nothing has been written to this path yet, so Decrypt must report failure with false
            // rather than throw.
            Assert.False(BinGenerate.Decrypt(path, out r));

            Assert.True(BinGenerate.Encrypt(path, Sample()));
            byte[] bts = File.ReadAllBytes(path);
            // Flips the lowest bit of byte 90, so the test relies on the packed file being longer
            // than 90 bytes, and Decrypt must notice the change.
            bts[90] ^= 0x01;
            File.WriteAllBytes(path, bts);
            Assert.False(BinGenerate.Decrypt(path, out r));
        }
    }
}
