using System;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Event arguments carrying an object to be formatted, with a possibility to suppress the default formatting.
	/// </summary>
	public class ObjectFormattingArgs<T> : EventArgs
	{
		private T _objectToFormat;
		/// <summary>
		/// False by default, so the default formatting runs unless a handler sets this.
		/// </summary>
		private bool _suppressDefaultFormatting;

		public ObjectFormattingArgs(T objectToFormat)
		{
			_objectToFormat = objectToFormat;
		}

		public T ObjectToFormat
		{
			get { return _objectToFormat; }
			set { _objectToFormat = value; }
		}

		public bool SuppressDefaultFormatting
		{
			get { return _suppressDefaultFormatting; }
			set { _suppressDefaultFormatting = value; }
		}
	}
}
