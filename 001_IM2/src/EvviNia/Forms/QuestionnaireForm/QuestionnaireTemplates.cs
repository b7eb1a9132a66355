/*
 * Builds the row templates of the questionnaire list: one template per question style and row
 * state, named after both, such as "Questionnaire.Text.Selected". The state bases fix the colours
 * and whether the answer cell is the selectable "control" cell. The style classes fix the name,
 * height and layout through the overridable properties. Build turns both into a row holding a
 * question cell and, unless HasAnswer is false, an answer cell; hidden rows have no cells and no
 * height.
 */
using System.Drawing;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Templates.Questionnaire
{
	/// <summary>
	/// The row templates of the questionnaire list (QuestionnaireForm asks for "{question template}.Listed", ".Selected",
	/// ".Hidden" and ".Disabled"): the question's text (IQuestion.Display) and its answer (IQuestion.RecordedDisplay); the
	/// answer cell of a selected row is named "control", where the form places its edit control.
	/// </summary>
	public abstract class QuestionTemplateBase : ITemplate
	{
		public abstract RowTemplate GenerateTemplate(TemplateParameters parameters);
		protected abstract string Name { get; }
		protected virtual int Height { get { return 32; } }
		protected virtual bool AnswerBelow { get { return false; } }
		protected virtual bool HasAnswer { get { return true; } }

		protected RowTemplate Build(string state, Color back, Color fore, Color answerBack, Color answerFore, bool selected)
		{
			// Every call creates new cells and fonts, and the template name joins the style's Name
			// with the state.
			var template = new RowTemplate { Name = Name + "." + state, Height = Height, BackColor = back, ForeColor = fore };

			// Side by side, the question cell spans x 0 to 150 at full row height. With the answer
			// below, it is given width -1 and the top half of the row. With no answer, it is given
			// width -1 and the whole row.
			template.CellTemplates.Add(new TextCell
			{
				Name = "question",
				Alignment = Alignment.MiddleLeft,
				TextFont = new Font("Tahoma", 9F, FontStyle.Regular),
				BackColor = back,
				ForeColor = fore,
				Bounds = HasAnswer ? (AnswerBelow ? new Rectangle(0, 0, -1, Height / 2) : new Rectangle(0, 0, 150, Height)) : new Rectangle(0, 0, -1, Height),
				CellSource = { SourceType = CellSourceType.ColumnName, ColumnName = "Display" }
			});

			if (HasAnswer)
			{
				// Example, side by side at height 32: the answer box sits at (150, 4) and measures
				// 82 by 24. With the answer below at height 56: the question takes 0 to 28, and
				// the answer sits at (4, 30) and measures 228 by 24. Only the selected row names
				// this cell "control" and makes it selectable.
				template.CellTemplates.Add(new TextCell
				{
					Name = selected ? "control" : "answer",
					Alignment = Alignment.MiddleLeft,
					TextFont = new Font("Tahoma", 9F, FontStyle.Regular),
					BackColor = answerBack,
					ForeColor = answerFore,
					Border = BorderType.FixedSingle,
					Selectable = selected,
					Bounds = AnswerBelow ? new Rectangle(4, Height / 2 + 2, 228, Height / 2 - 4) : new Rectangle(150, 4, 82, Height - 8),
					CellSource = { SourceType = CellSourceType.ColumnName, ColumnName = "RecordedDisplay" }
				});
			}
			return template;
		}
	}

	public abstract class ListedBase : QuestionTemplateBase
	{
		public override RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			// Listed answers show in green on the row's grey.
			return Build("Listed", Color.Gainsboro, Color.Black, Color.Gainsboro, Color.ForestGreen, false);
		}
	}

	public abstract class SelectedBase : QuestionTemplateBase
	{
		public override RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			// The selected row gets a white, bordered answer box.
			return Build("Selected", Color.DarkSeaGreen, Color.Black, Color.White, Color.Black, true);
		}
	}

	public abstract class DisabledBase : QuestionTemplateBase
	{
		public override RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			// Disabled rows show both texts in grey.
			return Build("Disabled", Color.Gainsboro, Color.Gray, Color.Gainsboro, Color.Gray, false);
		}
	}

	public abstract class HiddenBase : QuestionTemplateBase
	{
		public override RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			// No cells and zero height, so a hidden question takes no space; style overrides of
			// Height and layout have no effect here.
			return new RowTemplate { Name = Name + ".Hidden", Height = 0 };
		}
	}

	namespace Standard
	{
		public class Listed : ListedBase { protected override string Name { get { return "Questionnaire.Standard"; } } }
		public class Selected : SelectedBase { protected override string Name { get { return "Questionnaire.Standard"; } } }
		public class Disabled : DisabledBase { protected override string Name { get { return "Questionnaire.Standard"; } } }
		public class Hidden : HiddenBase { protected override string Name { get { return "Questionnaire.Standard"; } } }
	}

	// Large questions (free text): the answer takes the line under the question.
	namespace Text
	{
		/// <summary>
		/// A height of 56 gives the answer a half of the row to itself.
		/// </summary>
		public class Listed : ListedBase { protected override string Name { get { return "Questionnaire.Text"; } } protected override int Height { get { return 56; } } protected override bool AnswerBelow { get { return true; } } }
		public class Selected : SelectedBase { protected override string Name { get { return "Questionnaire.Text"; } } protected override int Height { get { return 56; } } protected override bool AnswerBelow { get { return true; } } }
		public class Disabled : DisabledBase { protected override string Name { get { return "Questionnaire.Text"; } } protected override int Height { get { return 56; } } protected override bool AnswerBelow { get { return true; } } }
		/// <summary>
		/// Hidden ignores Height, so the Text style's version needs only its name.
		/// </summary>
		public class Hidden : HiddenBase { protected override string Name { get { return "Questionnaire.Text"; } } }
	}

	// Labels show their text only.
	namespace Label
	{
		/// <summary>
		/// No answer cell: the question text gets the whole row.
		/// </summary>
		public class Listed : ListedBase { protected override string Name { get { return "Questionnaire.Label"; } } protected override bool HasAnswer { get { return false; } } }
		public class Selected : SelectedBase { protected override string Name { get { return "Questionnaire.Label"; } } protected override bool HasAnswer { get { return false; } } }
		public class Disabled : DisabledBase { protected override string Name { get { return "Questionnaire.Label"; } } protected override bool HasAnswer { get { return false; } } }
		public class Hidden : HiddenBase { protected override string Name { get { return "Questionnaire.Label"; } } }
	}

	// A question of a type this device does not know: its text and whatever answer it holds.
	namespace Unknown
	{
		/// <summary>
		/// Same layout as Standard; only the name differs.
		/// </summary>
		public class Listed : ListedBase { protected override string Name { get { return "Questionnaire.Unknown"; } } }
		public class Selected : SelectedBase { protected override string Name { get { return "Questionnaire.Unknown"; } } }
		public class Disabled : DisabledBase { protected override string Name { get { return "Questionnaire.Unknown"; } } }
		public class Hidden : HiddenBase { protected override string Name { get { return "Questionnaire.Unknown"; } } }
	}
}
