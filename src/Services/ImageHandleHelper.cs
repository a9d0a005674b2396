using System.IO;
using System.Threading;

namespace ImageConvertTsPlugin.Services
{
    internal class ImageHandleHelper
    {
        private int bmpStartPos = -1;
        private int pngStartPos = -1;

        private int FindHlsMagic(byte[] data)
        {
            // Only the first 150 bytes are searched, matching the header buffer; a magic starting
            // later is reported as -1.
            for (int i = 0; i < 150 && i + 2 < data.Length; i++)
            {
                if (data[i] == 0x47 && data[i + 1] == 0x40 && data[i + 2] == 0x11)
                {
                    return i;
                }
            }

            return -1;
        }

        private int HandleBmp(byte[] data)
        {
            if (bmpStartPos != -1)
            {
                return bmpStartPos;
            }

            var index = FindHlsMagic(data);
            // The first offset found per format is cached and reused for every later segment, even
            // if it is -1.
            Interlocked.CompareExchange(ref bmpStartPos, index, -1);
            return index;
        }

        private int HandlePng(byte[] data)
        {
            if (pngStartPos != -1)
            {
                return pngStartPos;
            }

            var index = FindHlsMagic(data);
            Interlocked.CompareExchange(ref pngStartPos, index, -1);
            return index;
        }

        public int HandleImage(MemoryStream stream)
        {
            byte[] data = new byte[150];

            // Inputs shorter than 150 bytes leave the rest of the buffer zero.
            stream.Read(data, 0, data.Length);

            if (data[0] == 0x89 && data[1] == 0x50)
            {
                return HandlePng(data);
            }

            if (data[0] == 0x42 && data[1] == 0x4D)
            {
                return HandleBmp(data);
            }

            throw new InvalidDataException("不识别的文件格式");
        }
    }
}
