/*
 * Pairs an item list with the identifier type names. Both fields are readonly and set only in the
 * constructor, which stores the given references without copying them or checking for null.
 */
using System.Collections.Generic;


namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class ItemCalculatorResults
    {
        public readonly IdentifiableItemBoundList Items;
        public readonly IEnumerable<string> IdentifierTypes;

        public ItemCalculatorResults(IdentifiableItemBoundList items, IEnumerable<string> identifierTypes)
        {
            IdentifierTypes = identifierTypes;
            Items = items;
        }
    }
}
