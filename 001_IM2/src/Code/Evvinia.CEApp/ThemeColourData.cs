/*
 * Builds the list and combo box gradients of the running theme from the standard gradient colours
 * 0 to 5 and the contrast colour of colour 3. Each gradient property passes its own key to
 * ListGradient or ComboBoxGradient, which take four colours from GradientColours and wrap them in
 * a new gradient object on every read. GradientColours first reads a key ending in three or four
 * digits as one colour per digit; otherwise it picks a fixed colour pattern from words in the key.
 * List gradients run vertically when the key contains "Vertical", and combo box gradients always
 * run vertically.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using Renvaren.Controls.AdvancedList;
using ComboBoxGradientColor = Renvaren.Controls.AdvancedComboBox.GradientColor;

namespace Evvinia.CEApp
{
    /// <summary>
    /// The theme the application runs with: the standard colours of DesignTimeThemeColourData, and the list and combo box
    /// gradients (which the design-time theme leaves unimplemented) made from the standard gradient colours 0-5.
    /// </summary>
    public class ThemeColourData : DesignTimeThemeColourData, IThemeColourData
    {
        /// <summary>
        /// Three or four trailing digits, optionally followed by "Contrast" at the very end of the
        /// key. Group 1 holds the digits, and group 2 matches only in the contrast form. Keys such
        /// as "StandardComboGradientBG" have no trailing digits and fall through to the word rules.
        /// </summary>
        private static readonly Regex numberedStyle = new Regex(@"(\d{3,4})(Contrast)?$");

        /// <summary>
        /// These properties hide the base members with new rather than override them, so which one
        /// runs depends on the static type of the reference. The colours come from the key string
        /// alone, so editing a key changes the colours but renaming a property does not. Example:
        /// "ScreenAreaBGGradient" matches none of the words and gets standard colour 1 throughout.
        /// </summary>
        public new GradientColor CustomListGradientA { get { return ListGradient("CustomListGradientA"); } }
        public new GradientColor CustomListGradientB { get { return ListGradient("CustomListGradientB"); } }
        public new GradientColor CustomListGradientC { get { return ListGradient("CustomListGradientC"); } }
        public new GradientColor CustomListGradientD { get { return ListGradient("CustomListGradientD"); } }
        public new GradientColor CustomListGradientE { get { return ListGradient("CustomListGradientE"); } }
        public new ComboBoxGradientColor CustomComboBoxGradientA { get { return ComboBoxGradient("CustomComboBoxGradientA"); } }
        public new ComboBoxGradientColor CustomComboBoxGradientB { get { return ComboBoxGradient("CustomComboBoxGradientB"); } }
        public new ComboBoxGradientColor CustomComboBoxGradientC { get { return ComboBoxGradient("CustomComboBoxGradientC"); } }
        public new ComboBoxGradientColor CustomComboBoxGradientD { get { return ComboBoxGradient("CustomComboBoxGradientD"); } }
        public new ComboBoxGradientColor CustomComboBoxGradientE { get { return ComboBoxGradient("CustomComboBoxGradientE"); } }
        public new GradientColor ScreenAreaBGGradient { get { return ListGradient("ScreenAreaBGGradient"); } }
        /// <summary>
        /// "Highlight" gives colours 3, 3, 2, 2.
        /// </summary>
        public new GradientColor MenuHighlightGradient { get { return ListGradient("MenuHighlightGradient"); } }
        public new ComboBoxGradientColor StandardComboGradientBG { get { return ComboBoxGradient("StandardComboGradientBG"); } }
        /// <summary>
        /// Matches "Header", so it takes the light-to-dark pattern 5, 5, 2, 2.
        /// </summary>
        public new GradientColor StandardListHeaderGradient { get { return ListGradient("StandardListHeaderGradient"); } }
        public new GradientColor ListItemNormalGradient { get { return ListGradient("ListItemNormalGradient"); } }
        public new GradientColor ListItemSelectedGradient { get { return ListGradient("ListItemSelectedGradient"); } }
        public new GradientColor ListItemHighlightGradient { get { return ListGradient("ListItemHighlightGradient"); } }
        /// <summary>
        /// Alternate rows get standard colour 3 on all four stops.
        /// </summary>
        public new GradientColor ListItemAlternateGradient { get { return ListGradient("ListItemAlternateGradient"); } }
        public new GradientColor ListBGGradient { get { return ListGradient("ListBGGradient"); } }
        public new GradientColor JobListItemHighlightGradient { get { return ListGradient("JobListItemHighlightGradient"); } }
        public new GradientColor JobListItemNormalGradient { get { return ListGradient("JobListItemNormalGradient"); } }
        public new GradientColor JobListItemSelectedGradient { get { return ListGradient("JobListItemSelectedGradient"); } }
        public new GradientColor JobListCondensedHighlightGradient { get { return ListGradient("JobListCondensedHighlightGradient"); } }
        public new GradientColor JobListCondensedNormalGradient { get { return ListGradient("JobListCondensedNormalGradient"); } }
        public new GradientColor JobListCondensedSelectedGradient { get { return ListGradient("JobListCondensedSelectedGradient"); } }
        public new GradientColor RunNotesBG { get { return ListGradient("RunNotesBG"); } }
        public new GradientColor JSScreensBGGradient { get { return ListGradient("JSScreensBGGradient"); } }
        public new GradientColor TaskListHighlight { get { return ListGradient("TaskListHighlight"); } }
        public new GradientColor TaskListBG { get { return ListGradient("TaskListBG"); } }
        public new GradientColor TaskIngformationBGGradient { get { return ListGradient("TaskIngformationBGGradient"); } }
        public new GradientColor IHBackgroundGradient { get { return ListGradient("IHBackgroundGradient"); } }
        public new GradientColor AIBackgroundGradient { get { return ListGradient("AIBackgroundGradient"); } }
        public new GradientColor SCBackgroundGradient { get { return ListGradient("SCBackgroundGradient"); } }
        public new GradientColor CommsItemNormalGradient { get { return ListGradient("CommsItemNormalGradient"); } }
        public new GradientColor CommsItemAlternateGradient { get { return ListGradient("CommsItemAlternateGradient"); } }
        public new GradientColor ConnectivityBGGradient { get { return ListGradient("ConnectivityBGGradient"); } }
        public new GradientColor BTBackgroundGradient { get { return ListGradient("BTBackgroundGradient"); } }
        public new GradientColor BTPairBG { get { return ListGradient("BTPairBG"); } }
        public new GradientColor DSBackgroundGradient { get { return ListGradient("DSBackgroundGradient"); } }
        public new GradientColor SSBackgroundGradient { get { return ListGradient("SSBackgroundGradient"); } }
        /// <summary>
        /// Several properties from here on borrow another style's key and so share its colours.
        /// StandardListHeaderGradientBackground uses the vertical light-to-dark key and therefore
        /// fills vertically. The gradient and non-gradient selection list backgrounds both resolve
        /// to "Style1111", colour 1 throughout.
        /// </summary>
        public new GradientColor StandardListHeaderGradientBackground { get { return ListGradient("RenvarenAdvListGradientStyleVerticalLightToDark"); } }
        public new GradientColor StandardFullScreenGradientBackGround { get { return ListGradient("RenvarenAdvListGradientStyle5555"); } }
        public new GradientColor StandardSelectionMenuGradientBackGround { get { return ListGradient("RenvarenAdvListGradientStyle3333"); } }
        public new GradientColor StandardSelectionListGradientBackGround { get { return ListGradient("RenvarenAdvListGradientStyle1111"); } }
        public new GradientColor StandardSelectionListNonGradientBackGround { get { return ListGradient("RenvarenAdvListGradientStyle1111"); } }
        public new GradientColor StandardSelectionListHighlightColor { get { return ListGradient("RenvarenAdvListGradientStyle3333"); } }
        /// <summary>
        /// All four digits are 3, so the contrast colour fills every stop.
        /// </summary>
        public new GradientColor StandardSelectionListHighlightColorContrast { get { return ListGradient("RenvarenAdvListGradientStyle3333Contrast"); } }
        public new GradientColor StandardSelectionListAlternateColor { get { return ListGradient("StandardSelectionListAlternateColor"); } }
        /// <summary>
        /// The key ends in "333", which is padded to "3333": colour 3 on every stop, filled
        /// horizontally.
        /// </summary>
        public new GradientColor StandardSelectionListSelectedColor { get { return ListGradient("JobListItemNormalGradient333"); } }
        public new GradientColor StandardScreenGradientBackGround { get { return ListGradient("RenvarenAdvListGradientStyleLightToDark"); } }
        public new GradientColor StandardScreenNonGradientBackGround { get { return ListGradient("RenvarenAdvListGradientStyle1111"); } }
        /// <summary>
        /// Combo box keys follow the same colour rules: "DarkToLight" gives 2, 2, 5, 5.
        /// </summary>
        public new ComboBoxGradientColor StandardComboBoxGradientBackGround { get { return ComboBoxGradient("RenvarenComboBoxGradientStyleDarkToLight"); } }
        public new ComboBoxGradientColor RenvarenComboBoxGradientStyleDarkToLight { get { return ComboBoxGradient("RenvarenComboBoxGradientStyleDarkToLight"); } }
        public new ComboBoxGradientColor RenvarenComboBoxGradientStyle2222 { get { return ComboBoxGradient("RenvarenComboBoxGradientStyle2222"); } }
        public new GradientColor RenvarenAdvListGradientStyleVerticalLightToDark { get { return ListGradient("RenvarenAdvListGradientStyleVerticalLightToDark"); } }
        public new GradientColor RenvarenAdvListGradientStyleLightToDark { get { return ListGradient("RenvarenAdvListGradientStyleLightToDark"); } }
        public new GradientColor RenvarenAdvListGradientStyleDarkToLight { get { return ListGradient("RenvarenAdvListGradientStyleDarkToLight"); } }
        /// <summary>
        /// Matches "LightToVeryLight" (3, 3, 5, 5) and, because it contains "Vertical", fills
        /// vertically.
        /// </summary>
        public new GradientColor RenvarenAdvListGradientStyleVerticalLightToVeryLight { get { return ListGradient("RenvarenAdvListGradientStyleVerticalLightToVeryLight"); } }
        public new GradientColor RenvarenAdvListGradientStyle1111 { get { return ListGradient("RenvarenAdvListGradientStyle1111"); } }
        public new GradientColor RenvarenAdvListGradientStyle2222 { get { return ListGradient("RenvarenAdvListGradientStyle2222"); } }
        public new GradientColor RenvarenAdvListGradientStyle3333 { get { return ListGradient("RenvarenAdvListGradientStyle3333"); } }
        public new GradientColor RenvarenAdvListGradientStyle5555 { get { return ListGradient("RenvarenAdvListGradientStyle5555"); } }
        public new GradientColor RenvarenAdvListGradientStyle3333Contrast { get { return ListGradient("RenvarenAdvListGradientStyle3333Contrast"); } }
        public new GradientColor JobListItemNormalGradient333 { get { return ListGradient("JobListItemNormalGradient333"); } }
        public new GradientColor RenvarenAdvListGradientStyle4444 { get { return ListGradient("RenvarenAdvListGradientStyle4444"); } }
        /// <summary>
        /// No rule word and no digits: colour 1 throughout.
        /// </summary>
        public new GradientColor FixedJobGradient { get { return ListGradient("FixedJobGradient"); } }

        /// <summary>
        /// The four colours are passed in order. Apart from the colours, the key decides only the
        /// fill direction, through the substring "Vertical".
        /// </summary>
        private GradientColor ListGradient(string key)
        {
            Color[] colours = GradientColours(key);
            return new GradientColor(colours[0], colours[1], colours[2], colours[3], key.Contains("Vertical") ? FillDirection.Vertical : FillDirection.Horizontal);
        }

        /// <summary>
        /// Uses the same colour lookup as ListGradient, but the direction is fixed at vertical
        /// whatever the key says.
        /// </summary>
        private ComboBoxGradientColor ComboBoxGradient(string key)
        {
            Color[] colours = GradientColours(key);
            return new ComboBoxGradientColor(colours[0], colours[1], colours[2], colours[3], Renvaren.Controls.AdvancedComboBox.FillDirection.Vertical);
        }

        /// <summary>
        /// Start, two middle and end colours of a gradient. A numbered style names its colours ("Style3333" is standard
        /// gradient colour 3 throughout, "Contrast" its contrast colour); the others follow their role in the name.
        /// </summary>
        private Color[] GradientColours(string key)
        {
            // Numbered keys are tried before the word rules, so a key ending in digits ignores any
            // rule word in its name, as with "JobListItemNormalGradient333".
            Match numbered = numberedStyle.Match(key);
            if (numbered.Success)
            {
                // Three digits are widened to four by repeating the first digit on the left: "333"
                // becomes "3333", and "123" would become "1123".
                string digits = numbered.Groups[1].Value.PadLeft(4, numbered.Groups[1].Value[0]);
                var colours = new Color[4];
                for (int i = 0; i < 4; i++)
                {
                    // Each digit character minus '0' gives its index, so "5555" yields colour 5
                    // four times. With "Contrast", only positions holding a 3 switch to
                    // ThemeStandardGradient3Contrast; other digits keep their standard colour.
                    colours[i] = numbered.Groups[2].Success && digits[i] == '3' ? ThemeStandardGradient3Contrast : StandardGradient(digits[i] - '0');
                }
                return colours;
            }

            // The word rules are tried in this order and the first match wins; each returns a
            // start, two middle and an end colour. Example:
            // "RenvarenAdvListGradientStyleVerticalLightToVeryLight" gives 3, 3, 5, 5.
            if (key.Contains("LightToVeryLight")) return new[] { ThemeStandardGradient3, ThemeStandardGradient3, ThemeStandardGradient5, ThemeStandardGradient5 };
            // Keys with "LightToDark" or "Header" run from colour 5 to colour 2.
            if (key.Contains("LightToDark") || key.Contains("Header")) return new[] { ThemeStandardGradient5, ThemeStandardGradient5, ThemeStandardGradient2, ThemeStandardGradient2 };
            if (key.Contains("DarkToLight")) return new[] { ThemeStandardGradient2, ThemeStandardGradient2, ThemeStandardGradient5, ThemeStandardGradient5 };
            // Highlighted and selected rows run from colour 3 to colour 2. Because this rule is
            // checked before "Alternate", a key containing both "Alternate" and "Highlight" would
            // take this pattern.
            if (key.Contains("Highlight") || key.Contains("Selected")) return new[] { ThemeStandardGradient3, ThemeStandardGradient3, ThemeStandardGradient2, ThemeStandardGradient2 };
            if (key.Contains("Alternate")) return new[] { ThemeStandardGradient3, ThemeStandardGradient3, ThemeStandardGradient3, ThemeStandardGradient3 };
            // Everything else, such as "BTBackgroundGradient", is flat colour 1.
            return new[] { ThemeStandardGradient1, ThemeStandardGradient1, ThemeStandardGradient1, ThemeStandardGradient1 };
        }

        /// <summary>
        /// Maps a digit to its standard colour; digits 6 to 9 fall to the default and give colour
        /// 5, like digit 5.
        /// </summary>
        private Color StandardGradient(int index)
        {
            switch (index)
            {
                case 0: return ThemeStandardGradient0;
                case 1: return ThemeStandardGradient1;
                case 2: return ThemeStandardGradient2;
                case 3: return ThemeStandardGradient3;
                case 4: return ThemeStandardGradient4;
                default: return ThemeStandardGradient5;
            }
        }
    }
}
