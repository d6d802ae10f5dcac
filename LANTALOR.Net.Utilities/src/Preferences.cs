using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace LANTALOR.Net.Utilities 
{
	/// <summary>
	/// Application preferences control
	/// </summary>
	public class Preferences
	{
		bool			_changesMade;
		string			_title;
		string			_sourceFile;
		string			_prefix;
		XmlDocument		_master;
		XPathNavigator	_navigator;	// used for data retrieval
		PreferencesManager	_controller;
		ErrorList		_errors;
		bool _hasError;

		/// <summary>
		/// Construct a default object
		/// </summary>
		/// <param name="controller">The preferences manager that controls loading and saving of preferences</param>
		/// <param name="title">The title of the control</param>
		public Preferences(PreferencesManager controller, string title) 
		{
			_title         = title;
			_sourceFile    = string.Empty;
			_prefix        = string.Empty;
			_changesMade   = false;
			_controller    = controller;
			_errors        = new ErrorList();
		}

		/// <summary>
		/// The file path of the preferences
		/// </summary>
		public string SourceFile 
		{
			get {
				return _sourceFile;
			}
		}

		/// <summary>
		/// Load the preferences from a file
		/// </summary>
		/// <param name="PreferencesDir">The standard preferences folder</param>
		/// <param name="PreferencesFile">The standard preferences file name</param>
		/// <param name="CreateNewFile">If true it copies the data from the application dir if the specified folder does not exist</param>
		public void Load(string PreferencesDir, string PreferencesFile, bool CreateNewFile) 
		{
			if (CreateNewFile) 
			{
				if (!Directory.Exists(PreferencesDir)) 
				{
					Directory.CreateDirectory(PreferencesDir);
				}
				// Unlike the path built below, this existence check joins the directory and file
				// name with no separator, so the directory argument must end with a backslash.
				if (!File.Exists(PreferencesDir + PreferencesFile)) 
				{
					string App = Application.ExecutablePath;
					// This keeps the executable's folder including its trailing backslash, so the
					// default file is copied from beside the executable.
					App = App.Substring(0, App.LastIndexOf("\\") + 1);
					File.Copy(App + PreferencesFile, PreferencesDir + PreferencesFile);
				}
			}
			// A backslash is inserted here, so a directory that already ends in one gives a
			// doubled separator. Windows tolerates that when the file is opened.
			_sourceFile = PreferencesDir + @"\" + PreferencesFile;
			_master = new XmlDocument();
			// Setting the resolver to null stops external entities and DTDs from being fetched
			// while the document is parsed.
			_master.XmlResolver = null;
			_master.Load(_sourceFile);
			_navigator = _master.DocumentElement.CreateNavigator();
		}

		/// <summary>
		/// Load the preferences from a string
		/// </summary>
		/// <param name="Preferences">The actual preferences in string form</param>
		public void Load(string Preferences)
		{
			_sourceFile = string.Empty;
			_master = new XmlDocument();
			_master.XmlResolver = null;
			_master.LoadXml(Preferences);
			_navigator = _master.DocumentElement.CreateNavigator();
		}

		/// <summary>
		/// Update the existing value of a node targeted by the specified path
		/// </summary>
		/// <param name="Path">The absolute path target</param>
		/// <param name="Value">The new value of the node</param>
		public void UpdateDataElement(string Path, string Value) 
		{
			string XPath = QualifiedPath(Path);
			XmlNode N = _master.SelectSingleNode(XPath);
			if (N == null)
				throw new Exception("Preferences:UpdateDataElement: Path " + Path + " does not exist in document " +_sourceFile);
			N.InnerText = Value;
			_changesMade = true;
		}

		/// <summary>
		/// Update the existing value of a color node
		/// </summary>
		/// <param name="Path">The absolute path target</param>
		/// <param name="Value">A color</param>
		public void UpdateColorElement(string Path, System.Drawing.Color Value) 
		{
			string XPath = QualifiedPath(Path);
			XmlNode N = _master.SelectSingleNode(XPath);
			if (N == null)
				throw new Exception("Preferences:UpdateFontElement: Path " + Path + " does not exist in document " +_sourceFile);
			XmlAttributeCollection Attr = N.Attributes;
			XmlAttribute A;
			A = _master.CreateAttribute("A");
			A.Value = Convert.ToString(Value.A);
			Attr.SetNamedItem(A);
			A = _master.CreateAttribute("R");
			A.Value = Convert.ToString(Value.R);
			Attr.SetNamedItem(A);
			A = _master.CreateAttribute("G");
			A.Value = Convert.ToString(Value.G);
			Attr.SetNamedItem(A);
			A = _master.CreateAttribute("B");
			A.Value = Convert.ToString(Value.B);
			Attr.SetNamedItem(A);
			_changesMade = true;
		}

		/// <summary>
		/// Update the existing value of a font node
		/// </summary>
		/// <param name="Path">The absolute path target</param>
		/// <param name="Value">A font value</param>
		public void UpdateFontElement(string Path, Font Value) 
		{
			string XPath = QualifiedPath(Path);
			XmlNode N = _master.SelectSingleNode(XPath);
			if (N == null)
				throw new Exception("Preferences:UpdateFontElement: Path " + Path + " does not exist in document " +_sourceFile);
			XmlAttributeCollection Attr = N.Attributes;
			XmlAttribute A;
			A = _master.CreateAttribute("Family");
			A.Value = Value.FontFamily.Name;
			Attr.SetNamedItem(A);
			A = _master.CreateAttribute("Size");
			// The size is written with invariant formatting, matching the invariant parse in Font,
			// so a comma decimal separator in the current culture cannot break reloading.
			A.Value = Convert.ToString(Value.Size, System.Globalization.NumberFormatInfo.InvariantInfo);
			Attr.SetNamedItem(A);
			A = _master.CreateAttribute("Style");
			// Only one style name is stored, and the later checks override the earlier ones. For
			// example, a font that is both bold and italic is saved as Italic, and underline
			// outranks both.
			A.Value = UIResources.Preferences_Regular;
			if (Value.Bold)
				A.Value = UIResources.Preferences_Bold;
			if (Value.Italic)
				A.Value = UIResources.Preferences_Italic;
			if (Value.Underline)
				A.Value = UIResources.Preferences_Underline;
			Attr.SetNamedItem(A);
			_changesMade = true;
		}

		/// <summary>
		/// Save the preferences to the source file (Note that you should use SaveAs to save preferences to a file other than the source)
		/// </summary>
		public void Save() 
		{
			// Nothing is written unless an update or AddNode has set the flag, or a caller has set
			// ChangesMade.
			if (!_changesMade)
				return;
			// Preferences loaded from a string have an empty source file and can only be written
			// through SaveAs.
			if (_sourceFile == string.Empty)
				throw new Exception("Preferences:Save You are attempting to save non file based preferences to a file");
			try 
			{
				_master.Save(_sourceFile);
			}
			catch (Exception caught) 
			{
				// The failure message is shown only once per instance. Later failures are
				// swallowed silently, and ChangesMade stays true.
				if (!_hasError)
					MessageBox.Show(App.RichTextFormat(string.Format(UIResources.Preferences_Error_UnableToSave, _title, caught.Message)));	
				_hasError = true;
			}		
		}

		/// <summary>
		/// Save the preferences under a different name
		/// </summary>
		/// <param name="FileName">Name of the file under to save these preferences</param>
		public void SaveAs(string FileName) 
		{
			try 
			{
				_master.Save(FileName);
			}
			catch (Exception caught) 
			{
				if (!_hasError)
					MessageBox.Show(App.RichTextFormat(string.Format(UIResources.Preferences_Error_UnableToSave, _title, caught.Message)));	
				_hasError = true;
			}		
		}

		/// <summary>
		/// Externally called to indicate that preferences on this control have changed and must be saved
		/// </summary>
		public bool ChangesMade 
		{
			get {
				return _changesMade;
			}
			set {
				_changesMade = value;
			}
		}

		/// <summary>
		/// Set the prefix for path values used in preferences dot joined string
		/// </summary>
		public string Prefix 
		{
			get {
				// The stored prefix is converted back to dotted form, so "/Nano/UI" reads as
				// ".Nano.UI", with the leading separator kept as a dot.
				return _prefix.Replace("/", ".");
			}
			set {
				_prefix = PathF(value);
			}
		}

		/// <summary>
		/// Retrieve a single root level value from the document
		/// </summary>
		/// <param name="Path">The absolute path target</param>
		/// <returns></returns>
		public string Item(string Path) 
		{
			string XPath = QualifiedPath(Path);
			XmlNode N = _master.SelectSingleNode(XPath);
			if (N == null)
				throw new Exception("Preferences:Item: Path " +QualifiedPath(Path)+ " does not exist in document " + _sourceFile);
			return N.InnerText;
		}

		/// <summary>
		/// Returns the preferences file content
		/// </summary>
		/// <param name="preferencesFilePath">Full preferences file path</param>
		/// <returns></returns>
		public static string Content(string preferencesFilePath)
		{
			string PreferencesContent = string.Empty;
			using (System.IO.StreamReader streamReader = new System.IO.StreamReader(preferencesFilePath))
			{
				PreferencesContent = streamReader.ReadToEnd();
				streamReader.Close();
			}
			return PreferencesContent;
		}

		/// <summary>
		/// Returns the preferences file content
		/// </summary>
		/// <param name="PreferencesDir">Preferences directory</param>
		/// <param name="PreferencesFile">Preferences file name (preferences.xml)</param>
		/// <returns></returns>
		public string PreferencesContent(string PreferencesDir, string PreferencesFile)
		{
			string PreferencesContent = string.Empty;
			// The directory and file name are joined with no separator, so the directory must end
			// with a backslash.
			using (System.IO.StreamReader streamReader = new System.IO.StreamReader(PreferencesDir + PreferencesFile))
			{
				PreferencesContent = streamReader.ReadToEnd();
				streamReader.Close();
			}
			return PreferencesContent;
		}

		/// <summary>
		/// The raw contents of the preferences, works the same as what you gave Load()
		/// </summary>
		public string PreferencesContent() 
		{
			return _master.OuterXml;
		}

		/// <summary>
		/// Overall errors encountered on this control
		/// </summary>
		public ErrorList Errors 
		{
			get { 
				return _errors; 
			}
			set { 
				_errors = value; 
			}
		}

		/// <summary>
		/// Retrieves a node and returns it as a Color
		/// </summary>
		/// <param name="Path">The absolute path target</param>
		/// <returns></returns>
		public Color Color(string Path) 
		{
			string XPath = QualifiedPath(Path);
			XPathNodeIterator	NodeIter;	// contains the current data node
			NodeIter = _navigator.Select(XPath);
			// The result of MoveNext is ignored. If the path selects nothing, Current stays on the
			// context node and the attributes are read from there.
			NodeIter.MoveNext();
			int A = 0;
			int R;
			int G;
			int B = 255;
			// If any of the four channel attributes is missing or empty, the colour is recorded as
			// an error and Red is returned instead of throwing. The initial values of A and B are
			// never used on that path.
			if (NodeIter.Current.GetAttribute("A", string.Empty) == string.Empty  ||
				NodeIter.Current.GetAttribute("R", string.Empty) == string.Empty ||
				NodeIter.Current.GetAttribute("G", string.Empty) == string.Empty ||
				NodeIter.Current.GetAttribute("B", string.Empty) == string.Empty ) 
			{
				_errors.Add(string.Format(UIResources.Preferences_Error_Color, XPath, _sourceFile));
				return System.Drawing.Color.Red;
			}
			// Each channel must parse as an integer in the range 0 to 255. Otherwise Convert or
			// FromArgb throws to the caller, and nothing is added to Errors.
			A =  Convert.ToInt32(NodeIter.Current.GetAttribute("A", string.Empty));
			R =  Convert.ToInt32(NodeIter.Current.GetAttribute("R", string.Empty));
			G =  Convert.ToInt32(NodeIter.Current.GetAttribute("G", string.Empty));
			B =  Convert.ToInt32(NodeIter.Current.GetAttribute("B", string.Empty));
			return System.Drawing.Color.FromArgb(A, R, G, B);
		}

		/// <summary>
		/// Retrieves a node and returns it as a Font
		/// </summary>
		/// <param name="Path">The absolute path target</param>
		/// <returns></returns>
		public Font Font(string Path) 
		{
			string XPath = QualifiedPath(Path);
			XPathNodeIterator	NodeIter;	// contains the current data node
			NodeIter = _navigator.Select(XPath);
			NodeIter.MoveNext();
			string FontFamily = NodeIter.Current.GetAttribute("Family", string.Empty);
			// BinarySearch requires the controller's font list to be sorted with the default
			// comparer. An unknown family is recorded as an error and replaced with Arial.
			if (_controller.Fonts.BinarySearch(FontFamily) < 0) 
			{
				_errors.Add(string.Format(UIResources.Preferences_Error_Font, FontFamily, XPath, _sourceFile));
				FontFamily = "Arial";
			}
			float	Size = 0;
			string	Style = UIResources.Preferences_Regular;
			// Strikeout is used as the "unmatched" marker. Only the four style names handled below
			// can replace it, so any other stored style is reported and falls back to Regular.
			FontStyle FStyle = FontStyle.Strikeout;
			if (NodeIter.Current.GetAttribute("Size", string.Empty) == string.Empty ||
				NodeIter.Current.GetAttribute("Style", string.Empty) == string.Empty) 
			{
				// When Size or Style is missing, Size stays 0 and the Font constructor below
				// fails. That failure is caught and the font becomes Arial 10 Regular.
				_errors.Add(string.Format(UIResources.Preferences_Error_Font, FontFamily, XPath, _sourceFile));
			} 
			else 
			{
				Size = Convert.ToSingle(NodeIter.Current.GetAttribute("Size", string.Empty), System.Globalization.NumberFormatInfo.InvariantInfo);
				Style = NodeIter.Current.GetAttribute("Style", string.Empty);
			}
			if (Style == UIResources.Preferences_Bold) 
				FStyle = FontStyle.Bold;
			if (Style == UIResources.Preferences_Italic)
				FStyle = FontStyle.Italic;
			if (Style == UIResources.Preferences_Regular) 
				FStyle = FontStyle.Regular;
			if (Style == UIResources.Preferences_Underline)
				FStyle = FontStyle.Underline;
			if (FStyle.Equals(FontStyle.Strikeout)) 
			{
				_errors.Add(string.Format(UIResources.Preferences_Error_FontStyle, Style, XPath, _sourceFile));
				FStyle = FontStyle.Regular;
			}
			Font F;
			try 
			{
				F = new Font(FontFamily, Size, FStyle);
			}
			catch(Exception excep) 
			{
				// The font constructor rejects sizes of zero or below and families it cannot
				// create. Every such failure is recorded as an error rather than thrown.
				_errors.Add(string.Format(UIResources.Preferences_Error_FontException, FontFamily + " " + Size.ToString() + " " + Style, XPath, _sourceFile, excep.Message));
				F = new Font("Arial", (float) 10, FontStyle.Regular);
			}
			return F;
		}

		private string QualifiedPath(string Target) 
		{
			// A set prefix is already in XPath form, since the Prefix setter stores it through
			// PathF. Concatenation then gives for example "/Nano/UI" + "/Width" =
			// "/Nano/UI/Width".
			if (!_prefix.Length.Equals(0)) 
			{                    
				StringBuilder Path = new StringBuilder();
				Path.Append(_prefix);
				Path.Append(PathF(Target));
				return Path.ToString();
			} 
			else 
			{
				return PathF(Target);
			}
		}

		private string PathF(string Target) 
		{
			// Dots become XPath steps and spaces become underscores, because XML element names
			// cannot contain spaces. For example, "UI.Main Window.Width" becomes
			// "/UI/Main_Window/Width".
			Target = Target.Replace(".", "/");
			Target = Target.Replace(" ", "_");
			return "/" + Target;
		}

		/// <summary>
		/// Retrieves a root level value from the document where a default value is provided for the preferences file
		/// and the node may not exist
		/// </summary>
		/// <param name="path">The absolute path target</param>
		/// <param name="defaultValue">The default value</param>
		/// <returns>The inner text of the xml node</returns>
		public string ItemEx(string path, string defaultValue) 
		{
			string xpath = QualifiedPath(path);
			XmlNode node = _master.SelectSingleNode(xpath);
			if (node == null)
			{
				// The default is written into the document and also returned. AddNode marks the
				// preferences as changed, so the next Save persists it.
				AddNode(xpath, defaultValue);
				return defaultValue;
			}
			else
				return node.InnerText;
		}

		/// <summary>
		/// Update the existing value of a node targeted by the specified path. If the node path does not exist it will be created and the value assigned.
		/// </summary>
		/// <param name="path">The absolute path target</param>
		/// <param name="value">The new value of the node</param>
		public void UpdateDataElementEx(string path, string value) 
		{
			string xpath = QualifiedPath(path);
			XmlNode node = _master.SelectSingleNode(xpath);
			if (node == null)
			{
				AddNode(xpath, string.Empty);
				// AddNode has just created every missing level, so this selection is expected to
				// find the new leaf before its text is set.
				node = _master.SelectSingleNode(xpath);
			}
			node.InnerText = value;
			_changesMade = true;
		}

		/// <summary>
		/// Adds a full or partial path formatted like [/Nano/UI/...] to the XmlDocument.
		/// </summary>
		/// <param name="path">A path string</param>
		/// <param name="defaultValue">Default value to be assigned to the xml node</param>
		private void AddNode(string path, string defaultValue)
		{
			// Split path by '/'. start index is 0 and empty start element is removed. e.g. { Nano, UI, ... }
			string[] pathComponents = path.Split(new string[] {"/"}, StringSplitOptions.RemoveEmptyEntries);
			StringBuilder subpath = new StringBuilder();
			subpath.Append("/");
			subpath.Append(pathComponents[0]); // this should always be "Nano"
			XmlNode node = _master.SelectSingleNode(subpath.ToString());
			for (int i=1; i<pathComponents.Length; i++)
			{
				// Only the first path component is looked up and never created, so a path whose
				// root element is absent cannot be added.
				if (node == null) // shouldn't happen!
					throw new Exception("There should be at least the /Nano node in the preferences XML string.");
				subpath.Append("/");
				subpath.Append(pathComponents[i]);
				// Only missing levels are created. Existing ancestors are reused, so calling this
				// again with the same path adds nothing.
				if (_master.SelectSingleNode(subpath.ToString()) == null)
				{
					// The element is created in the namespace "" with the prefix "element". It is
					// prepended, so new entries come before any existing siblings.
					XmlElement element = _master.CreateElement("element", pathComponents[i], "");
					if (i == (pathComponents.Length-1))
						element.InnerText = defaultValue; // assign the default value to the last node in the xml path
					node.PrependChild(element); // insert new node at the beginning to facilitate reading
				}
				// The selection is repeated so that the next level is attached to the node that
				// now exists, whether it was found or just created.
				node = _master.SelectSingleNode(subpath.ToString());
			}
			_changesMade = true;
		}
	}
}
