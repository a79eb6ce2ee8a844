/*
 * Exercises the service end to end over HTTP on localhost:8080, through its bootstrapper directly,
 * and as a separate mono process with an edited config. All three rely on BaseContext's shared
 * statics.
 */
namespace Jalreren.Core.ConfigProvider.Tests {
    using System.Diagnostics;
    using System.IO;
    using System.Net;

    using Xunit;

    using Jalreren.Core.ConfigProvider.Context;
    using Jalreren.Core.Service.Context;
    using Jalreren.Core.Service.Exceptions;

    /// <summary>The tests that touch BaseContext's statics, kept in one class so they never run in parallel.</summary>
    public class ServiceContextTests {
        private const string Url = "http://localhost:8080/api/v1/configuration/application/";

        [Fact]
        public void ServesEachApplicationByIdAnd404ForAnUnknownOne() {
            var context = new ServiceContext(new ServiceProxy(), new ServiceBootstrapper());
            context.Start();
            try {
                using (var client = new WebClient()) {
                    Assert.Equal("{\"Id\":\"7cb80e0f-5901-47ac-bf80-cbc9fb496f91\"}", client.DownloadString(Url + "7cb80e0f-5901-47ac-bf80-cbc9fb496f91"));
                    var error = Assert.Throws<WebException>(() => client.DownloadString(Url + "unknown"));
                    Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);
                }
                // The shared Application is the service's own entry, not the one requested above;
                // its id is the one the last test rewrites.
                Assert.Equal("c4bf4946-801c-4132-afb9-2ea721b51a9d", BaseContext.Application.Id);
            } finally {
                context.Stop();
            }
        }

        [Fact]
        public void InitializeThrowsWithoutAnApplicationId() {
            var applicationId = BaseContext.ApplicationId;
            // Restored in finally so later tests still see the configured id.
            BaseContext.ApplicationId = null;
            try {
                Assert.Throws<InvalidApplicationIdException>(() => new ServiceBootstrapper().Initialize());
            } finally {
                BaseContext.ApplicationId = applicationId;
            }
        }

        [Fact]
        public void StartQuitsWithoutItsOwnEntry() {
            var exe = "Jalreren.Core.ConfigProvider.exe";
            // Alters the service's own id in its config file, so startup finds no matching
            // application entry.
            File.WriteAllText(exe + ".config", File.ReadAllText(exe + ".config").Replace("c4bf4946", "00000000"));
            using (var service = Process.Start(new ProcessStartInfo("mono", exe) { RedirectStandardInput = true, UseShellExecute = false })) {
                // Closing stdin lets ReadLine return at once, so only the exit code tells a failed
                // startup from a normal stop.
                service.StandardInput.Close();
                service.WaitForExit();
                Assert.Equal(1, service.ExitCode);
            }
        }
    }
}
