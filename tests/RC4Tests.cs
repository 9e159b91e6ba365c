/*
 * Checks rc4_crypt against known ciphertext for key "Key", then that a second call on the same
 * instance decrypts it, which holds only if each call restarts the keystream.
 */
using System.Text;
using Xunit;

namespace Tests
{
    public class RC4Tests
    {
        [Fact]
        public void EncryptAndDecrypt()
        {
            RC4.RC4 rc4 = new RC4.RC4(Encoding.ASCII.GetBytes("Key"));
            byte[] cipher = rc4.rc4_crypt(Encoding.ASCII.GetBytes("Plaintext"));
            Assert.Equal(new byte[] { 0xBB, 0xF3, 0x16, 0xE8, 0xD9, 0x40, 0xAF, 0x0A, 0xD3 }, cipher);
            Assert.Equal("Plaintext", Encoding.ASCII.GetString(rc4.rc4_crypt(cipher)));
        }
    }
}
