/*
 * Describes a job-summary row that shows a job's address and postcode beside a location icon and a
 * "1" key cue. GetJobSummary builds the SummaryElement data for a job, and GenerateTemplate builds
 * the matching RowTemplate, whose text cells read the element's Address and Postcode columns by
 * name. Both use the name "JobSummary.NamelessAddressInformation". Whether the key cue is visible
 * is taken from parameters.ElementsVisible when the template is generated.
 */
using System.Windows.Forms;
using System.Drawing;

using Renvaren.Controls.AdvancedList;

using Evvinia.CEApp.Forms;
using Evvinia.CEApp.SatNavHAL;
using Evvinia.Controls;

namespace Evvinia.CEApp.Templates.JobSummary
{
	public class NamelessAddressInformation: ITemplate
	{
		/// <summary>
		/// Fills the element with the job's medium-form address and postcode, whose property names
		/// match the ColumnName values of the cells below; ElementsVisible follows
		/// SatNav.Instance.IsInstalled.
		/// </summary>
		public static SummaryElement GetJobSummary(IJobInfo jobInfo)
		{
			return new SummaryElement("JobSummary.NamelessAddressInformation")
			{
				Address = jobInfo.MediumAddress,
				Postcode = jobInfo.Postcode,
				ElementsVisible = SatNav.Instance.IsInstalled
			};
		}

		public RowTemplate GenerateTemplate(TemplateParameters parameters)
		{

			// Fixed at 0, so the location image is always the first image in
			// parameters.TemplateImages.
			int jobLocation = 0;

			// Text cells start at x 52, to the right of the 32-square image at x 13. The postcode
			// cell starts at y 16 with zero height and AutoHeight set, so its height comes from
			// its text. The KeyCue1 cell showing "1" overlaps the image's top-left corner and is
			// hidden unless parameters.ElementsVisible is true.
			RowTemplate result =
				new RowTemplate()
				{
					Name = "JobSummary.NamelessAddressInformation",
					Height = 16,
					BackColor = Program.ThemeColours.ThemeStandardTransparent,
					CellTemplates =
					{
						new TextCell()
						{
							Alignment = Alignment.TopLeft,
							ForeColor = Program.ThemeColours.JobListAddressText,
							Bounds = new Rectangle(52,0, 180, 16),
							Anchor = AnchorStyles.Top,
							AutoHeight = true,
							TextFont = new Font("Tahoma", 8.25F, FontStyle.Regular),
							Name = "Address",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "Address",
							}
						},
						new TextCell()
						{
							Alignment = Alignment.TopLeft,
							ForeColor = Program.ThemeColours.JobListPostcodeText,
							Bounds = new Rectangle(52, 16, 193, 0),
							AutoHeight = true,
							Anchor = AnchorStyles.Bottom,
							TextFont = new Font("Tahoma", 8.25F, FontStyle.Regular),
							Name = "Postcode",
							CellSource =
							{
								SourceType = CellSourceType.InputColumn,
								ColumnName = "Postcode",
							}
						},
						new ImageCell()
						{
							AutoHeight = true,
							AutoResize = true,
							AutoTransparent = true,
							ImageList = parameters.TemplateImages,
							ImageIndex = jobLocation,
							Bounds = new Rectangle(13, 0, 32, 32),		// A little trick so that the keycue boxes appear properly.
							Name = "LocationImage"
						},
						new TextCell()
						{
							ForeColor = Program.ThemeColours.MenuItemNumberText,
							Alignment = Alignment.MiddleCenter,
							Bounds = new Rectangle(8, -2, 16, 16),
							TextFont = new Font("Tahoma", 8.25F, FontStyle.Bold),
							Name = "KeyCue1",
							CellSource =
							{
								SourceType = CellSourceType.Hardcode,
								ConstantData = "1",
							},
							Visible = parameters.ElementsVisible,
						},
					},
				};

			return result.ScaleTemplate();
		}
	}
}
