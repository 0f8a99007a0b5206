// Stand-in for the Google Play Games plugin's saved games (GooglePlayGames.BasicApi.SavedGame):
// an in-memory store by name. Opening creates an empty save; a commit stores the bytes and the
// metadata; a read returns the bytes.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Only two of the plugin's statuses exist here; the plugin also reports timeout, internal and
    /// authentication errors, which this store never gives.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        Success = 1,
        BadInputError = -4
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime = 1
    }

    /// <summary>
    /// Only the filename and play time are exposed here; the plugin's metadata also carries the
    /// description, the open state and the last-modified time, among others.
    /// </summary>
    public interface ISavedGameMetadata
    {
        string Filename { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public class SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder
        {
            private string description;
            private TimeSpan? playedTime;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                playedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { UpdatedDescription = description, UpdatedPlayedTime = playedTime };
            }
        }
    }

    public interface ISavedGameClient
    {
        // The data source is the plugin's DataSource enum, which compiles in the game's own project.
        void OpenWithAutomaticConflictResolution(string filename, Enum source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    internal class SavedGameClient : ISavedGameClient
    {
        internal readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, Metadata> metadata = new Dictionary<string, Metadata>();

        /// <summary>
        /// The source and the strategy are ignored, and the callback runs before the call returns;
        /// the plugin uses them to resolve conflicting saves and answers later through its
        /// callback.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, Enum source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!data.ContainsKey(filename))
            {
                metadata[filename] = new Metadata { Filename = filename, Description = "" };
                data[filename] = new byte[0];
            }
            callback(SavedGameRequestStatus.Success, metadata[filename]);
        }

        public void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (game == null || !data.ContainsKey(game.Filename))
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            completedCallback(SavedGameRequestStatus.Success, (byte[])data[game.Filename].Clone());
        }

        public void CommitUpdate(ISavedGameMetadata game, SavedGameMetadataUpdate update, byte[] bytes,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (game == null || bytes == null || !metadata.ContainsKey(game.Filename))
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            Metadata stored = metadata[game.Filename];
            if (update.UpdatedDescription != null) stored.Description = update.UpdatedDescription;
            if (update.UpdatedPlayedTime.HasValue) stored.TotalTimePlayed = update.UpdatedPlayedTime.Value;
            data[game.Filename] = (byte[])bytes.Clone();
            callback(SavedGameRequestStatus.Success, stored);
        }

        private class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public string Description { get; set; }
            public TimeSpan TotalTimePlayed { get; set; }
        }
    }
}
