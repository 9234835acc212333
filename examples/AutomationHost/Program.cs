/*
 * The host's part, as a COM automation client does it: creates a driver class by its ProgId (or
 * full type name) and calls its members by name, one command a line from standard input:
 *   Member arg arg ...      ("double quotes" for text with spaces, # starts a comment line)
 * A method is picked by name and number of arguments (optional ones may be left off), arguments are
 * converted to the parameter types; a property with no argument is read, with one it is set.
 * It prints "Member -> result" (and each out value), or "Member !! message".
 */
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: AutomationHost <ProgId or full type name>");
    return 2;
}
var types = typeof(LorvoNia.FiscalDriver.ApplicationBase).Assembly.GetTypes();
var type = types.FirstOrDefault(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == args[0])
           ?? types.FirstOrDefault(t => t.FullName == args[0]);
if (type == null)
{
    Console.Error.WriteLine($"no class {args[0]}");
    return 2;
}
var target = Activator.CreateInstance(type);

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
    if (words.Length == 0 || words[0].StartsWith('#'))
        continue;
    try
    {
        Console.WriteLine($"{words[0]} -> {Call(words[0], words[1..])}");
    }
    catch (Exception e)
    {
        Console.WriteLine($"{words[0]} !! {(e as TargetInvocationException)?.InnerException?.Message ?? e.Message}");
    }
}
return 0;

string Call(string member, string[] values)
{
    var property = type.GetProperty(member);
    if (property != null && values.Length <= 1)
    {
        if (values.Length == 1)
            property.SetValue(target, Convert(values[0], property.PropertyType));
        return Show(property.GetValue(target));
    }
    foreach (var method in type.GetMethods().Where(m => m.Name == member))
    {
        var parameters = method.GetParameters();
        var inputs = parameters.Where(p => !p.ParameterType.IsByRef).ToArray();
        if (values.Length > inputs.Length || inputs.Skip(values.Length).Any(p => !p.IsOptional && !p.IsOut))
            continue;
        object[] arguments;
        try
        {
            var next = 0;
            arguments = parameters.Select(p => p.ParameterType.IsByRef ? null
                : next < values.Length ? Convert(values[next++], p.ParameterType)
                : p.IsOptional ? p.DefaultValue
                : Activator.CreateInstance(p.ParameterType)).ToArray();
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
        {
            continue;
        }
        var result = Show(method.Invoke(target, arguments));
        var outs = parameters.Where(p => p.ParameterType.IsByRef).Select(p => $", {p.Name} = {Show(arguments[p.Position])}");
        return result + string.Concat(outs);
    }
    throw new MissingMethodException($"no member {member} with {values.Length} argument(s)");
}

static object Convert(string value, Type type)
{
    type = Nullable.GetUnderlyingType(type) ?? type;
    return type == typeof(DateTime)
        ? DateTime.Parse(value, CultureInfo.InvariantCulture)
        : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
}

static string Show(object value) => value switch
{
    null => "null",
    IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
    _ => value.ToString(),
};
