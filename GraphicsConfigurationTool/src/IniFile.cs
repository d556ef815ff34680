/*
 * Saves and loads an object's properties as an INI file by reflection. Write gathers each
 * readable, non-read-only property that has a Category attribute and a non-null value, sorts them,
 * and writes one [Category] section per category with Name=value lines. Read parses such a file
 * and sets properties by name. Booleans are stored as 1 and 0. Both methods report any exception
 * on standard error and return false instead of throwing.
 */
using System.Collections.Generic;
using IOFile = System.IO.File;
using System.IO;
using System.Reflection;
using System.Text;

namespace GraphicsConfigurationTool
{
	class IniFile
	{
		public static bool Write(System.Type type, object obj, string filePath)
		{
			try
			{
				var output = new List<System.Tuple<string, string, string>>();

				// プロパティを整列
				foreach (var property in type.GetProperties())
				{
					string category = null;
					bool readOnly = false;
					foreach (var attribute in property.CustomAttributes)
					{
						if (attribute.AttributeType == typeof(System.ComponentModel.CategoryAttribute))
						{
							category = attribute.ConstructorArguments[0].Value as string;
						}
						else if (attribute.AttributeType == typeof(System.ComponentModel.ReadOnlyAttribute)) 
						{
							readOnly = (bool)attribute.ConstructorArguments[0].Value;
						}
					}
					string name = property.Name;
					if (category != null && name != null && property.GetMethod != null && !readOnly)
					{
						var value = property.GetValue(obj);
						if (value != null)
						{
							var valueString = value.ToString();
							if (value is bool)
							{
								valueString = (bool)value ? "1" : "0";
							}
							output.Add(new System.Tuple<string, string, string>(category, name, valueString));
						}
					}
				}

				// Tuple ordering compares category, then name, then value, so each category's
				// lines end up adjacent and its section header is written once.
				output.Sort();

				// iniファイルに書き出し
				string currentCategory = null;
				// FileMode.Create replaces any existing file, so lines from an earlier file are
				// not kept.
				using (var w = new System.IO.StreamWriter(IOFile.Open(filePath, FileMode.Create, FileAccess.Write, FileShare.None), Encoding.UTF8))
				{
					foreach (var item in output)
					{
						if (item.Item1 != currentCategory)
						{
							if (currentCategory != null) { w.WriteLine(); }
							w.WriteLine("[{0}]", item.Item1);
							currentCategory = item.Item1;
						}
						w.WriteLine("{0}={1}", item.Item2, item.Item3);
					}
				}
				return true;
			}
			catch (System.Exception e)
			{
				System.Console.Error.WriteLine("error:{0}", e.Message);
				return false;
			}
		}

		public static bool Read(System.Type type, object obj, string filePath)
		{
			try
			{
				string currentCategory = null;
				using (var r = new StreamReader(IOFile.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None), Encoding.UTF8, true))
				{
					while (!r.EndOfStream)
					{
						var line = r.ReadLine();
						// Everything after the first ';' is dropped, including text inside a
						// value.
						var index = line.IndexOf(';');
						if (index >= 0)
						{
							line = line.Substring(0, index);
						}
						line = line.Trim();
						if (line.StartsWith("[") && line.EndsWith("]"))
						{
							currentCategory = line.Substring(1, line.Length - 2);
						}
						index = line.IndexOf('=');
						// Key lines before any section header are ignored. Section names are not
						// matched against Category attributes, so any non-empty section works.
						if (currentCategory != null && currentCategory.Length > 0 && index >= 0)
						{
							// Text around '=' is not trimmed, so "Name = 1" looks up a property
							// named "Name " and is ignored.
							var name = line.Substring(0, index);
							var valueString = line.Substring(index + 1);
							if (name.Length > 0 && valueString.Length > 0)
							{
								var property = type.GetProperty(name);
								if (property != null)
								{
									System.Object value = null;
									var t = property.PropertyType;
									// A value that fails to parse throws, ending the read with
									// false while properties set from earlier lines keep their new
									// values.
									if (t == typeof(int)) { value = int.Parse(valueString); }
									else if (t == typeof(uint)) { value = uint.Parse(valueString); }
									else if (t == typeof(float)) { value = float.Parse(valueString); }
									else if (t == typeof(double)) { value = double.Parse(valueString); }
									else if (t == typeof(bool))
									{
										if (valueString == "0") { value = false; }
										else if (valueString == "1") { value = true; }
										else { value = bool.Parse(valueString); }
									}
									else { value = valueString; }
									property.SetValue(obj, value);
								}
							}
						}
					}
				}
				return true;
			}
			catch (System.Exception e)
			{
				System.Console.Error.WriteLine("error:{0}", e.Message);
				return false;
			}
		}
	}
}
