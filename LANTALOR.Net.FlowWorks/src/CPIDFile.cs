/*
 * Stores the PID loop definitions of the open project in one binary file: an 8-byte header
 * (signature, version, record count) followed by that many fixed 276-byte loop records. The static
 * LoopDefs dictionary, keyed by loop ID, and Header are shared state that Load replaces from disk
 * and Save writes back. Each public change runs Load, edits LoopDefs, then Save, so any unsaved
 * in-memory edits are discarded first. Each record's Write and Read must list fields in the same
 * order and sizes, since the file carries no field tags and records are found only by position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
    public static class CPIDFile
    {
        /// <summary>
        /// Load asserts only on the version; the signature is read but never compared, and records
        /// are always parsed with the current layout.
        /// </summary>
        public const UInt32 FileSignature = 810570563;
        public const UInt16 CurrentVersion = 3;

        /// <summary>
        /// Loop names take exactly this many UTF-16 code units (60 bytes) on disk, whatever the
        /// string length.
        /// </summary>
        public const int NameLength = 30;
        public class PID_HEADER
        {
            /// <summary>
            /// 4-byte signature plus two 2-byte fields; no padding is written between them.
            /// </summary>
            public const int Size = 8;

            public UInt32 Signature;
            public UInt16 Version;
            /// <summary>
            /// Save sets this from LoopDefs.Count just before writing, and Load reads exactly this
            /// many records after the header.
            /// </summary>
            public UInt16 DefCount; // Number of Loop_Definition structs in this pidfile.

            public PID_HEADER()
            {
                Signature = CPIDFile.FileSignature;
                Version = CPIDFile.CurrentVersion;
                DefCount = 0;
            }

            public bool Write(BinaryWriter bw)
            {
                App.DebugAssert(bw != null);

                // Write the Version info to file.
                bw.Write(Signature);
                bw.Write(Version);
                bw.Write(DefCount);

                return true;
            }
		
            public bool Read(BinaryReader br)
            {
                App.DebugAssert(br != null);

                Signature = br.ReadUInt32();
                Version = br.ReadUInt16();
                DefCount = br.ReadUInt16();
		    
                return true;
            }

        }
        
        /// <summary>
        /// One loop's settings: 26 CRTID references stored as 32-bit raw values, then 13 doubles
        /// and 6 bytes of tuning and mode values.
        /// </summary>
        public class LOOP_DEFINITION
        {
            public const int Size = 276; // 2 + (30*2) + (26 * 4) + (13 * 8) + 1 + 1 + 1 + 1 + 1 + 1 // Number of bytes written to file for each struct instance.

            public UInt16 LoopID;                   // The ID of the loop.  65535 is invalid.
            public string LoopName;                 // 30 UNICODE characters are padded with nulls, to make up 60 bytes
            public CRTID PV;                        // Ext_CID  Ext_CType  Ext_BTyte  Ext_BPos
            public CRTID PV2;                       // Ext_CID  Ext_CType  Ext_BTyte  Ext_BPos
            public CRTID Mode;
            public CRTID Track;
            public CRTID OVInhibitInc;
            public CRTID OVInhibitDec;
            public CRTID OV;
            public CRTID ErrBias;
            public CRTID SP;
            public CRTID SP_Remote;
            public CRTID ExtReset;
            public CRTID OVTrackVal;
            public CRTID OVImposeLL;
            public CRTID OVImposeULim;
            public CRTID OVHighLimit;
            public CRTID OVLowLimit;
            public CRTID P_Gain;
            public CRTID ErrorDeadBand;
            public CRTID I_Time;
            public CRTID D_Time;
            public CRTID SPRamp;
            public CRTID ErrorFlag;
            public CRTID AutoManFlag;
            public CRTID RemoteFlag;
            public CRTID LowerRangeFlag;
            public CRTID UpperRangeFlag;

            public LOOP_DEFINITION()
            {
                // 65535 marks an unassigned loop; AddOrReplaceLoopDef refuses to store a
                // definition still carrying it.
                LoopID = 65535;
                LoopName = "";
                PV = new CRTID();
                PV2 = new CRTID();
                Mode = new CRTID();
                Track = new CRTID();
                OVInhibitInc = new CRTID();
                OVInhibitDec = new CRTID();
                OV = new CRTID();
                ErrBias = new CRTID();
                SP = new CRTID();
                SP_Remote = new CRTID();
                ExtReset = new CRTID();
                OVTrackVal = new CRTID();
                OVImposeLL = new CRTID();
                OVImposeULim = new CRTID();
                OVHighLimit = new CRTID();
                OVLowLimit = new CRTID();
                P_Gain = new CRTID();
                ErrorDeadBand = new CRTID();
                I_Time = new CRTID();
                D_Time = new CRTID();
                SPRamp = new CRTID();
                ErrorFlag = new CRTID();
                AutoManFlag = new CRTID();
                RemoteFlag = new CRTID();
                LowerRangeFlag = new CRTID();
                UpperRangeFlag = new CRTID();
            }
            public void SetLoopID(int loopID)
            {
                // The cast keeps only the low 16 bits, so an out-of-range value such as 70000
                // would become 4464 if the check did not stop it.
                App.DebugAssert(loopID >= 0 && loopID < 64 || loopID == 65535);
                LoopID = (ushort)loopID;
            }

            public double PGain_Init;
            public double EDB_Init;
            public double ITime_Init;
            public double DTime_Init;
            public byte Action;
            public byte Algorithm;
            public byte SPMode;
            public byte ProMode;
            public byte DerMode;
            public double EDBGain;
            public double SmoothingFactor;
            public double SPRampVal;
            public double OVLowerSpan;
            public double OVUpperSpan;
            public double OVLowerLimit;
            public double OVUpperLimit;
            public double SPLowerSpan;
            public double SPUpperSpan;
            public byte TrackWhenTRKTrue;

            public bool Write(BinaryWriter bw)
            {
                // Kept so the byte count written can be checked against Size at the end.
                long stPos = bw.BaseStream.Position;

                // Write the loop-id.
		        bw.Write(LoopID);

                // Write each unicode character, padded with nulls, to the outStream.
                for (int i=0; i<NameLength; i++)
                {
                    // A name longer than 30 characters is cut off; a shorter one is padded, e.g. a
                    // 6-character name gives 6 code units plus 24 zero units, 60 bytes in total.
                    if (i < LoopName.Length)
                        bw.Write((ushort)LoopName[i]);
                    else
                        bw.Write((ushort)0); // null character in UNICODE.
                }

                // Each CRTID is written as its raw value; Read rebuilds it from a 32-bit read, so
                // the field order here must match the constructor calls in Read exactly.
                bw.Write(PV.RawValue);
                bw.Write(PV2.RawValue);
                bw.Write(Mode.RawValue);
                bw.Write(Track.RawValue);
                bw.Write(OVInhibitInc.RawValue);
                bw.Write(OVInhibitDec.RawValue);
                bw.Write(OV.RawValue);
                bw.Write(ErrBias.RawValue);
                bw.Write(SP.RawValue);
                bw.Write(SP_Remote.RawValue);
                bw.Write(ExtReset.RawValue);
                bw.Write(OVTrackVal.RawValue);
                bw.Write(OVImposeLL.RawValue);
                bw.Write(OVImposeULim.RawValue);
                bw.Write(OVHighLimit.RawValue);
                bw.Write(OVLowLimit.RawValue);
                bw.Write(P_Gain.RawValue);
                bw.Write(ErrorDeadBand.RawValue);
                bw.Write(I_Time.RawValue);
                bw.Write(D_Time.RawValue);
                bw.Write(SPRamp.RawValue);
                bw.Write(ErrorFlag.RawValue);
                bw.Write(AutoManFlag.RawValue);
                bw.Write(RemoteFlag.RawValue);
                bw.Write(LowerRangeFlag.RawValue);
                bw.Write(UpperRangeFlag.RawValue);

                // Doubles take 8 bytes and the mode bytes 1 each; any field added here must also
                // be added to Read and to Size.
                bw.Write(PGain_Init);
                bw.Write(EDB_Init);
                bw.Write(ITime_Init);
                bw.Write(DTime_Init);
                bw.Write(Action);
                bw.Write(Algorithm);
                bw.Write(SPMode);
                bw.Write(ProMode);
                bw.Write(DerMode);
                bw.Write(EDBGain);
                bw.Write(SmoothingFactor);
                bw.Write(SPRampVal);
                bw.Write(OVLowerSpan);
                bw.Write(OVUpperSpan);
                bw.Write(OVLowerLimit);
                bw.Write(OVUpperLimit);
                bw.Write(SPLowerSpan);
                bw.Write(SPUpperSpan);
                bw.Write(TrackWhenTRKTrue);

                // Fails if a field was added, removed or resized without updating Size, which
                // would shift every later record in the file.
                App.DebugAssert(bw.BaseStream.Position - stPos == (long)LOOP_DEFINITION.Size, "Invalid number of bytes written!");

                return true;
            }

            public bool Read(BinaryReader br)
            {
                // Remember the stream position.
                long stPos = br.BaseStream.Position;

                LoopID = br.ReadUInt16();

                StringBuilder sb = new StringBuilder();
                for(int i=0; i<NameLength; i++)
                {                        
                    // BinaryReader reads each code unit as little-endian, matching how Write
                    // stored it.
                    UInt16 ch = br.ReadUInt16();	// Get the UNICODE character
                    // Zero units are dropped wherever they appear, so padding vanishes but a zero
                    // inside a name would also be removed.
                    if (ch != 0)					// Disregard any null characters.
                        sb.Append((char)ch);
                }
                LoopName = sb.ToString();

                // Fresh CRTID instances replace the ones made by the constructor, so no reference
                // is shared with an earlier definition.
                PV = new CRTID(br.ReadUInt32());
                PV2 = new CRTID(br.ReadUInt32());
                Mode = new CRTID(br.ReadUInt32());
                Track = new CRTID(br.ReadUInt32());
                OVInhibitInc = new CRTID(br.ReadUInt32());
                OVInhibitDec = new CRTID(br.ReadUInt32());
                OV = new CRTID(br.ReadUInt32());
                ErrBias = new CRTID(br.ReadUInt32());
                SP = new CRTID(br.ReadUInt32());
                SP_Remote = new CRTID(br.ReadUInt32());
                ExtReset = new CRTID(br.ReadUInt32());
                OVTrackVal = new CRTID(br.ReadUInt32());
                OVImposeLL = new CRTID(br.ReadUInt32());
                OVImposeULim = new CRTID(br.ReadUInt32());
                OVHighLimit = new CRTID(br.ReadUInt32());
                OVLowLimit = new CRTID(br.ReadUInt32());
                P_Gain = new CRTID(br.ReadUInt32());
                ErrorDeadBand = new CRTID(br.ReadUInt32());
                I_Time = new CRTID(br.ReadUInt32());
                D_Time = new CRTID(br.ReadUInt32());
                SPRamp = new CRTID(br.ReadUInt32());
                ErrorFlag = new CRTID(br.ReadUInt32());
                AutoManFlag = new CRTID(br.ReadUInt32());
                RemoteFlag = new CRTID(br.ReadUInt32());
                LowerRangeFlag = new CRTID(br.ReadUInt32());
                UpperRangeFlag = new CRTID(br.ReadUInt32());

                PGain_Init = br.ReadDouble();
                EDB_Init = br.ReadDouble();
                ITime_Init = br.ReadDouble();
                DTime_Init = br.ReadDouble();
                Action = br.ReadByte();
                Algorithm = br.ReadByte();
                SPMode = br.ReadByte();
                ProMode = br.ReadByte();
                DerMode = br.ReadByte();
                EDBGain = br.ReadDouble();
                SmoothingFactor = br.ReadDouble();
                SPRampVal = br.ReadDouble();
                OVLowerSpan = br.ReadDouble();
                OVUpperSpan = br.ReadDouble();
                OVLowerLimit = br.ReadDouble();
                OVUpperLimit = br.ReadDouble();
                SPLowerSpan = br.ReadDouble();
                SPUpperSpan = br.ReadDouble();
                TrackWhenTRKTrue = br.ReadByte();

                // A mismatch means Read and Write disagree on layout, and every later record would
                // be read from the wrong offset.
                App.DebugAssert(br.BaseStream.Position - stPos == (long)LOOP_DEFINITION.Size, "Invalid number of bytes read!");

                return true;
            }
        }

        /// <summary>
        /// Taken from the open project's runtime directory and name each time it is used.
        /// </summary>
        static string _pidFilePath => App.ProjInfo.RuntimeDir + App.ProjInfo.Name + Project_Resources.PID_ProjectFileExtension;

        /// <summary>
        /// Sorted by loop ID, so Save writes records in ascending ID order; the int key is the
        /// record's 16-bit LoopID.
        /// </summary>
        public static SortedDictionary<int,LOOP_DEFINITION> LoopDefs { get; set; }
        public static PID_HEADER Header { get; set; }

        /// <summary>
        /// Both start empty, so LoopDefs and Header are usable before any file has been loaded.
        /// </summary>
        static CPIDFile()
        {
            LoopDefs = new SortedDictionary<int, LOOP_DEFINITION>();
            Header = new PID_HEADER();
        }

        private static bool DeleteFile()
        {
            // Deleting a missing file is skipped, so the method succeeds whether or not a file was
            // there.
            if (File.Exists(_pidFilePath))
                File.Delete(_pidFilePath);

            return true;
        }

        private static void Load()
        {
            // Cleared before the existence check, so a missing file leaves an empty set with a
            // zero count rather than stale entries.
            LoopDefs.Clear();
            Header.DefCount = 0;

            // Nothing to load if the file does not exist.
            if (File.Exists(_pidFilePath) == false)
                return;
                
            // Open the file for reading/writing
            using (BinaryReader br = new BinaryReader(File.Open(_pidFilePath, FileMode.Open)))
            {
                // Read signature and version info.
                Header.Read(br);
                // Only checked as an assertion; a different version is still parsed with the
                // current 276-byte record layout.
                App.DebugAssert(Header.Version == CPIDFile.CurrentVersion);

                // Read the loop-definition structs.
                for (int i=0; i<Header.DefCount; i++)
                {					
                    // A new instance per record keeps each dictionary entry independent of the
                    // others.
                    LOOP_DEFINITION loopDef = new LOOP_DEFINITION();
                    loopDef.Read(br);
                    // SortedDictionary.Add throws on a duplicate key, so a file holding two
                    // records with the same LoopID fails to load.
                    LoopDefs.Add(loopDef.LoopID, loopDef);
                }
            }
        }
        
        /// <summary>
        /// Rewrites the whole file from LoopDefs; nothing is appended or patched in place.
        /// </summary>
        private static void Save()
        {
            // Make sure the file is killed...
            CPIDFile.DeleteFile();	

            // Open the file for reading/writing
            using (BinaryWriter bw = new BinaryWriter(File.Open(_pidFilePath, FileMode.OpenOrCreate)))
            {
                // Write signature and version info.
                Header.DefCount = (ushort)LoopDefs.Count;
                // The header goes first because Load reads the count before any record.
                Header.Write(bw);

                // Write the loop-definition structures.
                // The call to write, must in all cases, include enough
                // size to save the entire buffer that has no, or at least no 
                // wasted space between valid structures.
                foreach(LOOP_DEFINITION loopDef in LoopDefs.Values)
                    loopDef.Write(bw);
            }
        }

        /// <summary>
        /// Returns false only for the unassigned ID 65535; otherwise the definition is stored under
        /// its LoopID, replacing any earlier one with that ID, and the file is rewritten.
        /// </summary>
        public static bool AddOrReplaceLoopDef(LOOP_DEFINITION loopDef)
        {
            // Debug-only check; the runtime test below still handles the unassigned ID.
            Debug.Assert(loopDef.LoopID != 65535);

            // Replace or save the loop in the project file.
            CPIDFile.Load();

            // Load has already run, so LoopDefs reflects the file even when this returns false,
            // but nothing is saved.
            if (loopDef.LoopID == 65535)
                return false;
            
            // The passed object itself is stored, not a copy, so later changes to it by the caller
            // alter the entry in LoopDefs.
            if (LoopDefs.ContainsKey(loopDef.LoopID))
                LoopDefs[loopDef.LoopID] = loopDef;
            else
                LoopDefs.Add(loopDef.LoopID, loopDef);

            // Saving the full dictionary keeps the file and memory identical after each change.
            CPIDFile.Save();
            return true;
        }

        /// <summary>
        /// Leaves a file holding just the 8-byte header with a count of zero.
        /// </summary>
        public static void Clear()
        {
            // Loading first brings Header's signature and version from any existing file before it
            // is rewritten.
            CPIDFile.Load();
            LoopDefs.Clear();
            CPIDFile.Save();
        }
    }
}
