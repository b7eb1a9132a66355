namespace Evvinia.CEApp.Communications
{
	/// <summary>
	/// Interface representing an individual communication item attached to a message.
	/// </summary>
	public interface ICommunicable
	{
		/// <summary>
		/// The data type/namespace of the payload.
		/// </summary>
		/// <value>The data type.</value>
		string DataType { get; }

		/// <summary>
		/// The communication's payload.
		/// </summary>
		/// <value>The payload.</value>
		string Payload { get; }
	}

	/// <summary>
	/// Interface for data queues that handle communications.
	/// </summary>
	public interface IDataQueueHandler
	{
		/// <summary>
		/// The header to the data queue File.
		/// </summary>
		/// <value>The header.</value>
		string Header { get; }

		/// <summary>
		/// Begins the file.
		/// </summary>
		void Begin();

		/// <summary>
		/// Handles the specified payload.
		/// </summary>
		/// <param name="payload">The payload.</param>
		void Handle(string payload);

		/// <summary>
		/// Commits this data queue file.
		/// </summary>
		void Commit();
	}

	/// <summary>
	/// Interface for communication sources
	/// </summary>
	public interface IDataQueueSource
	{
		/// <summary>
		/// The name of this source.
		/// </summary>
		/// <value>The name.</value>
		string Name { get; }

		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <returns>A list of communication items.</returns>
		System.Collections.Generic.IEnumerable<ICommunicable> GetData();

		/// <summary>
		/// Gets the frequency in milliseconds.
		/// </summary>
		/// <returns>The frequency.</returns>
		int GetFrequency(bool loggedOn);
	}
}
