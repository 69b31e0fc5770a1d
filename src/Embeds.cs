/*
 * Builds two fixed embeds as static properties, a system-information card and an error card; each
 * read runs EmbedBuilder again and returns a new Embed.
 */
using Discord;

namespace The_GARRETRA
{
    public static class Embeds
    {
        public static Embed SN_Info => new EmbedBuilder()
            .WithTitle(":shield: __**SN SECURITY SYSTEM**__ :shield:")
            .WithDescription("─────────\n***Информация о системе SN***\n─────────")
            .WithColor(Color.DarkBlue)
            .Build();

        public static Embed Error => new EmbedBuilder()
            .WithTitle("│❌Error")
            .WithDescription("─────────\n*Need member and role*")
            .WithColor(Color.Red)
            .Build();
    }
}
