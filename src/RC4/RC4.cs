/*
 * Implements the RC4 stream cipher. The constructor runs key scheduling once into s_box, and each
 * rc4_crypt call copies that table and XORs the data with a fresh keystream. The same call
 * therefore both encrypts and decrypts, and no call affects another.
 */
using System.Text;

namespace RC4
{
    public class RC4//C#实现的RC4加密与解密算法
    {
        public byte[] s_Box
        {
            // Returns the live table, not a copy; changing it alters every later keystream.
            get { return s_box; }
        }

        private byte[] s_box;

        private byte[] key;

        public RC4(byte[] key)//构造函数
        {
            this.key = key;
            rc4_init(key);//这一步一定要初始化
        }
        public RC4(string key)
        {
            // String keys become UTF-16 little-endian bytes, so "AB" is the 4-byte key 41 00 42
            // 00.
            this.key = Encoding.Unicode.GetBytes(key);
            rc4_init(this.key);
        }

        private void rc4_init(byte[] key)//初始化
        {
            int i = 0;
            int j = 0;
            byte[] Sbox = new byte[256];
            byte[] keychar = new byte[256];
            uint keylen = (uint)key.Length;
            byte tempswap = 0;

            for (i = 0; i < 256; i++)
            {
                Sbox[i] = (byte)i;
                // Repeats the key across 256 positions: a 3-byte key gives k0 k1 k2 k0 k1 and so
                // on.
                keychar[i] = key[i % keylen];
            }

            for (i = 0; i < 256; i++)
            {
                j = (j + Sbox[i] + keychar[i]) % 256;
                tempswap = Sbox[i];
                Sbox[i] = Sbox[j];
                Sbox[j] = tempswap;
            }
            s_box = Sbox;
        }

        public byte[] rc4_crypt(byte[] Data)//对数据进行加解密
        {
            int i = 0;
            int j = 0;
            int t = 0;
            uint k;
            byte tempswap;
            uint dataLen = (uint)Data.Length;
            // Working on a clone leaves s_box untouched, so the next call starts from the same
            // state.
            byte[] Sbox = (byte[])s_box.Clone();//每次对数据进行加密都进行拷贝
            byte[] Result = new byte[Data.Length];
            for (k = 0; k < dataLen; k++)
            {
                i = (i + 1) % 256;
                j = (j + Sbox[i]) % 256;
                tempswap = Sbox[i];
                Sbox[i] = Sbox[j];
                Sbox[j] = tempswap;
                t = (Sbox[i] + Sbox[j]) % 256;
                // The output is the same length as the input; empty input returns an empty array.
                Result[k] = (byte)(Data[k] ^ Sbox[t]);
            }
            return Result;
        }

        public byte[] rc4_crypt(string Data)
        {
            return rc4_crypt(Encoding.Unicode.GetBytes(Data));
        }
    }
}
