using System;
using System.Collections.Generic;
using System.Diagnostics;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using DataLogItemsDataTable = LANTALOR.Net.Utilities.DataSets.LantalorDataSet.DataLogItemsDataTable;
using DataLogItemsRow = LANTALOR.Net.Utilities.DataSets.LantalorDataSet.DataLogItemsRow;
using DataLogSetsRow = LANTALOR.Net.Utilities.DataSets.LantalorDataSet.DataLogSetsRow;

namespace LANTALOR.Net.Project
{
    /// <summary>
    ///  This class wraps a Data Log Set Controller object.  The class provides public properties that allow access to
    ///  public properties of the Data Log Set Controller and its associated _items.  The class also has public methods
    ///  that allow a user to perform the following operations: add a _item to a Data Log Set Controller; delete a _item
    ///  from a Data Log Set Controller; move a _item toward the front of the Data Log Set Controller's list of _items; 
    ///  and move a _item toward the end of the Data Log Set Controller's list of _items.
    /// </summary>
    public class CDataLogSet
    {
        /// <summary>
        /// The Data Log Set Controller OID.
        /// </summary>
        private COID _oid;

        /// <summary>
        /// The Data Log Set Controller's Filename item.
        /// </summary>
        private CDataItemRef _filenameRef;

        /// <summary>
        /// The Data Log Set Controller's Reset item.
        /// </summary>
        private CDataItemRef _resetRef;

        /// <summary>
        /// The Data Log Set Controller's Error Number Item.
        /// </summary>
        private CDataItemRef _errorRef;

        /// <summary>
        /// The Data Log Set Controller's Trigger Item.
        /// </summary>
        private CDataItemRef _triggerRef;

        string _oidValue { get => _row.OID; set => _row.OID = value; }

        private string _filenameOIDValue { get => _row.FilenameOID; set => _row.FilenameOID = value; }

        private string _resetOIDValue { get => _row.ResetOID; set => _row.ResetOID = value; }

        private string _errorOIDValue { get => _row.ErrorOID; set => _row.ErrorOID = value; }

        private string _triggerOIDValue { get => _row.TriggerOID; set => _row.TriggerOID = value; }

        /// <summary>
        /// Indicates whether the Data Log Set Controller should execute.
        /// </summary>
        private bool _enabled { get => _row.Enabled; set => _row.Enabled = value; }

        /// <summary>
        /// Indicates whether the Data Log Set Controller should write a title header to the beginning of its output log
        /// files.
        /// </summary>
        private bool _writeHeader { get => _row.WriteHeader; set => _row.WriteHeader = value; }

        /// <summary>
        /// The Data Log Set Controller's Description
        /// </summary>
        private string _description { get => _row.Description; set => _row.Description = value; }

        /// <summary>
        /// The Data Log Set Controller's Filename
        /// </summary>
        private string _filename { get => _row.Filename; set => _row.Filename = value; }

        /// <summary>
        /// The Data Log Set Controller's Delimiter
        /// </summary>
        private string _delimiter { get => _row.Delimiter; set => _row.Delimiter = value; }

        /// <summary>
        /// Represents the record in the dataset this member observes.
        /// </summary>
        readonly DataLogSetsRow _row;

        /// <summary>
        /// The Data Log Set Controller's Type
        /// </summary>
        public DataLogType Type
        {
            get => (DataLogType)_row.Type;
            set => _row.Type = (uint)value;
        }

        /// <summary>
        /// The Data Log Set Controller's Interval Time
        /// </summary>
        public int Interval
        {
            get => _row.Interval;
            set => _row.Interval = value;
        }

        /// <summary>
        /// Gets and sets the OID of this Set.
        /// </summary>
        /// <value>The OID.</value>
        public COID OID
        {
            get { return _oid; }
            set
            {
                if (_oid != value)
                {
                    _oid = value;
                    _oidValue = _oid.HexValue;
                }
            }
        }

        /// <summary>
        /// The Data Log Set Controller's Filename Item
        /// </summary>
        public CDataItemRef FilenameRef
        {
            get { return _filenameRef; }
            set
            {
                if (_filenameRef != value)
                {
                    _filenameRef = value;
                    if (value == null)
                        _filenameOIDValue = "0";
                    else
                        _filenameOIDValue = value.DataItem.OID.HexValue;
                    // Choosing a filename item clears the literal filename, so only one of the two
                    // sources is kept in the row.
                    _filename = "";
                }
            }
        }

        /// <summary>
        /// The Data Log Set Controller's Reset Item
        /// </summary>
        public CDataItemRef ResetRef
        {
            get { return _resetRef; }
            set
            {
                if (_resetRef != value)
                {
                    _resetRef = value;
                    _resetOIDValue = value?.DataItem.OID.HexValue ?? "0";
                }
            }
        }

        /// <summary>
        /// The Data Log Set Controller's Error Item
        /// </summary>
        public CDataItemRef ErrorRef
        {
            get { return _errorRef; }
            set
            {
                if (_errorRef != value)
                {
                    _errorRef = value;
                    _errorOIDValue = value?.DataItem.OID.HexValue ?? "0";
                }
            }
        }

        /// <summary>
        /// The Data Log Set Controller's Trigger Item
        /// </summary>
        public CDataItemRef TriggerRef
        {
            get { return _triggerRef; }
            set
            {
                if (_triggerRef != value)
                {
                    _triggerRef = value;
                    _triggerOIDValue = value?.DataItem.OID.HexValue ?? "0";
                }
            }
        }

        /// <summary>
        /// Indicates whether the Data Log Set Controller should execute.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                }
            }
        }

        /// <summary>
        /// Indicates whether the Data Log Set Controller should write a title header to the beginning of its output log
        /// files.
        /// </summary>
        public bool WriteHeader
        {
            get { return _writeHeader; }
            set
            {
                if (_writeHeader != value)
                {
                    _writeHeader = value;
                }
            }
        }

        /// <summary>
        /// The Data Log Set Controller's Description
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                }
            }
        }

        /// <summary>
        /// The Data Log Set Controller's Filename
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set
            {
                if (_filename != value)
                {
                    _filename = value;
                }
            }
        }

        /// <summary>
        /// The Data Log Set Controller's Delimiter
        /// </summary>
        public string Delimiter
        {
            get { return _delimiter; }
            set
            {
                if (_delimiter != value)
                {
                    _delimiter = value;
                }
            }
        }

        /// <summary>
        /// Gets the number of logged values in this set.
        /// </summary>
        public ushort ItemCount { get; private set; }

        /// <summary>
        /// Gets the item list.
        /// </summary>
        public List<CDataLogItem> ItemList { get; } = new List<CDataLogItem>();

        public static CDataWorks DataWorks;
        public static DataLogItemsDataTable ItemsTable;

        public string ValidationError;

        public Queue<BuildMessage> ErrorQueue = new Queue<BuildMessage>();

        public bool IsEmpty()
        {
            return (_filenameRef?.DataItem == null && Filename == "");
        }

        public CDataLogSet(DataLogSetsRow row, COID dataSetOID)
        {
            _row = row;
            // OID is set before the description because the default name is built from OID.Index.
            OID = dataSetOID;

            // The row's OID columns hold the empty OID and the refs start empty, as a loaded set's
            // do (Validate reads IsEmpty on them).
            _filenameOIDValue = _resetOIDValue = _errorOIDValue = _triggerOIDValue = COID.EmptyOID.HexValue;
            _resetRef = new CDataItemRef(COID.EmptyOID, null);
            _errorRef = new CDataItemRef(COID.EmptyOID, null);
            _triggerRef = new CDataItemRef(COID.EmptyOID, null);
            _enabled = true;
            _writeHeader = true;
            // Default names follow the set's index, so set 3 gets the name "DataLogSet3".
            _description = string.Format("DataLogSet{0}", OID.Index);
            _filename = "";
            _delimiter = ",";
            Type = DataLogType.NewFileOnTrigger;
            Interval = 0;
        }

        public CDataLogSet(DataLogSetsRow row)
        {
            _row = row;
            _oid = new COID(_oidValue, COID.OIDType.DALSALIA);
            var filenameOID = new COID(_filenameOIDValue, COID.OIDType.DALSALIA);
            // The filename ref stays null when its OID is empty, so a set that logs to a fixed
            // filename keeps FilenameRef null.
            if (!filenameOID.IsEmpty)
                _filenameRef = new CDataItemRef(new COID(_filenameOIDValue, COID.OIDType.DALSALIA), null);

            // Reset, error and trigger refs are always created, even for an empty OID, because
            // Validate reads IsEmpty on them.
            _resetRef = new CDataItemRef(new COID(_resetOIDValue, COID.OIDType.DALSALIA), null);
            _errorRef = new CDataItemRef(new COID(_errorOIDValue, COID.OIDType.DALSALIA), null);
            _triggerRef = new CDataItemRef(new COID(_triggerOIDValue, COID.OIDType.DALSALIA), null);
            
            // Marks the freshly read row unchanged, so loading a set from the table never shows up
            // as a pending edit.
            _row.AcceptChanges();
        }


        /// <summary>
        /// Loads the items of this Data Log Set from the Data Log Items DataTable
        /// </summary>
        public void LoadItems(DataLogItemsDataTable itemsTable)
        {
            // ItemCount is reset here, but ItemList is not cleared, so calling LoadItems a second
            // time appends the items again.
            ItemCount = 0;
            foreach (var itemsrow in itemsTable ) // == array of DataLogItemsRows
            {
                if (itemsrow.LogSetOID != _oid.HexValue)
                    continue;
                ItemList.Add(new CDataLogItem(itemsrow));
            }
            if (ItemList.Count == 0)
                return;
            // Sort the list
            ItemList.Sort((o1, o2) => o1.Index.CompareTo(o2.Index));
            CDataLogItem testItem = ItemList[ItemList.Count - 1];
            // When the last item's Index does not equal Count - 1, the stored indexes have gaps or
            // duplicates, so all of them are renumbered 0..Count-1. Checking only the last item
            // cannot catch every bad order, for example 0, 2, 2.
            if (((ItemList.Count - 1) != testItem.Index))
            {
                for (int i = 0; i < ItemList.Count; i++)
                {
                    ItemList[i].Index = i;
                }
            }

            CountItems();
        }

        /// <summary>
        /// Recounts the logged values of the set's items.
        /// </summary>
        private void CountItems()
        {
            // reset item count
            ItemCount = 0;
            foreach (CDataLogItem _item in ItemList)
            {
                // An array item counts as one logged value per element, so a 10-element array adds
                // 10 to ItemCount. Any other item adds 1.
                if (!(_item.ItemRef is CDataItemRef dataItemRef))
                {
                    ItemCount++;
                }
                else if (!dataItemRef.IsArray) ItemCount++;
                else ItemCount += (ushort)dataItemRef.DataItem.ArraySize;
            }
        }

        /// <summary>
        /// Generates output required for a cross reference
        /// </summary>
        /// <param name="xref">Contains references that are being compiled</param>
        public void GenerateXRef(CXref xref)
        {
            foreach (CDataLogItem item in ItemList)
            {
                if (item.ItemOID != COID.EmptyOID)
                    xref.AddDataSetRecord(OID, item.ItemOID);
            }
        }

        /// <summary>
        /// Stops at the first problem found and queues one error, so only one message per call is
        /// added to ErrorQueue.
        /// </summary>
        public bool Validate(ValidateMode mode)
        {
            CompilerContext comp_context = new CompilerContext(OID, (ushort)0);

            BuildMessage buildError;
            if (_description == "")
            {
                buildError = new BuildMessage(ToolType.DataLog,
                                                    comp_context, Severity.Error,
                                                    "DataLogSet does not have a name.");
                ErrorQueue.Enqueue(buildError);
                return false;
            }
            // A set needs either a literal filename or a filename item.
            if (Filename == "" && FilenameRef == null)
            {
                buildError = new BuildMessage(ToolType.DataLog,
                                                    comp_context, Severity.Error,
                                                    "Filename item is not configured.");
                ErrorQueue.Enqueue(buildError);
                return false;
            }

            if (ResetRef?.IsEmpty ?? true)
            {
                buildError = new BuildMessage(ToolType.DataLog,
                                                    comp_context, Severity.Error,
                                                    "Reset File item is not configured.");
                ErrorQueue.Enqueue(buildError);
                return false;
            }

            if (ErrorRef?.IsEmpty ?? true)
            {
                buildError = new BuildMessage(ToolType.DataLog,
                                                    comp_context, Severity.Error,
                                                    "Error Number item is not configured.");
                ErrorQueue.Enqueue(buildError);
                return false;
            }

            switch (Type)
            {
                case DataLogType.NewFileOnTrigger:
                    // Only the trigger type needs a trigger item. Interval and IntervalReset need
                    // a non-zero interval instead.
                    if (TriggerRef?.IsEmpty ?? true)
                    {
                        buildError = new BuildMessage(ToolType.DataLog,
                                                            comp_context, Severity.Error,
                                                            "Trigger item is not configured.");
                        ErrorQueue.Enqueue(buildError);
                        return false;
                    }
                    break;
                case DataLogType.Interval:
                    if (Interval == 0)
                    {
                        buildError = new BuildMessage(ToolType.DataLog,
                                                            comp_context, Severity.Error,
                                                            "Trigger type is Interval but interval time is 0.");
                        ErrorQueue.Enqueue(buildError);
                        return false;
                    }
                    break;
                case DataLogType.IntervalReset:
                    if (Interval == 0)
                    {
                        buildError = new BuildMessage(ToolType.DataLog,
                                                            comp_context, Severity.Error,
                                                            "Trigger type is Interval but interval time is 0.");
                        ErrorQueue.Enqueue(buildError);
                        return false;
                    }
                    break;
            }

            int count = 0;
            foreach (CDataLogItem logItem in ItemList)
            {
                // Items whose ItemRef is not a CDataItemRef are not looked up in DataWorks.
                if (logItem.ItemRef is CDataItemRef)
                {
                    // Uses the static DataWorks, which must be assigned before Validate runs.
                    if (DataWorks.FindByOID(logItem.ItemOID) == null)
                        count++;
                }
            }
            if (count > 0)
            {
                buildError = new BuildMessage(ToolType.DataLog, comp_context, Severity.Error,
                                              "The DataLogSet references deleted data items");
                ErrorQueue.Enqueue(buildError);
                return false; ;
            }

            return true;
        }

        /// <summary>
        /// Removes a Data Log Set from the Data Log Sets DataTable
        /// </summary>
        public void Delete()
        {
            // Item rows are deleted before the set's own row.
            foreach (CDataLogItem _item in ItemList)
                _item.Delete();
            ItemList.Clear();
            _row.Delete();
        }

        public void AddItem(CDataLogItem logItem)
        {
            logItem.SetOID = OID;
            ItemList.Add(logItem);
            // Uses the static ItemsTable, which must be assigned before AddItem runs. The new item
            // is appended with no change to its Index.
            ItemsTable.AddDataLogItemsRow(logItem.Row);
            CountItems();
        }

        public void DeleteItem(CDataLogItem logItem)
        {
            Debug.Assert(ItemList.Contains(logItem));
            int oldIndex = ItemList.IndexOf(logItem);
            logItem.Delete();
            ItemList.Remove(logItem);

            // Items after the removed one shift down one place, so their Index is renumbered to
            // keep Index equal to list position.
            for (int i = oldIndex; i < ItemList.Count; i++)
                ItemList[i].Index = i;
            CountItems();
        }

        public void MoveItemUp(CDataLogItem logItem)
        {
            // Index must equal the item's list position, because the neighbour is found by Index.
            if ((logItem == null) || logItem.Index == 0)
                return;

            // Swaps the two entries and their Index values. For example, item at 2 goes to 1 and
            // the item at 1 goes to 2.
            CDataLogItem upItem = ItemList[logItem.Index - 1];
            upItem.Index++;
            logItem.Index--;
            ItemList[logItem.Index] = logItem;
            ItemList[upItem.Index] = upItem;
        }

        public void MoveItemDown(CDataLogItem logItem)
        {
            // The last item cannot move down.
            if ((logItem == null) || logItem.Index >= (ItemList.Count - 1))
                return;

            CDataLogItem downItem = ItemList[logItem.Index + 1];
            downItem.Index--;
            logItem.Index++;
            ItemList[logItem.Index] = logItem;
            ItemList[downItem.Index] = downItem;
        }

        /// <summary>
        /// Interval is in seconds. For example, 90061 gives 1 day, 1 hour, 1 minute and 1 second.
        /// </summary>
        public void GetInterval(out int days, out int hrs, out int mins, out int secs)
        {
            int val = Interval;
            days = val / (60 * 60 * 24);
            val %= (60 * 60 * 24);
            hrs = val / (60 * 60);
            val %= (60 * 60);
            mins = val / 60;
            secs = val % 60;
        }

        /// <summary>
        /// The inverse of GetInterval. Fields are not range-checked, so 0 days and 90 minutes gives
        /// 5400 seconds.
        /// </summary>
        public void SetInterval(int days, int hrs, int mins, int secs)
        {
            Interval = days * 60 * 60 * 24;
            Interval += hrs * 60 * 60;
            Interval += mins * 60;
            Interval += secs;
        }
    }
}
