using System;
using System.Collections.Generic;


namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Visibility of an event.
    /// </summary>

    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2
    }

    /// <summary>  
    /// Client for events functionality.  
    /// You can get an instance of this client by calling  
    /// <see cref="PlayGamesPlatform.Events"/>.  
    /// </summary>
    public interface IEventsClient
    {

        /// <summary>
        /// DataSource selects a cache-or-network read or a network-only read. Results arrive
        /// through the callback together with a ResponseStatus.
        /// </summary>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId,
                                          Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// steps is a uint, so an event can only be incremented, never decreased.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);

    }
}
