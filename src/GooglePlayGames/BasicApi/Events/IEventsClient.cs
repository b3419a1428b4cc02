/*
 * Defines event visibility states and an events client contract. The client fetches all events, or
 * one event by id, from a chosen data source and reports through callbacks. It also increments an
 * event by a step count.
 */
namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;

    public enum EventVisibility
    {
        Hidden = 1,      // HIDDEN
        Revealed = 2     // REVEALED
    }

    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source,
                            Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source,
                        string eventId,
                        Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
