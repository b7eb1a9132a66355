/*
 * Five-column table: each column is (229 - 4) / 5 = 45 pixels wide, starting at x 4 and ending at
 * 229.
 */
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
    public class FiveColumnTable : NColumnTableBase
    {
        protected override int Columns { get { return 5; } }
        protected override int FullWidth { get { return 229; } }
        protected override int InitialOffset { get { return 4; } }
    }
}
