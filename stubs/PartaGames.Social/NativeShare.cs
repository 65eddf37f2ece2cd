// Stand-in for the device's share sheet: it prints what would be shared.
using System;

namespace PartaGames.Social
{
    public static class NativeShare
    {
        public static void Share(string title, string text)
        {
            Console.WriteLine("Share \"" + title + "\": " + text);
        }
    }
}
