/*
 * An ICommunicable with a settable DataType and Payload; DataQueue builds acknowledgements and
 * clock requests from it.
 */
namespace Evvinia.CEApp.Communications
{
	public class SimpleMessage : ICommunicable
   {
      #region Members

		private string dataType;
		private string payload;

		#endregion

		#region Properties

		public string DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}
		public string Payload
		{
			get { return payload; }
			set { payload = value; }
		}

      #endregion

      #region Constructors
      
      public SimpleMessage()
      {
      }

      #endregion

   }
}
