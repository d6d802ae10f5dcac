using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;

using LANTALOR.Net.DataAccessLayer;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.DataWorks
{
    /// <summary>
    /// The data-items manager of a project. It wraps the DV_DataItem, DV_TypeDef and
    /// DV_ArrayInitialValue rows of the project DataSet the DAL loaded (the rows stay the only
    /// store, so DAL.Save writes every change), owns the cross reference and the runtime SQL
    /// manager, and builds the runtime data files.
    /// </summary>
    /// <remarks>
    /// Timers and COM ports are structures: their OID has base type Struct and the kind (Timer,
    /// Comm) as root type, as k.DIType2OID gives them. The "kind" of an item below is that root type
    /// for structures and the base type for every other item.
    /// </remarks>
    public class CDataWorks : IDataWorks
    {
        /// <summary>'CSD0' little-endian, the signature of the compiled data file.</summary>
        public const uint CompiledDataSignature = 0x30445343;
        public const ushort CompiledDataVersion = 1;

        private readonly LantalorDataSet _lantalorDS;
        private readonly LantalorXref _lantalorXref;
        private readonly List<CArrayInitVal> _arrayInitValList = new List<CArrayInitVal>();

        public List<CDataItem> DataItemList { get; } = new List<CDataItem>();
        public List<CDataTypeDef> TypeDefList { get; } = new List<CDataTypeDef>();
        public CXref XRef { get; private set; }
        public CXref XRefTable => XRef;
        public CSqlManager SqlManager { get; private set; }

        /// <summary>Set by editors whose change the row states do not show; cleared by Save.</summary>
        public bool ForceSave { get; set; }

        /// <summary>How FlowView and the data views name an item: by tagname, alias or both.</summary>
        public FvDisplayMode DisplayMode { get; set; } = FvDisplayMode.TagNameOnly;

        public bool HasChanges =>
               ForceSave
            || _lantalorDS.DV_DataItem.GetChanges() != null
            || _lantalorDS.DV_TypeDef.GetChanges() != null
            || _lantalorDS.DV_ArrayInitialValue.GetChanges() != null
            || XRef.HasChanges;

        public CDataWorks(DAL dal)
        {
            _lantalorDS = dal.LantalorDS;
            _lantalorXref = dal.LantalorXref;
        }

        #region Load and save

        public void Load()
        {
            DataItemList.Clear();
            foreach (LantalorDataSet.DV_DataItemRow row in _lantalorDS.DV_DataItem)
                DataItemList.Add(WrapRow(row));

            TypeDefList.Clear();
            foreach (LantalorDataSet.DV_TypeDefRow row in _lantalorDS.DV_TypeDef)
                TypeDefList.Add(new CDataTypeDef(row));

            _arrayInitValList.Clear();
            foreach (LantalorDataSet.DV_ArrayInitialValueRow row in _lantalorDS.DV_ArrayInitialValue)
            {
                CDataItem array = FindByOID(new COID(row.OID));
                if (array != null)
                    _arrayInitValList.Add(new CArrayInitVal(row, array));
            }

            XRef = new CXref(_lantalorXref.CrossReference);
            XRef.Load();

            // The operand and SQL classes find items through these statics.
            CItemRef.SetDataWorksReference(this);
            SqlQuery.DataWorks = this;
            SqlQuery.LantalorDS = _lantalorDS;
            SqlManager = new CSqlManager(this);
        }

        private static CDataItem WrapRow(LantalorDataSet.DV_DataItemRow row)
        {
            switch (new COID(row.OID).BaseType)
            {
                case DataItemType.Param:
                case DataItemType.ArrayParam:
                    return new CParam(row);
                case DataItemType.Local:
                    return new CLocal(row);
                default:
                    return new CDataItem(row);
            }
        }

        /// <summary>The rows are written by DAL.Save; this only marks the current state as saved.</summary>
        public void Save()
        {
            XRef.Save();
            _lantalorDS.DV_DataItem.AcceptChanges();
            _lantalorDS.DV_TypeDef.AcceptChanges();
            _lantalorDS.DV_ArrayInitialValue.AcceptChanges();
            _lantalorXref.AcceptChanges();
            ForceSave = false;
        }

        public void DumpChanges()
        {
            Debug.WriteLine($"  DataWorks ForceSave: {ForceSave}, XRef: {XRef.HasChanges}");
            foreach (DataTable table in new DataTable[] { _lantalorDS.DV_DataItem, _lantalorDS.DV_TypeDef, _lantalorDS.DV_ArrayInitialValue })
            {
                DataTable changes = table.GetChanges();
                if (changes == null)
                    continue;
                foreach (DataRow row in changes.Rows)
                    Debug.WriteLine($"    {table.TableName} {row.RowState} {(row.RowState == DataRowState.Deleted ? row[0, DataRowVersion.Original] : row[0])}");
            }
        }

        #endregion

        #region Find

        private static DataItemType Kind(CDataItem di)
        {
            return di.BaseType == DataItemType.Struct ? di.RootType : di.BaseType;
        }

        public CDataItem FindByOID(COID oid)
        {
            if (oid == null)
                return null;
            return DataItemList.Find(o => o.OID == oid);
        }

        public CDataItem FindByTagname(string tagname)
        {
            return DataItemList.Find(o => o.Tagname == tagname);
        }

        public CDataItem FindByTypeAndTagname(DataItemType diType, string tagname)
        {
            return DataItemList.Find(o => Kind(o) == diType && o.Tagname == tagname);
        }

        public CDataItem FindByTypeAndIndex(DataItemType baseType, int diIndex)
        {
            return DataItemList.Find(o => Kind(o) == baseType && o.LogicalIndex == diIndex);
        }

        public CDataItem FindByTypeAndOrder(DataItemType diType, uint order)
        {
            return DataItemList.Find(o => Kind(o) == diType && o.DisplayOrder == order);
        }

        /// <summary>
        /// The global items of a kind; with a chart ID other than -1 also that chart's locals and
        /// params whose type is that kind.
        /// </summary>
        public List<CDataItem> FindAll(DataItemType diType, int chartID = -1)
        {
            return DataItemList.FindAll(o => o.IsLocalOrParam() ? chartID != -1 && o.OID.ChartID == chartID && o.RootType == diType : Kind(o) == diType);
        }

        public void FindStructInstance(COID oid)
        {
            FindByOID(new COID(oid, FieldType.None));
        }

        /// <summary>
        /// A structure field OID carries the structure kind as root type and the instance index as
        /// index; the parent is the structure item of that kind and index.
        /// </summary>
        public bool GetStructureFieldInstanceParentOID(COID fieldOID, out COID parentOID)
        {
            CDataItem parent = DataItemList.Find(o => o.BaseType == DataItemType.Struct && o.RootType == fieldOID.RootType && o.OID.Index == fieldOID.Index);
            parentOID = parent != null ? parent.OID : new COID();
            return parent != null;
        }

        /// <summary>
        /// The name of a timer or COM field. A field given by its number alone takes its family
        /// from the structure kind of the type OID.
        /// </summary>
        public bool GetFieldNameByOffset(COID typeOID, FieldType field, out string fieldName)
        {
            if (((int)field & ~(int)FieldType.FieldMask) == 0)
            {
                if (typeOID.RootType == DataItemType.Timer)
                    field = (FieldType)((int)field | 0x0300);
                else if (typeOID.RootType == DataItemType.Comm)
                    field = (FieldType)((int)field | 0x0A00);
            }
            if (!k.FieldType2Text.TryGetValue(field, out fieldName))
                fieldName = "";
            return fieldName != "";
        }

        public bool FindParamOrLocalByOID(COID fcOID, COID oid, DataItemType diType, out CDataItem dataItem)
        {
            dataItem = DataItemList.Find(o => o.OID == oid && o.IsLocalOrParam() && (fcOID == null || fcOID.IsEmpty || o.OID.ChartID == fcOID.ChartID));
            return dataItem != null;
        }

        public bool IsFVDisplayingTags()
        {
            return DisplayMode != FvDisplayMode.AliasOnly;
        }

        public bool GetFVDisplayTagnameAsIndex()
        {
            return DisplayMode != FvDisplayMode.AliasOnly;
        }

        #endregion

        #region Params and locals

        public List<CDataItem> GetListOfParams(COID subchartOID) => GetListOfParams(subchartOID.ChartID);
        public List<CDataItem> GetListOfLocals(COID subchartOID) => GetListOfLocals(subchartOID.ChartID);

        public List<CDataItem> GetListOfParams(int chartID)
        {
            return SortedByOrder(DataItemList.FindAll(o => o.IsParam() && o.OID.ChartID == chartID));
        }

        public List<CDataItem> GetListOfLocals(int chartID)
        {
            return SortedByOrder(DataItemList.FindAll(o => o.IsLocal() && o.OID.ChartID == chartID));
        }

        private static List<CDataItem> SortedByOrder(List<CDataItem> list)
        {
            list.Sort((a, b) => a.DisplayOrder != b.DisplayOrder ? a.DisplayOrder.CompareTo(b.DisplayOrder) : a.LogicalIndex.CompareTo(b.LogicalIndex));
            return list;
        }

        /// <summary>A detached copy for another chart; AddDataItem puts it into the project.</summary>
        public CDataItem DuplicateParamOrLocal(CDataItem source, COID newChartOID)
        {
            var copy = new CDataItem(source);
            copy.OID = source.OID.SetChartID(newChartOID.ChartID);
            copy.FCOID = newChartOID;
            copy.DisplayOrder = source.DisplayOrder;
            if (copy.ArrayRTID == null)
                copy.ArrayRTID = new CRTID();
            return copy;
        }

        public void UpdateParams(List<CDataItem> oldList, List<CDataItem> newList) => UpdateParamsOrLocals(oldList, newList);
        public void UpdateLocals(List<CDataItem> oldList, List<CDataItem> newList) => UpdateParamsOrLocals(oldList, newList);

        /// <summary>
        /// The Begin block dialog gives a new list of detached items: items left out are deleted,
        /// the others replace the stored item of the same OID (keeping its chart, type and runtime
        /// data) or are added.
        /// </summary>
        private void UpdateParamsOrLocals(List<CDataItem> oldList, List<CDataItem> newList)
        {
            foreach (CDataItem old in oldList)
            {
                if (!newList.Exists(n => n.OID == old.OID))
                    DeleteDataItem(old.OID);
            }

            foreach (CDataItem item in newList)
            {
                CDataItem stored = FindByOID(item.OID);
                if (ReferenceEquals(stored, item))
                    continue;

                if (stored != null)
                {
                    item.FCOID = stored.FCOID;
                    item.RTID = stored.RTID;
                    if (item.TypeOID.IsEmpty)
                        item.TypeOID = stored.TypeOID;
                    if (item.MaxStringLen == 0)
                        item.MaxStringLen = stored.MaxStringLen;
                    RemoveDataItem(stored);
                }
                else
                {
                    LantalorDataSet.FlowchartRow chart = _lantalorDS.Flowchart.FirstOrDefault(r => new COID(r.OID).ChartID == item.OID.ChartID);
                    if (chart != null)
                        item.FCOID = new COID(chart.OID);
                    if (item.TypeOID.IsEmpty)
                        item.TypeOID = CDataItem.GenerateTypeOID(item.RootType);
                }
                AddDataItem(item);
            }
        }

        public CDataItem CreateNewLocal(DataItemType rootType, COID fcOID, int index)
        {
            return CreateChartItem(DataItemType.Local, rootType, fcOID, index, ParamPassBy.Value);
        }

        public CDataItem CreateNewParam(DataItemType rootType, COID fcOID, int index)
        {
            return CreateChartItem(DataItemType.Param, rootType, fcOID, index, ParamPassBy.Reference);
        }

        public CDataItem CreateNewArrayParam(DataItemType rootType, COID fcOID, int index)
        {
            CDataItem di = CreateChartItem(DataItemType.ArrayParam, rootType, fcOID, index, ParamPassBy.Reference);
            di.ArrayType = rootType;
            return di;
        }

        private CDataItem CreateChartItem(DataItemType baseType, DataItemType rootType, COID fcOID, int index, ParamPassBy passBy)
        {
            var di = new CDataItem(_lantalorDS);
            di.OID = new COID(ObjectType.DataItem, (byte)baseType, (byte)rootType, 0, fcOID.ChartID, (ushort)index);
            di.FCOID = fcOID;
            di.TypeOID = CDataItem.GenerateTypeOID(rootType);
            di.LogicalIndex = index;
            di.DisplayOrder = index;
            di.PassBy = passBy;
            di.Tagname = DefaultTagname(baseType, index);
            return di;
        }

        #endregion

        #region Create, add and delete

        public int GetNextLogicalIndex(DataItemType diType)
        {
            int next = 1;
            foreach (CDataItem di in DataItemList)
            {
                if (Kind(di) == diType && di.LogicalIndex >= next)
                    next = di.LogicalIndex + 1;
            }
            return next;
        }

        public COID GetNextOID(DataItemType diType)
        {
            GetItemTypes(diType, out DataItemType baseType, out DataItemType rootType);
            return new COID(ObjectType.DataItem, (byte)baseType, (byte)rootType, (uint)GetNextLogicalIndex(diType));
        }

        public int GetNextRuntimeIndex(DataItemType diType)
        {
            NextRuntimeIndexes().TryGetValue(diType, out uint index);
            return (int)index;
        }

        /// <summary>Timers and COM ports are structures; every other kind is its own base and root.</summary>
        private static void GetItemTypes(DataItemType diType, out DataItemType baseType, out DataItemType rootType)
        {
            baseType = diType;
            rootType = diType;
            if (diType == DataItemType.Timer || diType == DataItemType.Comm)
                baseType = DataItemType.Struct;
        }

        /// <summary>
        /// A new detached item of the kind at the next logical index, tagged "&lt;type name&gt;&lt;index&gt;";
        /// an array takes arrayType as its element type. Strings hold up to k.DefaultStringLen
        /// characters. AddDataItem puts it into the project.
        /// </summary>
        public CDataItem CreateNewDataItem(DataItemType diType, DataItemType arrayType = 0)
        {
            GetItemTypes(diType, out DataItemType baseType, out DataItemType rootType);
            if (diType == DataItemType.Array)
                rootType = arrayType;

            int index = GetNextLogicalIndex(diType);
            var di = new CDataItem(_lantalorDS, baseType, rootType, index);
            if (baseType == DataItemType.Struct || diType == DataItemType.Array)
                di.TypeOID = new COID(ObjectType.DataTypeDef, (byte)baseType, (byte)rootType, 0);
            if (rootType == DataItemType.String)
                di.MaxStringLen = k.DefaultStringLen;
            di.LogicalIndex = index;
            di.DisplayOrder = index;
            di.Tagname = DefaultTagname(diType, index);
            return di;
        }

        /// <summary>The type's name without spaces and the index, e.g. "Number3".</summary>
        private static string DefaultTagname(DataItemType diType, int index)
        {
            string name = k.DIType2Text.TryGetValue(diType, out string text) ? text : diType.ToString();
            return name.Replace(" ", "") + index;
        }

        public void AddDataItem(CDataItem dataItem)
        {
            if (dataItem.Row.RowState == DataRowState.Detached)
                _lantalorDS.DV_DataItem.Rows.Add(dataItem.Row);
            DataItemList.Add(dataItem);

            CDataTypeDef typeDef = FindTypeDef(Kind(dataItem));
            if (typeDef != null && !dataItem.IsLocalOrParam() && dataItem.LogicalIndex > typeDef.CurrentIndex)
                typeDef.CurrentIndex = dataItem.LogicalIndex;
        }

        public bool AddManyDataItems(DataItemType type, int quantity)
        {
            for (int i = 0; i < quantity; i++)
                AddDataItem(CreateNewDataItem(type));
            return quantity > 0;
        }

        public bool InsertManyDataItems(DataItemType type, int quantity)
        {
            return AddManyDataItems(type, quantity);
        }

        /// <summary>Removes the item, its array initial values and its cross references.</summary>
        public void DeleteDataItem(COID oid)
        {
            CDataItem di = FindByOID(oid);
            if (di == null)
                return;
            foreach (CArrayInitVal initVal in _arrayInitValList.FindAll(o => o.OID == oid))
            {
                initVal.Delete();
                _arrayInitValList.Remove(initVal);
            }
            foreach (CXrefItem xrefItem in XRef.List.FindAll(o => o.ItemOID == oid))
            {
                xrefItem.Delete();
                XRef.List.Remove(xrefItem);
            }
            // A block that still refers to the item finds it deleted (CDataItemRef.Validate).
            di.m_btDeleted = true;
            RemoveDataItem(di);
        }

        private void RemoveDataItem(CDataItem di)
        {
            if (di.Row.RowState != DataRowState.Detached)
                di.Row.Delete();
            DataItemList.Remove(di);
        }

        /// <summary>The query item of a SQL block: read-only, named SQL_&lt;chart&gt;_&lt;block index&gt; in hex.</summary>
        public CDataItem CreateSqlDataItem(COID queryOID)
        {
            var di = new CDataItem(_lantalorDS);
            di.OID = queryOID;
            di.TypeOID = new COID(ObjectType.DataTypeDef, (byte)DataItemType.SqlQuery, (byte)DataItemType.SqlQuery, 0);
            di.LogicalIndex = GetNextLogicalIndex(DataItemType.SqlQuery);
            di.DisplayOrder = di.LogicalIndex;
            di.Tagname = string.Format("SQL_{0:x4}_{1:x4}", queryOID.ChartID, queryOID.Index);
            di.ReadOnly = true;
            di.PassBy = ParamPassBy.Value;
            AddDataItem(di);
            return di;
        }

        /// <summary>
        /// Copies an item of the source project into this one (paste between projects): an item of
        /// the same kind and tagname is reused, otherwise a new item of that kind gets the source's
        /// tagname and settings.
        /// </summary>
        public bool CreateDIUsingSourceTagName(CDataWorks destDataWorks, CDataWorks sourceDataWorks, COID sourceOID, string contextString, COID destOID, out CDataItem destItem, out bool created)
        {
            created = false;
            destItem = null;
            CDataItem source = sourceDataWorks.FindByOID(sourceOID);
            if (source == null)
                return false;

            DataItemType kind = Kind(source);
            destItem = destDataWorks.FindByTypeAndTagname(kind, source.Tagname);
            if (destItem != null)
                return true;

            destItem = destDataWorks.CreateNewDataItem(kind, source.ArrayType);
            destItem.Tagname = source.Tagname;
            destItem.Description = source.Description;
            destItem.InitValueString = source.InitValueString;
            destItem.ReadOnly = source.ReadOnly;
            destItem.Retentive = source.Retentive;
            destItem.MaxStringLen = source.MaxStringLen;
            destItem.SetArraySize(source.ArraySize);
            destDataWorks.AddDataItem(destItem);
            created = true;
            return true;
        }

        private CDataTypeDef FindTypeDef(DataItemType kind)
        {
            return TypeDefList.Find(o => o.RootType == kind);
        }

        #endregion

        #region Array initial values

        public List<string> GetArrayInitialValues(COID arrayOID)
        {
            return _arrayInitValList.FindAll(o => o.OID == arrayOID).OrderBy(o => o.Index1).Select(o => o.InitValString).ToList();
        }

        /// <summary>Replaces the array's initial values: element i gets initValList[i]; empty texts are not stored.</summary>
        public void UpdateArrayInitialValues(COID arrayOID, List<string> initValList)
        {
            foreach (CArrayInitVal initVal in _arrayInitValList.FindAll(o => o.OID == arrayOID))
            {
                initVal.Delete();
                _arrayInitValList.Remove(initVal);
            }

            CDataItem array = FindByOID(arrayOID);
            if (array == null)
                return;
            for (int i = 0; i < initValList.Count; i++)
            {
                if (string.IsNullOrEmpty(initValList[i]))
                    continue;
                var initVal = new CArrayInitVal(_lantalorDS, array, i, initValList[i]);
                _lantalorDS.DV_ArrayInitialValue.Rows.Add(initVal.Row);
                _arrayInitValList.Add(new CArrayInitVal(initVal.Row, array));
            }
        }

        #endregion

        #region Extended functions

        /// <summary>
        /// The parameters of the enabled extended functions become Param items of the functions'
        /// charts (chart IDs 0x8000 and up). They come from the EFB definitions on every load, so
        /// their rows stay out of the project file.
        /// </summary>
        public void LoadEFBParameters(EFBFileManager efbManager)
        {
            foreach (EFBFileManager.CFuncDef func in efbManager.FuncList)
            {
                if (!func.Enabled)
                    continue;
                foreach (EFBFileManager.CFuncParam param in func.Params)
                {
                    if (FindByOID(param.OID) != null)
                        continue;
                    var di = new CDataItem(_lantalorDS);
                    di.OID = param.OID;
                    di.FCOID = func.OID;
                    di.TypeOID = CDataItem.GenerateTypeOID(param.Type);
                    di.LogicalIndex = param.Index;
                    di.DisplayOrder = param.Index;
                    di.Tagname = param.Name;
                    di.PassBy = param.PassBy;
                    DataItemList.Add(di);
                }
            }
        }

        /// <summary>Drops the EFB parameters and loads those of the functions now enabled.</summary>
        public void ReloadEFBParameters(EFBFileManager efbManager)
        {
            DataItemList.RemoveAll(o => o.IsParam() && o.OID.ChartID >= 0x8000 && o.Row.RowState == DataRowState.Detached);
            LoadEFBParameters(efbManager);
        }

        #endregion

        #region Build

        /// <summary>Cross references of the I/O mapped items (document type IOMapping).</summary>
        public void GenerateIOMapXRef()
        {
            XRef.DeleteAllIORecords();
            foreach (CDataItem di in DataItemList)
            {
                if (!string.IsNullOrEmpty(di.IOMapping))
                    XRef.AddIORecord(di.OID, "", di.IOMapping);
            }
        }

        /// <summary>
        /// Assigns the missing runtime IDs and writes the runtime data files into the runtime
        /// folder: &lt;name&gt;.csd (compiled data), &lt;name&gt;.map.xml (data item map for the OPC
        /// plug-in) and &lt;name&gt;.css (SQL queries, through the SQL manager).
        /// </summary>
        public void Build()
        {
            AssignRuntimeIDs();

            string runtimeDir = App.ProjInfo.RuntimeDir;
            string name = App.ProjInfo.Name;
            Directory.CreateDirectory(runtimeDir);
            WriteCompiledDataFile(Path.Combine(runtimeDir, name + k.DW_FILE_EXT));
            WriteDataItemMap(Path.Combine(runtimeDir, name + k.DIMAP_FILE_EXT + ".xml"));

            if (!SqlManager.IsOpen)
                SqlManager.Open();
            SqlManager.SaveRuntimeDataSet();
        }

        /// <summary>Locals and params live in their chart's frame and have no runtime ID of their own.</summary>
        private static bool HasRuntimeID(CDataItem di)
        {
            return !di.IsLocalOrParam() && di.BaseType != DataItemType.Null;
        }

        /// <summary>The runtime type of an item: its kind, or Array for an array.</summary>
        private static DataItemType RuntimeType(CDataItem di)
        {
            return di.IsArray() ? DataItemType.Array : Kind(di);
        }

        /// <summary>Per runtime type, the index after the highest one in use (array element blocks included).</summary>
        private Dictionary<DataItemType, uint> NextRuntimeIndexes()
        {
            var next = new Dictionary<DataItemType, uint>();
            void Use(DataItemType type, uint lastIndex)
            {
                if (!next.TryGetValue(type, out uint n) || n <= lastIndex)
                    next[type] = lastIndex + 1;
            }
            foreach (CDataItem di in DataItemList)
            {
                if (!HasRuntimeID(di))
                    continue;
                if (!di.RTID.IsEmpty)
                    Use(di.RTID.RootType, di.RTID.Index);
                if (di.IsArray() && di.ArrayRTID != null && !di.ArrayRTID.IsEmpty && di.ArraySize > 0)
                    Use(di.ArrayRTID.RootType, di.ArrayRTID.Index + (uint)di.ArraySize - 1);
            }
            return next;
        }

        /// <summary>
        /// Items keep the runtime IDs they have; an item without one gets the next free index of
        /// its runtime type, and an array without an element block gets ArraySize free indexes of
        /// its element type. The type definitions keep the next free index.
        /// </summary>
        private void AssignRuntimeIDs()
        {
            Dictionary<DataItemType, uint> next = NextRuntimeIndexes();
            uint Take(DataItemType type, uint count)
            {
                next.TryGetValue(type, out uint index);
                next[type] = index + count;
                return index;
            }

            foreach (CDataItem di in DataItemList)
            {
                if (!HasRuntimeID(di))
                    continue;
                DataItemType type = RuntimeType(di);
                if (di.RTID.IsEmpty)
                    di.RTID = new CRTID(type, Take(type, 1));
                if (di.IsArray() && (di.ArrayRTID == null || di.ArrayRTID.IsEmpty) && di.ArraySize > 0)
                    di.ArrayRTID = new CRTID(di.ArrayType, Take(di.ArrayType, (uint)di.ArraySize));
            }

            foreach (CDataTypeDef typeDef in TypeDefList)
            {
                if (next.TryGetValue(typeDef.RootType, out uint index) && typeDef.NextRTIndex != index)
                    typeDef.NextRTIndex = index;
            }
        }

        /// <summary>
        /// The compiled data file, little-endian, in this order: CSD_Header ('CSD0', version);
        /// CSD_DataTypeHeader and one CSD_DataTypeDef (type, count of runtime indexes) per runtime
        /// type; CSD_PulseHeader and one CSD_PulseDef per output with a pulse time; CSD_StringHeader
        /// and one CSD_StringDef per string in runtime index order; CSD_ArrayHeader and one
        /// CSD_ArrayDef per array (element block start, size); CSD_InitialValHeader and one
        /// CSD_InitialValDef per item or array element with an initial value; then
        /// CSD_InitialStringValHeader and one CSD_InitialStringValDef per string with an initial text.
        /// </summary>
        private void WriteCompiledDataFile(string path)
        {
            List<CDataItem> items = DataItemList.FindAll(HasRuntimeID);
            Dictionary<DataItemType, uint> counts = NextRuntimeIndexes();
            List<CDataItem> strings = items.FindAll(o => RuntimeType(o) == DataItemType.String);
            strings.Sort((a, b) => a.RTID.Index.CompareTo(b.RTID.Index));
            List<CDataItem> arrays = items.FindAll(o => o.IsArray() && o.ArrayRTID != null && !o.ArrayRTID.IsEmpty);
            List<CDataItem> pulses = items.FindAll(o => RuntimeType(o) == DataItemType.Output && o.InitialIntegerValue != 0);

            var initVals = new List<CSD_InitialValDef>();
            foreach (CDataItem di in items)
            {
                DataItemType type = RuntimeType(di);
                if (type == DataItemType.String || type == DataItemType.Output || type == DataItemType.Array || !di.HasInitialValue())
                    continue;
                if (type == DataItemType.Float)
                    initVals.Add(new CSD_InitialValDef(di.RTID, di.InitialFloatValue));
                else if (int.TryParse(di.InitValueString.Trim(), out int value))
                    initVals.Add(new CSD_InitialValDef(di.RTID, value));
            }
            foreach (CArrayInitVal initVal in _arrayInitValList)
            {
                if (!initVal.HasInitialValue() || initVal.RootType == DataItemType.String)
                    continue;
                CRTID rtid = initVal.GetRTID();
                if (initVal.RootType == DataItemType.Float)
                {
                    if (double.TryParse(initVal.InitValString, out double f))
                        initVals.Add(new CSD_InitialValDef(rtid, f));
                }
                else if (int.TryParse(initVal.InitValString.Trim(), out int value))
                    initVals.Add(new CSD_InitialValDef(rtid, value));
            }
            var stringVals = new List<CSD_InitialStringValDef>();
            foreach (CDataItem di in strings)
            {
                if (!string.IsNullOrEmpty(di.InitValueString))
                    stringVals.Add(new CSD_InitialStringValDef(di.RTID, di.InitValueString));
            }
            foreach (CArrayInitVal initVal in _arrayInitValList)
            {
                if (initVal.RootType == DataItemType.String && !string.IsNullOrEmpty(initVal.InitValString))
                    stringVals.Add(new CSD_InitialStringValDef(initVal.GetRTID(), initVal.InitValString));
            }

            using (var bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
            {
                new CSD_Header(CompiledDataSignature, CompiledDataVersion).Write(bw);

                new CSD_DataTypeHeader(counts.Count).Write(bw);
                foreach (KeyValuePair<DataItemType, uint> count in counts.OrderBy(o => o.Key))
                    new CSD_DataTypeDef((byte)count.Key, count.Value).Write(bw);

                new CSD_PulseHeader(pulses.Count).Write(bw);
                foreach (CDataItem di in pulses)
                    new CSD_PulseDef((int)di.RTID.Index, (uint)di.InitialIntegerValue).Write(bw);

                new CSD_StringHeader(strings.Count).Write(bw);
                foreach (CDataItem di in strings)
                    new CSD_StringDef(di.MaxStringLen).Write(bw);

                new CSD_ArrayHeader(arrays.Count).Write(bw);
                foreach (CDataItem di in arrays)
                    new CSD_ArrayDef(di.ArrayRTID, (ushort)di.ArraySize, (ushort)di.ArraySize, 0, 0).Write(bw);

                new CSD_InitialValHeader(initVals.Count).Write(bw);
                foreach (CSD_InitialValDef initVal in initVals)
                    initVal.Write(bw);

                new CSD_InitialStringValHeader(stringVals.Count).Write(bw);
                foreach (CSD_InitialStringValDef initVal in stringVals)
                    initVal.Write(bw);
            }
        }

        /// <summary>
        /// The data item map the OPC plug-in publishes: one row per item with a runtime ID (query
        /// items only when the project shows SQL items).
        /// </summary>
        private void WriteDataItemMap(string path)
        {
            bool showSqlItems = App.ProjInfo.Settings != null && App.ProjInfo.Settings.HasFlag(eProjFlags.ShowSqlDIs);
            var map = new syroDexMapDS();
            foreach (CDataItem di in DataItemList)
            {
                if (!HasRuntimeID(di) || (di.BaseType == DataItemType.SqlQuery && !showSqlItems))
                    continue;
                syroDexMapDS.DataItemRow row = map.DataItem.NewDataItemRow();
                row.OID = di.OID.HexValue;
                row.Tagname = di.Tagname;
                row.RTID = di.RTID.HexValue;
                row.ReadOnly = di.ReadOnly;
                row.Retentive = di.Retentive;
                row.InitialValue = di.InitValueString ?? "";
                row.MaxStrlen = di.MaxStringLen;
                row.ArrayRTID = (di.ArrayRTID ?? new CRTID()).HexValue;
                row.ArraySize = di.ArraySize;
                row.ArrayType = (int)di.ArrayType;
                map.DataItem.Rows.Add(row);
            }
            map.WriteXml(path);
        }

        #endregion
    }
}
