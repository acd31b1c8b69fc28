using System;
using System.Collections.Generic;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Event arguments carrying the data a data bound user control was refreshed with.
	/// </summary>
	public class DataBoundUserControlRefreshArgs<InstanceType> : EventArgs where InstanceType : class
	{
		private IList<InstanceType> _dataRefreshedWith;

		/// <summary>
		/// The list is stored as given, not copied, so handlers see the caller's list.
		/// </summary>
		public DataBoundUserControlRefreshArgs(IList<InstanceType> dataRefreshedWith)
		{
			_dataRefreshedWith = dataRefreshedWith;
		}

		public IList<InstanceType> DataRefreshedWith
		{
			get { return _dataRefreshedWith; }
			// Settable so a handler can swap in a different result list.
			set { _dataRefreshedWith = value; }
		}
	}
}
