/*
 * Owns the project's data log sets: it loads them from the DataLogSets and DataLogItems tables,
 * adds and deletes sets, and builds the binary .dld file. The constructor hands the shared
 * CDataWorks and items table to CDataLogSet through static members, then wraps every set row. It
 * loads items only once all sets exist. Sets are kept both in an OID dictionary and in LogSetList,
 * which add and delete update together. Build validates first, writes a header and each set
 * followed by its items, then regenerates cross-references; Save and HasChanges work on the two
 * tables' pending changes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;


namespace LANTALOR.Net.Project
{
   //******************************** PUBLIC ********************************
   public class CDataLogManager
   {
   
      #region Data Log structs that match the Runtime Application structs

      /// <summary>
      /// File header: a signature, the format version from the outer Version constant, then the
      /// number of sets that follow.
      /// </summary>
      public struct DataLogHeader
      {
         private const uint Signature = 0x30444C52;   // "RLD0"
         public ushort SetCount;

         public void Write(BinaryWriter bw)
         {
            bw.Write(Signature);
            // Version is the outer class's ushort constant, so two bytes are written here.
            bw.Write(Version);
            bw.Write(SetCount);
         }
         public void Read(BinaryReader br)
         {
            // The signature and version are read as UInt32 values and checked only with
            // Debug.Assert.
            uint sig = br.ReadUInt32();
            Debug.Assert(sig == Signature);
            uint version = br.ReadUInt32();
            Debug.Assert(version == Version);

            SetCount = br.ReadUInt16();
         }
      }

      /// <summary>
      /// Per-set record written before that set's item records; the OID is carried in the struct
      /// but not written, and the two strings are cut to the lengths below.
      /// </summary>
      public struct DataLogSet
      {
         public const int MaxDescriptionLength = 40;
         public const int MaxFilePathLength = 255;
         private const uint Signature = 0x30534C44;   // "DLS0"

         public COID OID;
         public bool Enabled;
         public bool WriteHeader;
         public string Description;
         public bool DynamicFile;
         public CRTID FileNameRTID;
         public string FilePath;
         public CRTID ResetRTID;
         public CRTID ErrorRTID;
         public byte Delimiter;
         public DataLogType Type;
         public CRTID TriggerRTID;
         public int Interval;
         public ushort ItemCount;

         public void Write(BinaryWriter bw)
         {
            // Field order: signature, four RTIDs, interval, item count, three bools of one byte
            // each, type and delimiter bytes, then the two strings.
            bw.Write(Signature);
            bw.Write(FileNameRTID.RawValue);
            bw.Write(ResetRTID.RawValue);
            bw.Write(ErrorRTID.RawValue);
            bw.Write(TriggerRTID.RawValue);
            bw.Write(Interval);
            bw.Write(ItemCount);
            bw.Write(Enabled);
            bw.Write(WriteHeader);
            bw.Write(DynamicFile);
            bw.Write((byte) Type);
            bw.Write(Delimiter);

            // Strings longer than maxLen are cut; the length byte gives the length written.
            WriteString(bw, Description, MaxDescriptionLength);
            WriteString(bw, FilePath, MaxFilePathLength);
         }
         public void WriteString(BinaryWriter bw, string text, int maxLen)
         {
            // Same scheme as the other WriteString helpers: a length byte capped at maxLen, then
            // the low byte of each character up to that cap; a 50-char description writes 40 and
            // then 40 bytes.
            int length = text.Length;
            
            bw.Write((byte)System.Math.Min(length, maxLen));

            for (int i = 0; i < length; i++ )
            {
               if (i >= maxLen)
                  return;

               bw.Write(i < length ? (byte)text[i] : (byte)0);
            }
         }
         public void Read(BinaryReader br)
         {
            uint sig = br.ReadUInt32();
            Debug.Assert(sig == Signature);

            Description  = br.ReadString();
            Enabled      = br.ReadBoolean();
            WriteHeader  = br.ReadBoolean();
            DynamicFile  = br.ReadBoolean();
            FileNameRTID = new CRTID(br.ReadUInt32());
            FilePath     = br.ReadString();
            ResetRTID    = new CRTID(br.ReadUInt32());
            ErrorRTID    = new CRTID(br.ReadUInt32());
            Delimiter    = br.ReadByte();
            Type         = (DataLogType) br.ReadByte();
            TriggerRTID  = new CRTID(br.ReadUInt32());
            Interval     = br.ReadInt32();
            ItemCount    = br.ReadUInt16();
         }
      }

      /// <summary>
      /// Per-item record; Date, Time and UserText give the kind of entry, and Build leaves RTID at
      /// 0 for all but data items.
      /// </summary>
      public struct DataLogItem
      {
         public const int MaxTextLength = 30;
         private const ushort Signature = 0x494C;  // 'I' 'L'

         public bool Date;
         public bool Time;
         public bool UserText;
         public CRTID RTID;
         public string Text;

         public void Write(BinaryWriter bw)
         {
            // Signature is a ushort, so it takes two bytes; the flags follow as 0/1 bytes, then
            // the raw RTID and the text cut to 30 characters.
            bw.Write(Signature);
            bw.Write((byte)(Date ? 1 : 0));
            bw.Write((byte)(Time ? 1 : 0));
            bw.Write((byte)(UserText ? 1 : 0));
            bw.Write(RTID.RawValue);

            WriteString(bw, Text, MaxTextLength);
         }
         public void WriteString(BinaryWriter bw, string text, int maxLen)
         {
            int length = text.Length;
            
            bw.Write((byte)System.Math.Min(length, maxLen));

            for (int i = 0; i < length; i++ )
            {
               if (i >= maxLen)
                  return;

               bw.Write(i < length ? (byte)text[i] : (byte)0);
            }
         }
         public void Read(BinaryReader br)
         {
            uint sig = br.ReadUInt32();
            Debug.Assert(sig == Signature);

            Date     = br.ReadByte() != 0;
            Time     = br.ReadByte() != 0;
            UserText = br.ReadByte() != 0;
            RTID     = new CRTID(br.ReadUInt32());
            Text     = br.ReadString();
         }
      }
      #endregion Data Log structs that match the Runtime Application structs


      //******************************** PRIVATE ********************************
      public const ushort Version = 1;

      // References to the typed tables within the LANTALOR DataSet
      private readonly LantalorDataSet.DataLogSetsDataTable _setTable;
      private readonly LantalorDataSet.DataLogItemsDataTable _itemTable;
      
      // Map OID -> CDataLogSet
      private readonly Dictionary<COID, CDataLogSet> _logSets;
      /// <summary>
      /// Kept for GenerateXRef, which works on this CDataWorks' XRef.
      /// </summary>
      private readonly CDataWorks _dataWorks;
      /// <summary>
      /// Next OID index for AddLogSet, seeded one past the highest index found at load.
      /// </summary>
      private uint _nextLogSetIndex;
   
      // All the DataLog sets in this project
      public List<CDataLogSet> LogSetList { get; private set; }
      //---------------------------------------------------------------------
      // ctor
      public CDataLogManager(LantalorDataSet lantalorDS, CDataWorks dataWorks)
      {
         _dataWorks = dataWorks;

         // All DataLogSet instances will need access to the CDataWorks 
         CDataLogSet.DataWorks  = dataWorks;
         // These are static, so every CDataLogSet shares them, and constructing another manager
         // replaces them for all sets.
         CDataLogSet.ItemsTable = lantalorDS.DataLogItems;

         _setTable  = lantalorDS.DataLogSets;
         _itemTable = lantalorDS.DataLogItems;

         // Create CDataLogSet for each DataLogSetsRow in the LantalorDataSet
         _logSets     = new Dictionary<COID, CDataLogSet>();
         LogSetList   = new List<CDataLogSet>();

         // Each set row is wrapped and registered under its OID; a duplicate OID makes
         // Dictionary.Add throw.
         foreach (LantalorDataSet.DataLogSetsRow row in lantalorDS.DataLogSets)
         {
            CDataLogSet logSet = new CDataLogSet(row);
            _logSets.Add(logSet.OID, logSet);
            LogSetList.Add(logSet);

            // Find highest used index in LogSets so we know where to start with new sets
            _nextLogSetIndex = System.Math.Max(_nextLogSetIndex, logSet.OID.Index);
         }
         // E.g. loaded indexes 2 and 7 leave 7 here and start new sets at 8; with no sets, new
         // sets start at 1.
         ++_nextLogSetIndex;


         // Create CDataLogItem classes for each logset after loading them all.  Data logset items
         // can be based on items in any dataset, so all datalogsets need to be present first
         foreach (CDataLogSet logSet in LogSetList)
            logSet.LoadItems(lantalorDS.DataLogItems);

         // Accepting changes right after load means HasChanges reports only edits made after this
         // point.
         _setTable.AcceptChanges();
         _itemTable.AcceptChanges();
      }
      //---------------------------------------------------------------------
      public CDataLogSet AddLogSet()
      {
         // Create new row in set table
         LantalorDataSet.DataLogSetsRow row = _setTable.NewDataLogSetsRow();
         // New sets get DataLogSet-type OIDs that carry the next free index.
         COID oid = new COID(ObjectType.DataLogSet, 0, _nextLogSetIndex);
         ++_nextLogSetIndex; // We never re-use index values even if we delete the datalog set

         // Create wrapper for new row and add to list
         CDataLogSet logSet = new CDataLogSet(row, oid);
         _logSets.Add(oid, logSet);
         LogSetList.Add(logSet);

         // Must add row to table afterwards in case field validation fails because some are reqired
         _setTable.Rows.Add(row);

         return logSet;
      }
      //---------------------------------------------------------------------
      public void DeleteLogSet(CDataLogSet logSet)
      {
         // The set deletes its own items before it leaves both the dictionary and the list;
         // AddLogSet does not reuse its index.
         logSet.Delete();        // Remove all items in the set
         _logSets.Remove(logSet.OID);
         LogSetList.Remove(logSet);
      }
      //---------------------------------------------------------------------
      public CDataLogSet FindByOID(COID oid)
      {
         // Linear search of LogSetList by OID; returns null when no set matches.
         CDataLogSet logSet = LogSetList.Find(o => o.OID == oid);
         return logSet;
      }
      //---------------------------------------------------------------------
      public void Build()
      {
         // A failed validation writes nothing and leaves any earlier .dld file in place; Validate
         // has already passed the first error to BuildInformation.
         if (!Validate(ValidateMode.Build))
            return;

         // The output path is the runtime directory plus the project name and a .dld extension;
         // FileMode.Create replaces an earlier file.
         string path = App.ProjInfo.RuntimeDir + App.ProjInfo.Name + ".dld";

         using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
         {
            // Indicate if there are any Data Logs Sets defined in the Project
            App.ProjInfo.Settings.WriteFlag(eProjFlags.BuildDataLog, _logSets.Count > 0 );

            // Write header
            DataLogHeader header = new DataLogHeader { SetCount = (ushort)_logSets.Count };

            header.Write(bw);
            // The sets written are the build's data log set total.
            BuildInformation.DataSetCount = _logSets.Count;

            // Write the Data Log Sets and the items within each Set
            foreach (CDataLogSet logSet in _logSets.Values)
            {
               DataLogSet dataLogSet  =  new DataLogSet();

               dataLogSet.OID            = logSet.OID;
               dataLogSet.Enabled        = logSet.Enabled;
               dataLogSet.WriteHeader    = logSet.WriteHeader;
               dataLogSet.Description    = logSet.Description;
               // DynamicFile is true exactly when Filename is empty; a missing filename or trigger
               // ref is written as RTID 0.
               dataLogSet.DynamicFile    = (logSet.Filename == "");
               dataLogSet.FileNameRTID   = logSet.FilenameRef == null ? new CRTID(0) : logSet.FilenameRef.GetRTID();
               dataLogSet.FilePath       = logSet.Filename;
               dataLogSet.ResetRTID      = logSet.ResetRef.GetRTID();
               dataLogSet.ErrorRTID      = logSet.ErrorRef.GetRTID();
               // Only the first character of Delimiter is kept, narrowed to a byte; an empty
               // Delimiter throws IndexOutOfRangeException.
               dataLogSet.Delimiter      = (byte) logSet.Delimiter[0];
               dataLogSet.Type           = logSet.Type;
               dataLogSet.TriggerRTID    = logSet.TriggerRef == null ? new CRTID(0) : logSet.TriggerRef.GetRTID();
               dataLogSet.Interval       = logSet.Interval;
               dataLogSet.ItemCount      = logSet.ItemCount;

               dataLogSet.Write(bw);

               // Items are written in ItemList order, each giving one record, or one record per
               // element for an array.
               foreach (CDataLogItem item in logSet.ItemList)
               {
                  DataLogItem dataItem = new DataLogItem();

                  dataItem.Date     = item.IsDate();
                  dataItem.Time     = item.IsTime();
                  dataItem.UserText = item.ItemRef.IsConstRef;
                  // Defaults for the non-data cases: no RTID and empty text, replaced below where
                  // a data item is written.
                  dataItem.RTID     = new CRTID(0); 
                  dataItem.Text     = "";

                  // Date + Time get ONE row, not two
                  if (dataItem.Date && dataItem.Time)
                  {
                     dataItem.Text = "Date & Time";
                     dataItem.UserText = false;
                     dataItem.Write(bw);
                  }
                  // Date gets one row
                  else if (dataItem.Date)
                  {
                     dataItem.Text = "Date";
                     dataItem.UserText = false;
                     dataItem.Write(bw);
                  }
                  // Time gets one row
                  else if (dataItem.Time)
                  {
                     dataItem.Text = "Time";
                     dataItem.UserText = false;
                     dataItem.Write(bw);
                  }
                  // User text gets one row
                  else if (dataItem.UserText)
                  {
                     dataItem.Text = item.ItemRef.GetDisplayText();
                     dataItem.UserText = true;
                     dataItem.Write(bw);
                  }
                  // A single data item gets one row
                  else if (!item.ItemRef.IsArrayEx)
                  {
                     // A scalar item writes its RTID and tagname; only this case and the array
                     // case give a nonzero RTID.
                     dataItem.RTID = item.ItemRef.GetRTID();
                     dataItem.Text = item.ItemRef.GetTagname();
                     dataItem.Write(bw);
                  }
                  // Data Items are arrays, write out a datalog item for each of the items in the array
                  else
                  {
                     CDataItemRef dataItemRef = (CDataItemRef)item.ItemRef;
                     int arrayCount = dataItemRef.DataItem.ArraySize;
                     CRTID arrayRTID = dataItemRef.GetArrayStartingRTID();
                     string name = item.ItemRef.GetTagname();
                     name = name.Substring(0, name.Length - 1);  // Strip off closing array index character: ]

                     // One record per element, with consecutive RTID indexes from the array's
                     // starting RTID; for ArraySize 3 the texts are the stripped name followed by
                     // 0], 1] and 2].
                     for (int arrayIndex = 0; arrayIndex < arrayCount; arrayIndex++)
                     {
                        dataItem.RTID = arrayRTID;
                        dataItem.Text = string.Format("{0}{1}]", name, arrayIndex);
                        dataItem.Write(bw);

                        // Get RTID of next array element
                        arrayRTID.Index++;
                     }
                  }
               }
            }
            bw.Close();
         
            // Cross-references are regenerated only after a file is written; a failed validation
            // skips this step.
            GenerateXRef();
         }
      }
      //---------------------------------------------------------------------
      public bool Validate(ValidateMode mode)
      {
         // Stops at the first set that reports an error and dequeues just that one message; later
         // sets are not validated.
         foreach (CDataLogSet logSet in _logSets.Values)
         {
            logSet.Validate(mode);

            if (logSet.ErrorQueue.Count > 0)
            {
               BuildMessage buildMessage = logSet.ErrorQueue.Dequeue();

               // Only a Build-mode check records the message; other modes just return false.
               if (mode == ValidateMode.Build)
                  BuildInformation.AddMessage(buildMessage);

               return false;
            }
         }
 
         return true;
      }
      //---------------------------------------------------------------------
      public void GenerateXRef()
      {
         foreach (CDataLogSet logSet in _logSets.Values)
         {
            // Old records for the set are removed first, so a rebuild replaces them rather than
            // adding to them.
            _dataWorks.XRef.DeleteDataSetRecords(logSet.OID);

            logSet.GenerateXRef(_dataWorks.XRef);
         }
      }
      //---------------------------------------------------------------------
      public void Save()
      {
         // Marks all pending set and item rows as unchanged, which makes HasChanges false until
         // the next edit.
         _setTable.AcceptChanges();
         _itemTable.AcceptChanges();
      }
      //---------------------------------------------------------------------
      public bool HasChanges { get { return _setTable.GetChanges() != null || _itemTable.GetChanges() != null; } }
      //---------------------------------------------------------------------
      public void DumpChanges()
      {
         // Debug output only: reports whether each table holds pending changes.
         Debug.WriteLine(string.Format("    SetTable : {0}", (_setTable.GetChanges() != null)));
         Debug.WriteLine(string.Format("    ItemTable: {0}", (_itemTable.GetChanges() != null)));   
      }
      //---------------------------------------------------------------------
      public Queue<BuildMessage> ErrorQueue = new Queue<BuildMessage>();
   }
}
