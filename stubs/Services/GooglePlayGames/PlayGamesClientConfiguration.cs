// Stand-in for Google Play Games' client configuration.
namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork = 0 }

    public struct PlayGamesClientConfiguration
    {
        internal bool m_enableSavedGames;

        /// <summary>
        /// Only saved games can be enabled here, unlike Play Games' fuller builder.
        /// </summary>
        public class Builder
        {
            private bool m_enableSavedGames;

            public Builder EnableSavedGames()
            {
                m_enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { m_enableSavedGames = m_enableSavedGames };
        }
    }
}
