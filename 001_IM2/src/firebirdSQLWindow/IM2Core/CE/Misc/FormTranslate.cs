/*
 * Translates a form's caption and every control nested in it, using a Translator to look up stored
 * translations for each control by name and writing each one into the matching property.
 * TranslateForm starts the walk and TranslateChildren visits controls depth-first. When
 * TranslatorFactory.DummyTranslations is on, DummyControlText adds entries built from a control's
 * current texts for elements that have no stored translation. SetControlElement passes every text
 * through TranslatorFactory.ApplyDummyTranslation before assigning it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Evvinia.Controls;
using Evvinia.Utils;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp
{
    internal static class FormTranslater
    {
        /// <summary>
        /// The caption goes through TranslateTitle instead of the per-control lookup, and the form
        /// itself is never passed to GetControlTranslations, only its descendants.
        /// </summary>
        internal static void TranslateForm(Form targetForm, Translator translater)
        {
            targetForm.Text = translater.TranslateTitle(targetForm.Text);
            TranslateChildren(targetForm, translater);
        }

        private static void TranslateChildren(Control control, Translator translater)
        {
            foreach (Control c in control.Controls)
            {
                // Built fresh for each control, and passed empty unless language logging is
                // enabled.
                List<Pair<string, bool>> additionalColumns = new List<Pair<string, bool>>();

                if (TranslatorFactory.EnableLanguageLogging)
                {
                    // Every control lists TEXT, and footer panels and advanced lists add their
                    // extra elements; the flag is true only for HELPELEMENTS and HEADERROW, the
                    // two elements addressed by index.
                    additionalColumns.Add(new Pair<string, bool>("TEXT", false));
                    if (c is FooterPanel)
                    {
                        additionalColumns.Add(new Pair<string, bool>("UPDOWNTEXT", false));
                        additionalColumns.Add(new Pair<string, bool>("LEFTRIGHTTEXT", false));
                        additionalColumns.Add(new Pair<string, bool>("HELPELEMENTS", true));
                        additionalColumns.Add(new Pair<string, bool>("HELPTEXT", false));
                    }
                    else if (c is Renvaren.Controls.AdvancedList.AdvancedList)
                    {
                        additionalColumns.Add(new Pair<string, bool>("HEADERROW", true));
                    }
                }

                // Materialised once because the list is both enumerated here and searched
                // repeatedly by DummyControlText.
                List<Translation> dataTranslations = translater.GetControlTranslations(c.Name, additionalColumns).ToList();

                // Union yields stored translations first, then dummy ones. Translation defines no
                // Equals, so entries compare by reference and none are merged. The dummy sequence
                // is lazy and reads the control after the stored entries are applied, but it only
                // reads elements that have no stored entry.
                foreach(Translation t in dataTranslations.Union(DummyControlText(c, dataTranslations)))
                    SetControlElement(c, t);
				
				// Recursing after this control's own elements are set makes the walk depth-first,
				// with parents before children.
				TranslateChildren(c, translater);
            }
        }

        /// <summary>
        /// Yields nothing when DummyTranslations is off. Otherwise it yields only elements with a
        /// non-empty current value and no stored translation, matching stored element names
        /// upper-cased.
        /// </summary>
        private static IEnumerable<Translation> DummyControlText(Control c, IList<Translation> dataTranslations)
        {
            if (TranslatorFactory.DummyTranslations)
            {
                if (c is FooterPanel)
                {
                    FooterPanel panel = c as FooterPanel;

                    if (!string.IsNullOrEmpty(panel.UpDownText) && !dataTranslations.Any(item => item.ElementName.ToUpper() == "UPDOWNTEXT"))
                        yield return new Translation { Text = panel.UpDownText, ElementName = "UpDownText" };
                    if (!string.IsNullOrEmpty(panel.LeftRightText) && !dataTranslations.Any(item => item.ElementName.ToUpper() == "LEFTRIGHTTEXT"))
                        yield return new Translation { Text = panel.LeftRightText, ElementName = "LeftRightText" };
                    if (!string.IsNullOrEmpty(panel.HelpText) && !dataTranslations.Any(item => item.ElementName.ToUpper() == "HELPTEXT"))
                        yield return new Translation { Text = panel.HelpText, ElementName = "HelpText" };
                    if (panel.HelpElements != null)
                    {
                        // The counter advances for every entry, empty or not, so ControlElement
                        // stays equal to the position in HelpElements; for entries "A", "", "C" it
                        // yields indices 0 and 2.
                        int elementCount = 0;
                        foreach (string s in panel.HelpElements)
                        {
                            if (!string.IsNullOrEmpty(s) && !dataTranslations.Any(item => item.ElementName.ToUpper() == "HELPELEMENTS" && item.ControlElement == elementCount))
                                yield return new Translation { Text = s, ElementName = "HelpElements", ControlElement = elementCount };

                            elementCount++;
                        }
                    }
                }
                else
                    if (c is MNAdvancedList)
                    {
                        MNAdvancedList treelist = (MNAdvancedList)c;
                        // Uses the same index rule as the help elements, so each yielded index is
                        // the header entry's position.
                        int elementCount = 0;
                        foreach (string s in treelist.HeaderRow)
                        {
                            if (!string.IsNullOrEmpty(s) && !dataTranslations.Any(item => item.ElementName.ToUpper() == "HEADERROW" && item.ControlElement == elementCount))
                                yield return new Translation { Text = s, ElementName = "HeaderRow", ControlElement = elementCount };

                            elementCount++;
                        }
                    }
                    else
                        if (!string.IsNullOrEmpty(c.Text) && !dataTranslations.Any(item => item.ElementName.ToUpper() == "TEXT"))
                            yield return new Translation { Text = c.Text, ElementName = "Text" };
            }
        }

        /// <summary>
        /// Element names match case-insensitively via ToUpper, so a null ElementName throws. Names
        /// outside the six cases are ignored, and the FooterPanel and AdvancedList elements do
        /// nothing on other control types.
        /// </summary>
        private static void SetControlElement(Control c, Translation translation) 
        {
            string text =TranslatorFactory.ApplyDummyTranslation(translation.Text);
            
            switch(translation.ElementName.ToUpper())
            {
                    case "TEXT":
                        if (c is ScreenHeader)
                        {
                            // Assigning through the ScreenHeader type means that, if that type
                            // declares its own Text, that member receives the value.
                            ScreenHeader screenHeader = c as ScreenHeader;
                            screenHeader.Text = text;
                        }
                        else
                        {
                            c.Text = text;
                        }
                        break;
                    case "UPDOWNTEXT":
                        if (c is FooterPanel)
                        {
	                        FooterPanel panel = c as FooterPanel;
	                        panel.UpDownText = text;
                        }
                        break;
                    case "LEFTRIGHTTEXT":
                        if (c is FooterPanel)
                        {
	                        FooterPanel panel = c as FooterPanel;
	                        panel.LeftRightText = text;
                        }
                        break;
                    case "HELPELEMENTS":
                        if (c is FooterPanel)
                        {
	                        FooterPanel panel = c as FooterPanel;
	                        
	                        // Entries without an index are dropped; the index writes into an
	                        // existing HelpElements slot, so it must lie within its bounds.
	                        if ( translation.ControlElement.HasValue)
	                            panel.HelpElements[translation.ControlElement.Value] = text;
                        }
                        break;
                    case "HELPTEXT":
                        if (c is FooterPanel)
                        {
                            FooterPanel panel = c as FooterPanel;
                            panel.HelpText = text;
                        }
                        break;
                    case "HEADERROW":
                        Renvaren.Controls.AdvancedList.AdvancedList list = c as Renvaren.Controls.AdvancedList.AdvancedList;

                        // As with help elements, the index must fall inside the existing
                        // HeaderRow.
                        if (list != null && translation.ControlElement.HasValue)
                            list.HeaderRow[translation.ControlElement.Value] = text;
                        break;
            }
        }
    }
}
