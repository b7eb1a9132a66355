/*
 * Builds the two row layouts a select list uses: Listed for normal rows and Selected for the
 * highlighted row. Each row has a text cell bound to Display and a key cell bound to KeyPress,
 * coloured from Program.ThemeColours.
 */
namespace Evvinia.CEApp.Forms.Questionnaire
{
    using System.Drawing;
    using Renvaren.Controls.AdvancedComboBox;

    /// <summary>
    /// Standard Select Template
    /// </summary>
    public class StandardSelectTemplate : ISelectTemplate
    {
        /// <summary>
        /// Gets Listed
        /// </summary>
        public ItemTemplate Listed { get; protected set; }

        /// <summary>
        /// Gets Selected
        /// </summary>
        public ItemTemplate Selected { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardSelectTemplate"/> class.
        /// </summary>
        public StandardSelectTemplate()
        {
            this.Listed = new ItemTemplate();
            // Row height matches the 22-pixel height given to the text cell below.
            this.Listed.Height = 22;
            this.Listed.CellTemplates.Add(new TextCell
            {
                CellSource = new CellSource("Display"),
                Name = "Text",
                Size = new Size(172, 22),
                TextFont = new Font("Tahoma", 12f, FontStyle.Regular),
                BackColor = Program.ThemeColours.StandardTextBoxBG,
                ForeColor = Program.ThemeColours.StandardTextBoxText,
            });

            this.Listed.CellTemplates.Add(new TextCell
            {
                CellSource = new CellSource("KeyPress"),
                Name = "Key",
                BackColor = Program.ThemeColours.QuestionKeyBackground,
                TextFont = new Font("Tahoma", 12f, FontStyle.Regular),
                ForeColor = Program.ThemeColours.QuestionKeyForeground,
                Alignment = Alignment.TopLeft,
            });

            // Selected starts from a clone of Listed and changes only colours. It finds the cells
            // by the Names "Text" and "Key" set above, so renaming either cell breaks these
            // lookups.
            this.Selected = this.Listed.Clone();
            this.Selected.CellTemplates["Text"].BackColor = Program.ThemeColours.QuestionKeyEnvironment;
            this.Selected.CellTemplates["Key"].BackColor = Program.ThemeColours.QuestionKeyPressedBackground;
            this.Selected.CellTemplates["Key"].ForeColor = Program.ThemeColours.QuestionKeyPressedForeground;
        }
    }
}
