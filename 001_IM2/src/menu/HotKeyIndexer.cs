using System.Windows.Forms;

namespace Evvinia.NativeMethods
{
    /// <summary>
    /// The list index a number key selects: 1 to 9 the first nine rows, 0 the tenth.
    /// </summary>
    public static class HotKeyIndexer
    {
        /// <returns>The index, or -1 for a key that is not a number key.</returns>
        public static int HotKeyToIndex(Keys key)
        {
            switch (key & Keys.KeyCode)
            {
                case Keys.D1: case Keys.NumPad1: return 0;
                case Keys.D2: case Keys.NumPad2: return 1;
                case Keys.D3: case Keys.NumPad3: return 2;
                case Keys.D4: case Keys.NumPad4: return 3;
                case Keys.D5: case Keys.NumPad5: return 4;
                case Keys.D6: case Keys.NumPad6: return 5;
                case Keys.D7: case Keys.NumPad7: return 6;
                case Keys.D8: case Keys.NumPad8: return 7;
                case Keys.D9: case Keys.NumPad9: return 8;
                case Keys.D0: case Keys.NumPad0: return 9;
                default: return -1;
            }
        }
    }
}
