/*
 * Describes a job-summary row with up to two phone numbers beside a contact icon and a "2" key
 * cue. GetJobSummary returns null when the job has no contact data. Otherwise it returns an
 * element whose PhoneNumber1 and PhoneNumber2 feed the same-named cells of the template that
 * GenerateTemplate builds. Both use the name "JobSummary.NamelessContactInformation".
 */
using System.Drawing;

using Renvaren.Controls.AdvancedList;
using EntitySpaces.DynamicQuery;

using Evvinia.CEApp.Forms;
using Evvinia.CEApp.SatNavHAL;
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
	public class NamelessContactInformation: ITemplate
	{
		public static SummaryElement GetJobSummary(IJobInfo jobInfo)
		{
			// With no contact data no element is produced and the caller receives null.
			if (jobInfo.HasAnyContactData)
			{
				// ElementsVisible is read from HotKeys.Key with "Phone" and "PhoneHotKeyEnabled",
				// not from sat-nav state as in the address row.
				return new SummaryElement("JobSummary.NamelessContactInformation")
				{
					PhoneNumber1 = jobInfo.PhoneNumber1,
					PhoneNumber2 = jobInfo.PhoneNumber2,
					ElementsVisible = HotKeys.Key("Phone", "PhoneHotKeyEnabled")
				};
			}
			return null;
		}

		public RowTemplate GenerateTemplate(TemplateParameters parameters)
		{
			// Fixed at 1, so the contact image is always the second image in
			// parameters.TemplateImages.
			int contactIcon = 1;

			// The row is 50 high and the two numbers stack at y 11 and y 25 from x 52. The
			// 32-square icon sits at (13,10), and KeyCue2 overlaps its top-left corner at (8,8),
			// shown only when parameters.ElementsVisible is true.
			RowTemplate result =
				new RowTemplate()
				{
					Name = "JobSummary.NamelessContactInformation",
					Height = 50,
					BackColor = Program.ThemeColours.ThemeStandardTransparent,
					CellTemplates =
					{
						new TextCell()
						{
							Alignment = Alignment.TopLeft,
							ForeColor = Program.ThemeColours.ThemeStandardText,
							Bounds = new Rectangle(52, 11, -1, 18),
							TextFont = new Font("Tahoma", 8.25F, FontStyle.Regular),
							Name = "PhoneNumber1",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "PhoneNumber1",
							}
						},
						new TextCell()
						{
							Alignment = Alignment.TopLeft,
							ForeColor = Program.ThemeColours.ThemeStandardText,
							Bounds = new Rectangle(52, 25, -1, 18),
							TextFont = new Font("Tahoma", 8.25F, FontStyle.Regular),
							Name = "PhoneNumber2",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "PhoneNumber2",
							}
						},
						new ImageCell()
						{
							AutoHeight = true,
							AutoResize = true,
							AutoTransparent = true,
							ImageList = parameters.TemplateImages,
							ImageIndex = contactIcon,
							Bounds = new Rectangle(13, 10, 32, 32),		// A little trick so that the key cue boxes appear properly.
							Name = "ContactImage"
						},
						new TextCell()
						{
							ForeColor = Program.ThemeColours.MenuItemNumberText,
							Alignment = Alignment.MiddleCenter,
							Bounds = new Rectangle(8, 8, 16, 16),
							TextFont = new Font("Tahoma", 8.25F, FontStyle.Bold),
							Name = "KeyCue2",
							CellSource =
							{
								SourceType = CellSourceType.Hardcode,
								ConstantData = "2",
							},
							Visible = parameters.ElementsVisible,
						}
					},
				};

			return result.ScaleTemplate();
		}

	}
}
