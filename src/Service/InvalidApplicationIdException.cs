namespace Jalreren.Core.Service.Exceptions {
    using System;

    /// <summary>Thrown when a service has no valid ApplicationId setting.</summary>
    public class InvalidApplicationIdException : Exception {
        public InvalidApplicationIdException(string service)
            : base(service + ": the ApplicationId setting is missing or is not a GUID") { }
    }
}
