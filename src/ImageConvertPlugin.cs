using ImageConvertTsPlugin.Services;
using PluginInterface;
using System;
using System.IO;

namespace ImageConvertTsPlugin
{
    public class ImageConvertPlugin : IPlugin
    {
        private readonly ImageHandleHelper imageHandleHelper = new ImageHandleHelper();
        public void Initialize() { }
        public void SetCryptData(byte[] key, byte[] iv) { }
        public Stream HandleData(Stream stream)
        {
            // The whole input is copied so the helper can read its header and the result can be
            // repositioned; the caller's stream is closed here.
            var memStream = new MemoryStream();
            stream.CopyTo(memStream);
            stream.Dispose();
            memStream.Seek(0, SeekOrigin.Begin);

            var handleSeek = imageHandleHelper.HandleImage(memStream);
            if (handleSeek == -1)
            {
                throw new InvalidDataException("不识别的文件格式");
            }
            // The returned stream starts at the first transport stream packet, so the image bytes
            // before it are skipped.
            memStream.Seek(handleSeek, SeekOrigin.Begin);

            return memStream;
        }
    }
}
