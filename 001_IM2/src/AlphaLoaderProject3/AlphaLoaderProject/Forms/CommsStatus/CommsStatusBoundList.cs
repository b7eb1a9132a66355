using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;



namespace Evvinia.CEApp.Forms
{
	/// Strongly typed version of the BindingList class
	public class CommsStatusBoundList<T> : BindingList<T>
	{
		public CommsStatusBoundList() : base()
		{
		}

	}
}
