using System;
using System.IO;
using iTradeDefine;

namespace EntryHost
{
    /// <summary>
    /// The service host's part: load EntryServer from its config, start it, print what it reports,
    /// stop it when Enter is pressed.
    /// Usage: EntryHost.exe &lt;config folder&gt; EntryServer.config
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: EntryHost.exe <config folder> <config file name>");
                return 2;
            }
            LoadService service = new LoadService();
            // The folder goes in as a full path: LoadService joins it with "\\", which MONO_IOMAP maps on absolute paths.
            service.Load(Path.GetFullPath(args[0]), args[1], new ESrvMessageHandler(OnMessage));
            service.Start();
            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
            service.Stop();
            return 0;
        }

        private static void OnMessage(int code, string msg, string detail)
        {
            Console.WriteLine("[{0}] {1} {2}", code, msg, detail);
        }
    }
}
