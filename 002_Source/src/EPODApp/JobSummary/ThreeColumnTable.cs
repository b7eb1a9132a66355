/*
 * Three-column NColumnTableBase layout, width 229, offset 7; QuantityBreakdown picks it for two
 * items plus total.
 */
namespace Evvinia.CEApp.Templates.JobSummary
{
	public class ThreeColumnTable: NColumnTableBase
	{
		protected override int Columns
		{
			get { return 3; }
		}

		protected override int FullWidth
		{
			get { return 229; }
		}

		protected override int InitialOffset
		{
			get { return 7; }
		}
	}
}
