using System;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Event arguments carrying a data object edited by a control, with a possibility to cancel the operation.
	/// </summary>
	public class EditControlDataObjectEventArgs<InstanceType> : EventArgs where InstanceType : class
	{
		private InstanceType _instance;

		public InstanceType Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// Handlers set this to true to ask the raiser to abort; it defaults to false.
		/// </summary>
		private bool _cancel;

		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}

		/// <summary>
		/// The instance is fixed for the event; only Cancel can change afterwards.
		/// </summary>
		public EditControlDataObjectEventArgs(InstanceType instance)
		{
			_instance = instance;
		}
	}
}
