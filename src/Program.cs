/*
 * Configures log4net's basic console logging and starts a ServiceContext built from a proxy and a
 * bootstrapper. Reading a line from Enter calls Stop, while Ctrl+C calls Shutdown instead.
 */
namespace Jalreren.Core.ConfigProvider {
    using System;

    using log4net.Config;

    using Jalreren.Core.ConfigProvider.Context;

    /// <summary>Starts the service and stops it on Enter.</summary>
    public static class Program {
        public static void Main() {
            BasicConfigurator.Configure();
            var context = new ServiceContext(new ServiceProxy(), new ServiceBootstrapper());
            Console.CancelKeyPress += (sender, e) => context.Shutdown();
            context.Start();
            Console.WriteLine("Press Enter to stop...");
            Console.ReadLine();
            context.Stop();
        }
    }
}
