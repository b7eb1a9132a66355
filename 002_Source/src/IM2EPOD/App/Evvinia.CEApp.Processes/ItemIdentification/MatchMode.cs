/*
 * Defines a fixed set of item match modes as named static instances. Each mode carries flags for
 * quantity editing, scanning and masked identifiers, plus a Find delegate that locates an item in
 * a bound list and a post-processor that may switch an item to another mode. Instances register
 * themselves in a private list as they are built. Names convert to instances through Get or the
 * implicit string conversion. Each Find matches either by item ID and mode or by pattern.
 */
using System;
using System.Collections.Generic;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class MatchMode
    {
        public delegate IdentifiableItem Finder(IdentifiableItemBoundList identifiableItems, string id);
        public delegate MatchMode PostProcessor(IdentifiableItem identifiableItems);
        public string Name { get; private set; }
        public string Description { get; private set; }
        public bool CanEditQuantity { get; private set; }
        public Finder Find { get; private set; }
        public bool SingleLineOnly { get; private set; }
        public bool CanBeScanned { get; private set; }
        public bool HasMaskedIdentifiers { get; set; }
        public PostProcessor PerformTransformation { get; private set; }
        /// <summary>
        /// True for the modes that cannot be scanned, which here are Described and Binary.
        /// </summary>
        public bool RetainWhenEmpty { get { return !CanBeScanned; } }
        public override string ToString() { return Name; }
        /// <summary>
        /// Converting an unknown name throws, through Get.
        /// </summary>
        public static implicit operator MatchMode(string value) { return Get(value); }
        public static implicit operator string(MatchMode value) { return value.Name; }
        public static MatchMode Get(string name)
        {
            // Exact, case-sensitive match of the name against the registered instances.
            MatchMode result = Repository.Find(mm => mm.Name == name);
            if (result == null) throw new Exception("Unknown MatchMode: [" + name + "]");
            return result;
        }



        public static IEnumerable<MatchMode> Values { get { return Repository; } }
        /// <summary>
        /// Private so that only the static fields below create modes. The object initializer runs
        /// after this constructor, so a mode can replace the default post-processor.
        /// </summary>
        private MatchMode() 
        { 
            Repository.Add(this);
            PerformTransformation = NullPostProcessor;
        }
        private static MatchMode NullPostProcessor (IdentifiableItem item) { return item.MatchMode; }
        /// <summary>
        /// Used by Flexible. Entry method 'Q' turns the item Described; otherwise a positive
        /// quantity on the first status line turns it Masked; in any other case the mode is kept.
        /// </summary>
        private static MatchMode FPostProcessor(IdentifiableItem item)
        {
            if (item.MethodOfEntry == "Q") return MatchMode.Described;
            if (item.ItemStatusLines[0].ItemQty > 0) return MatchMode.Masked;

            return item.MatchMode;
        }


        /// <summary>
        /// Static initializers run in text order, so this list is declared above the mode fields to
        /// exist before each mode's constructor adds itself to it.
        /// </summary>
        private static readonly List<MatchMode> Repository = new List<MatchMode>();

        public static readonly MatchMode Described = new MatchMode
        {
            Name = "D",
            Description = "Described",
            SingleLineOnly = false,
            CanEditQuantity = true,
            CanBeScanned = false,
            HasMaskedIdentifiers = false,
            Find = (items, id) => items.FindByItemIDAndMatchMode(id, Described)
        };
        public static readonly MatchMode Flexible = new MatchMode
        {
            Name = "F",
            Description = "Flexible D/M",
            SingleLineOnly = false,
            CanEditQuantity = true,
            CanBeScanned = true,
            PerformTransformation = FPostProcessor,
            HasMaskedIdentifiers = true,
            Find = (items,  id) => items.FindByPatternMatch(id, MatchMode.Flexible)
        };
        public static readonly MatchMode Masked = new MatchMode
        {
            Name = "M",
            Description = "Masked",
            SingleLineOnly = false,
            CanEditQuantity = false,
            CanBeScanned = true,
            HasMaskedIdentifiers = true,
            Find = (items,  id) => items.FindByPatternMatch(id, MatchMode.Masked)
        };
        public static readonly MatchMode NonSerialised = new MatchMode
        {
            Name = "N",
            Description = "Non-Serialised",
            SingleLineOnly = false,
            CanEditQuantity = true,
            CanBeScanned = true,
            HasMaskedIdentifiers = false,
            Find = (items,  id) => items.FindByItemIDAndMatchMode(id, MatchMode.NonSerialised)
        };
        public static readonly MatchMode Serialised = new MatchMode
        {
            Name = "S",
            Description = "Serialised",
            SingleLineOnly = true,
            CanEditQuantity = false,
            CanBeScanned = true,
            HasMaskedIdentifiers = false,
            Find = (items,  id) => items.FindByItemIDAndMatchMode(id, MatchMode.Serialised)
        };
        public static readonly MatchMode Binary = new MatchMode
        {
            Name = "B",
            Description = "Binary",
            SingleLineOnly = true,
            CanEditQuantity = false,
            CanBeScanned = false,
            HasMaskedIdentifiers = false,
            Find = (items,  id) => items.FindByItemIDAndMatchMode(id, MatchMode.Binary)
        };
    }
}
