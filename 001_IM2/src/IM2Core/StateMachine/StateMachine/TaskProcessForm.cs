/*
 * Base form for task screens: it shows a wait cursor from construction until first activation,
 * stores the info bar height, and passes barcode display settings to the layout manager's screen
 * footer.
 */
using System;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.NativeMethods;


namespace Evvinia.CEApp.ProcessControl
{
	public partial class TaskProcessForm : EPODLayoutBaseForm
	{

		public TaskProcessForm()
		{
			Cursor.Current = Cursors.WaitCursor;
			this.BorderWidth = 2;

			this.InitializeComponent();
            // The container is created after InitializeComponent and is disposed by the Dispose
            // override.
            this.components = new System.ComponentModel.Container();
		}

		public int InfoBarHeight
        {
			get
            {
				return this.advancedListContainerHeight;
			}
			set
            {
				this.advancedListContainerHeight = value;
			}
		}

		public bool ExpandedHeader
        {
			set
            {
				// Overwrites any value set through InfoBarHeight: true gives 62, false gives 58.
				this.advancedListContainerHeight = value == true ? 62 : 58;
			}
		}

		private void TaskProcessForm_Load(object sender, EventArgs e)
		{
			// Cursor.Show is skipped when running in the designer.
			if (!NativeMethods.Environment.DesignTime)
			{
				Cursor.Show();
			}
		}

		private void OnClosed(object sender, EventArgs e)
		{
		}

		private void OnActivated(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// By calling this method inside Load() method. Barcode symbol will display on screen footer layout properly
		/// </summary>
		public void UpdateFooterBarcode(IIdentifierControl control)
		{
			this.UpdateFooterBarcode(control.ScannerEnabled);
		}

		public void UpdateFooterBarcode(bool DisplayBarcode)
		{
			LayoutBaseForm.LayoutManager.GetScreenFooter(this).UpdateFooterBarcode(DisplayBarcode);
		}
	}
}
