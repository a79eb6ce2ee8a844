namespace Jalreren.Core.Service.Api {
    using Nancy;

    /// <summary>The base of the service's API modules.</summary>
    public abstract class BaseModule : NancyModule {
        protected BaseModule(string modulePath)
            : base(modulePath) { }
    }
}
