/*
 * Two-column NColumnTableBase layout, width 232, offset 4; QuantityBreakdown picks it for one item
 * plus total.
 */
namespace Evvinia.CEApp.Templates.JobSummary
{
	public class TwoColumnTable: NColumnTableBase
	{
		protected override int Columns
		{
			get { return 2; }
		}

		protected override int FullWidth
		{
			get { return 232; }
		}

		protected override int InitialOffset
		{
			get { return 4; }
		}
	}
}
