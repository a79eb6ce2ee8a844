namespace Jalreren.Core.ConfigProvider.Context {
    using Jalreren.Core.Service.Context;

    /// <summary>
    /// The service proxy.
    /// </summary>
    public class ServiceProxy : BaseProxy {
        #region Public Methods and Operators

        /// <summary>
        /// The start.
        /// </summary>
        public override void Start() {
        }

        /// <summary>
        /// The stop.
        /// </summary>
        public override void Stop() {
        }

        #endregion

        /// <summary>
        ///     The shutdown.
        /// </summary>
        public override void Shutdown() {
        }
    }
}
