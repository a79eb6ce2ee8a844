namespace Jalreren.Core.Configuration.Abstract.Config {
    using System.Collections.Generic;

    using Jalreren.Core.Configuration.Abstract.Application;

    /// <summary>The system configuration.</summary>
    public interface IConfiguration {
        IEnumerable<IApplication> ApplicationList { get; }

        void Load();
    }
}

namespace Jalreren.Core.Configuration.Abstract.Application {
    /// <summary>An application of the system.</summary>
    public interface IApplication {
        string Id { get; }
    }

    /// <summary>A type of application.</summary>
    public interface IApplicationType { }
}

namespace Jalreren.Core.Configuration.Abstract.Core {
    /// <summary>An option.</summary>
    public interface IOption { }
}

namespace Jalreren.Core.Configuration.Abstract.DataAccess {
    /// <summary>A data access.</summary>
    public interface IDataAccess { }

    /// <summary>A type of data access.</summary>
    public interface IDataAccessType { }

    /// <summary>A type of data provider.</summary>
    public interface IDataProviderType { }
}

namespace Jalreren.Core.Configuration.Abstract.Environment {
    /// <summary>An environment.</summary>
    public interface IEnvironment { }
}
