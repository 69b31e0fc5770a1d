// The stand-in for Discord (not Discord): serves the gateway and REST API on the given address and
// reads driver commands, as guild members, from standard input. See StandIn.cs and the README.
using DiscordStandIn;

var standIn = await StandIn.StartAsync(args.Length > 0 ? args[0] : "http://127.0.0.1:5005");
standIn.Stopping.Register(() => Environment.Exit(0));
Console.WriteLine($"Discord stand-in on {standIn.BaseUrl}; start the bot with:");
Console.WriteLine("  " + string.Join(" ", standIn.BotArgs));
Console.WriteLine("commands: msg <member> <text> | slash <member> <command> [option=value ...] | click <member> <custom-id> | state");

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case "msg" when words.Length >= 3:
                await standIn.Msg(words[1], line.Substring(line.IndexOf(words[2], line.IndexOf(words[1]) + words[1].Length)));
                break;
            case "slash" when words.Length >= 3:
                // A word without '=' belongs to the option before it: say to_say=hello world
                var options = new List<string>();
                foreach (var word in words.Skip(3))
                    if (word.Contains('=') || options.Count == 0)
                        options.Add(word);
                    else
                        options[^1] += " " + word;
                await standIn.Slash(words[1], words[2], options.ToArray());
                break;
            case "click" when words.Length == 3:
                await standIn.Click(words[1], words[2]);
                break;
            case "state":
                Console.Write(standIn.State());
                break;
            case null:
                break;
            default:
                Console.WriteLine("commands: msg <member> <text> | slash <member> <command> [option=value ...] | click <member> <custom-id> | state");
                break;
        }
    }
    catch (Exception ex)
    {
        Console.WriteLine("stand-in: " + ex.Message);
    }
}
await Task.Delay(Timeout.Infinite);
