/*
 * Starts the config provider service and fills its container. Initialize requires an application
 * id in BaseContext and looks up the matching entry in the service configuration's application
 * list. If no entry matches, the process ends before base initialization runs. RegisterTypes maps
 * configuration interfaces and their collection forms to concrete model classes in the shared
 * container, then calls the base registrations.
 */
using System;
using System.Linq;
using log4net;
using Nancy.TinyIoc;
using System.Configuration;
using System.Collections.Generic;
using Jalreren.Core.Service.Context;
using System.Reflection;
using Jalreren.Core.Configuration.Model;
using Jalreren.Core.Service.Exceptions;
using Jalreren.Core.Configuration.Abstract;
using Jalreren.Core.Configuration.Abstract.Core;
using Jalreren.Core.Configuration.Abstract.Config;
using Jalreren.Core.Configuration.Abstract.Application;
using Jalreren.Core.Configuration.Abstract.DataAccess;
using Jalreren.Core.Configuration.Model.Application;
using Jalreren.Core.Configuration.Model.DataAccess;
using Jalreren.Core.Configuration.Model.Environment;

namespace Jalreren.Core.ConfigProvider.Context
{
    public class ServiceBootstrapper : BaseBootstrapper
    {
        public override void Initialize()
        {
            // The id must be present before the lookup, because the match below calls Equals on
            // it.
            if (!BaseContext.ApplicationId.HasValue)
                throw new InvalidApplicationIdException("Jalreren.Core.ConfigProvider");

            _log.Info(string.Format("Start: Reading service configuration {0}: {1}", BaseContext.AssemblyProduct, BaseContext.ApplicationId));
            // Each entry's Id string is parsed into a Guid for the comparison; if Configuration is
            // null, the whole chain yields null and the not-defined branch runs.
            BaseContext.Application = ServiceContext.Configuration?
                .ApplicationList
                .FirstOrDefault(a => BaseContext.ApplicationId.Equals(new Guid(a.Id)));
            if (BaseContext.Application == null)
            {
                _log.Error("Start: Jalreren.Core.ConfigProvider service is not defined in the system configuration");

                // Waits for a key press so the error stays visible, then exits with code 1, so
                // base.Initialize is never reached.
                Console.WriteLine("Press any key to quit...");
                Console.ReadKey();
                System.Environment.Exit(1);
            }

            base.Initialize();
        }

        public override void RegisterTypes()
        {
            _log.Info("ConfigureApplicationContainer: Registering application types to ioc");            
            // Typed as dynamic, so the generic Register calls bind at runtime against whatever
            // object BaseContext.Container holds.
            dynamic container = BaseContext.Container;
            // AsMultiInstance makes every resolve build a new object rather than reuse a shared
            // one.
            container.Register<IConfiguration, Configuration.Model.Configuration>().AsMultiInstance();
            container.Register<IApplicationType, ApplicationType>().AsMultiInstance();
            // Collection interfaces resolve to concrete List types of the matching model classes.
            container.Register<IEnumerable<IApplicationType>, List<ApplicationType>>().AsMultiInstance();
            container.Register<IApplication, Configuration.Model.Application.Application>().AsMultiInstance();
            container.Register<IEnumerable<IApplication>, List<Configuration.Model.Application.Application>>().AsMultiInstance();
            container.Register<IOption, Option>().AsMultiInstance();
            container.Register<IDataAccess, DataAccess>().AsMultiInstance();
            container.Register<IEnumerable<IDataAccess>, List<DataAccess>>().AsMultiInstance();
            container.Register<IDataAccessType, DataAccessType>().AsMultiInstance();
            container.Register<IEnumerable<IDataAccessType>, List<DataAccessType>>().AsMultiInstance();
            container.Register<IDataProviderType, DataProviderType>().AsMultiInstance();
            container.Register<IEnumerable<IDataProviderType>, List<DataProviderType>>().AsMultiInstance();
            container.Register<Jalreren.Core.Configuration.Abstract.Environment.IEnvironment, Jalreren.Core.Configuration.Model.Environment.Environment>().AsMultiInstance();
            container.Register<IEnumerable<string>, List<string>>().AsMultiInstance();
            // The base registrations run after these mappings.
            base.RegisterTypes();
        }       
    }
}
