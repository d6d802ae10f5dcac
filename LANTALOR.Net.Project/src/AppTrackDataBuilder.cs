/*
 * Exports project data into five binary files in the runtime directory: flowcharts, data items,
 * cross-references, chart calls and type definitions. Build writes them in a fixed order, each
 * from the CProject given to the constructor. Every file starts with an Int32 record count
 * followed by that many records, each with a fixed field order. Text fields go through WriteString
 * as a length byte and then one byte per character.
 */
using System;
using System.Collections.Generic;
using System.IO;

using LANTALOR.Net.FlowWorks;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.Project
{
	public class AppTrackDataBuilder
	{
		 private CProject _project;

		 //---------------------------------------------------------------------
		public AppTrackDataBuilder(CProject project)
		{
			 _project = project;
		}
		 //---------------------------------------------------------------------
		public void Build()
		{
			 WriteFlowcharts();
			 WriteDataItems();
			 WriteXRef();
			 WriteCallTree();
			 WriteTypeDefs();
		}
		 //---------------------------------------------------------------------
		private void WriteFlowcharts()
		{
			 // FileMode.Create replaces any file left by an earlier build at this path.
			 string path = App.ProjInfo.RuntimeDir + "ATD.Flowchart";

			 using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
			 {
				 // Trend charts are filtered into a separate list first, so the count written
				 // ahead of the records equals the number of records that follow.
				 List<CFlowchartBase > fclist = new List<CFlowchartBase>();
				 foreach (CFlowchartBase fc in _project.FlowWorks.FCContainer.FCList)
				 {
					 if (fc.Kind != FCKind.Trend)
						 fclist.Add(fc);
				 }

				 bw.Write(fclist.Count);
				 
				 foreach (CFlowchartBase fc in fclist)
				 {
					 // Each record holds the old-format OID value, the kind as UInt16, the order,
					 // simulation and unused flags as 0/1 bytes, then the name cut to 30
					 // characters.
					 bw.Write(fc.OID.GetOldOIDValue());
					 bw.Write((UInt16)fc.Kind);
					 bw.Write(fc.Order);
					 bw.Write((byte)(fc.IsSimulationChart() ? 1 : 0));
					 bw.Write((byte)(fc.IsChartUnused() ? 1 : 0));

					 WriteString(bw, fc.Name, 30);
				 }
				 bw.Close();
			 }
		}
		 //---------------------------------------------------------------------
		private void WriteDataItems()
		{
			 string path = App.ProjInfo.RuntimeDir + "ATD.DataItem";

			 using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
			 {
				 // The count comes from the same list that is iterated, so the header and the
				 // records agree.
				 bw.Write(_project.DataWorks.DataItemList.Count);

				 foreach (CDataItem item in _project.DataWorks.DataItemList)
				 {
					 bw.Write(item.OID.GetOldOIDValue());
					 bw.Write(item.FCOID.GetOldOIDValue());
					 bw.Write(item.RTID.RawValue);
					 bw.Write(item.LogicalIndex);
					 bw.Write(item.TypeOID.GetOldOIDValue());
					 bw.Write(item.ArrayRTID.RawValue);
					 bw.Write(item.GetArraySize());
					 // MaxStringLen is narrowed to Int16, and the flag, array type and dimension
					 // count to single bytes, so each takes that width in the file.
					 bw.Write((Int16)item.MaxStringLen);
					 bw.Write((byte)(item.ReadOnly ? 1 : 0));
					 bw.Write((byte)item.ArrayType);
					 bw.Write((byte)item.ArrayDims);

					 WriteString(bw, item.Tagname, 30);
					 WriteString(bw, item.Description, 255);
					 WriteString(bw, item.IOMapping, 255);
				 }
				 bw.Close();
			 }
		}
		 //---------------------------------------------------------------------
		private void WriteXRef()
		{
			 string path = App.ProjInfo.RuntimeDir + "ATD.Xref";

			 using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
			 {
				 bw.Write(_project.DataWorks.XRef.List.Count);

				 foreach (CXrefItem item in _project.DataWorks.XRef.List)
				 {
					 bw.Write(item.DocumentOID.GetOldOIDValue());
					 bw.Write(item.ItemOID.GetOldOIDValue());
					 bw.Write((byte)item.DocumentType);
					 WriteString(bw, item.LocationID, 255);
					 WriteString(bw, item.LocationDesc, 255);
					 WriteString(bw, item.LocationUse, 255);
				 }
				 bw.Close();
			 }
		}
		 //---------------------------------------------------------------------
		private void WriteCallTree()
		{
			 string path = App.ProjInfo.RuntimeDir + "ATD.CallTree";

			 using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
			 {
				 // Each call record is the calling chart's OID, the called chart's OID and the
				 // block number.
				 bw.Write(_project.FlowWorks.FCContainer.CallDefList.Count);

				 foreach (CallDefinition cd in _project.FlowWorks.FCContainer.CallDefList)
				 {
					 bw.Write(cd.CallingChartOID.GetOldOIDValue());
					 bw.Write(cd.CalledChartOID.GetOldOIDValue());
					 bw.Write(cd.BlockNumber);
				 }
				 bw.Close();
			 }
		}
		 //---------------------------------------------------------------------
		private void WriteTypeDefs()
		{
			 string path = App.ProjInfo.RuntimeDir + "ATD.TypeDefs";

			 using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
			 {
				 bw.Write(_project.DataWorks.TypeDefList.Count);

				 foreach (CDataTypeDef dataType in _project.DataWorks.TypeDefList)
				 {
					 bw.Write(dataType.OID.GetOldOIDValue());
					 WriteString(bw, dataType.TypeName, 255);
				 }
				 bw.Close();
			 }
		}
		 //---------------------------------------------------------------------
		private static void WriteString(BinaryWriter bw, string text, int maxLen = 255)
		{
			 // Each character is written as the low 8 bits of its UTF-16 code, one byte per char,
			 // with no terminator; a null text throws on Length.
			 int len = text.Length;
            
			 // The length byte gives the length written: a 300-char text writes 255 and 255 chars.
			 bw.Write((byte)Math.Min(len, maxLen));

			 for (int i = 0; i < len; i++)
			 {
				 // Stops after maxLen characters, so a 40-char name with maxLen 30 writes 30 bytes.
				 if (i >= maxLen)
					 return;

				 bw.Write(i < len ? (byte)text[i] : (byte)0);
			 }
		}
    }
}
