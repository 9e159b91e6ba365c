/*
 * Pins HIDP_CAPS to its native layout, 64 bytes with NumberLinkCollectionNodes at offset 44, for
 * interop calls.
 */
using HID;
using System.Runtime.InteropServices;
using Xunit;

namespace Tests
{
    public class HIDTests
    {
        [Fact]
        public void HidpCapsLayout()
        {
            Assert.Equal(64, Marshal.SizeOf(typeof(HIDP_CAPS)));
            Assert.Equal(44, (int)Marshal.OffsetOf(typeof(HIDP_CAPS), "NumberLinkCollectionNodes"));
        }
    }
}
