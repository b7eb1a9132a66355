/*
 * Builds on-screen option buttons for a questionnaire choice. Each option is drawn as a key-label
 * cell plus a display-text cell, and both cells send the same key. The abstract base owns the row
 * template and the map from cell index to key. The two subclasses choose positions and widths from
 * the option count, calling AddKey (label stacked over text) or AddLongKey (label beside text).
 * CellPressed turns a tap into a key press, and CalculateResponse maps a received key back to its
 * digit.
 */
using System.Collections.Generic;
using System.Drawing;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;
using System.Windows.Forms;
using Evvinia.NativeMethods;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public abstract class SelectButtonTemplate : IKeyboardTemplate
    {
        /// <summary>
        /// Maps cell index to key. Each option contributes two entries, one per cell, both mapped
        /// to the same key.
        /// </summary>
        Dictionary<int, Keys> KeyPresses;
        private RowTemplate _Template;
        private List<Keys> _ExpectedKeys;
        public RowTemplate Template
        {
            get { return _Template; }
            private set { _Template = value; }
        }

        /// <summary>
        /// The template is scaled here while still empty, and each subclass scales it again after
        /// adding its keys.
        /// </summary>
        public SelectButtonTemplate(string Name)
        {
            KeyPresses = new Dictionary<int, Keys>();
            ExpectedKeys = new List<Keys>();
            Template = new RowTemplate
            {
                Name = Name,
                BackColor = Program.ThemeColours.QuestionKeyEnvironment,
                Height = 63,
            };
            Template.ScaleTemplate();
        }

        /// <summary>
        /// Lays one option out horizontally: a 12x24 label cell at the given point and a Width x 24
        /// text cell directly to its right, so the pair spans Width + 12 pixels. For example, Width
        /// 100 at x 6 covers 6 to 118.
        /// </summary>
        protected void AddLongKey(int HorizontalPosition, int VerticalPosition, int Width, QuestionnaireOption Option)
        {
            int KeyPressId = Template.CellTemplates.Add(new TextCell
            {
                BackColor = Program.ThemeColours.QuestionKeyBackground,
                ForeColor = Program.ThemeColours.QuestionKeyForeground,
                SelectedBackColor = Program.ThemeColours.QuestionKeyPressedBackground,
                SelectedForeColor = Program.ThemeColours.QuestionKeyPressedForeground,
                Alignment = Alignment.MiddleCenter,
                CellSource = new CellSource(CellSourceType.Fixed, Option.KeyPress),
                Location = new Point(HorizontalPosition, VerticalPosition),
                Size = new Size(12, 24),
                TextFont = new Font("Tahoma", 8, FontStyle.Bold)
            });

            int TextBoxId = Template.CellTemplates.Add(new TextCell
            {
                BackColor = Program.ThemeColours.QuestionKeyBackground,
                ForeColor = Program.ThemeColours.QuestionKeyForeground,
                SelectedBackColor = Program.ThemeColours.QuestionKeyPressedBackground,
                SelectedForeColor = Program.ThemeColours.QuestionKeyPressedForeground,
                Alignment = Alignment.MiddleLeft,
                CellSource = new CellSource(CellSourceType.Fixed, Option.Display),
                Location = new Point(HorizontalPosition + 12, VerticalPosition),
                Size = new Size(Width, 24),
                TextFont = new Font("Tahoma", 9, FontStyle.Bold)
            });

            // Option.KeyPress must be a single digit to map to a real key. Anything else becomes
            // Keys.None, which both cells then send.
            Keys KeysPressed = (Keys)StringToKey(Option.KeyPress);
            KeyPresses.Add(KeyPressId, KeysPressed);
            KeyPresses.Add(TextBoxId, KeysPressed);
            // One ExpectedKeys entry is added per option, even though two cells were registered.
            ExpectedKeys.Add(KeysPressed);
        }

        /// <summary>
        /// Lays one option out as a column Width pixels wide at HorizontalPosition. The label cell
        /// sits in the 12-pixel band at y 12, and the display text fills y 24 to 52,
        /// bottom-centred.
        /// </summary>
        protected void AddKey(int HorizontalPosition, int Width, QuestionnaireOption Option)
        {
            int KeyPressId = Template.CellTemplates.Add(new TextCell
            {
                BackColor = Program.ThemeColours.QuestionKeyBackground,
                ForeColor = Program.ThemeColours.QuestionKeyForeground,
                SelectedBackColor = Program.ThemeColours.QuestionKeyPressedBackground,
                SelectedForeColor = Program.ThemeColours.QuestionKeyPressedForeground,
                CellSource = new CellSource(CellSourceType.Fixed, Option.KeyPress),
                Location = new Point(HorizontalPosition, 12),
                Size = new Size(Width, 12),
                TextFont = new Font("Tahoma", 8, FontStyle.Bold)
            });

            int TextBoxId = Template.CellTemplates.Add(new TextCell
            {
                BackColor = Program.ThemeColours.QuestionKeyBackground,
                ForeColor = Program.ThemeColours.QuestionKeyForeground,
                SelectedBackColor = Program.ThemeColours.QuestionKeyPressedBackground,
                SelectedForeColor = Program.ThemeColours.QuestionKeyPressedForeground,
                Alignment = Alignment.BottomCenter,
                CellSource = new CellSource(CellSourceType.Fixed, Option.Display),
                Location = new Point(HorizontalPosition, 24),
                Size = new Size(Width, 28),
                TextFont = new Font("Tahoma", 9, FontStyle.Bold)
            });

            Keys KeysPressed = (Keys)StringToKey(Option.KeyPress);
            KeyPresses.Add(KeyPressId, KeysPressed);
            KeyPresses.Add(TextBoxId, KeysPressed);
            ExpectedKeys.Add(KeysPressed);
        }

        /// <summary>
        /// A tap on either cell of an option sends that option's key. Unregistered cells do
        /// nothing.
        /// </summary>
        public void CellPressed(int CellIndex)
        {
            if (KeyPresses.ContainsKey(CellIndex))
            {
                Input.SendKey(KeyPresses[CellIndex]);
            }
        }

        public List<Keys> ExpectedKeys
        {
            get { return _ExpectedKeys; }
            private set { _ExpectedKeys = value; }
        }

        public string CalculateResponse(Keys KeyPressed)
        {
            return KeyToString(KeyPressed);
        }

        /// <summary>
        /// Recognises only the digits 0 to 9, unlike the digit keypad, which also accepts "." and
        /// "&lt;".
        /// </summary>
        public Keys StringToKey(string Value)
        {
            switch (Value)
            {
                case "0": return Keys.D0;
                case "1": return Keys.D1;
                case "2": return Keys.D2;
                case "3": return Keys.D3;
                case "4": return Keys.D4;
                case "5": return Keys.D5;
                case "6": return Keys.D6;
                case "7": return Keys.D7;
                case "8": return Keys.D8;
                case "9": return Keys.D9;
            }
            return Keys.None;
        }

        /// <summary>
        /// Inverse of StringToKey. Keys other than D0 to D9 give an empty string.
        /// </summary>
        public string KeyToString(Keys KeyPressed)
        {
            switch (KeyPressed)
            {
                case Keys.D0: return "0";
                case Keys.D1: return "1";
                case Keys.D2: return "2";
                case Keys.D3: return "3";
                case Keys.D4: return "4";
                case Keys.D5: return "5";
                case Keys.D6: return "6";
                case Keys.D7: return "7";
                case Keys.D8: return "8";
                case Keys.D9: return "9";
            }
            return string.Empty;
        }




        public bool AlphaMode
        {
            get { return false; }
        }
    }

    public class OptionButtonTemplate : SelectButtonTemplate
    {
        public OptionButtonTemplate(List<QuestionnaireOption> Options)
            : base("OptionButton")
        {

            // One option gets a single button spanning 50 to 190. Two use 60-wide buttons at 38
            // and 138. Three step by 74 from 14, leaving 14-pixel gaps. Four or more use 50-wide
            // buttons stepping by 58 from 6, and options past the fourth get no button. The list
            // must hold at least one option, because the default case reads Options[0].
            switch (Options.Count)
            {
                case 1:
                    {
                        AddKey(50, 140, Options[0]);
                        break;
                    }
                case 2:
                    {
                        AddKey(38, 60, Options[0]);
                        AddKey(138, 60, Options[1]);
                        break;
                    }
                case 3:
                    {
                        AddKey(14, 60, Options[0]);
                        AddKey(88, 60, Options[1]);
                        AddKey(162, 60, Options[2]);
                        break;
                    }
                case 4:
                default:
                    {
                        AddKey(6, 50, Options[0]);
                        AddKey(64, 50, Options[1]);
                        AddKey(122, 50, Options[2]);
                        AddKey(180, 50, Options[3]);
                        break;
                    }
            }
            Template.ScaleTemplate();
        }
    }

    public class LongOptionButtonTemplate : SelectButtonTemplate
    {
        public LongOptionButtonTemplate(List<QuestionnaireOption> Options)
            : base("LongOptionButton")
        {

            // Rows sit at y 6 and 34, with 24-pixel cells 4 pixels apart. One or two options stack
            // in a single 220-wide column. Three or four use two 100-wide columns at x 6 and 122,
            // filling the left column first, so option index 2 lands top right. Options past the
            // fourth are not shown.
            switch (Options.Count)
            {
                case 1:
                    {
                        AddLongKey(6, 6, 220, Options[0]);
                        break;
                    }
                case 2:
                    {
                        AddLongKey(6, 6, 220, Options[0]);
                        AddLongKey(6, 34, 220, Options[1]);
                        break;
                    }
                case 3:
                    {
                        AddLongKey(6, 6, 100, Options[0]);
                        AddLongKey(6, 34, 100, Options[1]);
                        AddLongKey(122, 6, 100, Options[2]);
                        break;
                    }
                case 4:
                default:
                    {
                        AddLongKey(6, 6, 100, Options[0]);
                        AddLongKey(6, 34, 100, Options[1]);
                        AddLongKey(122, 6, 100, Options[2]);
                        AddLongKey(122, 34, 100, Options[3]);
                        break;
                    }
            }
            Template.ScaleTemplate();
        }
    }
}
