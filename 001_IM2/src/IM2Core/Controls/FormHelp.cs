/*
 * Fills a scrolling help list with translated text and swaps data-source placeholders inside that
 * text for live values. Setup pulls the indexed "FormHelp" entries and the "FormHelpFooter" text
 * from the translator. It runs each one through SystemValues, which finds tokens of the form
 * {TypeName|key} or {TypeName|key|arg} for every data source and replaces them with that source's
 * GetValue result. Two row templates are registered, index 0 for help rows and index 1 for the
 * footer, and the footer row only appears when its text is non-empty.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Evvinia.CEApp.DataSources;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.Controls
{
    public class FormHelp : AdvancedList
    {
        #region Private Classes

        private class ListItem
        {
            public ListItem(string text)
            {
                Text = text;
            }

            public string Text { get; set; }
        }
        #endregion

        Evvinia.CEApp.ITranslator translator;

        private bool helpTextLoaded;
        public bool HelpTextLoaded
        {
            get { return helpTextLoaded;}
            set { helpTextLoaded = value; }
        }
    
        public void Setup(Color bgColour, Color fgColor, Color footerfgColor, Evvinia.CEApp.ITranslator formTranslator, IEnumerable<IDataInterchange> dataSources)
        {
            BackColor = bgColour;
            TouchScrolling = true;
            GridLines = false;
            translator = formTranslator;


            var list = translator.IndexedText("FormHelp");
            // Callers can read this flag to tell whether any help entries exist, since an empty
            // translation still yields an empty list rather than no control.
            HelpTextLoaded = list.Length > 0;
            var footerText = translator.Text("FormHelpFooter");
            
            ShowScrollbar = false;
            // Order matters: the first Add becomes template index 0 (body rows) and the second
            // becomes index 1, which the footer row below refers to.
            Templates.Add(GenerateHelpTemplate(bgColour, fgColor, false));
            Templates.Add(GenerateHelpTemplate(bgColour, footerfgColor, true));

            if (!string.IsNullOrEmpty(footerText))
            {
                FooterRow = new HeaderRow { TemplateIndex = 1 };
                ShowFooter = true;
                FooterRow.StringData = new[]{SystemValues(footerText, dataSources)
                                     };
            }

            // Each entry is wrapped in a ListItem so the templates can bind to its "Text"
            // property.
            DataSource = list.Select(item => new ListItem(SystemValues(item, dataSources))).ToList();
        }

        /// <summary>
        /// Sources are applied in turn to the same string, so a later source sees text already
        /// substituted by earlier ones. For example, with TypeName "Sys.Info",
        /// "v{Sys.Info|Version}" matches with group 1 "|Version" and an empty group 2, giving
        /// GetValue("Version", "").
        /// </summary>
        private string SystemValues(string sourceText, IEnumerable<IDataInterchange> dataSources)
        {
            foreach (var dso in dataSources)
            {
                // Dots are escaped so they match literally; group 2 is optional so a token may
                // carry one or two pipe-separated parts.
                var r = new Regex(@"\{" + dso.TypeName.Replace(".", "\\.") + @"(\|.*?)(\|.*?)?\}");
                var matches = r.Matches(sourceText);
                foreach (Match m in matches)
                {
                    // The exact token is rebuilt from the groups, so Replace swaps every identical
                    // occurrence at once.
                    var token = "{" + dso.TypeName + m.Groups[1].Value + m.Groups[2].Value + "}";
                    sourceText = sourceText.Replace(token, dso.GetValue(TrimPipe(m.Groups[1]), TrimPipe(m.Groups[2])));
                }


            }
            return sourceText;
        }

        /// <summary>
        /// Strips one leading pipe captured by the regex; an unmatched optional group gives an
        /// empty string.
        /// </summary>
        private string TrimPipe(Group matchGroup)
        {
            var tidyKey = matchGroup.Value;
            if (tidyKey.StartsWith("|"))
            {
                tidyKey = tidyKey.Substring(1);
            }
            return tidyKey;
        }

        private RowTemplate GenerateHelpTemplate(Color bgColor, Color fgColor, bool textMode)
        {
            var helpTemplate = new RowTemplate { BackColor = bgColor, ForeColor = fgColor };

            helpTemplate.CellTemplates.Add(new TextCell {
                AutoHeight = true,
                Bounds = new Rectangle(4, 4, 226, 28),
                TextFont = new Font("Tahoma", 10, FontStyle.Regular),
                CellSource =
                                 {
                                     SourceType = textMode ? CellSourceType.Grid : CellSourceType.Orignal,
                                     ColumnName = "Text",
                                     ColumnIndex = 0
                                 }
            });
            return helpTemplate.ScaleTemplate();
        }
    }
}
