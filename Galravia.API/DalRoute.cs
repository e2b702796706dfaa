/*
 * Exposes the public classes of the data-access assembly through one catch-all POST route. Call
 * maps the path to a class and a method, reads a form or a JSON object, and ranks same-named
 * overloads by how many of their parameter names the request supplies. It then binds each argument
 * with Bind, creates the class through the request's services, runs the method and answers through
 * Json. Errors come back as {error}: 404 for a bad path, class or method, 400 for an unreadable
 * body or argument, and 500 when construction or the call throws.
 */
using System.Reflection;
using Galravia.API.DataAccessLayer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galravia.API
{
    /// <summary>
    /// POST /api/{namespace path under Galravia.API.DataAccessLayer}/{Class}/{Method}: creates the class
    /// through the container, binds each parameter from the body property (or form field, or uploaded
    /// file) of the same name, calls the method and answers its result as JSON.
    /// </summary>
    public static class DalRoute
    {
        private static readonly Assembly Dal = typeof(BaseDataAccessLayer).Assembly;

        public static void MapDal(this WebApplication app)
        {
            // {**path} keeps the slashes, so Comm/Queue/Send arrives as one string.
            app.MapPost("/api/{**path}", (string path, HttpContext context) => Call(path, context));
        }

        private static async Task<IResult> Call(string path, HttpContext context)
        {
            // Empty segments drop out, so /Queue//Send/ gives Queue and Send.
            string[] parts = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return Json(new { error = "Expected /api/{namespace}/{Class}/{Method}." }, 404);
            }
            // Every segment but the last names the class, so Comm/Queue/Send gives
            // Galravia.API.DataAccessLayer.Comm.Queue with method Send.
            string typeName = "Galravia.API.DataAccessLayer." + string.Join(".", parts[..^1]);
            // The lookup ignores case and returns null rather than throwing on a miss.
            Type type = Dal.GetType(typeName, false, true);
            if (type == null || !type.IsClass || type.IsAbstract || !type.IsPublic)
            {
                return Json(new { error = "Unknown class " + typeName + "." }, 404);
            }

            JObject body = new JObject();
            IFormCollection form = null;
            try
            {
                if (context.Request.HasFormContentType)
                {
                    form = await context.Request.ReadFormAsync();
                }
                else
                {
                    // An empty body means no arguments; any other text must be a JSON object, so
                    // an array gives 400.
                    string text = await new StreamReader(context.Request.Body).ReadToEndAsync();
                    body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
                }
            }
            catch (Exception ex)
            {
                return Json(new { error = "Unreadable body: " + ex.Message }, 400);
            }

            HashSet<string> names = new HashSet<string>(body.Properties().Select(p => p.Name), StringComparer.OrdinalIgnoreCase);
            if (form != null)
            {
                names.UnionWith(form.Keys);
                names.UnionWith(form.Files.Select(f => f.Name));
            }
            // Fully supplied overloads come first, then the most matched names, then the fewest
            // parameters. With Send(a) and Send(a, b), body {a} picks Send(a) and body {a, b}
            // picks Send(a, b). Methods declared by object itself are excluded.
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => string.Equals(m.Name, parts[^1], StringComparison.OrdinalIgnoreCase) && !m.IsGenericMethodDefinition && m.DeclaringType != typeof(object))
                .OrderByDescending(m => m.GetParameters().All(p => names.Contains(p.Name)))
                .ThenByDescending(m => m.GetParameters().Count(p => names.Contains(p.Name)))
                .ThenBy(m => m.GetParameters().Length)
                .FirstOrDefault();
            if (method == null)
            {
                return Json(new { error = "Unknown method " + parts[^1] + " on " + typeName + "." }, 404);
            }

            object[] args;
            try
            {
                // A value that cannot convert, such as "abc" for an int, lands here as 400.
                args = method.GetParameters().Select(p => Bind(p, body, form)).ToArray();
            }
            catch (Exception ex)
            {
                return Json(new { error = "Cannot bind parameters: " + ex.Message }, 400);
            }

            object instance = null;
            try
            {
                // Constructor arguments are resolved from the request's services.
                instance = ActivatorUtilities.CreateInstance(context.RequestServices, type);
                object result = method.Invoke(instance, args);
                if (result is Task task)
                {
                    await task;
                    // Result is read by reflection because T is known only at run time; a plain
                    // Task answers null.
                    result = method.ReturnType.IsGenericType ? method.ReturnType.GetProperty("Result").GetValue(task) : null;
                }
                return Json(result);
            }
            catch (Exception ex)
            {
                // Past the wrappers of reflection and tasks to the method's own exception.
                while ((ex is TargetInvocationException || ex is AggregateException) && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                return Json(new { error = ex.Message }, 500);
            }
            finally
            {
                (instance as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// The body property or form field of the parameter's name (any case), else its default.
        /// </summary>
        private static object Bind(ParameterInfo p, JObject body, IFormCollection form)
        {
            JToken token = body.GetValue(p.Name, StringComparison.OrdinalIgnoreCase);
            if (form != null)
            {
                // Takes the named file, else the first uploaded one, else null; a declared default
                // is never used here.
                if (p.ParameterType == typeof(IFormFile))
                {
                    return form.Files.GetFile(p.Name) ?? form.Files.FirstOrDefault();
                }
                // Several values under one name are joined with commas by StringValues.ToString.
                string value = form.TryGetValue(p.Name, out var values) ? values.ToString() : null;
                if (value != null)
                {
                    // A field holding an object or a list is JSON; anything else is one value.
                    token = p.ParameterType != typeof(string) && (value.TrimStart().StartsWith('{') || value.TrimStart().StartsWith('['))
                        ? JToken.Parse(value) : new JValue(value);
                }
            }
            if (token == null || token.Type == JTokenType.Null)
            {
                // Invoke turns null into default(T) for a value type.
                return p.HasDefaultValue ? p.DefaultValue : null;
            }
            // Newtonsoft does the conversion, so the form value "5" binds to an int.
            return token.ToObject(p.ParameterType);
        }

        private static IResult Json(object value, int status = 200)
        {
            // A null result goes out as the JSON text null with status 200.
            return Results.Content(JsonConvert.SerializeObject(value), "application/json", null, status);
        }
    }
}
