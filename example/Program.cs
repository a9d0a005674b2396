using ImageConvertTsPlugin;
using PluginInterface;
using System.IO;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            IPlugin plugin = new ImageConvertPlugin();
            plugin.Initialize();

            using (var output = File.Create(args[args.Length - 1]))
            {
                for (var i = 0; i < args.Length - 1; i++)
                {
                    plugin.HandleData(File.OpenRead(args[i])).CopyTo(output);
                }
            }
        }
    }
}
