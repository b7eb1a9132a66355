/*
 * Builds an on-screen digit keypad as a row template of fixed-text cells and turns taps on those
 * cells into synthetic key presses. A subclass constructor calls AddKey for each slot it fills.
 * Each call adds a cell at one of twelve preset positions and records which Keys value that cell
 * sends, and ScaleTemplate then runs on the finished template. CellPressed looks up the tapped
 * cell's index and sends its key. CalculateResponse maps a received key back to the label shown on
 * the keypad.
 */
using System.Collections.Generic;
using System.Drawing;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;
using System.Windows.Forms;
using Evvinia.NativeMethods;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class DigitKeyboardBase : IKeyboardTemplate
    {
        /// <summary>
        /// Maps the index returned by CellTemplates.Add for each key cell to the Keys value that
        /// cell sends. Only AddKey fills it.
        /// </summary>
        Dictionary<int, Keys> KeyPresses;
        /// <summary>
        /// Twelve slots in two rows of six. x steps by 36 from 12 to 192, and the rows sit at y 5
        /// and 33. With 34x26 cells this leaves a 2-pixel gap between neighbours, and the lower row
        /// ends at 59, inside the 63-pixel row height.
        /// </summary>
        Dictionary<int, Point> KeyPositions = new Dictionary<int, Point>
        {
            {0, new Point(12, 5)},
            {1, new Point(48, 5)},
            {2, new Point(84, 5)},
            {3, new Point(120, 5)},
            {4, new Point(156, 5)},
            {5, new Point(192, 5)},
            {6, new Point(12, 33)},
            {7, new Point(48, 33)},
            {8, new Point(84, 33)},
            {9, new Point(120, 33)},
            {10, new Point(156, 33)},
            {11, new Point(192, 33)},
        };
        private RowTemplate _Template;
        private List<Keys> _ExpectedKeys;
        public RowTemplate Template
        {
            get { return _Template; }
            private set { _Template = value; }
        }


        public DigitKeyboardBase(string Name)
        {
            KeyPresses = new Dictionary<int, Keys>();
            ExpectedKeys = new List<Keys>();
            Template = new RowTemplate
            {
                Name = Name,
                BackColor = Program.ThemeColours.QuestionKeyEnvironment,
                Height = 63,
            };
        }

        /// <summary>
        /// Taps on cells that AddKey did not register are ignored. Otherwise the mapped key is sent
        /// as input.
        /// </summary>
        public void CellPressed(int CellIndex)
        {
            if (KeyPresses.ContainsKey(CellIndex))
            {
                Input.SendKey(KeyPresses[CellIndex]);
            }
        }

        /// <summary>
        /// Position must be a key of KeyPositions (0 to 11), or the lookup throws
        /// KeyNotFoundException. KeyPress is both the visible label and, through StringToKey, the
        /// key sent; for example "&lt;" shows "&lt;" and sends Keys.Back.
        /// </summary>
        protected void AddKey(int Position, string KeyPress)
        {
            int KeyPressId = Template.CellTemplates.Add(new TextCell
            {
                BackColor = Program.ThemeColours.QuestionKeyBackground,
                ForeColor = Program.ThemeColours.QuestionKeyForeground,
                SelectedBackColor = Program.ThemeColours.QuestionKeyPressedBackground,
                SelectedForeColor = Program.ThemeColours.QuestionKeyPressedForeground,
                Border = BorderType.Flat,
                Alignment = Alignment.MiddleLeft,
                CellSource = new CellSource(CellSourceType.Fixed, KeyPress),
                Location = KeyPositions[Position],
                Size = new Size(34, 26),
                TextFont = new Font("Tahoma", 8, FontStyle.Bold)
            });
            Keys KeysPressed = (Keys)StringToKey(KeyPress);
            KeyPresses.Add(KeyPressId, KeysPressed); ;
            // ExpectedKeys gains one entry per AddKey call, in call order, and duplicates are
            // kept.
            ExpectedKeys.Add(KeysPressed);
        }

        public List<Keys> ExpectedKeys
        {
            get { return _ExpectedKeys; }
            private set { _ExpectedKeys = value; }
        }

        /// <summary>
        /// The response text for a key is exactly its keypad label, obtained through KeyToString.
        /// </summary>
        public string CalculateResponse(Keys KeyPressed)
        {
            return KeyToString(KeyPressed);
        }

        /// <summary>
        /// Recognises single digits, "." and "&lt;". Any other text, including null, falls through
        /// to Keys.None.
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
                case ".": return Keys.Decimal;
                case "<": return Keys.Back;
            }
            return Keys.None;
        }

        /// <summary>
        /// Inverse of StringToKey for the twelve recognised keys, so a label round-trips: "5" gives
        /// Keys.D5, which gives "5". Any other key gives an empty string.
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
                case Keys.Back: return "<";
                case Keys.Decimal: return ".";
            }
            return string.Empty;
        }

        /// <summary>
        /// Fixed at false for every digit keypad.
        /// </summary>
        public bool AlphaMode
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Fills all twelve slots. The top row is 1 to 5 then backspace "&lt;", and the bottom row is 6
    /// to 9, 0 and the decimal point.
    /// </summary>
    public class NumericKeyboard : DigitKeyboardBase
    {
        public NumericKeyboard()
            : base("ReadingKeyboard")
        {
            AddKey(0, "1");
            AddKey(1, "2");
            AddKey(2, "3");
            AddKey(3, "4");
            AddKey(4, "5");
            AddKey(5, "<");
            AddKey(6, "6");
            AddKey(7, "7");
            AddKey(8, "8");
            AddKey(9, "9");
            AddKey(10, "0");
            AddKey(11, ".");

            // Runs after all twelve AddKey calls, so it acts on the complete set of cells.
            Template.ScaleTemplate();
        }
    }
}
