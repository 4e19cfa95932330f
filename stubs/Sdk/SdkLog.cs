// Shared by the SDK stand-ins: prints one line for each SDK call, so what would have been sent
// can be read.
using System.Collections;
using System.Linq;

internal static class SdkLog
{
    public static void Print(string sdk, string call, params object[] args)
    {
        System.Console.WriteLine(string.Join(" ", new[] { sdk, call }.Concat(args.Where(a => a != null).Select(Format))));
    }

    public static string Format(object arg)
    {
        if (arg is IDictionary dictionary)
        {
            return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => k + "=" + dictionary[k])) + "}";
        }
        return arg.ToString();
    }
}
