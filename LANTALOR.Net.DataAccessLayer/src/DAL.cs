/*
 * Loads a project stored as DataSet XML, plus the cross-reference file beside it, and brings older
 * schema versions up to date in two stages. The first stage rewrites the raw text file on disk
 * before parsing, and the second changes rows after the read. Every load then overwrites system
 * data item rows with the values listed in a CSV file in the support folder. LantalorDS,
 * LantalorXref, _projectPath and the upgrade flag are shared state. Load or UpgradeFrom8x must run
 * before Save, and Save writes both datasets back to _projectPath.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.DataAccessLayer
{
	public class DAL
	{
		/// <summary>
		/// A file whose &lt;Schema&gt; value is below this number is converted on load, but
		/// conversion steps exist only for schemas 14 and 15.
		/// </summary>
		public static readonly int CurrentProjectSchema		= 16;
		public static readonly int CurrentFlowchartSchema	= 2;

		/// <summary>
		/// Set by the constructor and repointed to the .lantalor file by UpgradeFrom8x; every load
		/// and save without a path uses it.
		/// </summary>
		private string _projectPath;

		public LantalorDataSet LantalorDS
		{
			get;
			private set;
		}

		public LantalorXref LantalorXref
		{
			get;
			private set;
		}

		/// <summary>
		/// Holds one line of System Dataitems.csv, split into the fields that UpdateSystemItems
		/// compares with each data item row.
		/// </summary>
		struct diInfo
		{
			public readonly string	oid;
			public readonly string	tagName;
			public readonly string description;
			public readonly bool	readOnly;

			/// <summary>
			/// Each line needs at least seven comma fields. Field 0 is the OID, field 3 the tag
			/// name, and field 6 the read-only flag, which is true for any casing of "true". The
			/// description is the text after the first double quote, with its last character
			/// dropped. Example: A,b,c,Tag,d,e,TRUE,"Level" gives oid A, tagName Tag, readOnly true
			/// and description Level.
			/// </summary>
			public diInfo( string csInfo )
			{
				description = csInfo.Substring( csInfo.IndexOf( '"' ) + 1 );
				description = description.Substring( 0, description.Length - 1 );
				string[] cs = csInfo.Split( new char[] { ',' } );
				oid = cs[ 0 ];
				tagName = cs[ 3 ];
				readOnly = (cs[ 6 ].ToLower() == "true");
			}

			public override string ToString()
			{
				return $"{tagName},{readOnly},{description}";
			}
		}

		/// <summary>
		/// Set only by UpgradeFrom8x, and checked by UpdateSystemItems.
		/// </summary>
		private bool _upGradedProject = false;

		public DAL(string projectPath)
		{
			_projectPath = projectPath;
		}

		public LantalorDataSet Load()
		{
			LoadXML( _projectPath );
			return LantalorDS;
		}

		/// <summary>
		/// The order matters: the schema number is read from raw text, and the pre-load step
		/// rewrites the file so that ReadXml sees the current layout. Row fixes wait until the
		/// dataset exists.
		/// </summary>
		private LantalorDataSet LoadXML( string path )
		{
			if (!File.Exists( path ))
				throw new FileNotFoundException();

			// A file with no <Schema> line gives 0. That makes dataUpdated true, but no conversion
			// case matches 0, so nothing is converted.
			int fileSchema = GetSchema( path );
			bool dataUpdated = fileSchema < CurrentProjectSchema;
			if (dataUpdated)
				PreLoadSchemaUpdate( path, fileSchema );
			try
			{
				// Each load builds a new dataset, so rows from an earlier load are not kept.
				LantalorDS = new LantalorDataSet();

				FileStream fileStream = new FileStream( path, FileMode.Open );
				XmlTextReader xmlReader = new XmlTextReader( fileStream );
				LantalorDS.ReadXml( xmlReader, XmlReadMode.ReadSchema );
				xmlReader.Close();

				// Load the xref'd project
				LantalorXref = new LantalorXref();
				// Replace acts on every ".lantalor" in the path, not just the extension; a missing
				// xref file leaves an empty cross-reference set.
				string xref = path.Replace( ".lantalor", ".xref" );
				if (File.Exists( xref ))
				{
					fileStream = new FileStream( xref, FileMode.Open );
					xmlReader = new XmlTextReader( fileStream );
					LantalorXref.ReadXml( xmlReader, XmlReadMode.ReadSchema );
					xmlReader.Close();
				}
			}
			catch (Exception)
			{
				// Any read failure is passed on to the caller, and the post-load
				// conversion and system item refresh are skipped.
				throw;
			}

			if (dataUpdated)
				PostLoadUpdateSchema( fileSchema );

			// This runs on every successful load, not only after a schema conversion.
			UpdateSystemItems();
			return LantalorDS;
		}

		private void UpdateSystemItems()
		{
			// The support folder beside the executable's folder, as App finds it.
			string di = Path.Combine( App.SupportDir, "System Dataitems.csv" );
			// A missing CSV file throws. Every line, including any header, must parse as a diInfo,
			// and a repeated OID makes Dictionary.Add throw.
			string[] ar = File.ReadAllLines( di );
			Dictionary<string, diInfo> empty = new Dictionary<string, diInfo>();
			foreach (string csInfo in ar)
			{
				diInfo inf = new diInfo( csInfo );
				empty.Add( inf.oid, inf );
			}

			bool upd = false;
			// Only rows whose OID appears in the CSV are changed; CSV entries with no matching row
			// are ignored.
			foreach (LantalorDataSet.DV_DataItemRow row in LantalorDS.DV_DataItem)
			{
				if (!empty.ContainsKey( row.OID ))
					continue;
				diInfo inf = empty[ row.OID ];
				if (row.Tagname != inf.tagName
					|| (row.ReadOnly != inf.readOnly)
					|| row.Description != inf.description)
				{
					upd = true;
					row.Tagname = inf.tagName;
					row.ReadOnly = inf.readOnly;
					row.Description = inf.description;
				}
			}
			if (!upd)
				return;
			// During an 8.x upgrade no message is shown.
			if (!_upGradedProject)
			{
				DialogResult result = MessageBox.Show( "The DALSALIA System items have been updated.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
				if (result == DialogResult.Yes)
					Save();
			}
		}

		/// <summary>
		/// Finds the first line that trims to exactly "&lt;Schema&gt;" and parses the text between
		/// the first '&gt;' and the next '&lt;' on the following line. For example, "
		/// &lt;V&gt;15&lt;/V&gt;" yields 15. If no such line exists or the text does not parse, the
		/// result is 0.
		/// </summary>
		private int GetSchema( string projPath )
		{
			int fileSchema = 0;
			using (StreamReader sr = new StreamReader( projPath ))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					if (line.Trim() == "<Schema>")
					{
						line = sr.ReadLine();
						line = line.Substring( line.IndexOf( '>' ) + 1 );
						line = line.Substring( 0, line.IndexOf( '<' ) );
						int.TryParse( line, out fileSchema );
						break;
					}
				}
				sr.Close();
			}
			return fileSchema;
		}

		/// <summary>
		/// Schema 14 runs both steps in order, so its file is backed up twice, as .14 and then as
		/// .15. File.Move throws if either backup name already exists.
		/// </summary>
		private void PreLoadSchemaUpdate( string path, int fileSchema )
		{
			switch (fileSchema)
			{
				case 14:
					PreLoadUpdateFrom14( path );
					PreLoadUpdateFrom15( path );
					break;
				case 15:
					PreLoadUpdateFrom15( path );
					break;
			}
		}

		/// <summary>
		/// Renames the original file to path.14 and streams it line by line into a new file at the
		/// original path. Every line must contain '&lt;', or the indent Substring throws.
		/// </summary>
		private void PreLoadUpdateFrom14( string projPath )
		{
			string schema14 = projPath + ".14";
			File.Move( projPath, schema14 );
			using (StreamReader sr = new StreamReader( schema14 ))
			{
				using (StreamWriter sw = new StreamWriter( projPath ))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						var indent = line.Substring( 0, line.IndexOf( '<' ) );
						switch (line.Trim())
						{
							// Copies the tag line and its closing line. The value line between
							// them has every "14" replaced by the current schema number.
							case "<Schema>":
								sw.WriteLine( line );
								line = sr.ReadLine();
								Debug.Assert( line != null );
								line = line.Replace( "14", $"{CurrentProjectSchema}" );
								sw.WriteLine( line );
								line = sr.ReadLine();
								Debug.Assert( line != null );
								sw.WriteLine( line );
								continue;
							// Drops BuildFlags lines and turns the decimal Settings value into a
							// <Flags> line of 16 lowercase hex digits. For example, 255 becomes
							// 00000000000000ff, and unparsable text becomes 0. The new line takes
							// the indent of the <Project> line.
							case "<Project>":
								sw.WriteLine( line );
								do
								{
									line = sr.ReadLine();
									Debug.Assert( line != null );

									if (line.Contains( "BuildFlags" ))
										continue;
									if (line.Contains( "Settings" ))
									{
										string flags = line.Substring( line.IndexOf( '>' ) + 1 );
										flags = flags.Substring( 0, flags.IndexOf( '<' ) );
										ulong nFlags;
										_ = ulong.TryParse( flags, out nFlags );
										line = $"{indent}<Flags>{nFlags:x16}</Flags>";
									}
									sw.WriteLine( line );
								} while (line.Trim() != "</Project>");
								continue;
							// Drops <Type> lines and rewrites each <ItemOID> from the latest
							// <Date> and <Time> flags seen. Both flags true gives date-time, one
							// of them gives date or time alone, and neither leaves the line
							// unchanged.
							case "<DataLogItems>":
								sw.WriteLine( line );
								bool dfOption = false;
								bool tfOption = false;
								do
								{
									line = sr.ReadLine();
									Debug.Assert( line != null );
									if (line.Contains( "<Type>" ))
										continue;
									if (line.Contains( "<Date>" ))
									{
										dfOption = line.Contains( "true" );
									}
									else if (line.Contains( "<Time>" ))
									{
										tfOption = line.Contains( "true" );
									}
									else if (line.Contains( "<ItemOID>" ))
									{
										if (dfOption && tfOption)
										{
											COID oid = new COID( DataItemType.CurrentDateTime, DataItemType.CurrentDateTime, 0u );
											line = $"{indent}<ItemOID>{oid.RawValue:x16}</ItemOID>";
										}
										else if (dfOption)
										{
											COID oid = new COID( DataItemType.CurrentDate, DataItemType.CurrentDate, 0u );
											line = $"{indent}<ItemOID>{oid.RawValue:x16}</ItemOID>";
										}
										else if (tfOption)
										{
											COID oid = new COID( DataItemType.CurrentTime, DataItemType.CurrentTime, 0u );
											line = $"{indent}<ItemOID>{oid.RawValue:x16}</ItemOID>";
										}
									}
									sw.WriteLine( line );
								} while (line.Trim() != "</DataLogItems>");
								continue;
							// These three blocks are removed whole, from the opening tag through
							// the closing tag.
							case "<BuildMessages>":
								do
								{
									line = sr.ReadLine();
									Debug.Assert( line != null );
								} while (line.Trim() != "</BuildMessages>");
								continue;
							case "<CrossReference>":
								do
								{
									line = sr.ReadLine();
									Debug.Assert( line != null );
								} while (line.Trim() != "</CrossReference>");
								continue;
							case "<ProjectBuildOptions>":
								do
								{
									line = sr.ReadLine();
									Debug.Assert( line != null );
								} while (line.Trim() != "</ProjectBuildOptions>");
								continue;
							default:
								sw.WriteLine( line );
								break;
						}
					}
					sr.Close();
					sw.Close();
				}
			}
		}

		/// <summary>
		/// Same rename-and-copy scheme as the schema 14 step, but only the schema value line
		/// changes, with "15" replaced.
		/// </summary>
		private void PreLoadUpdateFrom15( string projPath )
		{
			string schema15 = projPath + ".15";
			File.Move( projPath, schema15 );
			using (StreamReader sr = new StreamReader( schema15 ))
			{
				using (StreamWriter sw = new StreamWriter( projPath ))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						var indent = line.Substring( 0, line.IndexOf( '<' ) );
						switch (line.Trim())
						{
							case "<Schema>":
								sw.WriteLine( line );
								line = sr.ReadLine();
								Debug.Assert( line != null );
								line = line.Replace( "15", $"{CurrentProjectSchema}" );
								sw.WriteLine( line );
								line = sr.ReadLine();
								Debug.Assert( line != null );
								sw.WriteLine( line );
								break;
							default:
								sw.WriteLine( line );
								break;
						}
					}
					sr.Close();
					sw.Close();
				}
			}
		}

		/// <summary>
		/// Schema 14 shares the schema 15 row fixes, because its pre-load step ran both text
		/// conversions.
		/// </summary>
		private void PostLoadUpdateSchema( int oldSchema )
		{
			switch (oldSchema)
			{
				case 14:
				case 15:
					PostLoadUpdateFrom15();
					break;
			}
		}

		/// <summary>
		/// Both OIDs must exist in the dataset; FindByOID returning null would make the assignments
		/// throw.
		/// </summary>
		private void PostLoadUpdateFrom15()
		{
			// Replace system data items
			LantalorDataSet.DV_DataItemRow rowDI;
			rowDI = LantalorDS.DV_DataItem.FindByOID( "0314140000000038" );
			rowDI.Tagname = "OPCStatus";
			rowDI.ReadOnly = true;
			rowDI.Description = "OPC Server Status (0 idle, >0 #clients, <0 error)";
			rowDI = LantalorDS.DV_DataItem.FindByOID( "0314140000000039" );
			rowDI.Tagname = "SerialNumber";
			rowDI.ReadOnly = true;
			rowDI.Description = "Serial Number";

			LantalorDS.AcceptChanges();
			// The converted project and its xref file are written back at once, overwriting the
			// files at _projectPath.
			Save();
		}

		/// <summary>
		/// Both files are created or overwritten as UTF-16 XML indented with one tab per level. The
		/// xref path comes from ChangeExtension, so p.lantalor gives p.xref. Failures surface as
		/// exceptions, so the return value is always true.
		/// </summary>
		private bool Save( string path )
		{
			string xmlProj = path;
			FileStream fileStream = new FileStream( xmlProj, FileMode.Create );
			System.Xml.XmlTextWriter xmlWriter = new XmlTextWriter( fileStream, System.Text.Encoding.Unicode );
			xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.Indentation = 1;
			xmlWriter.IndentChar = '\t';
			LantalorDS.WriteXml( xmlWriter );
			xmlWriter.Close();

			// Save the xref'd project
			string xref = Path.ChangeExtension( path, ".xref" );
			fileStream = new FileStream( xref, FileMode.Create );
			xmlWriter = new XmlTextWriter( fileStream, System.Text.Encoding.Unicode );
			xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.Indentation = 1;
			xmlWriter.IndentChar = '\t';
			LantalorXref.WriteXml( xmlWriter );
			xmlWriter.Close();

			return true;
		}

		public bool Save()
		{
			return Save( _projectPath );
		}

		/// <summary>
		/// Loads the .lantalor file of the same name in the same folder, then hands the 8.x project
		/// path and that file to the upgrader.
		/// </summary>
		public bool UpgradeFrom8x( string newProjPath )
		{
			// Set before loading so that the system item refresh inside LoadXML shows no message.
			_upGradedProject = true;

			string projPath = _projectPath;
			string directory = Path.GetDirectoryName( projPath );
			string name = Path.GetFileNameWithoutExtension( projPath );
			// From here on the object's path points at the .lantalor file, so later Save calls
			// write there.
			_projectPath = Path.Combine( directory, $"{name}.lantalor" );

			try
			{
				// The .lantalor file must already exist, or LoadXML throws FileNotFoundException.
				LoadXML( _projectPath );
			}
			catch (Exception e)
			{
				throw e;
			}

			Lantalor8xUpgrader upgrader = new Lantalor8xUpgrader( LantalorDS );
			// The upgrader gets the loaded dataset, the original path and the .lantalor path.
			bool retVal = upgrader.Upgrade8XProject( projPath, _projectPath );
			return retVal;
		}
	}
}
