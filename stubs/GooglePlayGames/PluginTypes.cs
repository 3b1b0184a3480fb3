// Stand-in for the parts of the Google Play Games plug-in that the game's own copies of its files name.
using System;

namespace GooglePlayGames.BasicApi
{
    public interface AppStateClient
    {
    }

    public interface OnStateLoadedListener
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null)
                throw new ArgumentNullException();
            return value;
        }
    }
}
