using System;
using System.Collections.Generic;
using System.Drawing;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp
{
    /// <summary>
    /// The internal class that handles the theme data
    /// </summary>
    public class DesignTimeThemeColourData : IThemeColourData
    {
        #region IThemeColourData Members
        /// <summary>
        /// Standard Base Colour
        /// </summary>
        public Color ThemeStandardBaseColour
        {
            get
            {
                return Color.FromArgb(0, Convert.ToInt32("2D", 16), Convert.ToInt32("56", 16));
            }
        }

        /// <summary>
        /// Standard Background
        /// </summary>
        public Color ThemeStandardBackground
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16));
            }
        }

        /// <summary>
        /// Standard Very Light
        /// </summary>
        public Color ThemeStandardVeryLight
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16));
            }
        }

        /// <summary>
        /// Standard Middle Light
        /// </summary>
        public Color ThemeStandardMiddleLight
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("B2", 16), Convert.ToInt32("BE", 16), Convert.ToInt32("C1", 16));
            }
        }

        /// <summary>
        /// Standard Middle Dark
        /// </summary>
        public Color ThemeStandardMiddleDark
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("CE", 16), Convert.ToInt32("E5", 16), Convert.ToInt32("E1", 16));
            }
        }

        /// <summary>
        /// Standard Middle Dark Contrast
        /// </summary>
        public Color ThemeStandardMiddleDarkContrast
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("96", 16), Convert.ToInt32("96", 16));
            }
        }

        /// <summary>
        /// Standard Background Gradient
        /// </summary>
        public Color ThemeStandardBackgroundGradient
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("B0", 16), Convert.ToInt32("D1", 16), Convert.ToInt32("B0", 16));
            }
        }

        /// <summary>
        /// Standard List Header Background
        /// </summary>
        public Color ThemeStandardListHeaderBackground
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("A4", 16), Convert.ToInt32("BB", 16), Convert.ToInt32("C1", 16));
            }
        }

        /// <summary>
        /// Standard Title Background
        /// </summary>
        public Color ThemeStandardTitleBackground
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("33", 16), Convert.ToInt32("57", 16), Convert.ToInt32("78", 16));
            }
        }

        /// <summary>
        /// Standard Text
        /// </summary>
        public Color ThemeStandardText
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Standard Reverse Text
        /// </summary>
        public Color ThemeStandardReverseText
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16));
            }
        }

        /// <summary>
        /// Standard Help Text
        /// </summary>
        public Color ThemeStandardHelpText
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("AD", 16), Convert.ToInt32("AD", 16), Convert.ToInt32("AD", 16));
            }
        }

        /// <summary>
        /// Standard Help Selected Text
        /// </summary>
        public Color ThemeStandardHelpSelectedText
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("74", 16), Convert.ToInt32("74", 16), Convert.ToInt32("74", 16));
            }
        }

        /// <summary>
        /// Arrow
        /// </summary>
        public Color ThemeStandardArrow
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("DB", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Alternate Profile
        /// </summary>
        public Color ThemeStandardAlternateProfile
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("68", 16), Convert.ToInt32("0D", 16), Convert.ToInt32("A5", 16));
            }
        }

        /// <summary>
        /// Highlight
        /// </summary>
        public Color ThemeStandardHighlight
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16), Convert.ToInt32("3E", 16));
            }
        }

        /// <summary>
        /// Standard Transparent colour
        /// </summary>
        public Color ThemeStandardTransparent
        {
            get
            {
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Standard Header Light
        /// </summary>
        public Color ThemeStandardHeaderLight
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("9C", 16), Convert.ToInt32("96", 16), Convert.ToInt32("9C", 16));
            }
        }

        /// <summary>
        /// Standard Header Dark
        /// </summary>
        public Color ThemeStandardHeaderDark
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("84", 16), Convert.ToInt32("82", 16), Convert.ToInt32("84", 16));
            }
        }

        /// <summary>
        /// Standard gradient 0
        /// </summary>
        public Color ThemeStandardGradient0 { get { return this.ThemeStandardTransparent; } }
        /// <summary>
        /// Standard gradient 1
        /// </summary>
        public Color ThemeStandardGradient1 { get { return this.ThemeStandardBackground; } }
        /// <summary>
        /// Standard gradient 2
        /// </summary>
        public Color ThemeStandardGradient2 { get { return this.ThemeStandardMiddleLight; } }
        /// <summary>
        /// Standard gradient 3
        /// </summary>
        public Color ThemeStandardGradient3 { get { return this.ThemeStandardMiddleDark; } }
        /// <summary>
        /// Standard gradient 4
        /// </summary>
        public Color ThemeStandardGradient4 { get { return this.ThemeStandardBaseColour; } }
        /// <summary>
        /// Standard gradient 5
        /// </summary>
        public Color ThemeStandardGradient5 { get { return this.ThemeStandardVeryLight; } }
        /// <summary>
        /// Standard gradient 3 contrast from standard
        /// </summary>
        public Color ThemeStandardGradient3Contrast { get { return this.ThemeStandardMiddleDarkContrast; } }

        /// <summary>
        /// Custom colour A
        /// </summary>
        public Color CustomColorA { get { return this.ThemeStandardBaseColour; } }
        /// <summary>
        /// Custom colour B
        /// </summary>
        public Color CustomColorB { get { return this.ThemeStandardMiddleDark; } }
        /// <summary>
        /// Custom colour C
        /// </summary>
        public Color CustomColorC { get { return this.StandardGrey; } }
        /// <summary>
        /// Custom colour D
        /// </summary>
        public Color CustomColorD { get { return this.ThemeStandardText; } }
        /// <summary>
        /// Custom colour E
        /// </summary>
        public Color CustomColorE { get { return this.StandardBlack; } }
        /// <summary>
        /// Custom colour F
        /// </summary>
        public Color CustomColorF { get { return this.StandardGrey; } }
        /// <summary>
        /// Custom colour G
        /// </summary>
        public Color CustomColorG { get { return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("8C", 16), Convert.ToInt32("00", 16)); } }
        /// <summary>
        /// Custom colour H
        /// </summary>
        public Color CustomColorH { get { return this.ThemeStandardBaseColour; } }
        /// <summary>
        /// Custom colour I
        /// </summary>
        public Color CustomColorI { get { return this.ThemeStandardBaseColour; } }
        /// <summary>
        /// Custom colour J
        /// </summary>
        public Color CustomColorJ { get { return this.ThemeStandardBaseColour; } }
        /// <summary>
        /// Custom List Gradient A
        /// </summary>
        public GradientColor CustomListGradientA { get { return this.ListGradientLookup("CustomListGradientA"); } }
        /// <summary>
        /// Custom List Gradient B
        /// </summary>
        public GradientColor CustomListGradientB { get { return this.ListGradientLookup("CustomListGradientB"); } }
        /// <summary>
        /// Custom List Gradient C
        /// </summary>
        public GradientColor CustomListGradientC { get { return this.ListGradientLookup("CustomListGradientC"); } }
        /// <summary>
        /// Custom List Gradient D
        /// </summary>
        public GradientColor CustomListGradientD { get { return this.ListGradientLookup("CustomListGradientD"); } }
        /// <summary>
        /// Custom List Gradient E
        /// </summary>
        public GradientColor CustomListGradientE { get { return this.ListGradientLookup("CustomListGradientE"); } }
        /// <summary>
        /// Custom Combo Box Gradient A
        /// </summary>
        public Renvaren.Controls.AdvancedComboBox.GradientColor CustomComboBoxGradientA { get { return this.ComboBoxGradientLookup("CustomComboBoxGradientA"); } }
        /// <summary>
        /// Custom Combo Box Gradient B
        /// </summary>
        public Renvaren.Controls.AdvancedComboBox.GradientColor CustomComboBoxGradientB { get { return this.ComboBoxGradientLookup("CustomComboBoxGradientB"); } }
        /// <summary>
        /// Custom Combo Box Gradient C
        /// </summary>
        public Renvaren.Controls.AdvancedComboBox.GradientColor CustomComboBoxGradientC { get { return this.ComboBoxGradientLookup("CustomComboBoxGradientC"); } }
        /// <summary>
        /// Custom Combo Box Gradient D
        /// </summary>
        public Renvaren.Controls.AdvancedComboBox.GradientColor CustomComboBoxGradientD { get { return this.ComboBoxGradientLookup("CustomComboBoxGradientD"); } }
        /// <summary>
        /// Custom Combo Box Gradient E
        /// </summary>
        public Renvaren.Controls.AdvancedComboBox.GradientColor CustomComboBoxGradientE { get { return this.ComboBoxGradientLookup("CustomComboBoxGradientE"); } }

        /// <summary>
        /// New Standard
        /// </summary>
        public Color StandardNew
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("80", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Overdue Standard
        /// </summary>
        public Color StandardOverdue
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Pending Standard
        /// </summary>
        public Color StandardPending
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("FF", 16));
            }
        }


        /// <summary>
        /// Done Standard
        /// </summary>
        public Color StandardDone
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("A9", 16), Convert.ToInt32("A9", 16), Convert.ToInt32("A9", 16));
            }
        }

        /// <summary>
        /// Alert Standard
        /// </summary>
        public Color StandardAlert
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("A5", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Lost Standard
        /// </summary>
        public Color StandardLost
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("80", 16), Convert.ToInt32("80", 16), Convert.ToInt32("80", 16));
            }
        }

        /// <summary>
        /// Declined Standard
        /// </summary>
        public Color StandardDeclined
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("80", 16), Convert.ToInt32("80", 16), Convert.ToInt32("80", 16));
            }
        }

        /// <summary>
        /// Other Standard
        /// </summary>
        public Color StandardOther
        {
            get
            {
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Grey Standard
        /// </summary>
        public Color StandardGrey
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("80", 16), Convert.ToInt32("80", 16), Convert.ToInt32("80", 16));
            }
        }

        /// <summary>
        /// White Standard
        /// </summary>
        public Color StandardWhite
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16));
            }
        }

        /// <summary>
        /// Green Standard
        /// </summary>
        public Color StandardGreen
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("80", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Red Standard
        /// </summary>
        public Color StandardRed
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Black Standard
        /// </summary>
        public Color StandardBlack
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Orange Standard
        /// </summary>
        public Color StandardOrange
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("A5", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Transparent Standard
        /// </summary>
        public Color StandardTransparent
        {
            get
            {
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Blue Standard
        /// </summary>
        public Color StandardBlue
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("31", 16), Convert.ToInt32("55", 16), Convert.ToInt32("7B", 16));
            }
        }

        /// <summary>
        /// Yellow Standard
        /// </summary>
        public Color StandardYellow
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16), Convert.ToInt32("00", 16));
            }
        }


        /// <summary>
        /// Base Form BackColor
        /// </summary>
        public Color BaseFormBackColor
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Base Screen Title Bar Border Colour
        /// </summary>
        public Color ScreenHeaderBorderColor
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Job View Screen Header BG
        /// </summary>
        public Color ScreenHeaderBG
        {
            get
            {
                return this.ThemeStandardTitleBackground;
            }
        }

        /// <summary>
        /// Job View Screen Header Text
        /// </summary>
        public Color ScreenHeaderText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Screen Area BG
        /// </summary>
        public Color ScreenAreaBGSolid
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Footer Panel BG
        /// </summary>
        public Color FooterPanelBG
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Footer Panel Text
        /// </summary>
        public Color FooterPanelText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Screen Top Help BG
        /// </summary>
        public Color ScreenTopHelpBG
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Screen Top Help Text
        /// </summary>
        public Color ScreenTopHelpText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Screen Area BG
        /// </summary>
        public GradientColor ScreenAreaBGGradient
        {
            get
            {
                return this.ListGradientLookup("ScreenAreaBGGradient");
            }
        }

        /// <summary>
        /// Menu Highlight Gradient
        /// </summary>
        public GradientColor MenuHighlightGradient
        {
            get
            {
                return this.ListGradientLookup("MenuHighlightGradient");
            }
        }





        /// <summary>
        /// Text
        /// </summary>
        public Color MenuItemText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Help
        /// </summary>
        public Color MenuItemHelp
        {
            get
            {
                return this.ThemeStandardHelpText;
            }
        }

        /// <summary>
        /// NumberText
        /// </summary>
        public Color MenuItemNumberText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public Color MenuItemTextSelected
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Help
        /// </summary>
        public Color MenuItemHelpSelected
        {
            get
            {
                return this.ThemeStandardHelpSelectedText;
            }
        }

        /// <summary>
        /// NumberText
        /// </summary>
        public Color MenuItemNumberTextSelected
        {
            get
            {
                return this.ThemeStandardText;
            }
        }




        /// <summary>
        /// Message Box BG
        /// </summary>
        public Color MessageBoxBack
        {
            get
            {
                return this.StandardBlack;
            }
        }

        /// <summary>
        /// Message Box Border
        /// </summary>
        public Color MessageBoxBorder
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Message Box Text
        /// </summary>
        public Color MessageBoxText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Message Box Normal Button Text
        /// </summary>
        public Color MessageBoxNormalButtonText
        {
            get
            {
                return this.ListItemText;
            }
        }

        /// <summary>
        /// Message Box Normal Button BG
        /// </summary>
        public Color MessageBoxNormalButtonBack
        {
            get
            {
                return this.ListItemNormalNonGradient;
            }
        }


        /// <summary>
        /// Message Box Focus Button Text
        /// </summary>
        public Color MessageBoxFocusButtonText
        {
            get
            {
                return this.ListItemText;
            }
        }

        /// <summary>
        /// Message Box Focus Button Background
        /// </summary>
        public Color MessageBoxFocusButtonBack
        {
            get
            {
                return this.ListItemSelectedNonGradient;
            }
        }

        /// <summary>
        /// Message Box Down Button Text
        /// </summary>
        public Color MessageBoxDownButtonText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Message Box Down Button Background
        /// </summary>
        public Color MessageBoxDownButtonBack
        {
            get
            {
                return this.StandardBlack;
            }
        }





        /// <summary>
        /// Warning Message Box BG
        /// </summary>
        public Color MessageBoxWarningBack
        {
            get
            {
                return this.StandardBlack;
            }
        }

        /// <summary>
        /// Warning Message Box Border
        /// </summary>
        public Color MessageBoxWarningBorder
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Warning Message Box Text
        /// </summary>
        public Color MessageBoxWarningText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Warning Message Box Normal Button Text
        /// </summary>
        public Color MessageBoxWarningNormalButtonText
        {
            get
            {
                return this.ListItemText;
            }
        }

        /// <summary>
        /// Warning Message Box Normal Button BG
        /// </summary>
        public Color MessageBoxWarningNormalButtonBack
        {
            get
            {
                return this.ListItemNormalNonGradient;
            }
        }


        /// <summary>
        /// Warning Message Box Focus Button Text
        /// </summary>
        public Color MessageBoxWarningFocusButtonText
        {
            get
            {
                return this.ListItemText;
            }
        }

        /// <summary>
        /// Warning Message Box Focus Button Background
        /// </summary>
        public Color MessageBoxWarningFocusButtonBack
        {
            get
            {
                return this.ListItemSelectedNonGradient;
            }
        }

        /// <summary>
        /// Warning Message Box Down Button Text
        /// </summary>
        public Color MessageBoxWarningDownButtonText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Warning Message Box Down Button Background
        /// </summary>
        public Color MessageBoxWarningDownButtonBack
        {
            get
            {
                return this.StandardBlack;
            }
        }


        /// <summary>
        /// Serious Warning Message Box BG
        /// </summary>
        public Color MessageBoxSeriousBack
        {
            get
            {
                return this.StandardBlack;
            }
        }

        /// <summary>
        /// Serious Warning Message Box Border
        /// </summary>
        public Color MessageBoxSeriousBorder
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Serious Warning Message Box Text
        /// </summary>
        public Color MessageBoxSeriousText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Serious Warning Message Box Normal Button Text
        /// </summary>
        public Color MessageBoxSeriousNormalButtonText
        {
            get
            {
                return this.ListItemText;
            }
        }

        /// <summary>
        /// Serious Warning Message Box Normal Button BG
        /// </summary>
        public Color MessageBoxSeriousNormalButtonBack
        {
            get
            {
                return this.ListItemNormalNonGradient;
            }
        }


        /// <summary>
        /// Serious Warning Message Box Focus Button Text
        /// </summary>
        public Color MessageBoxSeriousFocusButtonText
        {
            get
            {
                return this.ListItemText;
            }
        }

        /// <summary>
        /// Serious Warning Message Box Focus Button Background
        /// </summary>
        public Color MessageBoxSeriousFocusButtonBack
        {
            get
            {
                return this.ListItemSelectedNonGradient;
            }
        }

        /// <summary>
        /// Serious Warning Message Box Down Button Text
        /// </summary>
        public Color MessageBoxSeriousDownButtonText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Serious Warning Message Box Down Button Background
        /// </summary>
        public Color MessageBoxSeriousDownButtonBack
        {
            get
            {
                return this.StandardBlack;
            }
        }


        /// <summary>
        /// Combo Background
        /// </summary>
        public Renvaren.Controls.AdvancedComboBox.GradientColor StandardComboGradientBG
        {
            get
            {
                return this.ComboBoxGradientLookup("StandardComboGradientBG");
            }
        }


        /// <summary>
        /// Label Text
        /// </summary>
        public Color StandardLabelText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }


        /// <summary>
        /// Text Box Text
        /// </summary>
        public Color StandardTextBoxText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Text Box Background
        /// </summary>
        public Color StandardTextBoxBG
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Standard Combo Text
        /// </summary>
        public Color StandardComboText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Standard Combo Selected
        /// </summary>
        public Color StandardComboSelected
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Standard Combo Background
        /// </summary>
        public Color StandardComboBG
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Standard Start End Text
        /// </summary>
        public Color StandardStartEndText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }


        /// <summary>
        /// Progress Bar Background Colour
        /// </summary>
        public Color StandardProgressBG
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }

        /// <summary>
        /// Progress Bar Colour
        /// </summary>
        public Color StandardProgressBlock
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Number Key pad Background Colour
        /// </summary>
        public Color StandardNumberKeyBG
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Number Key pad Text Colour
        /// </summary>
        public Color StandardNumberKeyText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Checkbox Colour
        /// </summary>
        public Color StandardCheckbox
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Keyboard Background
        /// </summary>
        public Color KeyboardBG
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }

        /// <summary>
        /// Keyboard Text
        /// </summary>
        public Color KeyboardText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// List Header Gradient BG
        /// </summary>
        public GradientColor StandardListHeaderGradient
        {
            get
            {
                return this.ListGradientLookup("StandardListHeaderGradient");
            }
        }

        /// <summary>
        /// List Header Text
        /// </summary>
        public Color StandardListHeaderText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// List Header BG
        /// </summary>
        public Color StandardListHeaderBG
        {
            get
            {
                return this.ThemeStandardListHeaderBackground;
            }
        }





        /// <summary>
        /// List Item Normal Gradient
        /// </summary>
        public GradientColor ListItemNormalGradient
        {
            get
            {
                return this.ListGradientLookup("ListItemNormalGradient");
            }
        }

        /// <summary>
        /// List Item Selected Gradient
        /// </summary>
        public GradientColor ListItemSelectedGradient
        {
            get
            {
                return this.ListGradientLookup("ListItemSelectedGradient");
            }
        }

        /// <summary>
        /// List Item Highlight Gradient
        /// </summary>
        public GradientColor ListItemHighlightGradient
        {
            get
            {
                return this.ListGradientLookup("ListItemHighlightGradient");
            }
        }

        /// <summary>
        /// List Item Alternate Gradient
        /// </summary>
        public GradientColor ListItemAlternateGradient
        {
            get
            {
                return this.ListGradientLookup("ListItemAlternateGradient");
            }
        }

        /// <summary>
        /// List Background Gradient
        /// </summary>
        public GradientColor ListBGGradient
        {
            get
            {
                return this.ListGradientLookup("ListBGGradient");
            }
        }


        /// <summary>
        /// List Background Solid
        /// </summary>
        public Color ListBGSolid
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// List Item Text
        /// </summary>
        public Color ListItemText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// List Item Grid Line
        /// </summary>
        public Color ListItemGridLine
        {
            get
            {
                return this.ThemeStandardMiddleDark;
            }
        }

        /// <summary>
        /// List Selected Non Gradient
        /// </summary>
        public Color ListItemSelectedNonGradient
        {
            get
            {
                return this.ThemeStandardMiddleDark;
            }
        }

        /// <summary>
        /// List Normal Non Gradient
        /// </summary>
        public Color ListItemNormalNonGradient
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }


        /// <summary>
        /// Job List - Title Text
        /// </summary>
        public Color JobListTitleText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Job List - Filter Text
        /// </summary>
        public Color JobListFilterText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Job List - Filter Button N Text
        /// </summary>
        public Color JobListFilterButtonNText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Filter Button N BG
        /// </summary>
        public Color JobListFilterButtonNBG
        {
            get
            {
                return this.StandardNew;
            }
        }

        /// <summary>
        /// Job List - Filter Button O Text
        /// </summary>
        public Color JobListFilterButtonOText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Filter Button O BG
        /// </summary>
        public Color JobListFilterButtonOBG
        {
            get
            {
                return this.StandardOverdue;
            }
        }

        /// <summary>
        /// Job List - Filter Button A Text
        /// </summary>
        public Color JobListFilterButtonAText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Filter Button A BG
        /// </summary>
        public Color JobListFilterButtonABG
        {
            get
            {
                return this.StandardAlert;
            }
        }

        /// <summary>
        /// Job List - Job Type Text
        /// </summary>
        public Color JobListJobTypeText
        {
            get
            {
                return this.StandardBlue;
            }
        }

        /// <summary>
        /// Job List - Sub Item Text
        /// </summary>
        public Color JobListSubItemText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Job List - Job Time Window Text
        /// </summary>
        public Color JobListJobTimeWindowText
        {
            get
            {
                return this.StandardRed;
            }
        }

        /// <summary>
        /// Job List - Address Text
        /// </summary>
        public Color JobListAddressText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Job List - Postcode Text
        /// </summary>
        public Color JobListPostcodeText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Job List - Postcode BG
        /// </summary>
        public Color JobListPostcodeBG
        {
            get
            {
                return this.StandardTransparent;
            }
        }

        /// <summary>
        /// Job List - ETA Text
        /// </summary>
        public Color JobListETAText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Job List - Status Time Text
        /// </summary>
        public Color JobListStatusTimeText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Job List - Condensed
        /// </summary>
        public Color JobListCondensedText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Job List - Toolbar BG
        /// </summary>
        public Color JobListToolbarBG
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Job List - Toolbar Highlight
        /// </summary>
        public Color JobListToolbarHighlight
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("B0", 16), Convert.ToInt32("D1", 16), Convert.ToInt32("B0", 16));
            }
        }

        /// <summary>
        /// Job List - Toolbar Number Text
        /// </summary>
        public Color JobListToolbarNumberText
        {
            get
            {
                return this.MenuItemNumberText;
            }
        }

        /// <summary>
        /// Job List - Row Divider
        /// </summary>
        public Color JobListRowDivider
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Job List - Item Highlight Gradient
        /// </summary>
        public GradientColor JobListItemHighlightGradient
        {
            get
            {
                return this.ListGradientLookup("JobListItemHighlightGradient");
            }
        }

        /// <summary>
        /// Job List - Item Normal Gradient
        /// </summary>
        public GradientColor JobListItemNormalGradient
        {
            get
            {
                return this.ListGradientLookup("JobListItemNormalGradient");
            }
        }

        /// <summary>
        /// Job List - Item Selected Gradient
        /// </summary>
        public GradientColor JobListItemSelectedGradient
        {
            get
            {
                return this.ListGradientLookup("JobListItemSelectedGradient");
            }
        }

        /// <summary>
        /// Job List - Condensed Item Highlight Gradient
        /// </summary>
        public GradientColor JobListCondensedHighlightGradient
        {
            get
            {
                return this.ListGradientLookup("JobListCondensedHighlightGradient");
            }
        }

        /// <summary>
        /// Job List - Condensed Item Normal Gradient
        /// </summary>
        public GradientColor JobListCondensedNormalGradient
        {
            get
            {
                return this.ListGradientLookup("JobListCondensedNormalGradient");
            }
        }

        /// <summary>
        /// Job List - Condensed Item Selected Gradient
        /// </summary>
        public GradientColor JobListCondensedSelectedGradient
        {
            get
            {
                return this.ListGradientLookup("JobListCondensedSelectedGradient");
            }
        }

        /// <summary>
        /// Job List - Status N Text
        /// </summary>
        public Color JobListStatusNewText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Status N BG
        /// </summary>
        public Color JobListStatusNewBG
        {
            get
            {
                return this.StandardNew;
            }
        }

        /// <summary>
        /// Job List - Status P Text
        /// </summary>
        public Color JobListStatusPendingText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Status P BG
        /// </summary>
        public Color JobListStatusPendingBG
        {
            get
            {
                return this.StandardPending;
            }
        }

        /// <summary>
        /// Job List - Status A Text
        /// </summary>
        public Color JobListStatusAlertText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Status A BG
        /// </summary>
        public Color JobListStatusAlertBG
        {
            get
            {
                return this.StandardAlert;
            }
        }

        /// <summary>
        /// Job List - Status O Text
        /// </summary>
        public Color JobListStatusOverdueText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Status O BG
        /// </summary>
        public Color JobListStatusOverdueBG
        {
            get
            {
                return this.StandardOverdue;
            }
        }

        /// <summary>
        /// Job List - Status D Text
        /// </summary>
        public Color JobListStatusDoneText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Job List - Status D BG
        /// </summary>
        public Color JobListStatusDoneBG
        {
            get
            {
                return this.StandardDone;
            }
        }

        /// <summary>
        /// Job List - Status X Text
        /// </summary>
        public Color JobListStatusDeclinedText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Status X BG
        /// </summary>
        public Color JobListStatusDeclinedBG
        {
            get
            {
                return this.StandardDeclined;
            }
        }

        /// <summary>
        /// Job List - Status L Text
        /// </summary>
        public Color JobListStatusLostText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Status L BG
        /// </summary>
        public Color JobListStatusLostBG
        {
            get
            {
                return this.StandardLost;
            }
        }

        /// <summary>
        /// Job List - Status U Text
        /// </summary>
        public Color JobListStatusOtherText
        {
            get
            {
                return this.StandardRed;
            }
        }

        /// <summary>
        /// Job List - Status U BG
        /// </summary>
        public Color JobListStatusOtherBG
        {
            get
            {
                return this.StandardOther;
            }
        }

        /// <summary>
        /// Job List - Status C Text
        /// </summary>
        public Color JobListStatusCompletedText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Job List - Status C BG
        /// </summary>
        public Color JobListStatusCompletedBG
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("70", 16), Convert.ToInt32("80", 16), Convert.ToInt32("90", 16));
            }
        }

        /// <summary>
        /// Job List - Status Default Text
        /// </summary>
        public Color JobListStatusDefaultText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Job List - Status Default BG
        /// </summary>
        public Color JobListStatusDefaultBG
        {
            get
            {
                return this.StandardTransparent;
            }
        }

        /// <summary>
        /// Job List - Status Unknown Text
        /// </summary>
        public Color JobListStatusUnknownText
        {
            get
            {
                return this.StandardBlack;
            }
        }

        /// <summary>
        /// Job List - Status Unknown BG
        /// </summary>
        public Color JobListStatusUnknownBG
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("E1", 16), Convert.ToInt32("E1", 16), Convert.ToInt32("E1", 16));
            }
        }

        /// <summary>
        /// Job List - Status Paused Text
        /// </summary>
        public Color JobListStatusPausedText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Job List - Status Paused BG
        /// </summary>
        public Color JobListStatusPausedBG
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("4E", 16), Convert.ToInt32("89", 16), Convert.ToInt32("C4", 16));
            }
        }

        /// <summary>
        /// Job List - Status Fail Text
        /// </summary>
        public Color JobListStatusFailText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Job List - Status Fail BG
        /// </summary>
        public Color JobListStatusFailBG
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("82", 16), Convert.ToInt32("82", 16), Convert.ToInt32("82", 16));
            }
        }

        /// <summary>
        /// Job List - Status Partial Text
        /// </summary>
        public Color JobListStatusPartText
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Job List - Status Partial BG
        /// </summary>
        public Color JobListStatusPartBG
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("62", 16), Convert.ToInt32("45", 16), Convert.ToInt32("01", 16));
            }
        }

        /// <summary>
        /// Job List - Subject Row BG
        /// </summary>
        public Color JobListRowBG
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("B8", 16), Convert.ToInt32("D6", 16), Convert.ToInt32("F2", 16));
            }
        }

        /// <summary>
        /// Job List - Subject Row BG Selected
        /// </summary>
        public Color JobListRowSelectedBG
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("32", 16), Convert.ToInt32("55", 16), Convert.ToInt32("7D", 16));
            }
        }

        /// <summary>
        /// Job List - Subject Row Border
        /// </summary>
        public Color JobListRowBorder
        {
            get
            {
                return this.StandardBlack;
            }
        }


        /// <summary>
        /// Job List - Job Sequence Text
        /// </summary>
        public Color JobListDisplayedJobSequenceText
        {
            get
            {
                return this.StandardBlack;
            }
        }

        /// <summary>
        /// Job List - Job ID Text
        /// </summary>
        public Color JobListDisplayedJobIDText
        {
            get
            {
                return this.StandardBlue;
            }
        }

        /// <summary>
        /// Job List - Full Address Text
        /// </summary>
        public Color JobListFullAddressText
        {
            get
            {
                return this.StandardBlack;
            }
        }

        /// <summary>
        /// Job List - Postcode Text
        /// </summary>
        public Color JobListPostCodeText
        {
            get
            {
                return this.StandardBlack;
            }
        }



        /// <summary>
        /// Standard - Working
        /// </summary>
        public Color StandardWorking
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("AD", 16), Convert.ToInt32("D4", 16), Convert.ToInt32("8F", 16));
            }
        }

        /// <summary>
        /// Standard - Problem
        /// </summary>
        public Color StandardProblem
        {
            get
            {
                return this.StandardOrange;
            }
        }

        /// <summary>
        /// Standard - Failed
        /// </summary>
        public Color StandardFailed
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("A6", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Run Notes Background
        /// </summary>
        public GradientColor RunNotesBG
        {
            get
            {
                return this.ListGradientLookup("RunNotesBG");
            }
        }

        /// <summary>
        /// Run Notes Text
        /// </summary>
        public Color RunNotesText
        {
            get
            {
                return this.StandardLabelText;
            }
        }


        /// <summary>
        /// Search Screen Search Box Background
        /// </summary>
        public Color SearchBoxBG
        {
            get
            {
                return this.ThemeStandardTitleBackground;
            }
        }

        /// <summary>
        /// Search Screen Search Label Text
        /// </summary>
        public Color SearchLabelText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Search Screen Search Text Box Background
        /// </summary>
        public Color SearchTextBoxBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Search Screen Search Text Box Text
        /// </summary>
        public Color SearchTextBoxText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }

        /// <summary>
        /// Search Screen Search List
        /// </summary>
        public Color SearchListBG
        {
            get
            {
                return this.ListBGSolid;
            }
        }

        /// <summary>
        /// Job Screen Background
        /// </summary>
        public GradientColor JSScreensBGGradient
        {
            get
            {
                return this.ListGradientLookup("JSScreensBGGradient");
            }
        }

        /// <summary>
        /// Job Screen Short Description Text
        /// </summary>
        public Color JSShortDescriptionText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Job Screen Quantity Breakdown Headers BG
        /// </summary>
        public Color JSQtyBreakdownHeaderBG
        {
            get
            {
                return this.StandardListHeaderBG;
            }
        }

        /// <summary>
        /// Job Screen Quantity Breakdown Headers Text
        /// </summary>
        public Color JSQtyBreakdownHeaderText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Job Screen Quantity Breakdown Values BG
        /// </summary>
        public Color JSQtyBreakdownValueBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Job Screen Quantity Breakdown Values Text
        /// </summary>
        public Color JSQtyBreakdownValueText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }

        /// <summary>
        /// Job Screen Schedule Job Time Window Text
        /// </summary>
        public Color JSScheduleJobTimeText
        {
            get
            {
                return StandardRed;
            }
        }

        /// <summary>
        /// Job Screen Schedule ETA Job Time Window Text
        /// </summary>
        public Color JSScheduleJobETAText
        {
            get
            {
                return StandardGreen;
            }
        }

        /// <summary>
        /// Job Screen Schedule Address Text
        /// </summary>
        public Color JSAddressText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Job Screen Schedule Contact Text
        /// </summary>
        public Color JSContactText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Job Screen Icon Circle Text
        /// </summary>
        public Color JSIconNumberText
        {
            get
            {
                return this.MenuItemNumberText;
            }
        }


        /// <summary>
        /// Task List Highlighted Item
        /// </summary>
        public GradientColor TaskListHighlight
        {
            get
            {
                return this.ListGradientLookup("TaskListHighlight");
            }
        }

        /// <summary>
        /// Task List Background
        /// </summary>
        public GradientColor TaskListBG
        {
            get
            {
                return this.ListGradientLookup("TaskListBG");
            }
        }

        /// <summary>
        /// Task List - Task Text
        /// </summary>
        public Color TaskListTaskText
        {
            get
            {
                return this.ThemeStandardText;
            }
        }

        /// <summary>
        /// Task List - Status Text
        /// </summary>
        public Color TaskListStatusText
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Task List - Info Text
        /// </summary>
        public Color TaskListInfoText
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Task List - Row Divider
        /// </summary>
        public Color TaskListRowDivider
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }



        /// <summary>
        /// Additional Data Text
        /// </summary>
        public Color AdditionalDataText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Reason Text
        /// </summary>
        public Color RejectJobMessageText
        {
            get
            {
                return this.StandardLabelText;
            }
        }







        /// <summary>
        /// Task Information Background
        /// </summary>
        public GradientColor TaskIngformationBGGradient
        {
            get
            {
                return this.ListGradientLookup("TaskIngformationBGGradient");
            }
        }

        /// <summary>
        /// Task Information Text
        /// </summary>
        public Color TaskInformationText
        {
            get
            {
                return this.StandardLabelText;
            }
        }




        /// <summary>
        /// Ingest Harvest Background
        /// </summary>
        public GradientColor IHBackgroundGradient
        {
            get
            {
                return this.ListGradientLookup("IHBackgroundGradient");
            }
        }

        /// <summary>
        /// Ingest Harvest Identifier Text
        /// </summary>
        public Color IHIdentifierText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Ingest Harvest Additional Info Text
        /// </summary>
        public Color IHAdditionalInfoText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Ingest Harvest Consignor Text
        /// </summary>
        public Color IHConsignorText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Ingest Harvest Item Type Text
        /// </summary>
        public Color IHItemTypeText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Ingest Harvest Item Status Code 1 Text
        /// </summary>
        public Color IHItemStatusCode1Text
        {
            get
            {
                return this.StandardGreen;
            }
        }

        /// <summary>
        /// Ingest Harvest Item Status Code 2 Text
        /// </summary>
        public Color IHItemStatusCode2Text
        {
            get
            {
                return this.StandardRed;
            }
        }

        /// <summary>
        /// Ingest Harvest Item Qty Entry BG
        /// </summary>
        public Color IHItemQtyEntryBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Ingest Harvest Item Qty Entry Text
        /// </summary>
        public Color IHItemQtyEntryText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }

        /// <summary>
        /// Ingest Harvest StatusArea BG
        /// </summary>
        public Color IHStatusAreaBG
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Ingest Harvest Status Area Text
        /// </summary>
        public Color IHStatusAreaText
        {
            get
            {
                return this.StandardRed;
            }
        }

        /// <summary>
        /// Ingest Harvest Barcode Entry BG
        /// </summary>
        public Color IHBarcodeEntryBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Ingest Harvest Barcode Entry Text
        /// </summary>
        public Color IHBarcodeEntryText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }





        /// <summary>
        /// Additional Information Background
        /// </summary>
        public GradientColor AIBackgroundGradient
        {
            get
            {
                return this.ListGradientLookup("AIBackgroundGradient");
            }
        }

        /// <summary>
        /// Additional Information Header BG
        /// </summary>
        public Color AIHeaderBG
        {
            get
            {
                return this.ThemeStandardTitleBackground;
            }
        }

        /// <summary>
        /// Additional Information Header Text
        /// </summary>
        public Color AIHeaderText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Additional Information Item Label Text
        /// </summary>
        public Color AIItemLabelText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Additional Information Item BG
        /// </summary>
        public Color AIItemBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Additional Information Item Text
        /// </summary>
        public Color AIItemText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }



        /// <summary>
        /// Camera Picture Background
        /// </summary>
        public Color PhotoBackground
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Default Image Colour
        /// </summary>
        public Color PhotoDefaultPicture
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("B0", 16), Convert.ToInt32("D1", 16), Convert.ToInt32("B0", 16));
            }
        }






        /// <summary>
        /// Comment Header BG
        /// </summary>
        public Color CommentHeaderBG
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Comment Header Text
        /// </summary>
        public Color CommentHeaderText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Comment Help Text
        /// </summary>
        public Color CommentHelpText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Comment User Entry BG
        /// </summary>
        public Color CommentUserEntryBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Comment User Entry Text
        /// </summary>
        public Color CommentUserEntryText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }





        /// <summary>
        /// Printing Status Background
        /// </summary>
        public Color PrintingStatusBG
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Printing Status Text
        /// </summary>
        public Color PrintingStatusText
        {
            get
            {
                return this.ThemeStandardHelpText;
            }
        }

        /// <summary>
        /// Printing Status Warning Text
        /// </summary>
        public Color PrintingStatusWarningText
        {
            get
            {
                return this.StandardRed;
            }
        }

        /// <summary>
        /// Printing Progress Bar Background
        /// </summary>
        public Color PrintingProgressBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Printing Progress Bar Block
        /// </summary>
        public Color PrintingProgressBlock
        {
            get
            {
                return this.StandardProgressBlock;
            }
        }







        /// <summary>
        /// Signature Capture Background
        /// </summary>
        public GradientColor SCBackgroundGradient
        {
            get
            {
                return this.ListGradientLookup("SCBackgroundGradient");
            }
        }

        /// <summary>
        /// Items Ticked or Counted Text
        /// </summary>
        public Color SCItemsText
        {
            get
            {
                return this.StandardRed;
            }
        }

        /// <summary>
        /// Signature Capture Instruction Text
        /// </summary>
        public Color SCInstructionText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Signature Capture Watermark
        /// </summary>
        public Color SCWatermarkBG
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Signature Capture Watermark Text
        /// </summary>
        public Color SCWatermarkText
        {
            get
            {
                return this.ThemeStandardHelpText;
            }
        }






        /// <summary>
        /// Confirmation Warning Text
        /// </summary>
        public Color ConfirmationWarningText
        {
            get
            {
                return this.StandardRed;
            }
        }

        /// <summary>
        /// Confirmation Text
        /// </summary>
        public Color ConfirmationText
        {
            get
            {
                return this.StandardLabelText;
            }
        }






        /// <summary>
        /// Start End Time
        /// </summary>
        public Color StartEndTime
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Start End Name
        /// </summary>
        public Color StartEndName
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Start End Question
        /// </summary>
        public Color StartEndQuestion
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Start End Label
        /// </summary>
        public Color StartEndLabel
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Start End User Entry BG
        /// </summary>
        public Color StartEndTimeEntryBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Start End User Entry Text
        /// </summary>
        public Color StartEndTimeEntryText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }








        /// <summary>
        /// Disclaimer Area BG
        /// </summary>
        public Color DisclaimerAreaBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Disclaimer Area Text
        /// </summary>
        public Color DisclaimerAreaText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }







        /// <summary>
        /// Question - Background
        /// </summary>
        public Color QuestionBackground
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Question - Foreground
        /// </summary>
        public Color QuestionForeground
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Question - User Entry
        /// </summary>
        public Color QuestionAnswer
        {
            get
            {
                return this.StandardGreen;
            }
        }

        /// <summary>
        /// Question - Selected Background
        /// </summary>
        public Color QuestionSelectedBackground
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }

        /// <summary>
        /// Question - Selected Foreground
        /// </summary>
        public Color QuestionSelectedForeground
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Question - Hidden Background
        /// </summary>
        public Color QuestionHiddenBackground
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("C0", 16), Convert.ToInt32("C0", 16), Convert.ToInt32("C0", 16));
            }
        }

        /// <summary>
        /// Question - Hidden Foreground
        /// </summary>
        public Color QuestionHiddenForeground
        {
            get
            {
                return Color.FromArgb(Convert.ToInt32("8B", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            }
        }

        /// <summary>
        /// Question - Key Environment
        /// </summary>
        public Color QuestionKeyEnvironment
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }

        /// <summary>
        /// Question - Key Background
        /// </summary>
        public Color QuestionKeyBackground
        {
            get
            {
                return this.ThemeStandardMiddleDark;
            }
        }

        /// <summary>
        /// Question - Key Foreground
        /// </summary>
        public Color QuestionKeyForeground
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Question - Key Pressed Background
        /// </summary>
        public Color QuestionKeyPressedBackground
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Question - Key Pressed Foreground
        /// </summary>
        public Color QuestionKeyPressedForeground
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }






        /// <summary>
        /// Comms Background
        /// </summary>
        public GradientColor CommsItemNormalGradient
        {
            get
            {
                return this.ListGradientLookup("CommsItemNormalGradient");
            }
        }


        /// <summary>
        /// Comms Background Alternate
        /// </summary>
        public GradientColor CommsItemAlternateGradient
        {
            get
            {
                return this.ListGradientLookup("CommsItemAlternateGradient");
            }
        }


        /// <summary>
        /// Screen Lock Synch Activity BG
        /// </summary>
        public Color SynchActivityBG
        {
            get
            {
                return this.StandardProgressBG;
            }
        }

        /// <summary>
        /// Screen Lock Synch Activity Text
        /// </summary>
        public Color SynchActivityText
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }

        /// <summary>
        /// Screen Lock Sync Working Text
        /// </summary>
        public Color SyncWorkingColor
        {
            get
            {
                return this.StandardWorking;
            }
        }

        /// <summary>
        /// Screen Lock Sync Problem Text
        /// </summary>
        public Color SyncProblemColor
        {
            get
            {
                return this.StandardProblem;
            }
        }

        /// <summary>
        /// Screen Lock Sync Failed Text
        /// </summary>
        public Color SyncFailedColor
        {
            get
            {
                return this.StandardFailed;
            }
        }



        /// <summary>
        /// Connectivity Background
        /// </summary>
        public GradientColor ConnectivityBGGradient
        {
            get
            {
                return this.ListGradientLookup("ConnectivityBGGradient");
            }
        }

        /// <summary>
        /// Connectivity Device Text
        /// </summary>
        public Color ConnectivtyDeviceText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Connectivity Status Text
        /// </summary>
        public Color ConnectivtyStatusText
        {
            get
            {
                return this.StandardLabelText;
            }
        }





        /// <summary>
        /// About Background
        /// </summary>
        public Color AboutBackground
        {
            get { return this.ThemeStandardBackground; }
        }
        /// <summary>
        /// About Text
        /// </summary>
        public Color AboutText
        {
            get { return this.StandardLabelText; }
        }
        /// <summary>
        /// About Row Lines
        /// </summary>
        public Color AboutRowLines
        {
            get { return this.ThemeStandardMiddleDark; }
        }






        /// <summary>
        /// Bluetooth Background
        /// </summary>
        public GradientColor BTBackgroundGradient
        {
            get
            {
                return this.ListGradientLookup("BTBackgroundGradient");
            }
        }


        /// <summary>
        /// Bluetooth Pair Background
        /// </summary>
        public GradientColor BTPairBG
        {
            get
            {
                return this.ListGradientLookup("BTPairBG");
            }
        }

        /// <summary>
        /// Bluetooth Pair Text
        /// </summary>
        public Color BTPairText
        {
            get
            {
                return this.StandardLabelText;
            }
        }




        /// <summary>
        /// BT Device Name Text
        /// </summary>
        public Color BTDeviceNameText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// BT Device Info Text
        /// </summary>
        public Color BTDeviceInfoText
        {
            get
            {
                return this.ThemeStandardHelpText;
            }
        }

        /// <summary>
        /// BT Device Status Text
        /// </summary>
        public Color BTDeviceStatusText
        {
            get
            {
                return this.StandardLabelText;
            }
        }





        /// <summary>
        /// Device Settings Background
        /// </summary>
        public GradientColor DSBackgroundGradient
        {
            get
            {
                return this.ListGradientLookup("DSBackgroundGradient");
            }
        }


        /// <summary>
        /// Device Settings Item Text
        /// </summary>
        public Color DSItemText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Device Settings Item Value
        /// </summary>
        public Color DSItemValue
        {
            get
            {
                return this.ThemeStandardHelpText;
            }
        }

        /// <summary>
        /// Software Settings Background
        /// </summary>
        public GradientColor SSBackgroundGradient
        {
            get
            {
                return this.ListGradientLookup("SSBackgroundGradient");
            }
        }


        /// <summary>
        /// Software Settings Item Text
        /// </summary>
        public Color SSItemText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Software Settings Item Value
        /// </summary>
        public Color SSItemValue
        {
            get
            {
                return this.ThemeStandardHelpText;
            }
        }


        /// <summary>
        /// Software Settings Item Edit Background
        /// </summary>
        public Color SSItemEditBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Software Settings Item Edit Text
        /// </summary>
        public Color SSItemEditText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }



        /// <summary>
        /// Software Settings Non Default Profile Selected
        /// </summary>
        public Color SSNonDefaultProfileHeader
        {
            get
            {
                return this.ThemeStandardAlternateProfile;
            }
        }








        /// <summary>
        /// Logon Screen Background
        /// </summary>
        public Color LSBackground
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Logon Screen Logo Background (non standard)
        /// </summary>
        public Color LSLogoBackground
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Logon Screen Time Text
        /// </summary>
        public Color LSTimeText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// Logon Screen Date Text
        /// </summary>
        public Color LSDateText
        {
            get
            {
                return this.ThemeStandardHighlight;
            }
        }

        /// <summary>
        /// Logon Screen Help Text
        /// </summary>
        public Color LSHelpText
        {
            get
            {
                return this.ThemeStandardHighlight;
            }
        }

        /// <summary>
        /// Logon Screen Password Box BG
        /// </summary>
        public Color LSPasswordBG
        {
            get
            {
                return this.StandardTextBoxBG;
            }
        }

        /// <summary>
        /// Logon Screen Password Box Text
        /// </summary>
        public Color LSPasswordText
        {
            get
            {
                return this.StandardTextBoxText;
            }
        }

        /// <summary>
        /// Logon Screen Slider BG
        /// </summary>
        public Color LSSliderBG
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Logon Screen Slider Text
        /// </summary>
        public Color LSSliderText
        {
            get
            {
                return this.ThemeStandardHelpText;
            }
        }

        /// <summary>
        /// Logon Screen Rounded Border
        /// </summary>
        public Color LSRoundedBorder
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }







        /// <summary>
        /// Screen Lock Bottom Colour
        /// </summary>
        public Color ScreenLockBottomColor
        {
            get
            {
                return this.ThemeStandardBaseColour;
            }
        }

        /// <summary>
        /// Screen Lock Cutout Colour
        /// </summary>
        public Color ScreenLockRoundedPanelColor
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }

        /// <summary>
        /// Screen Lock Top Colour
        /// </summary>
        public Color ScreenLockTopColor
        {
            get
            {
                return this.StandardWhite;
            }
        }

        /// <summary>
        /// Screen Lock Status Colour
        /// </summary>
        public Color ScreenLockStatusColor
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }

        /// <summary>
        /// Screen Lock Slider Text
        /// </summary>
        public Color ScreenLockBarText
        {
            get
            {
                return this.ThemeStandardMiddleLight;
            }
        }



        /// <summary>
        /// Technical Advice Background
        /// </summary>
        public Color TABackgroundGradient
        {
            get
            {
                return this.ThemeStandardBackground;
            }
        }

        /// <summary>
        /// Technical Advice Name Text
        /// </summary>
        public Color TANameText
        {
            get
            {
                return this.StandardLabelText;
            }
        }

        /// <summary>
        /// Technical Advice Number Text
        /// </summary>
        public Color TANumberText
        {
            get
            {
                return this.StandardLabelText;
            }
        }





        /// <summary>
        /// INK BackColor
        /// </summary>
        public Color INKBackColor
        {
            get { return this.StandardWhite; }
        }

        /// <summary>
        /// INK ForeColor
        /// </summary>
        public Color INKForeColor
        {
            get { return this.StandardRed; }
        }

        /// <summary>
        /// INK Separator Bar
        /// </summary>
        public Color INKseparatorBarColor
        {
            get { return Color.FromArgb(Convert.ToInt32("A9", 16), Convert.ToInt32("A9", 16), Convert.ToInt32("A9", 16)); }
        }

        /// <summary>
        /// INK Print Here
        /// </summary>
        public Color INKprintHereColor
        {
            get { return Color.FromArgb(Convert.ToInt32("A9", 16), Convert.ToInt32("A9", 16), Convert.ToInt32("A9", 16)); }
        }

        /// <summary>
        /// INK Sign Here
        /// </summary>
        public Color INKsignHereColor
        {
            get { return Color.FromArgb(Convert.ToInt32("A9", 16), Convert.ToInt32("A9", 16), Convert.ToInt32("A9", 16)); }
        }




        /// <summary>
        /// Battery Status Charge High
        /// </summary>
        public Color BatteryChargeHigh
        {
            get { return Color.FromArgb(Convert.ToInt32("75", 16), Convert.ToInt32("9A", 16), Convert.ToInt32("32", 16)); }
        }

        /// <summary>
        /// Battery Status Charge Med
        /// </summary>
        public Color BatteryChargeMed
        {
            get { return Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("B4", 16), Convert.ToInt32("33", 16)); }
        }

        /// <summary>
        /// Battery Status Charge Low
        /// </summary>
        public Color BatteryChargeLow
        {
            get { return Color.FromArgb(Convert.ToInt32("D0", 16), Convert.ToInt32("3B", 16), Convert.ToInt32("32", 16)); }
        }

        /// <summary>
        /// Battery Status Charging
        /// </summary>
        public Color BatteryCharging
        {
            get { return Color.FromArgb(Convert.ToInt32("64", 16), Convert.ToInt32("91", 16), Convert.ToInt32("FF", 16)); }
        }





        public GradientColor StandardListHeaderGradientBackground { get { return ListGradientLookup("RenvarenAdvListGradientStyleVerticalLightToDark"); } }
        public GradientColor StandardFullScreenGradientBackGround { get { return ListGradientLookup("RenvarenAdvListGradientStyle5555"); } }
        public GradientColor StandardSelectionMenuGradientBackGround { get { return ListGradientLookup("RenvarenAdvListGradientStyle3333"); } }
        public GradientColor StandardSelectionListGradientBackGround { get { return ListGradientLookup("RenvarenAdvListGradientStyle1111"); } }
        public GradientColor StandardSelectionListNonGradientBackGround { get { return ListGradientLookup("RenvarenAdvListGradientStyle1111"); } }
        public GradientColor StandardSelectionListHighlightColor { get { return ListGradientLookup("RenvarenAdvListGradientStyle3333"); } }
        public GradientColor StandardSelectionListHighlightColorContrast { get { return ListGradientLookup("RenvarenAdvListGradientStyle3333Contrast"); } }
        public GradientColor StandardSelectionListAlternateColor { get { return ListGradientLookup("StandardSelectionListAlternateColor"); } }
        public GradientColor StandardSelectionListSelectedColor { get { return ListGradientLookup("JobListItemNormalGradient333"); } }
        public GradientColor StandardScreenGradientBackGround { get { return ListGradientLookup("RenvarenAdvListGradientStyleLightToDark"); } }
        public GradientColor StandardScreenNonGradientBackGround { get { return ListGradientLookup("RenvarenAdvListGradientStyle1111"); } }

        public Renvaren.Controls.AdvancedComboBox.GradientColor StandardComboBoxGradientBackGround { get { return ComboBoxGradientLookup("RenvarenComboBoxGradientStyleDarkToLight"); } }

        public Renvaren.Controls.AdvancedComboBox.GradientColor RenvarenComboBoxGradientStyleDarkToLight { get { return ComboBoxGradientLookup("RenvarenComboBoxGradientStyleDarkToLight"); } }
        public Renvaren.Controls.AdvancedComboBox.GradientColor RenvarenComboBoxGradientStyle2222 { get { return ComboBoxGradientLookup("RenvarenComboBoxGradientStyle2222"); } }

        public GradientColor RenvarenAdvListGradientStyleVerticalLightToDark { get { return ListGradientLookup("RenvarenAdvListGradientStyleVerticalLightToDark"); } }
        public GradientColor RenvarenAdvListGradientStyleLightToDark { get { return ListGradientLookup("RenvarenAdvListGradientStyleLightToDark"); } }
        public GradientColor RenvarenAdvListGradientStyleDarkToLight { get { return ListGradientLookup("RenvarenAdvListGradientStyleDarkToLight"); } }
        public GradientColor RenvarenAdvListGradientStyleVerticalLightToVeryLight { get { return ListGradientLookup("RenvarenAdvListGradientStyleVerticalLightToVeryLight"); } }
        public GradientColor RenvarenAdvListGradientStyle1111 { get { return ListGradientLookup("RenvarenAdvListGradientStyle1111"); } }
        public GradientColor RenvarenAdvListGradientStyle2222 { get { return ListGradientLookup("RenvarenAdvListGradientStyle2222"); } }
        public GradientColor RenvarenAdvListGradientStyle3333 { get { return ListGradientLookup("RenvarenAdvListGradientStyle3333"); } }
        public GradientColor RenvarenAdvListGradientStyle5555 { get { return ListGradientLookup("RenvarenAdvListGradientStyle5555"); } }
        public GradientColor RenvarenAdvListGradientStyle3333Contrast { get { return ListGradientLookup("RenvarenAdvListGradientStyle3333Contrast"); } }
        public GradientColor JobListItemNormalGradient333 { get { return ListGradientLookup("JobListItemNormalGradient333"); } }
        public GradientColor RenvarenAdvListGradientStyle4444 { get { return ListGradientLookup("RenvarenAdvListGradientStyle4444"); } }


        /// <summary>
        /// FixedJob Job Address Text
        /// </summary>
        public Color FixedJobAddressText
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// FixedJob Job Type
        /// </summary>
        public Color FixedJobType
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// FixedJob Job Sequence
        /// </summary>
        public Color FixedJobSequence
        {
            get
            {
                return this.ThemeStandardReverseText;
            }
        }

        /// <summary>
        /// FixedJob Gradient
        /// </summary>
        public GradientColor FixedJobGradient
        {
            get
            {
                return this.ListGradientLookup("FixedJobGradient");
            }
        }

        #endregion


        protected virtual GradientColor ListGradientLookup(string listGradient)
        {
            throw new NotImplementedException("DesignTimeThemeColourData.ListGradientLookup:" + listGradient);
        }

        protected virtual Renvaren.Controls.AdvancedComboBox.GradientColor ComboBoxGradientLookup(string comboBoxGradient)
        {
            throw new NotImplementedException("DesignTimeThemeColourData.ComboBoxGradientLookup:" + comboBoxGradient);
        }

    }
}
