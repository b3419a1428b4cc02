// Stand-in for the Google Play Games plugin's saved games: in place of Google's servers, saves are
// kept in memory by name while the player is signed in.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        AuthenticationError = -3,
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime = 1,
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        string Description { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        internal string description;

        public class Builder
        {
            string description;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate { description = description };
        }
    }

    public class SavedGameClient
    {
        class Save : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public string Description { get; set; }
            public byte[] data = new byte[0];
        }

        readonly Dictionary<string, Save> saves = new Dictionary<string, Save>();
        readonly ILocalUser user;

        internal SavedGameClient(ILocalUser user) => this.user = user;

        /// <summary>Answers with the named save's metadata, a new one if there is none; an error status when signed out.</summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            if (!user.authenticated)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (!saves.TryGetValue(filename, out var save)) saves[filename] = save = new Save { Filename = filename };
            completedCallback(SavedGameRequestStatus.Success, save);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var save = (Save)metadata;
            save.data = updatedBinaryData;
            save.Description = updateForMetadata.description;
            callback(SavedGameRequestStatus.Success, save);
        }

        /// <summary>The save's bytes, empty for a new save.</summary>
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback) =>
            completedCallback(SavedGameRequestStatus.Success, ((Save)metadata).data);
    }
}
