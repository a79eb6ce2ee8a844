/*
 * Ties a self-hosted Nancy host to a proxy, which does the service's own work, and a bootstrapper,
 * which prepares it. Start registers types, then initializes, then opens the host, then starts the
 * proxy. Stop and Shutdown halt the proxy before the host. The settings and the container are
 * static, shared by every context in the process.
 */
namespace Jalreren.Core.Service.Context {
    using System;
    using System.Configuration;
    using System.Reflection;

    using log4net;
    using Nancy.Hosting.Self;
    using Nancy.TinyIoc;

    using Jalreren.Core.Configuration.Abstract.Application;

    /// <summary>The service's own work, started and stopped with it.</summary>
    public abstract class BaseProxy {
        public abstract void Start();

        public abstract void Stop();

        public abstract void Shutdown();
    }

    /// <summary>Registers the service's types and prepares it before the host starts.</summary>
    public abstract class BaseBootstrapper {
        protected static readonly ILog _log = LogManager.GetLogger(typeof(BaseBootstrapper));

        public virtual void Initialize() { }

        public virtual void RegisterTypes() { }
    }

    /// <summary>Holds the service's settings and container, and starts and stops it.</summary>
    public abstract class BaseContext {
        private readonly NancyHost _host;

        private readonly BaseProxy _proxy;

        private readonly BaseBootstrapper _bootstrapper;

        protected BaseContext(Uri baseUri, BaseProxy proxy, BaseBootstrapper bootstrapper) {
            // A null baseUri falls back to the BaseUri app setting. If that setting is also
            // missing, the Uri constructor throws.
            _host = new NancyHost(baseUri ?? new Uri(ConfigurationManager.AppSettings["BaseUri"]));
            _proxy = proxy;
            _bootstrapper = bootstrapper;
            // Reads the product from the concrete subclass's assembly; it is null without the
            // attribute, and each new context overwrites the shared static.
            AssemblyProduct = GetType().Assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
        }

        public static TinyIoCContainer Container { get; } = new TinyIoCContainer();

        /// <summary>
        /// A missing or malformed setting leaves this null rather than throwing.
        /// </summary>
        public static Guid? ApplicationId { get; set; } =
            Guid.TryParse(ConfigurationManager.AppSettings["ApplicationId"], out var id) ? id : (Guid?)null;

        public static string AssemblyProduct { get; private set; }

        public static IApplication Application { get; set; }

        public void Start() {
            _bootstrapper.RegisterTypes();
            _bootstrapper.Initialize();
            _host.Start();
            _proxy.Start();
        }

        public void Stop() {
            _proxy.Stop();
            _host.Stop();
        }

        public void Shutdown() {
            _proxy.Shutdown();
            _host.Stop();
        }
    }
}
