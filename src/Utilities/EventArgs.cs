namespace galmeRo.mSecure.Utilities
{
	/// <summary>
	/// Generic eventargs
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class EventArgs<T> : System.EventArgs
	{
		/// <summary>
		/// The data
		/// </summary>
		public T Data;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="value"></param>
		public EventArgs(T value)
		{
			// Stores the reference as given; reference types are not copied.
			Data = value;
		}
	}
}
