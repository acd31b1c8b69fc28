using System;

namespace PrinoRen
{
	/// <summary>
	/// Event data carrying one value, which a handler may replace (e.g. to filter a list).
	/// </summary>
	public class EventArgs<T> : EventArgs, IEventArgs<T>
	{
		public EventArgs(T value)
		{
			Value = value;
		}

		public T Value { get; set; }
	}
}
