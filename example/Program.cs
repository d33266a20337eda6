// Does the host's part around one call, as the Intranetu8 web pages do inside the GeneXus runtime:
//   dotnet run --project example -- <user code> <procedure> [parameters...]
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Http;

if (args.Length < 2)
{
	Console.Error.WriteLine("usage: dotnet run --project example -- <user code> <procedure> [parameters...]");
	return 2;
}

// A context with its data stores, and the logged-in user in the session, as the login page sets it.
var context = new GxContext();
DataStoreUtil.LoadDataStores(context);
context.GetSession().Set("SES_CODIGO_USUARIO", args[0]);

Type type = typeof(GxContext).Assembly.GetType("GeneXus.Programs." + args[1], true);
object procedure = Activator.CreateInstance(type, new object[] { context });
MethodInfo execute = type.GetMethod("execute");
ParameterInfo[] parameters = execute.GetParameters();
object[] values = new object[parameters.Length];
int given = 2;
foreach (ParameterInfo parameter in parameters.Where(p => !p.IsOut))
{
	values[parameter.Position] = Convert.ChangeType(args[given++], parameter.ParameterType, CultureInfo.InvariantCulture);
}
try
{
	execute.Invoke(procedure, values);
}
finally
{
	context.CloseConnections();
}

foreach (ParameterInfo parameter in parameters.Where(p => p.IsOut))
{
	object value = values[parameter.Position];
	Console.WriteLine(parameter.Name + ": " + (value as string ?? value.GetType().GetMethod("ToJSonString").Invoke(value, new object[] { false })));
}
var session = (GxWebSession)context.GetSession();
foreach (string key in session.Keys.Where(k => k.StartsWith("SES_")).OrderBy(k => k, StringComparer.Ordinal))
{
	Console.WriteLine(key + ": " + session.Get(key));
}
return 0;
