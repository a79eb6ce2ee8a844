namespace Jalreren.Core.ConfigProvider.Context {
    using Jalreren.Core.Configuration.Abstract.Application;
    using Jalreren.Core.Configuration.Abstract.Config;
    using Jalreren.Core.Service.Context;

    /// <summary>
    /// The service context.
    /// </summary>
    public class ServiceContext : BaseContext {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceContext"/> class.
        /// </summary>
        /// <param name="proxy">
        /// The proxy.
        /// </param>
        /// <param name="bootstrapper">
        /// The bootstrapper.
        /// </param>
        public ServiceContext(BaseProxy proxy, BaseBootstrapper bootstrapper)
            : base(null, proxy, bootstrapper) {
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the Configuration.
        /// </summary>
        public static IConfiguration Configuration {
            get {
                // The first read resolves and loads the configuration; every later read returns
                // that same cached instance without loading again.
                if (_configuration != null) return _configuration;
                // The instance is stored before Load runs, so if Load throws, later reads return
                // it without retrying Load.
                _configuration = Container.Resolve<IConfiguration>();
                _configuration.Load();
                return _configuration;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The _log.
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger("ServiceContext");

        #region StaticFields

        /// <summary>
        /// Static, so one configuration is shared by every context and request in the process.
        /// </summary>
        private static IConfiguration _configuration {
            get; set;
        }
        #endregion

        #endregion
    }
}
