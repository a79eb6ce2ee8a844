namespace Jalreren.Core.ConfigProvider.Api {
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using Nancy;

    using Jalreren.Core.ConfigProvider.Context;
    using Jalreren.Core.Service.Api;

    /// <summary>
    ///     Describes the class ConfigurationApi.
    /// </summary>
    public class ConfigurationApi : BaseModule {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConfigurationApi" /> class.
        /// </summary>
        public ConfigurationApi()

            : base("/api/v1/configuration") {
            // The lookup runs on a separate task, with the route parameters passed in as its state
            // argument.
            Get["/application/{Id}", true] = async (ctx, ct) => { return await Task.Factory.StartNew(new Func<dynamic, Response>(this.GetApplication), ctx); };
        }

        /// <summary>
        /// Gets the application.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        private Response GetApplication(dynamic parameters)
        {
            // A null ApplicationList gives null here and ends in 404; with duplicate identifiers,
            // only the first match is returned.
            var application = ServiceContext.Configuration.ApplicationList?.FirstOrDefault(a => a.Id.Equals(parameters.Id));


            // The status code converts to a response with no body.
            return application == null ? HttpStatusCode.NotFound : Response.AsJson(application);

        }

        #endregion
    }
}
