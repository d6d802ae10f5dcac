namespace LANTALOR.Net.FlowWorks
{		
	// This class represents a collection of 64 bits.  It is used to record which
	// loops in PID0-63 are being used.
	public class CPIDMap
    {
        public ulong MapValue { get; private set; }

        // Standard ctor.
        public CPIDMap()
        {
            MapValue = 0;
        }

        // Construct from a value.
        public CPIDMap(ulong value)
        {
            MapValue = value;
        }

        // Copy ctor.
        public CPIDMap(CPIDMap pidMap)
        {
            MapValue = pidMap.MapValue;
        }

        // Init the bitmap.
        public void Clear()
        {
            MapValue = 0;
        }

        // Add all the settings of another map to this one.
        public void AddMap(CPIDMap pidMap)
        {
            MapValue |= pidMap.MapValue;
        }

        // Remove all bits that are set in another map.
        public void RemoveMap(CPIDMap pidMap)
        {
            MapValue &= ~pidMap.MapValue;
        }

        /// <summary>
        /// IDs of 64 and above always report as unused instead of shifting out of range.
        /// </summary>
        public bool IsUsed(ushort loopID)
        {
            // Make sure this is in range
            return loopID < 64 && (MapValue & ((ulong)1 << loopID)) != 0;
        }

        // Mark the map as used.
        public bool SetUsed(ushort loopID)
        {
            // Out-of-range IDs are ignored, yet the method still returns true.
            if (loopID < 64)
                MapValue |= ((ulong)1 << loopID);
            return true;
        }

        // Mark the map as free.
        public bool SetUnused(ushort loopID)
        {
            if (loopID < 64)
                MapValue &= ~((ulong)1 << loopID);
            return true;
        }

        /// <summary>
        /// Claims the lowest free slot by setting its bit before returning it; returns 65535 when
        /// all 64 are used, the same value that marks an invalid loop ID.
        /// </summary>
        public ushort GetNextFreeID()
        {
            ulong mask = 1;
            for (ushort i = 0; i < 64; i++)
            {
                if ((MapValue & mask) == 0)
                {
                    MapValue |= mask;
                    return i;
                }
                mask <<= 1;
            }
            return 65535;
        }

        public int GetUsedCount()
        {
            int count = 0;
            ulong mask = 1;
            for(int i=0 ; i < 64 ; i++)
            {
                if ((MapValue & mask) != 0) count++;
                mask = mask << 1;
            }
            return count;
        }

        public override string ToString()
        {
            // Always 16 hex digits, for example slots 0 and 2 in use give 0x0000000000000005.
            return string.Format("0x{0:x16}", MapValue);
        }
	}

}
