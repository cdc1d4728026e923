// Plays Android's part: starts the app's [Application] class and launcher activity, prints the top screen as text after each
// action and reads the user's actions from standard input, one a line (end of input ends the run).
using System;
using System.Reflection;
using Android.App;

const string Usage = "actions: tap ID|\"text\" [TIMES], type ID text, scan BARCODE [TYPE], scale GRAMS, swipe ID|\"text\" [right], back, wait SECONDS, quit";
AndroidHost.Start(Assembly.Load("MivaLin"));
Console.WriteLine(AndroidHost.Dump());
string line;
while ((line = Console.ReadLine()?.Trim()) != null && line != "quit")
{
    if (line.Length == 0 || line.StartsWith("#")) continue;
    Console.WriteLine("> " + line);
    var (verb, rest) = Next(line);
    try
    {
        var (first, tail) = Next(rest);
        switch (verb)
        {
            case "tap": AndroidHost.Tap(first, tail.Length > 0 ? int.Parse(tail) : 1); break;
            case "type": AndroidHost.Type(first, tail); break;
            case "scan": if (!AndroidHost.Scan(first, tail.Length > 0 ? tail : null)) Console.WriteLine("! no scanner took it"); break;
            case "scale": com.mivalin.android.devices.scale.bluetooth.AndroidBluetoothManager.Weight = double.Parse(first, System.Globalization.CultureInfo.InvariantCulture); AndroidHost.RunUntilIdle(); break;
            case "swipe": AndroidHost.Swipe(first, tail != "right"); break;
            case "back": AndroidHost.Back(); break;
            case "wait": AndroidHost.Wait((int)(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture) * 1000)); break;
            default: Console.WriteLine(Usage); continue;
        }
    }
    catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is ArgumentException) { Console.WriteLine("! " + e.Message.Split('\n')[0]); }
    Console.WriteLine(AndroidHost.Dump());
}

// The first word (or "quoted text") of s, and the rest.
static (string, string) Next(string s)
{
    s = s.TrimStart();
    if (s.StartsWith("\"") && s.IndexOf('"', 1) is int q && q > 0) return (s.Substring(1, q - 1), s.Substring(q + 1).Trim());
    int sp = s.IndexOf(' ');
    return sp < 0 ? (s, "") : (s.Substring(0, sp), s.Substring(sp + 1).Trim());
}
