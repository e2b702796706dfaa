/*
 * Wires configuration into the database and Redis helpers, registers services that data-access
 * constructors can ask for, and serves POST /api through MapDal.
 */
using Galravia.API;
using Galravia.API.DataAccessLayer;

var builder = WebApplication.CreateBuilder(args);

// Helpers built without a configuration (by connection name only) read this one.
Galravia.API.DataHelper.DataHelper.MSSqlDBHelper.DefaultConfiguration = builder.Configuration;
if (!string.IsNullOrEmpty(builder.Configuration["Redis"]))
{
    RedisConnectionHelper.ConnectionString = builder.Configuration["Redis"];
}

builder.Services.AddSingleton<RedisCacheService>();
builder.Services.AddHttpClient();
// Lets a constructor take an HttpClient directly.
builder.Services.AddTransient(sp => sp.GetRequiredService<IHttpClientFactory>().CreateClient());

var app = builder.Build();
app.MapDal();
app.Run();

public partial class Program
{
}
