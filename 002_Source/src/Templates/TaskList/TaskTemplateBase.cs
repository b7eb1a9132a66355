/*
 * Supplies the shared row layout for task-list templates. A subclass implements GenerateTemplate
 * by calling MakeTemplate with extra cells from the factories here, and overrides IsSelected to
 * get the selected look. MakeTemplate names the template after the concrete type and lays a first
 * line with the task type on the left and the status on the right. It then appends the extra cells
 * in the order given and returns the scaled result.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Renvaren.Controls.AdvancedList;

using Evvinia.Utils;

using BraneRio;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedComboBox;
using TextCell = Renvaren.Controls.AdvancedList.TextCell;
using Alignment = Renvaren.Controls.AdvancedList.Alignment;
using EntitySpaces.Interfaces;

namespace Evvinia.CEApp.Templates.TaskList {
	public abstract class TaskTemplateBase  : ITemplate {
		/************
		 * Abstracts and overrides
		 ************/
		public abstract RowTemplate GenerateTemplate(TemplateParameters parameters);
		/// <summary>
		/// Read only by MakeTemplate; a subclass returning true gets the selection gradient colour.
		/// </summary>
		protected virtual bool IsSelected { get { return false; } }

		/***********
		 * Cells and Cell building
		 ***********/
		protected RowTemplate MakeTemplate(TemplateParameters parameters, params TextCell[] additionalCells) {
			// The name comes from GetType, so Normal yields "TaskList.Normal" and each subclass
			// gets its own template name.
			RowTemplate template = new RowTemplate {
				Name = String.Format("TaskList.{0}", GetType().Name),
				Height = -1,
				BackColor = Program.ThemeColours.ThemeStandardTransparent,
				CellTemplates = {
					new TextCell {
						// The type cell spans x 1 to 175 (1 plus width 175 ends at 176) and the
						// status cell begins at 176, so both share the first line without
						// overlapping.
						Alignment = Alignment.MiddleCenter,
						ForeColor = Program.ThemeColours.TaskListTaskText,
						Bounds = new Rectangle(1, 0, 175, 20),
						TextFont = new Font("Tahoma", 9, FontStyle.Bold),
						Name = "FullLongTaskType",
						CellSource = {
							SourceType = CellSourceType.RowCellTemplate,
							ColumnName = "FullLongTaskType"
						}
					},
					new TextCell {
						Alignment = Alignment.MiddleRight,
						ForeColor = Program.ThemeColours.TaskListStatusText,
						Bounds = new Rectangle(176, 0, -1, 18),
						TextFont = new Font("Tahoma", 8, FontStyle.Regular),
						Name = "TaskStatusDisplay",
						CellSource = {
							SourceType = CellSourceType.RowCellTemplate,
							ColumnName = "TaskStatusDisplay"
						}
					}
				}
			};

			// With no additional cells, the row holds only the two first-line cells.
			foreach(TextCell additionalCell in additionalCells) {
				template.CellTemplates.Add(additionalCell);
			}

			// BackColor is given the same value as in the initializer, so only GradientBackColor
			// differs for selected rows.
			if (IsSelected) {
				template.BackColor = Program.ThemeColours.ThemeStandardTransparent;
				template.GradientBackColor = Program.ThemeColours.StandardSelectionListSelectedColor;
			}

			// ScaleTemplate runs on the finished template, after the extra cells and selection
			// colours are set, and its result is what callers receive.
			return template.ScaleTemplate();
		}

		/// <summary>
		/// Only the top is variable; it starts at x 176 and is right-aligned like the status cell,
		/// so it lines up under it.
		/// </summary>
		protected TextCell TaskActualEndDisplay(int yPosition) {
			return new TextCell {
				Alignment = Alignment.MiddleRight,
				ForeColor = Program.ThemeColours.TaskListInfoText,
				Bounds = new Rectangle(176, yPosition, -1, 18),
				TextFont = new Font("Tahoma", 8, FontStyle.Regular),
				Name = "TaskActualEndDisplay",
				CellSource = {
						SourceType = CellSourceType.RowCellTemplate,
						ColumnName = "TaskActualEndDisplay"
					}
			};
		}

		/// <summary>
		/// Starts at x 1 under the task type cell, 20 high and centred.
		/// </summary>
		protected TextCell TaskSizeDisplayCell(int yPosition) {
			return new TextCell {
				Alignment = Alignment.MiddleCenter,
				ForeColor = Program.ThemeColours.TaskListStatusText,
				Bounds = new Rectangle(1, yPosition, -1, 20),
				TextFont = new Font("Tahoma", 8, FontStyle.Regular),
				Name = "TaskSizeDisplay",
				CellSource = {
					SourceType = CellSourceType.RowCellTemplate,
					ColumnName = "TaskSizeDisplay"
				}
			};
		}

		/// <summary>
		/// Width 170 with height -1 and AutoHeight set, leaving the summary's height to AutoHeight
		/// rather than fixing it.
		/// </summary>
		protected TextCell ReadableSummaryCell(int yPosition) {
			return new TextCell {
				Alignment = Alignment.MiddleCenter,
				ForeColor = Program.ThemeColours.TaskListInfoText,
				Bounds = new Rectangle(1, yPosition, 170, -1),
				TextFont = new Font("Tahoma", 8, FontStyle.Regular),
				AutoHeight = true,
				Name = "ReadableSummary",
				CellSource = {
					SourceType = CellSourceType.RowCellTemplate,
					ColumnName = "ReadableSummary"
				}
			};
		}
	}
}
