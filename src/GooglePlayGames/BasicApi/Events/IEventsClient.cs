/*
 * Declares event operations: fetching all events, or one event by id, from a chosen data source
 * with status callbacks, and incrementing an event by a step count.
 */
namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, 
        Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(
            DataSource source, string eventId, 
            Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
