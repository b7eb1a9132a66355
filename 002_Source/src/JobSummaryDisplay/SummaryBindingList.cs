using System.ComponentModel;

namespace Evvinia.CEApp.Forms
{
	/// <summary>
	/// The rows of a job summary screen, bound to its list. A template that has nothing to show gives no element
	/// (null), and is not added.
	/// </summary>
	public class SummaryBindingList : BindingList<SummaryElement>
	{
		public new void Add(SummaryElement element)
		{
			if (element != null)
			{
				base.Add(element);
			}
		}
	}
}
