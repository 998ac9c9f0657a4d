// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox sign-in and marketplace), which
// MonoGame and NuGet do not have. Only the members Game1 calls. Nobody is signed in, the game
// always answers unpaid (trial), and the marketplace opens nothing.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GameEngine2D.Tests")]

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public static class Guide
    {
        /// <summary>Set from the start's "trial" argument: trial even once purchased.</summary>
        public static bool SimulateTrialMode { get; set; }

        /// <summary>Only a test's own call sets this.</summary>
        internal static bool purchasedForTest;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode || !purchasedForTest; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class SignedInGamer
    {
        public PlayerIndex PlayerIndex { get; internal set; }
        public string Gamertag { get; internal set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    /// <summary>Always empty: nobody signs in on this machine.</summary>
    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        private readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers.Find(g => g.PlayerIndex == index); }
        }

        public IEnumerator<SignedInGamer> GetEnumerator()
        {
            return gamers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
