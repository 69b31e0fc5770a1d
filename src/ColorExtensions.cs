using Discord;

namespace The_GARRETRA
{
    /// <summary>
    /// Discord colours that Discord.Net's Color lacks, read as Color.DarkGold and Color.Blurple.
    /// </summary>
    public static class ColorExtensions
    {
        extension(Color)
        {
            public static Color DarkGold => new Color(0xC27C0E);
            public static Color Blurple => new Color(0x5865F2);
        }
    }
}
