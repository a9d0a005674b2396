// Stand-in for the HLS downloader's plug-in interface: the downloader is a host program that no
// registry serves, so only the members this plug-in implements are declared here.
using System.IO;

namespace PluginInterface
{
    public interface IPlugin
    {
        void Initialize();
        void SetCryptData(byte[] key, byte[] iv);
        Stream HandleData(Stream stream);
    }
}
