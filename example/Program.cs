// Does Unity's part for the game's scripts: a frame about every 20 ms runs AdGameObject's Update,
// then each typed line `Class.Method arg ...` as a call to a public static method of TrackEvent
// or GalmeZaAnalysis. `quit` or the end of input ends it.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;

// Console reading runs on its own background thread and feeds a blocking queue, so a wait for
// input never holds up the frames. The main thread ticks Update, then hands every line queued so
// far to Call, and stops once the reader has marked the queue complete and the queue is drained.
var lines = new BlockingCollection<string>();
new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    {
        lines.Add(line);
    }
    // Without CompleteAdding, IsCompleted would never turn true and the frame loop would keep
    // running after quit or the end of input.
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

while (!lines.IsCompleted)
{
    AdGameObject.Instance.Update();
    while (lines.TryTake(out string line))
    {
        Call(line);
    }
    Thread.Sleep(20);
}

static void Call(string line)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string[] name = words.Length > 0 ? words[0].Split('.') : [];
    // A type is found only when the first word holds exactly one dot: "TrackEvent.Pay" splits into
    // two parts, while "Pay" or "a.b.c" gives no type.
    Type type = new[] { typeof(TrackEvent), typeof(GalmeZaAnalysis) }.FirstOrDefault(t => name.Length == 2 && t.Name == name[0]);
    if (type == null)
    {
        Console.WriteLine("Not a call: type TrackEvent.Method or GalmeZaAnalysis.Method, then its arguments");
        return;
    }

    string why = "No public static method " + words[0];
    foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name == name[1]))
    {
        ParameterInfo[] parameters = method.GetParameters();
        var args = new Queue<string>(words.Skip(1));
        try
        {
            // An Action parameter takes no word and gets a callback that prints success. Every
            // other parameter takes the next word, or its default value once the words run out.
            object[] values = parameters.Select(p => p.ParameterType == typeof(Action) ? (Action)(() => Console.WriteLine(words[0] + " succeeded"))
                : args.Count > 0 ? Convert(args.Dequeue(), p.ParameterType)
                : p.IsOptional ? p.DefaultValue : throw new ArgumentException("missing " + p.Name)).ToArray();
            if (args.Count > 0)
            {
                throw new ArgumentException("too many arguments");
            }
            method.Invoke(null, values);
            return;
        }
        catch (Exception e) when (e is ArgumentException or FormatException or OverflowException)
        {
            why = words[0] + "(" + string.Join(", ", parameters.Select(p => p.ParameterType.Name + " " + p.Name)) + "): " + e.Message;
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(words[0] + " threw " + e.InnerException);
            return;
        }
    }
    Console.WriteLine(why);
}

static object Convert(string arg, Type type)
{
    return type.IsEnum ? Enum.Parse(type, arg) : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
}
