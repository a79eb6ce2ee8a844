// Stand-in for the Nancy 1.x web framework, which the package registry here does not serve: only the
// members this service calls, serving its GET routes over System.Net.HttpListener.
namespace Nancy {
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Newtonsoft.Json;

    /// <summary>The HTTP status codes in use.</summary>
    public enum HttpStatusCode {
        OK = 200,
        NotFound = 404
    }

    /// <summary>A status code with an optional JSON body.</summary>
    public class Response {
        public HttpStatusCode StatusCode { get; set; }

        public string Body { get; set; }

        public static implicit operator Response(HttpStatusCode statusCode) {
            return new Response { StatusCode = statusCode };
        }
    }

    /// <summary>Builds a module's responses.</summary>
    public class ResponseFormatter {
        public Response AsJson(object model) {
            return new Response { StatusCode = HttpStatusCode.OK, Body = JsonConvert.SerializeObject(model) };
        }
    }

    /// <summary>A module's GET routes, keyed by their full path.</summary>
    public class RouteBuilder : Dictionary<string, Func<dynamic, CancellationToken, Task<dynamic>>> {
        private readonly string _modulePath;

        public RouteBuilder(string modulePath) {
            _modulePath = modulePath;
        }

        public Func<dynamic, CancellationToken, Task<dynamic>> this[string path, bool runAsync] {
            // The runAsync argument is ignored in this stub; the handler is just stored under the
            // module path joined with the route path.
            set { this[_modulePath + path] = value; }
        }
    }

    /// <summary>A set of routes under one path.</summary>
    public abstract class NancyModule {
        protected NancyModule(string modulePath) {
            Get = new RouteBuilder(modulePath);
        }

        public RouteBuilder Get { get; }

        public ResponseFormatter Response { get; } = new ResponseFormatter();
    }
}

namespace Nancy.Hosting.Self {
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>Serves the routes of the loaded assemblies' modules over HttpListener.</summary>
    public class NancyHost {
        private readonly HttpListener _listener = new HttpListener();

        private Dictionary<Regex, Func<dynamic, CancellationToken, Task<dynamic>>> _routes;

        public NancyHost(Uri baseUri) {
            _listener.Prefixes.Add(baseUri.ToString());
        }

        public void Start() {
            _routes = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Nancy"))
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(typeof(NancyModule)) && !t.IsAbstract)
                .SelectMany(t => ((NancyModule)Activator.CreateInstance(t)).Get)
                .ToDictionary(r => new Regex("^" + Regex.Replace(Regex.Escape(r.Key), @"\\\{(\w+)}", "(?<$1>[^/]+)") + "$"), r => r.Value);
            _listener.Start();
            Task.Run(async () => {
                while (true) _ = Handle(await _listener.GetContextAsync());
            });
        }

        public void Stop() {
            _listener.Stop();
        }

        private async Task Handle(HttpListenerContext context) {
            Response response = Nancy.HttpStatusCode.NotFound;
            foreach (var route in _routes) {
                var match = route.Key.Match(context.Request.Url.AbsolutePath);
                // Only GET requests match routes here, while Nancy modules also route other HTTP
                // methods.
                if (context.Request.HttpMethod != "GET" || !match.Success) continue;
                IDictionary<string, object> parameters = new ExpandoObject();
                foreach (var name in route.Key.GetGroupNames().Skip(1)) parameters[name] = Uri.UnescapeDataString(match.Groups[name].Value);
                object result = await route.Value(parameters, CancellationToken.None);
                response = (Response)result;
                break;
            }
            context.Response.StatusCode = (int)response.StatusCode;
            if (response.Body != null) {
                var body = Encoding.UTF8.GetBytes(response.Body);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }
    }
}

namespace Nancy.TinyIoc {
    using System;
    using System.Collections.Generic;

    /// <summary>Maps types to implementations and creates a new instance on each resolve.</summary>
    public class TinyIoCContainer {
        private readonly Dictionary<Type, Type> _registrations = new Dictionary<Type, Type>();

        public RegisterOptions Register<TRegister, TImplementation>() {
            _registrations[typeof(TRegister)] = typeof(TImplementation);
            return new RegisterOptions();
        }

        public T Resolve<T>() {
            // Each resolve creates a new instance here, unlike TinyIoC, where this kind of
            // registration is a singleton until AsMultiInstance is called. An unregistered type
            // throws KeyNotFoundException from the dictionary here, whereas TinyIoC can build an
            // unregistered concrete class itself.
            return (T)Activator.CreateInstance(_registrations[typeof(T)]);
        }

        /// <summary>The options of one registration; each resolve already gives a new instance.</summary>
        public class RegisterOptions {
            public RegisterOptions AsMultiInstance() {
                return this;
            }
        }
    }
}
