using PluginInterface;
using System.IO;
using System.Linq;
using Xunit;

namespace ImageConvertTsPlugin.Tests
{
    public class ImageConvertPluginTests
    {
        private static readonly byte[] Ts = { 0x47, 0x40, 0x11, 0x10, 0x00, 0x42, 0xF0, 0x25 };

        private static byte[] Segment(byte first, byte second, int tsOffset)
        {
            var data = new byte[tsOffset + Ts.Length];
            data[0] = first;
            data[1] = second;
            Ts.CopyTo(data, tsOffset);
            return data;
        }

        private static byte[] Handle(IPlugin plugin, byte[] segment)
        {
            var output = new MemoryStream();
            plugin.HandleData(new MemoryStream(segment)).CopyTo(output);
            return output.ToArray();
        }

        [Fact]
        public void PngSegmentComesBackFromItsFirstTsPacket()
        {
            Assert.Equal(Ts, Handle(new ImageConvertPlugin(), Segment(0x89, 0x50, 40)));
        }

        [Fact]
        public void BmpSegmentComesBackFromItsFirstTsPacket()
        {
            Assert.Equal(Ts, Handle(new ImageConvertPlugin(), Segment(0x42, 0x4D, 54)));
        }

        [Fact]
        public void UnrecognisedDataIsRefused()
        {
            Assert.Throws<InvalidDataException>(() => Handle(new ImageConvertPlugin(), Segment(0x00, 0x00, 20)));
            Assert.Throws<InvalidDataException>(() => Handle(new ImageConvertPlugin(), Segment(0x89, 0x50, 200)));
        }

        [Fact]
        public void FirstOffsetFoundIsReusedPerFormat()
        {
            var plugin = new ImageConvertPlugin();
            Handle(plugin, Segment(0x89, 0x50, 40));
            var second = Segment(0x89, 0x50, 60);

            Assert.Equal(second.Skip(40), Handle(plugin, second));
            Assert.Equal(Ts, Handle(plugin, Segment(0x42, 0x4D, 54)));
        }
    }
}
