/*
 * Reads typed tables stored as spreadsheet XML (Workbook, Worksheet, Table, Row, Cell) into
 * property containers, and writes a property pool back out in the same layout. Only the first
 * table of the first worksheet is read. Its row 0 holds column names, row 1 type tags, row 2
 * comments, and each later row is data whose first cell is a numeric ID. Load parses a file from
 * Resources or StreamingAssets into an FAccess_Data keyed by those IDs and caches it by
 * lower-cased file name; GetAccessData and GetAccessPropValue read that cache and load on a miss.
 * LoadToDataPool and SaveDataPoolToString convert a single EFProperty to and from the same sheet
 * layout, and the two serializer helpers round-trip any type through UTF-8 text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using UnityEngine;
using System.Text;
using System.Globalization;
//------------- Begin Access File Loader  --------------------
public class FAccess_Loader
{
	/// <summary>
	/// Parsed tables keyed by the lower-cased name passed to Load; once a name is here, Load
	/// answers from it and never rereads the file.
	/// </summary>
	StringHashMap<FAccess_Data, long> m_LoadedAcess = new StringHashMap<FAccess_Data, long> ();
	public FAccess_Loader()
	{
	}

	/// <summary>
	/// Shared instance created on demand by Handle; the constructor stays public, so other
	/// instances with their own separate caches can still be made.
	/// </summary>
	private static FAccess_Loader g_Handler = null;
	/// <summary>
	/// Overload that discards the loaded table; callers reach it afterwards through the cache, as
	/// GetAccessData does after a miss.
	/// </summary>
	public bool	Load(string filename)
	{
		FAccess_Data temp = null;
		return Load(filename, ref temp);
	}    
	public bool Load(string filename, ref FAccess_Data loadedAccessData)
	{
		return Load(filename, false, ref loadedAccessData);
	}
	
	/// <summary>
	/// The asset must exist: when Resources.Load finds nothing, t_asset is null and the ToString
	/// call throws.
	/// </summary>
	public string	LoadConfigString(string filename)
	{
		// Lower-casing here and in Load makes names case-insensitive, so "Items" and "items" hit
		// the same asset path and cache entry.
		filename = filename.ToLower ();
		UnityEngine.Object t_asset = Resources.Load(filename);
		return t_asset.ToString();
	}

	/// <summary>
	/// Returns false only when a Resources asset is missing. It returns true on a cache hit, after
	/// a successful parse, and also when the sheet has no table or three rows or fewer, in which
	/// case nothing is cached. Malformed XML or a root that is not a Workbook throws out of this
	/// method.
	/// </summary>
	public bool Load(string filename, bool useStreamAssets, ref FAccess_Data loadedAccessData)
	{
		filename = filename.ToLower ();
		// A name that was parsed before is served from the cache and the file is not read again.
		if (m_LoadedAcess.TryGetValue (filename, ref loadedAccessData)) {
			return true;
		}
		
		string xmlStr = String.Empty;
		// Resources branch: the name is a path under a Resources folder, given without extension,
		// as Resources.Load expects.
		if (useStreamAssets == false) {
			UnityEngine.Object t_asset = Resources.Load (filename);
			if (t_asset == null) {
				return false;
			}
			xmlStr = t_asset.ToString ();
		} else {
			// StreamingAssets branch: the lower-cased name is appended as-is under the ldb
			// subfolder, so here it must carry the file's extension.
			string t_fpath = "file://" + Application.streamingAssetsPath + "/ldb/" + filename;
			WWW www = new WWW (t_fpath);
			// Waits on the calling thread until the request completes, so the method stays
			// synchronous and the text is read only once isDone is set.
			while (!www.isDone) {
			}
			if (www != null && www.isDone) {
				xmlStr = www.text;
			}
		}
		
		XmlDocument xmlDoc = new XmlDocument (); //actData stored in Xml format
		// With a null resolver, external DTDs and entities are not fetched while the text is
		// parsed.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (xmlStr);
		XmlNode root = xmlDoc.DocumentElement;
		XmlNode cur_node = root.FirstChild;
		
		// The file's elements live in the spreadsheet namespace, so every XPath step below must
		// carry the wbk prefix; unprefixed names would match nothing.
		XmlNamespaceManager t_nameSpaceManager = new XmlNamespaceManager (xmlDoc.NameTable);						
		t_nameSpaceManager.AddNamespace ("wbk", "urn:schemas-microsoft-com:office:spreadsheet");
		t_nameSpaceManager.AddNamespace ("o", "urn:schemas-microsoft-com:office:office");
		t_nameSpaceManager.AddNamespace ("x", "urn:schemas-microsoft-com:office:excel");
		t_nameSpaceManager.AddNamespace ("ss", "urn:schemas-microsoft-com:office:spreadsheet");
		
		XmlNode t_root = xmlDoc.DocumentElement;
		// Absolute path: the document element itself must be a Workbook in that namespace,
		// otherwise t_workbook is null and the next line throws.
		XmlNode t_workbook = t_root.SelectSingleNode (@"/wbk:Workbook", t_nameSpaceManager);    
		XmlNodeList t_workSheets = t_workbook.SelectNodes ("wbk:Worksheet", t_nameSpaceManager);
		XmlNodeList t_tablexnl = null;
		// Only the first worksheet and its first table are read; any further sheets or tables are
		// ignored.
		if (t_workSheets.Count > 0) {
			t_tablexnl = t_workSheets [0].SelectNodes ("wbk:Table", t_nameSpaceManager);
			if (t_tablexnl.Count > 0) {
				XmlNodeList rowsxnl = t_tablexnl [0].SelectNodes ("wbk:Row", t_nameSpaceManager);
				// Needs at least four rows, the three header rows plus one data row; with three or
				// fewer the method falls through to return true without caching.
				if (rowsxnl.Count > 3) {
					List<string> t_names = new List<string> ();
					List<string> t_types = new List<string> ();
					List<string> t_temp_strs = new List<string> ();
					List<string> t_comments = new List<string> ();
					
					XmlNodeList colsxnl = null;
					// Columns are matched by position among Cell elements, so names, types and
					// values line up only when every row lists its cells in the same order.
					colsxnl = rowsxnl [0].SelectNodes ("wbk:Cell", t_nameSpaceManager);
					foreach (XmlNode node in colsxnl) {
						t_names.Add (node.InnerText);
					}
					
					// The count of type tags sets how many columns the loop below reads from each
					// data row.
					colsxnl = rowsxnl [1].SelectNodes ("wbk:Cell", t_nameSpaceManager);
					foreach (XmlNode node in colsxnl) {
						t_types.Add (node.InnerText);
					}
					
					colsxnl = rowsxnl [2].SelectNodes ("wbk:Cell", t_nameSpaceManager);
					foreach (XmlNode node in colsxnl) {
						t_comments.Add (node.InnerText);
					}
					
					// One FAccess_Data collects the whole table; each data row becomes a property
					// set stored under that row's ID.
					FAccess_Data t_data = new FAccess_Data ();
					
					bool t_brk_flag = false;
					// Data starts at index 3, just after the three header rows.
					for (int t_i = 3; t_i < rowsxnl.Count; ++t_i) {
						t_brk_flag = false;
						colsxnl = rowsxnl [t_i].SelectNodes ("wbk:Cell", t_nameSpaceManager);
						t_temp_strs.Clear ();
						// A row with any empty cell is skipped entirely, e.g. cells 12, "", 5 drop
						// the row instead of storing a blank. A row with fewer cells than type
						// tags is still read, and the missing columns fail and are skipped one by
						// one.
						foreach (XmlNode node in colsxnl) {
							t_temp_strs.Add (node.InnerText);
							if (node.InnerText.Length == 0) {
								t_brk_flag = true;
								break;
							}
						}
						
						if (t_brk_flag) {
							continue;
						}
						
						// The first cell must parse as an Int32 ID; if it does not, the outer
						// catch drops the whole row. Column 0 is also handled again by the column
						// loop, which starts at index 0.
						int t_uid = -1;
						
						try {
							t_uid = Convert.ToInt32 (t_temp_strs [0]);
							// Registers the ID, then fetches the property set that this row's
							// columns fill.
							t_data.AddProperty (t_uid); 
							EFProperty t_p = null;
							t_data.GetProperty (t_uid, ref t_p);
							// Each column is converted according to its type tag, and a tag with
							// no branch is skipped. A conversion error is caught per column, so
							// the rest of the row still loads.
							for (int t_index = 0; t_index < t_types.Count; ++t_index) {
								string type = t_types [t_index];
								try {
									// Convert.ToInt32 parses with the current culture and rejects
									// fractions, so "3.5" throws and only this column is skipped.
									if (type == "int") {
										int res = Convert.ToInt32 (t_temp_strs [t_index]);
										t_p.SetValue<int> (t_names [t_index], res);
									} else if (type == "long") {
										Int64 res = Convert.ToInt64 (t_temp_strs [t_index]);
										t_p.SetValue<Int64> (t_names [t_index], res);
									} else if (type == "long2") {
										// long2 and float2 wrap the parsed value in F_ATT_TYPE_T
										// with 0 as the second argument and store it under the
										// column name.
										Int64 res = Convert.ToInt64 (t_temp_strs [t_index]);
										F_BASE_OBJ t = new F_ATT_TYPE_T<Int64> (res, 0);
										t_p.SetValue<F_ATT_TYPE_T<Int64>> (t_names [t_index], t);
									} else if (type == "string") {
										string res = t_temp_strs [t_index];
										t_p.SetValue (t_names [t_index], res);
									} else if (type == "float") {
										// Floats parse with the invariant culture, so "1.5" reads
										// as 1.5 on any device locale; "1,5" has its comma taken
										// as a thousands separator and reads as 15.
										float res = (float)Convert.ToDouble (t_temp_strs [t_index], CultureInfo.InvariantCulture);
										t_p.SetValue<float> (t_names [t_index], res);
									} else if (type == "float2") {
										float res = (float)Convert.ToDouble (t_temp_strs [t_index], CultureInfo.InvariantCulture);
										F_BASE_OBJ t = new F_ATT_TYPE_T<float> (res, 0);
										t_p.SetValue<F_ATT_TYPE_T<float>> (t_names [t_index], t);
									} else if (type == "strvec") {
										// List cells lose newlines, carriage returns and spaces,
										// then split on ';', and empty pieces and the literal
										// "none" are left out. For example, "a; b;;none" becomes
										// [a, b] and "none;" becomes an empty list.
										string t_str = t_temp_strs [t_index];
										t_str = t_str.Replace ("\n", string.Empty);
										t_str = t_str.Replace ("\r", string.Empty);
										t_str = t_str.Replace (" ", string.Empty);
										string[] t_strs = t_str.Split (';');
										List<string> t_ftemp = new List<string> ();
										foreach (string ts in t_strs) {
											if (ts.Length > 0 && ts != "none") {
												t_ftemp.Add (ts);
											}
										}
										
										t_p.SetValue (t_names [t_index], t_ftemp);
									} else if (type == "intvec") {
										// Same cleanup as strvec, but one piece that is not an
										// integer throws before SetValue, so "1;x;3" stores
										// nothing under this column name.
										string t_str = t_temp_strs [t_index];
										t_str = t_str.Replace ("\n", string.Empty);
										t_str = t_str.Replace ("\r", string.Empty);
										t_str = t_str.Replace (" ", string.Empty);
										string[] t_strs = t_str.Split (';');
										List<int> t_ftemp = new List<int> ();
										foreach (string ts in t_strs) {
											if (ts.Length > 0 && ts != "none") {
												t_ftemp.Add (Convert.ToInt32 (ts));
											}
										}
										
										t_p.SetValue (t_names [t_index], t_ftemp);
									} else if (type == "longvec") {
										string t_str = t_temp_strs [t_index];
										t_str = t_str.Replace ("\n", string.Empty);
										t_str = t_str.Replace ("\r", string.Empty);
										t_str = t_str.Replace (" ", string.Empty);
										string[] t_strs = t_str.Split (';');
										List<Int64> t_ftemp = new List<Int64> ();
										foreach (string ts in t_strs) {
											if (ts.Length > 0 && ts != "none") {
												t_ftemp.Add (Convert.ToInt64 (ts));
											}
										}
										
										t_p.SetValue<Int64> (t_names [t_index], t_ftemp);
									} else if (type == "floatvec") {
										string t_str = t_temp_strs [t_index];
										t_str = t_str.Replace ("\n", string.Empty);
										t_str = t_str.Replace ("\r", string.Empty);
										t_str = t_str.Replace (" ", string.Empty);
										string[] t_strs = t_str.Split (';');
										List<float> t_ftemp = new List<float> ();
										foreach (string ts in t_strs) {
											if (ts.Length > 0 && ts != "none") {
												t_ftemp.Add ((float)Convert.ToDouble (ts, CultureInfo.InvariantCulture));
											}
										}
										
										t_p.SetValue (t_names [t_index], t_ftemp);
									}
								} catch (Exception) {
								}
							}
						} catch (Exception) {
						}
					}
					
					// Cached only after every row is processed, so later calls with this name get
					// this table even when some rows or columns were dropped.
					loadedAccessData = t_data;
					m_LoadedAcess.Add (filename, t_data);
				}
			}
		}
		
		
		return true;
	}
	
	/// <summary>
	/// Returns default(T) when the table cannot be found or loaded or has no entry for aid;
	/// otherwise the result comes straight from EFProperty.GetValue.
	/// </summary>
	public T GetAccessPropValue<T> (string access, Int32 aid, string prop)
	{
		T res = default(T);
		FAccess_Data t_access = null;
		if (GetAccessData (access, ref t_access)) {
			EFProperty t_p_data = null;
			if (t_access.GetProperty (aid, ref t_p_data)) {
				return t_p_data.GetValue<T> (prop);
			}
		}
		return res;
	}
	
	public bool Save(string filename, string path, string accessName)
	{
		return true;
	}
	
	/// <summary>
	/// Checks the cache, loads through Resources on a miss, and checks again. Returns false when
	/// the asset is missing or the sheet had too few rows to be cached.
	/// </summary>
	public bool GetAccessData(string name, ref FAccess_Data access)
	{
		name = name.ToLower ();
		if (m_LoadedAcess.TryGetValue (name, ref access)) {
			return true;
		}
		
		// Load's own result is ignored here, because Load can return true without caching; the
		// second lookup decides the answer.
		Load (name);
		
		if (m_LoadedAcess.TryGetValue (name, ref access)) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Creates the shared loader on the first call and returns that same instance afterwards.
	/// </summary>
	public static FAccess_Loader Handle()
	{
		if( g_Handler == null ) 
		{
			g_Handler = new FAccess_Loader() ;
		}
		return( g_Handler ) ;
	}
	public static void LoadDefaultScript()
	{
	}
	
	/// <summary>
	/// Reads the same sheet layout as Load, but writes every data row into the one pool passed in,
	/// with no cache and no skipping of rows with empty cells. Later rows set the same names again
	/// after earlier ones. Returns true whenever parsing gets this far; malformed XML or a missing
	/// Workbook throws.
	/// </summary>
	public static bool LoadToDataPool (string xmlStr, ref EFProperty pool)
	{
		
		
		XmlDocument xmlDoc = new XmlDocument (); //actData stored in Xml format
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (xmlStr);
		XmlNode root = xmlDoc.DocumentElement;
		XmlNode cur_node = root.FirstChild;
		
		XmlNamespaceManager t_nameSpaceManager = new XmlNamespaceManager (xmlDoc.NameTable);						
		t_nameSpaceManager.AddNamespace ("wbk", "urn:schemas-microsoft-com:office:spreadsheet");
		t_nameSpaceManager.AddNamespace ("o", "urn:schemas-microsoft-com:office:office");
		t_nameSpaceManager.AddNamespace ("x", "urn:schemas-microsoft-com:office:excel");
		t_nameSpaceManager.AddNamespace ("ss", "urn:schemas-microsoft-com:office:spreadsheet");
		
		XmlNode t_root = xmlDoc.DocumentElement;
		XmlNode t_workbook = t_root.SelectSingleNode (@"/wbk:Workbook", t_nameSpaceManager);    
		XmlNodeList t_workSheets = t_workbook.SelectNodes ("wbk:Worksheet", t_nameSpaceManager);
		XmlNodeList t_tablexnl = null;
		if (t_workSheets.Count > 0) {
			t_tablexnl = t_workSheets [0].SelectNodes ("wbk:Table", t_nameSpaceManager);
			if (t_tablexnl.Count > 0) {
				XmlNodeList rowsxnl = t_tablexnl [0].SelectNodes ("wbk:Row", t_nameSpaceManager);
				if (rowsxnl.Count > 3) {
					List<string> t_names = new List<string> ();
					List<string> t_types = new List<string> ();
					List<string> t_temp_strs = new List<string> ();
					List<string> t_comments = new List<string> ();
					
					XmlNodeList colsxnl = null;
					colsxnl = rowsxnl [0].SelectNodes ("wbk:Cell", t_nameSpaceManager);
					foreach (XmlNode node in colsxnl) {
						t_names.Add (node.InnerText);
					}
					
					colsxnl = rowsxnl [1].SelectNodes ("wbk:Cell", t_nameSpaceManager);
					foreach (XmlNode node in colsxnl) {
						t_types.Add (node.InnerText);
					}
					
					colsxnl = rowsxnl [2].SelectNodes ("wbk:Cell", t_nameSpaceManager);
					foreach (XmlNode node in colsxnl) {
						t_comments.Add (node.InnerText);
					}
					
					for (int t_i = 3; t_i < rowsxnl.Count; ++t_i) {
						colsxnl = rowsxnl [t_i].SelectNodes ("wbk:Cell", t_nameSpaceManager);
						t_temp_strs.Clear ();
						foreach (XmlNode node in colsxnl) {
							t_temp_strs.Add (node.InnerText);
						}
						
						int t_uid = -1;
						
						try {
							t_uid = Convert.ToInt32 (t_temp_strs [0]);
							// The first cell is also stored under the fixed name "ID", separate
							// from its own column entry.
							pool.SetValue <int> ("ID", t_uid);
							// Unlike Load, this loop handles string2 and has no intvec branch, so
							// intvec columns are left unset.
							for (int t_index = 0; t_index < t_types.Count; ++t_index) {
								string type = t_types [t_index];
								try {
									if (type == "int") {
										int res = Convert.ToInt32 (t_temp_strs [t_index]);
										pool.SetValue<int> (t_names [t_index], res);
									} else if (type == "long") {
										Int64 res = Convert.ToInt64 (t_temp_strs [t_index]);
										pool.SetValue<Int64> (t_names [t_index], res);
									} else if (type == "long2") {
										Int64 res = Convert.ToInt64 (t_temp_strs [t_index]);
										F_BASE_OBJ t = new F_ATT_TYPE_T<Int64> (res, 0);
										pool.SetValue<F_ATT_TYPE_T<Int64>> (t_names [t_index], t);
									} else if (type == "string") {
										string res = t_temp_strs [t_index];
										pool.SetValue (t_names [t_index], res);
									} else if (type == "float") {
										float res = (float)Convert.ToDouble (t_temp_strs [t_index], CultureInfo.InvariantCulture);
										pool.SetValue<float> (t_names [t_index], res);
									} else if (type == "float2") {
										float res = (float)Convert.ToDouble (t_temp_strs [t_index], CultureInfo.InvariantCulture);
										F_BASE_OBJ t = new F_ATT_TYPE_T<float> (res, 0);
										pool.SetValue<F_ATT_TYPE_T<float>> (t_names [t_index], t);
									} else if (type == "string2") {
										// string2 wraps the text in F_ATT_TYPE_STR with an empty
										// second argument, matching the string2 tag that
										// SaveDataPoolToString writes.
										F_BASE_OBJ t = new F_ATT_TYPE_STR (t_temp_strs [t_index], string.Empty);
										pool.SetValue<F_ATT_TYPE_STR> (t_names [t_index], t);
									} else if (type == "strvec") {
										// Lists here split on ';' and space without removing
										// newlines, so "a\nb;c" yields "a\nb" and "c". Dropping
										// empty pieces and "none" turns the saved "none;" back
										// into an empty list.
										string[] t_strs = t_temp_strs [t_index].Split (new char[]{';', ' '});
										List<string> t_ftemp = new List<string> ();
										foreach (string ts in t_strs) {
											if (ts.Length > 0 && ts != "none") {
												t_ftemp.Add (ts);
											}
										}
										pool.SetValue (t_names [t_index], t_ftemp);
									} else if (type == "longvec") {
										string[] t_strs = t_temp_strs [t_index].Split (new char[]{';', ' '});
										List<Int64> t_ftemp = new List<Int64> ();
										foreach (string ts in t_strs) {
											if (ts.Length > 0 && ts != "none") {
												t_ftemp.Add (Convert.ToInt64 (ts));
											}
										}
										pool.SetValue<Int64> (t_names [t_index], t_ftemp);
									} else if (type == "floatvec") {
										string[] t_strs = t_temp_strs [t_index].Split (new char[]{';', ' '});
										List<float> t_ftemp = new List<float> ();
										foreach (string ts in t_strs) {
											if (ts.Length > 0 && ts != "none") {
												t_ftemp.Add ((float)Convert.ToDouble (ts, CultureInfo.InvariantCulture));
											}
										}
										pool.SetValue (t_names [t_index], t_ftemp);
									}
								} catch (Exception) {
								}
							}
						} catch (Exception) {
						}
					}
				}
			}
		}
		
		
		return true;
	}

	/// <summary>
	/// Writes the pool as one worksheet in the layout the readers expect: names, type tags, a
	/// "comments" row, then one values row, with one column per type-map entry. When read back, the
	/// first column must hold an Int32 ID or the values row is dropped.
	/// </summary>
	public static void SaveDataPoolToString (EFProperty pool, ref string ret)
	{
		ret = string.Empty;
		
		XmlDocument xmlDoc = new XmlDocument (); //actData stored in Xml format
		
		//格式部分
		XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration ("1.0", null, null);
		xmlDoc.AppendChild (xmlDeclaration);
		
		Dictionary<Int64, StringHashMapST<F_TYPE_BASE>> t_data_map = null;
		Dictionary<Int64, StringHashMapST<string>> t_type_map = null;
		pool.GetDataPTR (out t_data_map, out t_type_map);

		string t_ns = "urn:schemas-microsoft-com:office:spreadsheet";
		XmlElement XEBook = xmlDoc.CreateElement (string.Empty, "Workbook", t_ns);
		// The xmlns attribute matches the namespace given to CreateElement, so the root declares
		// it as the default and the child elements inherit it without their own declarations.
		XEBook.SetAttribute ("xmlns", t_ns);
		XEBook.SetAttribute ("xmlns:o", "urn:schemas-microsoft-com:office:office");
		XEBook.SetAttribute ("xmlns:x", "urn:schemas-microsoft-com:office:excel");
		XEBook.SetAttribute ("xmlns:ss", "urn:schemas-microsoft-com:office:spreadsheet");
		XEBook.SetAttribute ("xmlns:html", "http://www.w3.org/TR/REC-html40");
		xmlDoc.AppendChild (XEBook);
		
		//sheet部分
		XmlElement XESheet = xmlDoc.CreateElement (string.Empty, "Worksheet", t_ns);

		XEBook.AppendChild (XESheet);
		XmlElement XEROOT_Table = xmlDoc.CreateElement (string.Empty, "Table", t_ns);
		XESheet.AppendChild (XEROOT_Table);
		

		XmlElement XERow = xmlDoc.CreateElement (string.Empty, "Row", t_ns);
		XEROOT_Table.AppendChild (XERow);
		// All four row loops walk the same type map without changing it, so names, tags and values
		// line up column by column; each entry holds the property name in key and its type string
		// in data.
		foreach (KeyValuePair<Int64, StringHashMapST<string>> typekv in t_type_map) {
			XmlElement XECell = xmlDoc.CreateElement (string.Empty, "Cell", t_ns);
			XERow.AppendChild (XECell);
			XmlElement XEData = xmlDoc.CreateElement (string.Empty, "Data", t_ns);
			XECell.AppendChild (XEData);
			XEData.InnerText = typekv.Value.key;
		}
		XmlElement XERow2 = xmlDoc.CreateElement (string.Empty, "Row", t_ns);
		XEROOT_Table.AppendChild (XERow2);
		foreach (KeyValuePair<Int64, StringHashMapST<string>> typekv in t_type_map) {
			XmlElement XECell = xmlDoc.CreateElement (string.Empty, "Cell", t_ns);
			XERow2.AppendChild (XECell);
			XmlElement XEData = xmlDoc.CreateElement (string.Empty, "Data", t_ns);
			XECell.AppendChild (XEData);
			
			//datapool属性类型的条件分支
			if (typekv.Value.data == "System.Int32") {
				XEData.InnerText = "int";
			} else if (typekv.Value.data == "System.Int64") {
				XEData.InnerText = "long";
			} else if (typekv.Value.data == "System.Single") {
				XEData.InnerText = "float";
			} else if (typekv.Value.data == "System.String") {
				XEData.InnerText = "string";
			} else if (typekv.Value.data == "List.System.Int64") {
				XEData.InnerText = "longvec";
			} else if (typekv.Value.data == "List.System.Single") {
				XEData.InnerText = "floatvec";
			} else if (typekv.Value.data == "List.System.String") {
				XEData.InnerText = "strvec";
			} else if (typekv.Value.data == "F_ATT_TYPE_T.System.Int64") {
				XEData.InnerText = "long2";
			} else if (typekv.Value.data == "F_ATT_TYPE_T.System.Single") {
				XEData.InnerText = "float2";
			} else if (typekv.Value.data == "F_ATT_TYPE_T.System.String") {
				// Types with no branch get TYPE_UNKNOWN, and the readers have no branch for that
				// tag, so such columns are skipped on load.
				XEData.InnerText = "string2";
			} else {
				XEData.InnerText = "TYPE_UNKNOWN";
			}
		}
		XmlElement XERow3 = xmlDoc.CreateElement (string.Empty, "Row", t_ns);
		XEROOT_Table.AppendChild (XERow3);
		foreach (KeyValuePair<Int64, StringHashMapST<string>> typekv in t_type_map) {
			XmlElement XECell = xmlDoc.CreateElement (string.Empty, "Cell", t_ns);
			XERow3.AppendChild (XECell);
			XmlElement XEData = xmlDoc.CreateElement (string.Empty, "Data", t_ns);
			XECell.AppendChild (XEData);
			// Fills the third header row with placeholder text so that the values land in the
			// first data row the readers look at.
			XEData.InnerText = "comments";
		}

		XmlElement XERow4 = xmlDoc.CreateElement (string.Empty, "Row", t_ns);
		XEROOT_Table.AppendChild (XERow4);
		foreach (KeyValuePair<Int64, StringHashMapST<string>> typekv in t_type_map) {
			XmlElement XECell = xmlDoc.CreateElement (string.Empty, "Cell", t_ns);
			XERow4.AppendChild (XECell);
			XmlElement XEData = xmlDoc.CreateElement (string.Empty, "Data", t_ns);
			XECell.AppendChild (XEData);
			
			//datapool值的条件分支
			if (typekv.Value.data == "System.Int32") {
				XEData.InnerText = pool.GetValue<int> (typekv.Value.key).ToString ();
			} else if (typekv.Value.data == "System.Int64") {
				Int64 t_value = pool.GetValue<Int64> (typekv.Value.key);
				XEData.InnerText = t_value.ToString ();
			} else if (typekv.Value.data == "System.Single") {
				float t_value = pool.GetValue<float> (typekv.Value.key);
				// Floats are written with the invariant culture to match the readers' invariant
				// parse, e.g. 0.5 is written as "0.5", never "0,5".
				XEData.InnerText = t_value.ToString (CultureInfo.InvariantCulture);
			} else if (typekv.Value.data == "System.String") {
				string t_value = pool.GetValue<string> (typekv.Value.key);
				XEData.InnerText = t_value;
			} else if (typekv.Value.data == "List.System.Int64") {
				List<Int64> t_value = pool.GetValue<List<Int64>> (typekv.Value.key);
				string t_str = string.Empty;
				// Each element is followed by ';', so [3, 7] becomes "3;7;"; the trailing empty
				// piece is discarded when the list is read back.
				foreach (Int64 i64 in t_value) {
					t_str += i64.ToString () + ";";
				}
				XEData.InnerText = t_str;
			} else if (typekv.Value.data == "List.System.Single") {
				List<float> t_value = pool.GetValue<List<float>> (typekv.Value.key);
				string t_str = string.Empty;
				foreach (float f in t_value) {
					t_str += f.ToString (CultureInfo.InvariantCulture) + ";";
				}
				XEData.InnerText = t_str;
			} else if (typekv.Value.data == "List.System.String") {
				List<string> t_value = pool.GetValue<List<string>> (typekv.Value.key);
				string t_str = string.Empty;
				// The readers split on ';' and spaces, so a string element that contains either
				// comes back as several elements.
				foreach (string s in t_value) {
					t_str += s + ";";
				}
				XEData.InnerText = t_str;
			} else if (typekv.Value.data == "F_ATT_TYPE_T.System.Int64") {
				F_ATT_TYPE_T<Int64> t_value = pool.GetValue<F_ATT_TYPE_T<Int64>> (typekv.Value.key);
				XEData.InnerText = t_value.base_data.ToString ();
			} else if (typekv.Value.data == "F_ATT_TYPE_T.System.Single") {
				F_ATT_TYPE_T<float> t_value = pool.GetValue<F_ATT_TYPE_T<float>> (typekv.Value.key);
				XEData.InnerText = t_value.base_data.ToString (CultureInfo.InvariantCulture);
			} else if (typekv.Value.data == "F_ATT_TYPE_T.System.String") {
				F_ATT_TYPE_STR t_value = pool.GetValue<F_ATT_TYPE_STR> (typekv.Value.key);
				XEData.InnerText = t_value.base_data;
			} else {
				XEData.InnerText = "VALUE_UNKNOWN";
			}
			
			// Empty text becomes "none;" because Load skips rows with an empty cell. List readers
			// turn it back into an empty list, but a string column reads it as the literal
			// "none;".
			if (XEData.InnerText.Length == 0) {
				XEData.InnerText = "none;";
			}
			
		}
		
		// The document is saved to memory and decoded as UTF-8, the encoding XmlDocument writes
		// when the declaration names none.
		MemoryStream tms = new MemoryStream ();
		xmlDoc.Save (tms);
		ret = Encoding.UTF8.GetString (tms.ToArray ());
		
	}
	
	/// <summary>
	/// Works for any type XmlSerializer accepts (public, with a parameterless constructor);
	/// XMLDeserializeData reverses it.
	/// </summary>
	public static string XMLSerializeData<T> (T obj)
	{
		
		XmlSerializer xml = new XmlSerializer (typeof(T));
		MemoryStream stream = new MemoryStream ();
		xml.Serialize (stream, obj);
		return Encoding.UTF8.GetString (stream.ToArray ());
	}
	
	/// <summary>
	/// Replaces obj with a newly deserialized instance; text that does not match T's XML shape
	/// makes XmlSerializer throw InvalidOperationException.
	/// </summary>
	public static void XMLDeserializeData<T> (string xml_str, ref T obj)
	{
		
		XmlSerializer xml = new XmlSerializer (typeof(T));
		MemoryStream stream = new MemoryStream (Encoding.UTF8.GetBytes (xml_str));
		obj = (T)xml.Deserialize (stream);		
	}


}
