// Stand-in for Google Play Games' saved-game client: saves held in memory by name, answers on a later frame.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal class SavedGameClient : ISavedGameClient, IConflictResolver
    {
        private static readonly Dictionary<string, SavedGameMetadata> s_saves = new Dictionary<string, SavedGameMetadata>();
        private static readonly Dictionary<string, SavedGameMetadata> s_conflicts = new Dictionary<string, SavedGameMetadata>();

        // Versions a test added, held until the game opens its save slot.
        private static readonly List<byte[]> s_pending = new List<byte[]>();

        // The open that this resolver completes.
        private Action<SavedGameRequestStatus, ISavedGameMetadata> m_openCallback;

        internal static void AddPending(byte[] data) => s_pending.Add(data);

        internal static void AddVersion(string filename, byte[] data)
        {
            (s_saves.ContainsKey(filename) ? s_conflicts : s_saves)[filename] =
                new SavedGameMetadata { Filename = filename, Description = "", Data = data };
        }

        internal static void Clear()
        {
            s_saves.Clear();
            s_conflicts.Clear();
            s_pending.Clear();
        }

        /// <summary>
        /// Ignores source, and passes both versions' data to the conflict callback even when
        /// prefetchDataOnConflict is false, where Play Games passes null.
        /// </summary>
        public void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict,
            ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            s_pending.ForEach(data => AddVersion(filename, data));
            s_pending.Clear();
            ServiceLoop.Later(() =>
            {
                SavedGameMetadata original = Stored(filename), unmerged;
                if (s_conflicts.TryGetValue(filename, out unmerged))
                    conflictCallback(new SavedGameClient { m_openCallback = completedCallback }, original, original.Data,
                        unmerged, unmerged.Data);
                else
                    completedCallback(SavedGameRequestStatus.Success, original);
            });
        }

        public void ResolveConflict(ISavedGameMetadata chosenMetadata, SavedGameMetadataUpdate metadataUpdate, byte[] updatedData)
        {
            s_conflicts.Remove(chosenMetadata.Filename);
            SavedGameMetadata resolved = Store(chosenMetadata, metadataUpdate, updatedData);
            // Completes the open at once; Play Games retries the open, which can report another
            // conflict.
            ServiceLoop.Later(() => m_openCallback(SavedGameRequestStatus.Success, resolved));
        }

        /// <summary>
        /// Does not check that the save is open, and every answer here is Success, unlike Play
        /// Games, which can report errors.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameMetadata stored = Store(metadata, updateForMetadata, updatedBinaryData);
            ServiceLoop.Later(() => callback(SavedGameRequestStatus.Success, stored));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            byte[] data = Stored(metadata.Filename).Data;
            ServiceLoop.Later(() => completedCallback(SavedGameRequestStatus.Success, data));
        }

        private static SavedGameMetadata Stored(string filename)
        {
            SavedGameMetadata save;
            return s_saves.TryGetValue(filename, out save) ? save
                : new SavedGameMetadata { Filename = filename, Description = "", Data = new byte[0] };
        }

        private static SavedGameMetadata Store(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data)
        {
            return s_saves[metadata.Filename] = new SavedGameMetadata
                { Filename = metadata.Filename, Description = update.m_description ?? metadata.Description, Data = data };
        }
    }
}
