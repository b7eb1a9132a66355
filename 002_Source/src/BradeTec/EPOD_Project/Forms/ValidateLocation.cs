/*
 * A screen in which the user confirms arrival at a location. In one mode the user acknowledges a
 * displayed address; when LocationIDMandatory is set, the user must instead type or scan an ID
 * that equals LocationID. ValidateLocationLoad reads LocationIDMandatory to choose the visible
 * panel and footer text, so callers must set it before the form loads. SetLocationAddress must
 * likewise run after construction, because the constructor clears the list. The Confirm soft key,
 * the Enter key, the text box's enter event and a good scan all lead to LocationConfirmed, which
 * calls Next only when the check passes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.Controls;
using Evvinia.Utils;

namespace Evvinia.CEApp.Forms
{
   public partial class ValidateLocation : TaskProcessForm, IIdentifierForm
   {
      public ValidateLocation()
      {
         InitializeComponent();
         // Removes the placeholder rows the designer loads from resources, so the list holds only
         // the rows added by SetLocationAddress.
         this.advConfirmAddress.DataRows.Clear();
         this.BackKey += new EventHandler(this.MenuBackClicked);
      }

      private bool locationIDMandatory = false;
      private string locationID = null;

      public bool LocationIDMandatory
      {
         get
         {
            return locationIDMandatory;
         }
         set
         {
            locationIDMandatory = value;
         }
      }

      public string LocationID
      {
         get
         {
            return locationID;
         }
         set
         {
            locationID = value;
         }
      }

      override public Control InitialContent
      {
         get { return pnlContainer; }
      }


      /// <summary>
      /// Appends up to three rows: the site name (skipped when null or empty), the address text and
      /// the postcode. For example, address {" 1 High St ", "Town"} becomes "1 High St,\r\nTown".
      /// An empty address array still adds an empty address row. The list is not cleared here, so a
      /// second call appends further rows.
      /// </summary>
      public void SetLocationAddress(string siteName, string postCode, params string[] address)
      {
         string addressText = string.Empty;

         for (int i = 0; i < address.Length; i++)
         {
            addressText += address[i].Trim();
            // The separator is added after every element except the last, so the text never ends
            // with a comma.
            if (i != address.Length - 1)
               addressText += ",\r\n";
         }

         if (!string.IsNullOrEmpty(siteName))
         {
            this.advConfirmAddress.DataRows.Add(new Renvaren.Controls.AdvancedList.Row(1, 0, -1, -1, new string[] { siteName }));
         }

         this.advConfirmAddress.DataRows.Add(new Renvaren.Controls.AdvancedList.Row(1, 0, -1, -1, new string[] { addressText })); 
         this.advConfirmAddress.DataRows.Add(new Renvaren.Controls.AdvancedList.Row(1, 0, -1, -1, new string[] { postCode })); 
      }

      #region Code Behind Boilerplate
      /// <summary>
      /// Common Code called once the UI is setup and linked to the IScreenFooter and IScreenHeader of the UI
      /// This method will handle the setup of all the common screen layout display properties  
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ValidateLocationLoad(object sender, EventArgs e)
      {
         
         ProcessObserver.Loading(this);
 
         //Set default text values
         DefaultText();
         IScreenFooter screenFooter = LayoutManager.GetScreenFooter(this);
         if (LocationIDMandatory)
         {
            // In mandatory mode the ID panel stays visible and the form is linked to the
            // identifier source for scanning. The header row is hidden by blanking its text and
            // setting its height to zero.
            IdentifierGlue.Glue(IdentifiersSource.Instance, this);
            this.advConfirmAddress.HeaderRow[0] = string.Empty;
            this.advConfirmAddress.HeaderRow.Template.Height = 0;
         
         // This replaces the "continue" entry that DefaultText placed at index 1, so DefaultText
         // has to run first.
         screenFooter.HelpElements[1] = Translator.TranslateWithParent(this.footerPanel.Name, "LocationIDReq", "continue");
         screenFooter.UpdateFooterBarcode(true);
         txtLocationID.SuppressScannedText = true;
         txtLocationID.Focus();
         
         }
         else
         {
            // The Enter key handler is subscribed only in this branch, because in mandatory mode
            // the text box raises its own EnterEvent.
            pnlEnterLocation.Visible = false;
            this.advConfirmAddress.HeaderRow[0] = Translator.TranslateWithParent("advConfirmAddress", "Header", "Confirm that you have arrived at the following address:");

            screenFooter.HelpElements[1] = Translator.TranslateWithParent(this.footerPanel.Name, "LocationNotIDReq", "confirm location");

            this.EnterKey += EnterHandler;
         }
      }

      /// <summary>
      /// Returns the controls that accept scanned identifiers.
      /// </summary>
      /// <returns></returns>
      public IEnumerable<IIdentifierControl> GetIdentifierControls()
      {
         yield return txtLocationID;
      }
      
      /// <summary>
      /// Default Text values are handled here 
      /// </summary>
      private void DefaultText()
      {
         IScreenHeader screenHeader = LayoutManager.GetScreenHeader(this);
         screenHeader.Text = "VALIDATE LOCATION";

         IScreenFooter screenFooter = LayoutManager.GetScreenFooter(this);
         // Element 1 is a placeholder that ValidateLocationLoad overwrites with mode-specific
         // text.
         screenFooter.HelpElements = new string[] {"/bENT/b", "continue"};
         screenFooter.HelpSpacers = new int[] {5, 3};

      }

      /// <summary>
      /// Defines whether to use the Info Bar for display by a parent container. 
      /// </summary>
      override public bool UsesInfoBar
      {
         get { return true; }
      }

      /// <summary>
      /// Defines Left SoftKey handling by your application.
      /// </summary>
      override public SoftKey LeftSoftKeyAction
      {
         get { return new SoftKey("Menu", this.LeftSoftKeyMenu, true); }
      }

      /// <summary>
      /// This will handle all menu displays when the left soft key is "menu"
      /// </summary>
      public IEnumerable<SoftKey> LeftSoftKeyMenu
      {
         get
         {
            yield return new SoftKey("Back", this.MenuBackClicked, true);
         }
      }

      /// <summary>
      /// Defines Right SoftKey handling by your application.
      /// </summary>
      override public SoftKey RightSoftKeyAction
      {
         get
         {
            return new SoftKey("Confirm", this.MenuConfirmClick, true);
         }
      }
      #endregion
  
      #region Custom Code
      private void MenuBackClicked(object sender, EventArgs e)
      {
         Back();
      }

      private void MenuConfirmClick(object sender, EventArgs e)
      {
         LocationConfirmed();
      }

      private void LocationConfirmed()
      {
         // The flag stays false when an ID is required but the box is empty, so nothing happens
         // and no message is shown. The comparison with LocationID is exact and case-sensitive.
         bool locationCheckPass = false;

         if (LocationIDMandatory)
         {
            if (txtLocationID.Text.Length > 0)
            {
               if(txtLocationID.Text != LocationID)
               {
                  MessagePanel.ShowOK(MessageBoxIcon.Hand, Translator.Translate("InvalidLocationEntered", "Invalid Location ID entered"));
               }
               else
               {
                  locationCheckPass = true;
               }
            }
         }
         else
         {
            locationCheckPass = true;
         }

         if (locationCheckPass)
         {
            // Only a passing check advances the workflow. A failed check leaves the user on this
            // screen.
            Next(ProcessResults.ContinueWithWorkflow);
         }
      }

      private void EnterHandler(object sender, EventArgs e)
      {
         LocationConfirmed();
      }

      private void OnEnterEvent(object source, MNTextBoxEvent e)
      {
         LocationConfirmed();
      }

      private void OnScanEvent(object source, MNTextBoxEvent e)
      {
         // A validated scan that carries a LocationID capture replaces the box text and puts the
         // caret at its end. Without that capture, the existing text is checked as it stands.
         if (e.Validated.Captures.ContainsKey("LocationID"))
         {
            txtLocationID.Text = e.Validated.Captures["LocationID"];
            txtLocationID.SelectionLength = 0;
            txtLocationID.SelectionStart = txtLocationID.Text.Length;
         }
         LocationConfirmed();
      }

      private void OnBadScan(object source, MNTextBoxEvent e)
      {
         // The rejected scan is not written into the box. The current text stays, and only the
         // caret moves to its end.
         MessagePanel.ShowOK(MessageBoxIcon.Hand, Translator.Text("InvalidLocationScanned"));
         txtLocationID.SelectionLength = 0;
         txtLocationID.SelectionStart = txtLocationID.Text.Length;
      }

      #endregion
   }
}
