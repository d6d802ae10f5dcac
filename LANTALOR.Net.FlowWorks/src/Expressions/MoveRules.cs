using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks.Expressions
{
    /// <summary>
    /// Move type rule calculator
    /// </summary>
    internal static partial class MoveRules
    {
        /// <summary>Sorted dictionary initialized with legal one to one move types</summary>
        private static readonly SortedDictionary<uint, uint> _oneToOneRules = new SortedDictionary<uint, uint>();

        /// <summary>Sorted dictionary initialized with legal one to many move types</summary>
        private static readonly SortedDictionary<uint, uint> _oneToManyRules = new SortedDictionary<uint, uint>();

        /// <summary>Sorted dictionary initialized with legal many to one move types</summary>
        private static readonly SortedDictionary<uint, uint> _manyToOneRules = new SortedDictionary<uint, uint>();

        /// <summary>Sorted dictionary initialized with legal many to many move types</summary>
        private static readonly SortedDictionary<uint, uint> _manyToManyRules = new SortedDictionary<uint, uint>();

        /// <summary>Mapping of move type to legal move types of that type</summary>
        private static readonly Dictionary<MoveType, SortedDictionary<uint, uint>> _rulesMap;

        /// <summary>Initializes the <see cref="MoveRules"/> class.</summary>
        static MoveRules()
        {
            // The rule tables must be filled before the map takes them, although the map holds the
            // same instances.
            AddOneToOneRules();
            AddOneToManyRules();
            AddManyToOneRules();
            AddManyToManyRules();
            _rulesMap = new Dictionary<MoveType, SortedDictionary<uint, uint>>
            {
                {
                    MoveType.OneToOne,
                    _oneToOneRules
                },
                {
                    MoveType.OneToMany,
                    _oneToManyRules
                },
                {
                    MoveType.ManyToOne,
                    _manyToOneRules
                },
                {
                    MoveType.ManyToMany,
                    _manyToManyRules
                }
            };
        }

        /// <summary>
        /// Returns the Rule for the specified move type and key (fromType, toType)
        /// </summary>
        /// <param name="type">Move type.</param>
        /// <param name="key">Key = fromType,toType.</param>
        /// <returns>
        /// <see cref="ValueTuple{T1,T2,T3}"/> - Left, Strategy, Right tokens.
        /// </returns>
        public static (Token, Token, Token) GetRule(MoveType type, uint key)
        {
            // The indexer throws KeyNotFoundException for a move type not registered in the static
            // constructor.
            var dictionary = _rulesMap[type];
            // A key with no rule yields 0, so all three tokens come back as the token whose value
            // is 0 rather than throwing.
            var value = dictionary.ContainsKey(key) ? dictionary[key] : 0U;
            // Bits 16-23 of the packed rule hold the left token, bits 8-15 the strategy and bits
            // 0-7 the right token; bits 24-31 are ignored. For example 0x00030105 gives tokens 3,
            // 1 and 5.
            var token1 = (Token) (byte) ((value & 16711680U) >> 16);
            var token2 = (Token) (byte) ((value & 65280U) >> 8);
            var token3 = (Token) (byte) (value & byte.MaxValue);

            return (token1, token2, token3);
        }

        /// <summary>Get legal to types for supplied move type and from type.</summary>
        /// <param name="moveType">Move type.</param>
        /// <param name="fromType">From Type.</param>
        /// <returns>List of allowed to types for supplied from type and move type.</returns>
        public static List<DataItemType> GetAllowedToTypes(MoveType moveType, DataItemType fromType)
        {
            // An unknown from type gives an empty list, not null; the order follows the ascending
            // keys.
            var types = new List<DataItemType>();
            var sortedDictionary = _rulesMap[moveType];
            foreach (var key in sortedDictionary.Keys)
            {
                // Keys pack the from type in bits 16-23 and the to type in bits 0-7, so 0x00020004
                // is from type 2 to type 4; bits 8-15 are not read here.
                var type1 = (DataItemType) (byte) ((key & 16711680U) >> 16);
                var type2 = (DataItemType) (byte) (key & byte.MaxValue);
                if (type1 != fromType)
                    continue;
                // Several keys can share the same from and to types when bits 8-15 differ, so
                // duplicates are skipped.
                if (!types.Contains(type2))
                    types.Add(type2);
            }

            return types;
        }
    }
}
