// Stand-in for Google Play Games' SavedGameMetadataUpdate.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        internal string m_description;

        /// <summary>
        /// Unlike Play Games, only the description can change.
        /// </summary>
        public struct Builder
        {
            private string m_description;

            public Builder WithUpdatedDescription(string description)
            {
                m_description = description;
                return this;
            }

            public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate { m_description = m_description };
        }
    }
}
