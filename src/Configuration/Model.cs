namespace Jalreren.Core.Configuration.Model {
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Newtonsoft.Json.Linq;

    using Jalreren.Core.Configuration.Abstract.Application;
    using Jalreren.Core.Configuration.Abstract.Config;
    using Jalreren.Core.Configuration.Abstract.Core;

    /// <summary>The system configuration, read from Configuration.json beside the executable.</summary>
    public class Configuration : IConfiguration {
        public IEnumerable<IApplication> ApplicationList { get; private set; }

        public void Load() {
            var json = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration.json")));
            ApplicationList = json["ApplicationList"]?.ToObject<List<Application.Application>>();
        }
    }

    /// <summary>An option.</summary>
    public class Option : IOption { }
}

namespace Jalreren.Core.Configuration.Model.Application {
    using Jalreren.Core.Configuration.Abstract.Application;

    /// <summary>An application of the system.</summary>
    public class Application : IApplication {
        public string Id { get; set; }
    }

    /// <summary>A type of application.</summary>
    public class ApplicationType : IApplicationType { }
}

namespace Jalreren.Core.Configuration.Model.DataAccess {
    using Jalreren.Core.Configuration.Abstract.DataAccess;

    /// <summary>A data access.</summary>
    public class DataAccess : IDataAccess { }

    /// <summary>A type of data access.</summary>
    public class DataAccessType : IDataAccessType { }

    /// <summary>A type of data provider.</summary>
    public class DataProviderType : IDataProviderType { }
}

namespace Jalreren.Core.Configuration.Model.Environment {
    using Jalreren.Core.Configuration.Abstract.Environment;

    /// <summary>An environment.</summary>
    public class Environment : IEnvironment { }
}
