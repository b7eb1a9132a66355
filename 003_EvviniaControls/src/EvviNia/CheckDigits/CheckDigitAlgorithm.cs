/*
 * Thin wrappers that each pass a fixed algorithm string, used as the regular-expression pattern,
 * together with the code to CheckDigitSystem.Check and return its boolean result unchanged.
 */
using Evvinia.CheckDigits;

namespace Evvinia.CheckDigits
{
    public static class CheckDigitAlgorithm
    {
        public static bool Modulo7(string code)
        {
            return CheckDigitSystem.Check("M7", code);
        }

        public static bool FourNineFourWeighted(string code)
        {
            return CheckDigitSystem.Check("W49_T10", code);
        }

        public static bool ThreeOneThreeWeighted(string code)
        {
            return CheckDigitSystem.Check("W31_T10", code);
        }

        public static bool ISBN10(string code)
        {
            return CheckDigitSystem.Check("D2_M11_N11_R11v0_R10vX", code);
        }
    }
}
