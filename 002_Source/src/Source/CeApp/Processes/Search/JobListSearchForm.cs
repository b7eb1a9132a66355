/*
 * Lists the jobs of JobDataCollection and narrows them as the user types; the current search type
 * from the SearchTypes ring turns the typed text into a filter on a collection view. On load the
 * form takes the ring's current type. Right moves the ring on and redraws the header, label and
 * list, and every change to the text rebuilds the view and rebinds the list. SelectedJob is the
 * job highlighted in the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.Search;
using Evvinia.Utils;
using BraneRio;
using EntitySpaces.Core;

namespace Evvinia.CEApp.Forms.Search
{
	/// <summary>
	/// Job search screen: the user keys search criteria (address or item, the search types configured) and
	/// picks one of the jobs of the current run that match them. Right moves on to the next kind of search.
	/// </summary>
	public class JobListSearchForm : JobProcessForm, IJobSearch
	{
		private esEntityCollectionView<UJobData> view;
		private SearchTypeBase searchType;

		public JobListSearchForm()
		{
			InitializeComponent();
			components = new System.ComponentModel.Container();
		}

		#region IJobSearch

		public UJobData SelectedJob
		{
			get { return lstJobs.SelectedItem as UJobData; }
		}

		public UJobDataCollection JobDataCollection { get; set; }

		public Ring<SearchTypeBase> SearchTypes { get; set; }

		public void ClearFilter()
		{
			txtCriteria.Text = string.Empty;
			ApplyCriteria();
			txtCriteria.Focus();
		}

		#endregion

		private void JobListSearchForm_Load(object sender, EventArgs e)
		{
			ProcessObserver.Loading(this);

			if (JobDataCollection != null)
			{
				view = new esEntityCollectionView<UJobData>(JobDataCollection);
			}

			// With no ring, searchType stays null: the header shows the default title and the
			// criteria box is disabled.
			searchType = SearchTypes != null ? SearchTypes.Current : null;
			ShowSearchType();

			EnterKey += EnterHandler;
			RegisterSimpleBack();
			txtCriteria.Focus();
		}

		private void ShowSearchType()
		{
			LayoutManager.GetScreenHeader(this).Text = searchType != null ? searchType.Title : Translator.Translate("ScreenHeader", "JOB SEARCH");
			lblCriteria.Text = searchType != null ? searchType.CriteriaLabel : string.Empty;
			txtCriteria.Enabled = searchType != null;
			ApplyCriteria();
		}

		private void ApplyCriteria()
		{
			// view is set on load only when JobDataCollection was given, so with no collection the
			// list stays empty.
			if (view == null)
				return;

			// a new view each time, so that the list's binding starts afresh on the rows it now has
			view = new esEntityCollectionView<UJobData>(JobDataCollection);
			// The text is trimmed, so criteria made only of spaces count as empty and clear the
			// filter, showing every job.
			string criteria = txtCriteria.Text.Trim();
			if (searchType == null || criteria.Length == 0)
			{
				view.Filter = string.Empty;
			}
			else
			{
				searchType.ApplyCriteria(criteria, view);
			}

			// Setting DataSource to null first makes the list box drop its old binding before the
			// new view is bound.
			lstJobs.DataSource = null;
			lstJobs.DataSource = view;
		}

		private void EnterHandler(object sender, EventArgs e)
		{
			HandleKey(Keys.Enter);
		}

		private void txtCriteria_TextChanged(object sender, EventArgs e)
		{
			ApplyCriteria();
		}

		private void JobListSearchForm_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Right:
					if (SearchTypes != null)
					{
						searchType = SearchTypes.Next();
						ShowSearchType();
						e.Handled = true;
					}
					break;
				// Up and Down keep the selection within the list and are marked handled even at
				// the ends. Right is handled only when there is a ring.
				case Keys.Up:
					if (lstJobs.SelectedIndex > 0)
						lstJobs.SelectedIndex--;
					e.Handled = true;
					break;
				case Keys.Down:
					if (lstJobs.SelectedIndex < lstJobs.Items.Count - 1)
						lstJobs.SelectedIndex++;
					e.Handled = true;
					break;
			}
		}

		private System.ComponentModel.IContainer components;
		private Panel panelLayout;
		private Label lblCriteria;
		private TextBox txtCriteria;
		private ListBox lstJobs;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && lstJobs != null)
			{
				lstJobs.DataSource = null;
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.panelLayout = new Panel();
			this.lblCriteria = new Label();
			this.txtCriteria = new TextBox();
			this.lstJobs = new ListBox();
			this.panelLayout.SuspendLayout();
			this.SuspendLayout();

			this.panelLayout.BackColor = Color.White;
			this.panelLayout.Controls.Add(this.lblCriteria);
			this.panelLayout.Controls.Add(this.txtCriteria);
			this.panelLayout.Controls.Add(this.lstJobs);
			this.panelLayout.Location = new Point(0, 29);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new Size(240, 218);

			this.lblCriteria.Font = new Font("Tahoma", 9F, FontStyle.Bold);
			this.lblCriteria.Location = new Point(4, 2);
			this.lblCriteria.Name = "lblCriteria";
			this.lblCriteria.Size = new Size(232, 18);

			this.txtCriteria.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			this.txtCriteria.Location = new Point(4, 22);
			this.txtCriteria.Name = "txtCriteria";
			this.txtCriteria.Size = new Size(232, 22);
			this.txtCriteria.TabIndex = 0;
			this.txtCriteria.TextChanged += new EventHandler(this.txtCriteria_TextChanged);

			this.lstJobs.Font = new Font("Tahoma", 9F, FontStyle.Regular);
			this.lstJobs.Location = new Point(4, 50);
			this.lstJobs.Name = "lstJobs";
			this.lstJobs.Size = new Size(232, 164);
			this.lstJobs.TabIndex = 1;

			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(240, 268);
			this.Controls.Add(this.panelLayout);
			this.KeyPreview = true;
			this.Name = "JobListSearchForm";
			this.Text = "";
			this.Load += new EventHandler(this.JobListSearchForm_Load);
			this.KeyDown += new KeyEventHandler(this.JobListSearchForm_KeyDown);
			this.panelLayout.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
