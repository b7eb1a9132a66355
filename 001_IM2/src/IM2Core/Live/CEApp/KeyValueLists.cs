/*
 * Lists grammatical number categories; with no explicit values, Nullar is 0 and each next one adds
 * 1, up to Plural at 4.
 */
using Microsoft.Win32;
namespace Evvinia.CEApp
{
    public enum GrammaticalNumber
    {
        Nullar,
        Singular,
        Dual,
        Paucal,
        Plural
    }
}
