// Stand-in for the NordazoDruki forms SOAP service: manual start, `mono FormsServiceStub.exe [port]`.
using System;

namespace FormsServiceStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            using (var service = new FormsService(port))
            {
                Console.WriteLine("Forms service stand-in listening on " + service.Address);
                Console.WriteLine("Point the setting NordazoDrukiAddress (WzoryDrukowWebService.Properties.Settings) at it; Enter stops it.");
                // Without a console (started in the background) it runs until killed.
                if (Console.ReadLine() == null)
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
