// Stand-in for Google Play Games' saved game: a name, a description and the stored bytes.
namespace GooglePlayGames.BasicApi.SavedGame
{
    internal class SavedGameMetadata : ISavedGameMetadata
    {
        public string Filename { get; set; }
        public string Description { get; set; }
        public byte[] Data;
    }
}
