/*
 * Four-column table: each column is (232 - 4) / 4 = 57 pixels wide, starting at x 4 and ending at
 * 232.
 */
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
    public class FourColumnTable : NColumnTableBase
    {
        protected override int Columns { get { return 4; } }
        protected override int FullWidth { get { return 232; } }
        protected override int InitialOffset { get { return 4; } }
    }
}
