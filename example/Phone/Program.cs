// Plays the phone: starts Musikplayer on a storage folder, then passes on one typed action a line and prints
// the screen after each. The phone is the stand-in in stubs/Android/Phone.cs.
using Android;

var storage = args.SkipWhile(arg => arg != "--storage").Skip(1).FirstOrDefault();
if (storage == null)
{
    Console.Error.WriteLine("usage: Phone --storage DIR [--notifications off]");
    return 2;
}
Phone.Start(Path.GetFullPath(storage), args.SkipWhile(arg => arg != "--notifications").Skip(1).FirstOrDefault() != "off");
Console.WriteLine(Phone.Screen());

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2);
    var name = words.Length > 1 ? words[1] : "";
    Action action = words[0] switch
    {
        "allow" => () => Phone.Answer(true),
        "deny" => () => Phone.Answer(false),
        "tap" => () => Phone.Tap(name),
        "press" => () => Phone.Press(name),
        "back" => Phone.Back,
        "notification" => () => Phone.PressNotification(name),
        "end" => Phone.EndTrack,
        "take-focus" => Phone.TakeFocus,
        "give-focus" => Phone.GiveFocusBack,
        "resume" => Phone.Resume,
        _ => null,
    };
    if (action == null)
    {
        Console.WriteLine("unknown action: " + line);
        continue;
    }
    Console.WriteLine("> " + line);
    action();
    Console.WriteLine(Phone.Screen());
}
return 0;
