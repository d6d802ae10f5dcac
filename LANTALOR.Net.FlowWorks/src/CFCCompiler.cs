using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.DataWorks;
using Resources = LANTALOR.Net.Utilities.Resources.FlowWorks_Resources;

// ReSharper disable once CheckNamespace
namespace LANTALOR.Net.FlowWorks
{
    public class CFCCompiler
    {
        #region Static Fields 

        /// <summary>
        /// This is shared by all compiler instances and is replaced for each chart in
        /// CompileCharts.
        /// </summary>
        public static CompilerContext Context;          // This is our most global context.

        public static int TotalNumberOfBlocks;

        #endregion Static Fields

        #region Const Fields

        private readonly CFCContainer _fcContainer;

        private string _csfFilename;
        private const ushort CSFVER = 5;        //CS version.
        private const string APPEXT = "CSF";     //CS extension.
        private const int PROJECT_GUID_SIZE = 38;

        private static readonly Dictionary<BlockType, ushort> TwoCharacterBlockIds =
            new Dictionary<BlockType, ushort>
            {
                {BlockType.Comment, 0x4F4E},              // NO
                {BlockType.COM, 0x4D43},                     // CM
                {BlockType.Compare, 0x5043},                   // CP
                {BlockType.Control, 0x4E43},                   // CN
                {BlockType.Decision, 0x4E44},              // DN
                {BlockType.Enable, 0x4E45},                      // EN
                {BlockType.Freeze, 0x5A46},           // FZ
                {BlockType.Calc, 0x544D},                    // MT
                {BlockType.Motion, 0x4F4D},               // MO
                {BlockType.Move, 0x564D},                  // MV
                {BlockType.Wait, 0x4157},                    // WA
                {BlockType.RunPgm, 0x5058},                       // XP
                {BlockType.PID, 0x4450},                      // PD
                {BlockType.DoLoop, 0x4353},                   // SC
                {BlockType.Begin, 0x4742},                // BG
                {BlockType.Return, 0x4E52},         // RN
                {BlockType.SQL, 0x4441},           // AD
                {BlockType.Call, 0x4C43},                  // CL
                {BlockType.EFB, 0x4645}                // EF
            };

        #region Static Methods 

        /// <summary>
        /// A block type that is not in the table throws KeyNotFoundException.
        /// </summary>
        public static ushort GetBlockIdToken(BlockType eBlockType)
        {
            return TwoCharacterBlockIds[eBlockType];
        }

        #endregion Static Methods 

        #endregion Const Fields 

        #region Static Properties 

        /// <summary>
        /// The buffer is reused for every chart. It is cleared at the start of CompileFlowchart and
        /// after each write to disk.
        /// </summary>
        public CLantalorStack CompileBuffer { get; } = new CLantalorStack();

        #endregion Static Properties 

        #region Structures

        struct APP_HEADER
        {
            private const uint Signature = 0x30465343; //'CSF0'

            public UInt16 Version;
            public UInt32 Target;
            public UInt16 ProcessFlags;

            public APP_HEADER(uint sig, ushort ver, uint target, ushort flags)
            {
                Version = ver;
                Target = target;
                ProcessFlags = flags;
                
            }
            public void Write(BinaryWriter bw)
            {
                bw.Write((UInt32)Signature);
                bw.Write(Version);
                bw.Write(Target);
                bw.Write(ProcessFlags);
                
            }
            public void Read(BinaryReader br)
            {
                var sig = br.ReadUInt32();
                Version = br.ReadUInt16();
                Target = br.ReadUInt32();
                ProcessFlags = br.ReadUInt16();
            }
            public override string ToString()
            {
                return $"App Header  Sig:0x{Signature:x}, Version:{Version}, Target:{Target}, Flags:{ProcessFlags}";
            }
        };

        struct PROJ_DEFINITION
        {
            private const ushort Signature = 0x4450; // 'PD' project definition record

            public ushort NumFlowcharts;
            public ushort NumSubcharts;
            public uint MajorBuildVersion;
            public uint MinorBuildVersion;
            public Guid ProjectGUID;
            public byte IsPro;
            public string ProjName;
            public DateTime BuildDateTime;

            public int TotalChartCount => NumFlowcharts + NumSubcharts;

            public void Write(BinaryWriter bw)
            {
                bw.Write((UInt16)Signature);
                bw.Write(NumFlowcharts);
                bw.Write(NumSubcharts);
                bw.Write(MajorBuildVersion);
                bw.Write(MinorBuildVersion);

                //next 38 Guid chars - 'B' converts to braces
                var guidChars = ProjectGUID.ToString("B").ToUpper();
                foreach (var ch in guidChars)
                {
                    bw.Write((Int16)ch);
                }

                bw.Write(IsPro);
              
                //string with length

                var dateString = BuildDateTime.ToString("hh:mm:ss tt, ddd, MMM dd, yyyy");
                
                //add date to the string
                var name = ProjName + " : " + dateString;

                // The length is stored in one byte, so a name plus date longer than 255 characters
                // wraps modulo 256. The characters are then written as 2 bytes each.
                bw.Write((byte)name.Length);

                foreach (var ch in name)
                {
                    bw.Write((Int16)ch);
                }
            }

            public void Read(BinaryReader br)
            {
                var sig = br.ReadUInt16();

                NumFlowcharts = br.ReadUInt16();
                NumSubcharts= br.ReadUInt16();
                MajorBuildVersion = br.ReadUInt32();
                MinorBuildVersion = br.ReadUInt32();

                for (var i = 0; i < PROJECT_GUID_SIZE; i++)
                    br.ReadByte();

                IsPro = br.ReadByte();
                var len = br.ReadByte();

                var sb = new StringBuilder();
                for (var i = 0; i < len; i++)
                    sb.Append(Convert.ToChar(br.ReadByte()));
            }

            public override string ToString()
            {
                return "PROJ_DEFINITION";
            }
        }

        //subchart defintion
        struct SC_DEFINITION
        {
            public const ushort Signature = 0x4353; //'SC' sub chart definition            
            
            public ushort RelativeNum;
            public ushort NumBlocks;
            public ushort NumParams;
            public ushort NumLocals;
            public ushort InitDataSize;     //size of (Local+Param) RDB inits

            public void Write(BinaryWriter bw)
            {
                bw.Write((UInt16)Signature);
                bw.Write(RelativeNum);
                bw.Write(NumBlocks);
                bw.Write(NumParams);
                bw.Write(NumLocals);
                bw.Write(InitDataSize);
            }

            public void Read(BinaryReader br)
            {
                var sig = br.ReadUInt16();

                RelativeNum = br.ReadUInt16();
                NumBlocks = br.ReadUInt16();
                NumParams = br.ReadUInt16();
                NumLocals = br.ReadUInt16();
                InitDataSize = br.ReadUInt16();
            }

            public override string ToString()
            {
                return "SC_DEFINITION";
            }
        }

        //flowchart defintion - build flowcharts
        //and sub charts separately
        struct FC_DEFINITION
        {
            public const ushort Signature = 0x4346; //'FC' chart

            public ushort RelativeNum;
            public ushort NumBlocks;
            
            public void Write(BinaryWriter bw)
            {
                bw.Write((UInt16)Signature);
                bw.Write(RelativeNum);
                bw.Write(NumBlocks);
            }
            //ignore unused fields
            public void Read(BinaryReader br)
            {
                var sig = br.ReadUInt16();

                RelativeNum = br.ReadUInt16();
                NumBlocks = br.ReadUInt16();
            }

            public override string ToString()
            {
                return "FC_DEFINITION";
            }
        }

        //subchart path defintion
        struct SP_DEFINITION
        {
            public const ushort Signature = 0x5053; //'SP'. 
            public ushort NumPaths;   //count of path list 

            public void Write(BinaryWriter bw)
            {
                bw.Write((UInt16)Signature);
                bw.Write(NumPaths);
            }

            public void Read(BinaryReader br)
            {
                var sig = br.ReadUInt16();

                NumPaths = br.ReadUInt16();
            }

            public override string ToString()
            {
                return "SP_DEFINITION";
            }
        }

        //subchart list defintion - Deprecated
        struct SPLIST_DEFINITION
        {
            public UInt16 NumSubcharts;
            
            public void Write(BinaryWriter bw)
            {
                bw.Write(NumSubcharts);
            }

            public void Read(BinaryReader br)
            {
                NumSubcharts = br.ReadUInt16();
            }

            public override string ToString()
            {
                return "SPLIST_DEFINITION";
            }
        }

        public enum FCCompilerReturnCodes
        {
            Abort   = -1, 
            No      = 0,
            Yes     = 1
        }
        #endregion Structures

        public CFCCompiler(CFCContainer fcContainer)
        {
            _fcContainer = fcContainer;
        }

        public bool Build()
        {
            // This static total is reset on every build and summed by CompileCharts across both
            // chart kinds.
            TotalNumberOfBlocks = 0;

            //load up list of flowcharts to build           
            var chartList = new List<CFlowchartBase>();
            if (!_fcContainer.CreateAndOrderSubchartsArray(chartList, App.ProjInfo.Settings.Simulation))
                return false;

            // Call graph must be here for determine correct build levels, exclude related objects etc
            if(! _fcContainer.CallGraph.Build())
                return false;

            var flowchartList = new List<CFlowchartBase>();
            var subchartList = new List<CFlowchartBase>();

            //exclude sim charts if not a simulation build
            var fRebuildAll = ComputeRebuild(flowchartList, subchartList);

            //recompute order since we may have just eliminated some
            flowchartList.Sort((o1, o2) => o1.Order.CompareTo(o2.Order));
            //subchart can build from anywhere since they are self contained
            subchartList.Sort((o1, o2) => o1.Name.CompareTo(o2.Name));

            // set the total count of charts being built
            var nTotal = subchartList.Count + flowchartList.Count;

            BuildInformation.IncreaseIndent();

                // Nesting deeper than allowed aborts the whole build with an exception rather than
                // returning false.
                var fSuccess = VerifySubchartDepth();
                if (!fSuccess)
                    throw new LantalorBuildException("VerifySubchartDepth failed.");
            // PID data is cleared once before any chart is compiled, because both subcharts and
            // flowcharts add to it.
            CPIDFile.Clear();
            var nSubchartsBuilt = CompileCharts(subchartList, FCKind.Subchart, nTotal);
            var nFlowchartsBuilt = CompileCharts(flowchartList, FCKind.Standard, nTotal);
            BuildInformation.DecreaseIndent();
            var str = string.Format(Resources.Compiler_TotalBlockBuilt, TotalNumberOfBlocks);
            BuildInformation.AddMessageFW(Context, str, Severity.Information);

            //always update CSF if something was rebuilt
            if (nSubchartsBuilt > 0 || nFlowchartsBuilt > 0)
                CreateCSFFile();

            var buildState = BuildStatus.BuildState.CompletedSuccessfully;

            if (BuildInformation.ErrorCount > 0)
                buildState = BuildStatus.BuildState.CompletedSuccessfullyWithErrors;
            else if (BuildInformation.WarningCount > 0)
                buildState = BuildStatus.BuildState.CompletedSuccessfullyWithWarnings;

            BuildInformation.BuildState = buildState;

            //PID blocks may be modified even if BlockContainer_Dirty flag is not set. Rebuild table only
            if (App.ProjInfo.Settings.HasFlag(eProjFlags.PIDOnly))
                _fcContainer.RebuildPIDMap();

            Debug.WriteLine("Build Complete");

            // The PID-only flag lasts one build, and it forces every chart to be rebuilt while it
            // is set.
            App.ProjInfo.Settings.ClearFlag(eProjFlags.PIDOnly);
      
            return true;
        }

        /// <summary>
        /// Determines charts which need to be rebuilt as they are out of date.
        /// </summary>
        /// <param name="flowchartList"></param>
        /// <param name="subchartList"></param>
        public bool ComputeRebuild(List<CFlowchartBase> flowchartList, List<CFlowchartBase> subchartList)
        {
            bool isSimmode = App.ProjInfo.Settings.HasFlag(eProjFlags.Simulation);
            bool isRebuildAll = App.ProjInfo.Settings.HasFlag(eProjFlags.BuildAll);

            //must exclude simulation charts if not simulation
            //populate valid flowchart list
            var chartList = _fcContainer.GetSortedList(FCKind.Standard, FCSortOrder.ByOrder, isSimmode, isRebuildAll);
            foreach (CFlowchartBase chart in chartList)
            {
                if (ChartNeedsRebuild(chart))
                    flowchartList.Add(chart);
            }

            //must exclude simulation charts if not simulation
            //populate valid subchart list
            chartList = _fcContainer.GetSortedList(FCKind.Subchart, FCSortOrder.ByOrder, isSimmode, isRebuildAll);
            foreach (CFlowchartBase chart in chartList)
            {
                if (ChartNeedsRebuild(chart))
                    subchartList.Add(chart);
            }
            return true;
        }

        public bool ChartNeedsRebuild(CFlowchartBase chart)
        {              
            var projDir  = App.ProjInfo.RuntimeDir;            
            // Simulation charts are never rebuilt in a non-simulation build.
            if (chart.Simulation && !App.ProjInfo.Settings.Simulation)
                return false;

            if(App.ProjInfo.Settings.HasFlag(eProjFlags.PIDOnly) || App.ProjInfo.Settings.HasFlag(eProjFlags.BuildAll))
                return true;

            // Charts holding a PID block are always rebuilt, whatever the timestamps.
            if (chart.ContainsPIDBlock())
                return true;

            // So are charts holding a SQL block (a query item keyed by the chart), because every
            // build starts an empty .css that their blocks write their queries into.
            if (chart.DataWorks.DataItemList.Exists(o => o.OID.BaseType == DataItemType.SqlQuery && o.OID.ChartID == chart.OID.ChartID))
                return true;

            var compiledFilePath = projDir + chart.Name + ".cpl";
            if (!File.Exists(compiledFilePath))
                return true;

            // determine if flowchart is 'out of date' relative to .cpl file
            var cplDT = File.GetLastWriteTime(compiledFilePath);
            var logicFilePath = App.ProjInfo.LogicDir + chart.Name + ".fch";               
            var logicFileDT = File.GetLastWriteTime(logicFilePath);
            // The chart is rebuilt only when the .cpl is strictly older than the .fch. If the .fch
            // is missing, GetLastWriteTime returns a fixed early date, so the chart counts as up
            // to date.
            return cplDT < logicFileDT;
        }

        public bool VerifySubchartDepth()
        {
            //verify depth of subchart and halt the build if we have too many subcharts
            foreach (CallNode node in _fcContainer.CallGraph.RootNodes)                                                                        
            {
                // A depth of 16 is still accepted, and only 17 or more fails.
                if (node.MaxDepth > 16)
                    return false;
            }

            return true;
        }

        public int CompileCharts(List<CFlowchartBase> chartList, FCKind fcKind, int nTotal)
        {
            // Subcharts are compiled first and flowcharts second. Progress for flowcharts starts
            // after the subchart count, nTotal - flowchart count, while subcharts start at 0.
            var nRemaining = nTotal - chartList.Count;
            var compileStatus = string.Empty;
            var compileSimStatus = string.Empty;
            switch (fcKind)
            {
                case FCKind.Standard:
                    compileStatus = Resources.IDS_COMPILING_FC;
                    compileSimStatus = Resources.IDS_COMPILING_FC_SIMMODE;
                    break;
                case FCKind.Subchart:
                    nRemaining = 0;
                    compileStatus = Resources.IDS_COMPILING_SUB;
                    compileSimStatus = Resources.IDS_COMPILING_SUB_SIMMODE;
                    break;
                default:
                    Debug.Assert(false);
                    break;
            }

            var strStatus = App.ProjInfo.Settings.Simulation
                ? compileSimStatus
                : compileStatus;

            //output heading to the build window
            BuildInformation.AddMessageFW(new CompilerContext(new COID(), 0), strStatus, Severity.Information);

            // Update Progress message
            BuildStatus.UpdateBuildState(BuildStatus.BuildTool.FlowView, BuildStatus.BuildState.Building,
                                         strStatus, " ", nRemaining, nTotal);

            BuildInformation.IncreaseIndent();

            int nOrder = 0;

            for (var i = 0; i < chartList.Count; ++i)
            {
                var chart = (CFlowchart)chartList[i];
                Debug.WriteLine("Compiling " + chart.Name);

                // Context is static, so messages raised while tokenizing this chart are attached
                // to it. It must be set before any validation or tokenizing.
                Context = new CompilerContext(chart.OID, -1);

                // don't compile simulation charts on real-time builds
                if (chart.Simulation && !App.ProjInfo.Settings.HasFlag(eProjFlags.Simulation))
                    continue;

                chart.ClearXRef(); //Cross Reference list

                // refresh Progress message
                BuildStatus.UpdateBuildState(BuildStatus.BuildTool.FlowView, BuildStatus.BuildState.Building,
                                             strStatus, chart.Name, i + 1 + nRemaining, nTotal);

                // A chart that was already loaded is reloaded from disk and kept loaded
                // afterwards. Only charts loaded here are unloaded at the end.
                var fFlowchartAlreadyLoaded = chart.FlowchartDS != null;

                //a little heavy handed but it does guarantee updated flowchart file
                if (fFlowchartAlreadyLoaded)                    
                    chart.ReloadBlockContainer();                
                else//block container is loaded by load 
                    chart.Load();

                var container = chart.BlockContainer;
                // The extra 2 count the start block and the secondary block, which are tokenized
                // outside the block container.
                var numBlocks = container.Count + 2;
                TotalNumberOfBlocks += numBlocks;

                strStatus = string.Format(Resources.IDS_CMP_BLOCK_NUM_FC, chart.GetName(), numBlocks);
                // As document information the line counts the chart in the build's totals.
                BuildInformation.AddMessageFW(Context, strStatus, Severity.DocInfo);

                BuildInformation.IncreaseIndent();

                // save the order and set them sequentially so they are independent of 
                // the main flowchart...no matter what gets put into the table
                var fcOrder = chart.Order;
                // Order is set to the position within this call while compiling and then restored.
                // Subcharts and flowcharts each start again at 0.
                chart.Order = nOrder;
                var fSuccess = chart.Validate(ValidateMode.Build);

                if (fSuccess)                
                    fSuccess = CompileFlowchart(chart);                

                chart.Order = fcOrder;

                // The order advances even when validation fails, so every compiled chart keeps a
                // distinct sequential order.
                nOrder++;               // Independent on validation, CPID must have unique order for all charts in the project

                var csTokenFilePath = App.ProjInfo.RuntimeDir + chart.Name + ".cpl";

                // The old .cpl is deleted before writing, so a failed compile leaves no file. The
                // next ChartNeedsRebuild then sees it as missing and rebuilds the chart.
                if (File.Exists(csTokenFilePath))
                    File.Delete(csTokenFilePath);

                if (fSuccess)
                {
                    WriteBufferToDisk(csTokenFilePath);

                    MarkChartAsCleanAndBuilt(chart);
                }
                chart.GenerateXRef();
                BuildInformation.DecreaseIndent();

                //do not overwrite possibly modified chart in memory
                if (!fFlowchartAlreadyLoaded)
                    chart.Unload();
            }

            // Note: Progress message may not be set in the last iteration in the loop above as it is set before the block is executed.
            // Full progress later in project controller.

            // Update Progress message                            
            BuildStatus.UpdateBuildState(BuildStatus.BuildTool.FlowView, BuildStatus.BuildState.Building,
                                         strStatus, " ", nRemaining + chartList.Count, nTotal);

            BuildInformation.DecreaseIndent();

            // This returns the number of charts attempted, failed ones included. Build uses a
            // nonzero value to regenerate the CSF.
            return nOrder;
        }

        public bool CompileFlowchart(CFlowchart flowchart)
        {
            //keep track of errors because when we start this function
            //current is non-negative
            var soCnt = BuildInformation.GetCompilerErrorCount(ToolType.FlowView);
            
            //no longer appending: make sure we start from scratch
            CompileBuffer.Clear();

            //this is a copy ordered by block number (not block id) because JumpReturn 
            //stuff is unfortunately hardcoded...put inside the token stream backwards
            var orderedContainer = CreateBlockRefList(flowchart);

            //change to block count (wasn't here before)
            switch (flowchart.Kind)
            {
                case FCKind.Standard:
                    CompileBuffer.AddUInt16(orderedContainer.Count);
                    break;
                case FCKind.Subchart:
                    // A subchart counts one extra block for its secondary block. That block gets
                    // relative number Count in CreateBlockRefList and is tokenized after all the
                    // other blocks.
                    CompileBuffer.AddUInt16(orderedContainer.Count + 1);
                    //sizeof init data is the maximum index of DataItem structures - 
                    //255 is overlap with 256 is string (which is not static sized)
                    CompileBuffer.AddUInt16(flowchart.ParamList.Count);
                    CompileBuffer.AddUInt16(flowchart.LocalList.Count);
                    CompileBuffer.AddUInt16(flowchart.GetSizeOfInitialValue());


                    foreach (CDataItem item in flowchart.ParamList) //case 176177
                    {
                        // Each parameter is two bytes: the pass mode, then the type. Complex
                        // parameters are always sent as a complex pointer type.
                        CompileBuffer.Add((byte)item.PassBy);
                        if (item.BaseType == DataItemType.Struct)
                            CompileBuffer.Add((byte)DataItemType.StructField);
                        else
                            CompileBuffer.Add((byte)item.RootType);
                    }

                    foreach (CDataItem item in flowchart.LocalList) //case 176276
                    {
                        var type = item.DataType;
                        // The local headers come first, one type byte plus a UInt16 each, in
                        // LocalList order. The init values follow in the same order, so both loops
                        // must walk the same list.
                        CompileBuffer.Add((byte)type);

                        // 255 is so metadata that RDB will not interpet as a runtype.
                        //make sure added after type data
                        int initSize = (type == DataItemType.String) ? 256 : 0;
                        CompileBuffer.AddUInt16(initSize);
                    }
                  

                    //For strings size is 256
                    foreach (CDataItem item in flowchart.LocalList) //case 176276
                    {
                        switch (item.DataType)
                        {

                            case DataItemType.String:
                                // A string init is the UInt16 256 followed by the initial text,
                                // passed with a limit of 255.
                                CompileBuffer.AddUInt16(256);   //Store pointer to string address in database                           
                                var data = item.InitialStringValue;
                                CompileBuffer.AddString(data, 255);
                                break;
                            case DataItemType.Flag:
                            case DataItemType.Byte:
                                // The casts keep only the low bits: 300 becomes 44 as a byte, and
                                // 70000 becomes 4464 as a UInt16.
                                var iDigTypeVal = (byte)item.InitialIntegerValue;
                                CompileBuffer.Add(iDigTypeVal);
                                break;

                            case DataItemType.Counter:
                                var iTypeVal = (ushort)item.InitialIntegerValue;
                                CompileBuffer.AddUInt16(iTypeVal);
                                break;
                            case DataItemType.Register:
                                var val = (ushort)item.InitialIntegerValue;
                                // Packs the low four decimal digits into nibbles: 1234 gives 4 +
                                // (3 << 4) + (2 << 8) + (1 << 12) = 0x1234. Digits above the
                                // thousands are dropped, so 12345 packs as 0x2345.
                                int sum = (val % 10) +
                                    (((val / 10) % 10) << 4) +
                                    (((val / 100) % 10) << 8) +
                                    (((val / 1000) % 10) << 12);
                                CompileBuffer.AddUInt16((ushort)sum);                               
                                break;

                            case DataItemType.Float:
                                var fTypeVal = item.InitialFloatValue;
                                CompileBuffer.AddDouble(fTypeVal);
                                break;

                            // Any type not listed above takes 4 bytes as a UInt32.
                            default://DWord
                                var dlwlTypeVal = (uint)item.InitialIntegerValue;
                                CompileBuffer.AddUInt32(dlwlTypeVal);
                                break;
                        }
                    }

                    break;

                default:
                    App.DebugAssert(false, "Flowchart not right type.");
                    break;
            }

            //case 131885 - DWA token stream for RT and Sim block ids are reversed
            // Block Container contains blocks in order of the flowchart. Here we store all blocks in API number order.

            //NOTE in DWA code, the very first token is path length
            if (flowchart.Kind == FCKind.Standard)            
                flowchart.SecondaryBlock.Tokenize(CompileBuffer);            
            
            // StartBlock is technically a pseudo block
            flowchart.StartBlock.Tokenize(CompileBuffer);

            var fcPIDMap = new CPIDMap();
            foreach (var itr in orderedContainer)
            {
                CBlockBase block = itr.Block;
                // A block that fails validation adds no tokens here. Validation is expected to
                // have reported it, so the error count rises and the buffer is cleared below.
                if (block.Validate(ValidateMode.Build))
                {
                    try
                    {
                        block.Tokenize(CompileBuffer);
                        switch (block.Type)
                        {
                            case BlockType.DoLoop:
                                flowchart.SetDoLoopBlockCount((CDoLoopBlock)block);
                                break;
                            case BlockType.PID:
                                var pidBlock = block as CPIDBlock;
                                var cpid = (CPIDExpression)pidBlock.Expression;
                                fcPIDMap.SetUsed(cpid.LoopID);                                  
                                break;
                        }
                    }
                    catch (Exception exc)
                    {
                        //let the user know
                        BuildInformation.AddMessageFW(Context, exc.Message, Severity.Error);
                    }
                }
            }
            flowchart.PIDMap = fcPIDMap;
            // StartBlock is technically a pseudo block
            if (flowchart.Kind == FCKind.Subchart)
            {
                flowchart.SecondaryBlock.Tokenize(CompileBuffer);
            }

            CheckForOrphanedBlocks(orderedContainer, flowchart.StartBlock);

            var codErrors = BuildInformation.GetCompilerErrorCount(ToolType.FlowView);

            //don't build CSF file if there is an error
            if (codErrors > soCnt)
            {
                CompileBuffer.Clear();                
            }
           

            // The build date is set even when the chart failed and the buffer was cleared.
            flowchart.BuildDate = DateTime.Now; //this call only occurs if build something (recompile all or something is out-of-date)

            // False means no tokens. The caller then writes no .cpl and leaves the chart dirty.
            return CompileBuffer.Count > 0;
        }

        public bool CompileSingleChart(CFlowchart flowchart)
        {
            // As in CompileCharts, the chart is validated under its own context and compiled only
            // when valid.
            Context = new CompilerContext(flowchart.OID, -1);
            var ret = flowchart.Validate(ValidateMode.Build) && CompileFlowchart(flowchart);
            var csTokenFilePath = App.ProjInfo.RuntimeDir + flowchart.Name + ".cpl";
            if (File.Exists(csTokenFilePath))
                File.Delete(csTokenFilePath);

            if (ret)
            {
                WriteBufferToDisk(csTokenFilePath);
                MarkChartAsCleanAndBuilt(flowchart);                
            }

            return ret;
        }

        public List<CBlockRef> CreateBlockRefList(CFlowchart flowchart)
        {
            var pBlockRefs = MakeOrderedCopyOfBlockRefs(flowchart.BlockContainer);

            //relative number differs in that primary start block = 0, secondary
            //start block does not take numbers.

            //assign the relative numbers to the copy
            for (ushort i = 0; i < pBlockRefs.Count; i++)
            {
                CBlockRef pBlockRef = pBlockRefs[i];
                // Relative numbers run from 0 to Count - 1 in block-number order, not in container
                // order.
                pBlockRef.RelativeNumber = i;
            }

            //make up a block ref for the secondary block if needed
            if (flowchart.IsSubchart())
            {
                var flowchart1 = flowchart;
                var block = flowchart1.SecondaryBlock;
                block.BlockRef = new CBlockRef(block);
                block.BlockRef.RelativeNumber = (ushort)pBlockRefs.Count;
            }

            return pBlockRefs;
        }
        public bool CreateCSFFile()
        {
            // Any existing CSF is replaced completely, and nothing from it is carried over.
            _csfFilename = App.ProjInfo.RuntimeDir + App.ProjInfo.Name + ".csf";

            //we are just gonna overwrite it
            if (File.Exists(_csfFilename))
                File.Delete(_csfFilename);

            //create the new CS file
            using (var bw = new BinaryWriter(new FileStream(_csfFilename, FileMode.Create)))
            {
                // All flags must fit in 16 bits, because the header stores them as a UInt16.
                RTProcessFlags procFlags = 0;

                if (App.ProjInfo.Settings.Simulation)
                    procFlags |= RTProcessFlags.Simulation;
                if (App.ProjInfo.Settings.Retentive)
                    procFlags |= RTProcessFlags.Retentive;
                if (App.ProjInfo.Settings.DataLog)
                    procFlags |= RTProcessFlags.DataLog;
                if (App.ProjInfo.Settings.SqlProcess)
                    procFlags |= RTProcessFlags.SqlProcess;
                if (App.ProjInfo.Settings.ScreenView)
                    procFlags |= RTProcessFlags.ScreenView;
                if (App.ProjInfo.Settings.OPC_UA)
                    procFlags |= RTProcessFlags.OPC_UA;
                if (App.ProjInfo.Settings.AvevaEdge20)
                    procFlags |= RTProcessFlags.AvevaEdge20;
                if (App.ProjInfo.Settings.AvevaEdge23)
                    procFlags |= RTProcessFlags.AvevaEdge23;

                // The header is written first: a 4-byte signature, the 2-byte version, the 4-byte
                // target and the 2-byte flags, 12 bytes in all.
                var app = new APP_HEADER
                {
                    Version = CSFVER,
                    Target = (uint)App.ProjInfo.Target,
                    ProcessFlags = (ushort)procFlags
                };
                app.Write(bw);

                //write number of flowcharts, subcharts, flowchart guid and date
                var simulation = App.ProjInfo.Settings.Simulation;
                // These lists pass false for rebuild-all and so list every chart for this build
                // mode, not only the ones compiled in this run. The CSF therefore takes in .cpl
                // files left from earlier builds.
                var flowchartList = _fcContainer.GetSortedList(FCKind.Standard, FCSortOrder.ByOrder, simulation, false);
                var subchartList = _fcContainer.GetSortedList(FCKind.Subchart, FCSortOrder.ByOrder, simulation, false);

                var proj = new PROJ_DEFINITION
                {
                    NumFlowcharts = (ushort)flowchartList.Count,
                    NumSubcharts = (ushort)subchartList.Count,
                    MajorBuildVersion = App.ProjInfo.MajorVersion,
                    MinorBuildVersion = App.ProjInfo.MinorVersion,
                    ProjectGUID = App.ProjInfo.GUID,
                    ProjName = App.ProjInfo.Name,
                    BuildDateTime = App.ProjInfo.BuildDateTime
                };
                proj.Write(bw);             

                // Subchart records must come before flowchart records, in the Order sort of
                // GetSortedList.
                foreach (CFlowchartBase chart in subchartList)
                {
                    WriteSubchartToCSF(bw, chart);
                }

                foreach (CFlowchartBase chart in flowchartList)
                {
                    WriteFlowchartToCSF(bw, chart);
                }

                bw.Close();
            }


            return true;
        }

        private void WriteSubchartToCSF(BinaryWriter bw, CFlowchartBase chart)
        {
                var csFile = App.ProjInfo.RuntimeDir + chart.FileName;
                csFile = csFile.Replace(".fch", ".cpl");
                // A missing .cpl writes no SC record at all, while NumSubcharts in the project
                // definition still counts this chart.
                if (!File.Exists(csFile))
                {
                    Debug.WriteLine(csFile + " not found"); 
                    return;
                }
                // A subchart record is the SC signature, the chart order, and then the whole .cpl
                // unchanged, including its own leading block count and init data.
                bw.Write((UInt16)SC_DEFINITION.Signature);
                bw.Write((UInt16)chart.Order);
                var data = File.ReadAllBytes(csFile);
                bw.Write(data);
        }

        private void WriteFlowchartToCSF(BinaryWriter bw, CFlowchartBase chart)
        {
            var fsCsFile = App.ProjInfo.RuntimeDir + chart.FileName;
            fsCsFile = fsCsFile.Replace(".fch", ".cpl");
            // A missing .cpl silently writes no FC record, while NumFlowcharts still counts the
            // chart.
            if (!File.Exists(fsCsFile)) return;
          
            //determine path to flowchart so we can determine relative number
            var data = File.ReadAllBytes(fsCsFile);
          
            var fc = new FC_DEFINITION
            {
                RelativeNum = (ushort)chart.Order,
                NumBlocks = (ushort)(data[0] + (data[1] << 8))
            };
            fc.Write(bw);

            var spdef = new SP_DEFINITION();
            
            //the path may be null if:
            //  -simulatino build
            //  -disconnected
            //  -add sim path to main
            //  -rebuild
            //  -bad XREF
            var paths = _fcContainer.CallGraph.GetPathsListsFromRoot(chart.OID);
            // A null path list still writes an SP record with zero paths, so a reader always finds
            // the record after FC_DEFINITION.
            if(paths == null)
            {
                spdef.NumPaths = 0;
                spdef.Write(bw);
            }
            else
            {
                spdef.NumPaths =(ushort) paths.Count;
                spdef.Write(bw);
            
                foreach (var path in paths)
                {
                    //Remove root on the way out
                    var lastSub = path.Count - 1;               
                    // Each path must hold at least one entry, because an empty path would index -1
                    // here.
                    var sub = path[lastSub];
                    // The last entry is removed only when it is 0x8000 or higher, and the count
                    // written next is taken after that removal. The removal changes the list
                    // returned by the call graph.
                    if (sub >= 0x8000)
                        path.RemoveAt(lastSub);
                
                    // Each path is written as a UInt16 count followed by that many entries.
                    bw.Write((ushort)path.Count);
                
                    foreach (var subNum in path)
                        bw.Write(subNum);
                }
            }

            //write out the flowchart without the signature header.
            bw.Write(data, 2, data.Length - 2);
        }

        public List<CBlockRef> MakeOrderedCopyOfBlockRefs(CBlockContainer pBlockContainer)
        {
            var pBlockRefs = new List<CBlockRef>();

            //ordered by sort order of block id (bad)
            CBlockRef pNewBlockRef;
            foreach (CBlockBase itr in pBlockContainer.Values)
            {
                pNewBlockRef = new CBlockRef(itr);

                //always add block CB refs
                pBlockRefs.Add(pNewBlockRef);

                //copy ref back into block in case we need it
                //during Tokenizer...was a problem with old code
                itr.BlockRef = pNewBlockRef;
            }

            //pBlockRefs is sorted by block number. 
            pBlockRefs.Sort((o1, o2) => o1.Block.Number.CompareTo(o2.Block.Number));

            return pBlockRefs;
        }

        /// <summary>
        ///     CheckForOrphanedBlocks.
        ///     A Orphaned Flowchart block is a block that doesn't contain any
        ///     logic. Compare the number of blocks in the connection list
        ///     to the number of blocks in the flowchart.
        /// </summary>
        public void CheckForOrphanedBlocks(List<CBlockRef> orderedContainer, CBlockBase startBlock)
        {
            //check for blocks not associated with the main start - his might happen
            //on a screwed up document? 
            var orphanList = new Dictionary<int, CBlockBase>();
            foreach (var itr in orderedContainer)
            {
                // Two blocks with the same number make Add throw.
                orphanList.Add(itr.Block.Number, itr.Block);
            }

            foreach (var itr in orderedContainer)
                foreach (Connection connect in itr.Block.Connections)
                    orphanList.Remove(connect.DestBlock.Number);

            //list now contains block which do not connect to main flow
            foreach (var ft in orphanList)
            {
            }
        }

        public List<string> CreateFileList(List<CFlowchartBase> fcList)
        {
            var fcFileNames = new List<string>();
            var size = fcList.Count;
            for (var i = 0; i < size; ++i)
            {
                var chart = fcList[i];
                var sFCFilePath = App.ProjInfo.LogicDir + chart.FileName;
                var csTokenFilePath = App.ProjInfo.RuntimeDir + chart.Name + ".cpl";

                //simulation charts are usually not built on real-time build so if we don't do this index will be off in cs file
                if (chart.Simulation && !App.ProjInfo.Settings.Simulation)
                    continue;

                // A null stands in for a missing .cpl, so positions in this list stay aligned with
                // the chart indexes.
                fcFileNames.Add(File.Exists(csTokenFilePath) ? csTokenFilePath : null);                                                                                                           
            }

            return fcFileNames;
        }

        public uint WriteBufferToDisk(string csTokenFilePath)
        {
            var bSize = CompileBuffer.Count;
            // An empty buffer writes no file and returns 0.
            if (bSize == 0)
                return 0;
            using (var bw = new BinaryWriter(new FileStream(csTokenFilePath, FileMode.Create)))
            {
                foreach (var b in CompileBuffer)
                {
                    bw.Write(b);
                }
                bw.Close();
            }

            //clear the list for next time.
            CompileBuffer.Clear();
            return (uint)bSize; //back compatible return value
        }

        public FCCompilerReturnCodes TargetFileIsOutOfDate(string chartFileName, uint nFlags)
        {
            var flowchartFilePath = App.ProjInfo.LogicDir + chartFileName;

            var compiledFilePath = App.ProjInfo.RuntimeDir + Path.GetFileNameWithoutExtension(chartFileName) + LANTALOR.Net.Utilities.Resources.Project_Resources.File_Flowchart_FileExtension;
                      
            //this is serious...all bets are off.
            if (!File.Exists(flowchartFilePath))
                return FCCompilerReturnCodes.Abort;

            // we don't care if the file exists...flowchart must be built
            if (!File.Exists(compiledFilePath))
                return FCCompilerReturnCodes.Yes;

            return FCCompilerReturnCodes.No;
        }

        public void MarkChartAsCleanAndBuilt(CFlowchart flowchart)
        {
            // This is called only after the .cpl was written, and it stamps the chart with the
            // current project build numbers.
            flowchart.SetParamsOrLocalsDirty(false);
            flowchart.ClearDirty();
            flowchart.SetBuildMajorNumber(App.ProjInfo.MajorVersion);
            flowchart.SetBuildMinorNumber(App.ProjInfo.MinorVersion);
        }
    }
}
