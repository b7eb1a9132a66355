/*
 * Shows a modal message overlay with custom colours, a header, buttons and an optional lifetime,
 * and lets key presses pick one of its buttons while it is up. The static popUp field is set
 * before ShowDialog blocks and cleared after the overlay is disposed. CurrentlyDisplayed and
 * KeySelect both depend on that field, so only one overlay is tracked at a time.
 */
using System.Drawing;
using System.Windows.Forms;
using Evvinia.Utils;
using Renvaren.Controls.OutlookControls;

namespace Evvinia.Controls
{
   public static class MessageBoxMN
   {
      //singleton
      static MessageBoxOverlay popUp;

      static DialogResult result;

      public static DialogResult Show
      (
         Color messageBack, 
         Color messageBorder, 
         Color messageText, 
         Color defaultBack, 
         Color defaultFore, 
         Color focusBack, 
         Color focusFore, 
         Color selectBack, 
         Color selectFore,
         MessageBoxIcon icon,
         bool multiLine, 
         string message, 
         MessageBoxOverlay.MessageFont messageFont,
         DialogResult defaultButton,
         MessagePanelMenuItem[] menuItems,
         bool enableKeys
      )
      {
         // Forwards with no header, silent off and a lifespan of -1.
         return Show(messageBack, messageBorder, messageText,
             defaultBack, defaultFore, focusBack, focusFore,
             selectBack, selectFore,
             icon,
             multiLine,
             null,
             message, messageFont, defaultButton, menuItems, enableKeys, false, -1);
      }

      public static DialogResult Show
      (
         Color messageBack,
         Color messageBorder,
         Color messageText,
         Color defaultBack,
         Color defaultFore,
         Color focusBack,
         Color focusFore,
         Color selectBack,
         Color selectFore,
         MessageBoxIcon icon,
         bool multiLine,
         string header,
         string message,
         MessageBoxOverlay.MessageFont messageFont,
         DialogResult defaultButton,
         MessagePanelMenuItem[] menuItems,
         bool enableKeys,
         bool silent,
         int lifespanMsec
      )
      {
         // The soft input panel is hidden before the overlay opens.
         NativeMethods.Input.SipShowIM(NativeMethods.Input.InputModeStyle.HIDDEN);

         // Assigning the static field here keeps it non-null for the whole modal display;
         // ShowDialog blocks until the overlay closes, and the using disposes the overlay
         // afterwards.
         using (popUp = new MessageBoxOverlay(messageBack, messageBorder, messageText, defaultBack, defaultFore, focusBack, focusFore, selectBack, selectFore, header, message, messageFont, defaultButton, menuItems, enableKeys, lifespanMsec))
         {
            popUp.Silent = silent;
            result = popUp.ShowDialog();
         }

         // Cleared after disposal so that CurrentlyDisplayed reports false again.
         popUp = null;

         return result;
      }

      //in order for a keypad button to be selected, the message has to be visible, 
      //singleton will be non-null.
      public static bool CurrentlyDisplayed
      {
         get
         {
            return popUp != null;
         }
      }

      //select button by key
      public static void KeySelect(int keyNumber)
      {
         // Needs a displayed overlay, since popUp is dereferenced directly, so callers check
         // CurrentlyDisplayed first; key numbers above the button count are ignored.
         if (keyNumber <= popUp.Buttons)
         {
            // foreach casts every control to CustomButton. A matching button gets focus and its
            // DialogResult is set on the overlay, which ends the ShowDialog loop. If several
            // buttons share a key number, the last match's result stands.
            foreach (CustomButton cb in popUp.Controls)
            {
               if (cb.KeyButton == keyNumber)
               {
                  cb.KeySelect = true;
                  cb.Focus();
                  popUp.DialogResult = cb.DialogResult;
               }
            }
         }
      }
   }
}
