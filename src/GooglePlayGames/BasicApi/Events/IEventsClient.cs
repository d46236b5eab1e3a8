using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// A client to the Events service.
	/// </summary>
	public interface IEventsClient
	{
		/// <summary>
		/// Fetches all visible events.  Hidden events will not be returned.
		/// </summary>
		/// <param name="callback">The callback to invoke when the result is
		/// ready.</param>
		/// <param name="source">Where to load data from.</param>
		void FetchAllEvents(DataSource source,
		                    System.Action<ResponseStatus,List<IEvent>> callback);

		/// <summary>
		/// Fetches the event.  Unlike FetchAllEvents, this method will also
		/// return events that are hidden.
		/// </summary>
		/// <param name="eventId">The event identifier.</param>
		/// <param name="callback">The callback to invoke when the result is
		/// ready.</param>
		/// <param name="source">Where to load data from.</param>
		void FetchEvent(DataSource source, string eventId,
		                  System.Action<ResponseStatus,IEvent> callback);

		/// <summary>
		/// Increments an event.
		/// </summary>
		/// <param name="eventId">The event identifier.</param>
		/// <param name="stepsToIncrement">The number of steps to increment the
		/// event.  This must be an unsigned integer greater than zero.</param>
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}
