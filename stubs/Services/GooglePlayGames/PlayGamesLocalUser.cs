// Stand-in for Google Play Games' local user: signs in on a later frame.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    internal class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        /// <summary>
        /// The id and name are fixed here; Play Games gives the player's own.
        /// </summary>
        public string id => authenticated ? "local-player" : "";
        public string userName => authenticated ? "Player" : "";
        public bool underage => false;

        public void Authenticate(Action<bool, string> callback)
        {
            if (PlayGamesPlatform.SignInNeverAnswers)
                return;
            bool success = !PlayGamesPlatform.SignInFails;
            ServiceLoop.Later(() =>
            {
                authenticated = success;
                callback(success, success ? "" : "Authentication failed");
            });
        }
    }
}
