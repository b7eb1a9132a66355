/*
 * Adds an extension that scales a row template by the global scale factor, and a small
 * ITemplateGen that holds a display template string.
 */
using Evvinia.Utils;

using Renvaren.Controls.AdvancedList;

namespace Evvinia.Controls
{
   public static class RowTemplateExt
   {
      /// <summary>
      /// Scales the template in place and returns the same instance so calls can be chained.
      /// </summary>
      public static RowTemplate ScaleTemplate(this RowTemplate template)
      {
         template.Scale(Scale.Factor.Width, Scale.Factor.Height);

         return template;
      }
   }

   public class TGenWrapper : ITemplateGen
   {
      private string _DisplayTemplate;
      /// <summary>
      /// Null until assigned.
      /// </summary>
      private bool? _ElementsVisible;

      public string DisplayTemplate
      {
         get { return _DisplayTemplate; }
         set { _DisplayTemplate = value; }
      }

      public bool? ElementsVisible
      {
         get { return _ElementsVisible; }
         set { _ElementsVisible = value; }
      }

      public TGenWrapper(string displayTemplate)
      {
         DisplayTemplate = displayTemplate;
      }
   }
}
