using System;
using System.Globalization;
using System.Reflection;
using com.alrania.engine.adapters;

/// <summary>
/// The engine reaches strings and number parsing through StaticHolder; this installs the few
/// adapter methods the tested code calls, behaving as the desktop implementations do.
/// </summary>
public class Adapters : DispatchProxy
{
    public static string Saved;
    [ThreadStatic] static bool parseError;
    Func<string, object[], object> call;

    protected override object Invoke(MethodInfo m, object[] a) => call(m.Name, a);

    static T Make<T>(Func<string, object[], object> call)
    {
        T proxy = Create<T, Adapters>();
        ((Adapters)(object)proxy).call = call;
        return proxy;
    }

    static object Parse(Func<string, object> parse, string text)
    {
        try { parseError = false; return parse(text.Trim()); }
        catch (FormatException) { parseError = true; return parse("0"); }
    }

    static Adapters()
    {
        StaticHolder.stringFunctions = Make<StringFunctionAdapter>((name, a) => name switch
        {
            "getLastIndexOf" => ((string)a[1]).LastIndexOf((string)a[0]),
            "getSubstring" => ((string)a[1]).Substring((int)a[0]),
            "contains" => ((string)a[0]).Contains((string)a[1]),
            "split" => ((string)a[0]).Split(((string)a[1])[0]),
            _ => throw new NotSupportedException(name),
        });
        StaticHolder.resources = Make<Resources>((name, a) => name switch
        {
            "parseIntFromString" => Parse(s => int.Parse(s, CultureInfo.InvariantCulture), (string)a[0]),
            "parseFloatFromString" => Parse(s => float.Parse(s, CultureInfo.InvariantCulture), (string)a[0]),
            "wasParsError" => parseError,
            "saveString" => Saved = (string)a[0],
            _ => throw new NotSupportedException(name),
        });
    }

    public static void Install() { }
}
