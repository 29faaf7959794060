/*
 * Picks and builds a file-system reader for a disk image by scanning its boot sector text for a
 * file-system signature and looking that name up in a reader configuration XML. The configuration
 * sits in an XML folder beside the executing assembly and may be plain or encrypted. A matching
 * Reader entry names a DLL and a factory class. The DLL is loaded from the assembly's directory,
 * and the factory is found by reflection and asked to create the reader. Failures at each stage
 * are logged and end in a null reader.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using TORTEZA.FileSystemReader;
using TORTEZA.FileSystemItems;
using System.Text;
using System.Security.Cryptography;
using log4net;

namespace TORTEZA.FileSystemReaderManager
{
	public class FileSystemReaderManager
	{
		// Placeholder for the 128-bit key used to decrypt the reader configuration
		private byte[] key = new byte[16];
		/// <summary>
		/// Returns false only when the file exists and its text starts with the XML declaration,
		/// leaving that text in xmlString. An empty path or a missing file counts as encrypted.
		/// </summary>
		private bool IsXmlEncrypted(string p_filePath, out string xmlString)
		{
			bool blnIsXmlEncrypted = true;
			xmlString = null;
			if (!string.IsNullOrEmpty(p_filePath))
			{
				if (File.Exists(p_filePath))
				{
					xmlString = File.ReadAllText(p_filePath);
					if (xmlString.StartsWith("<?xml"))
					{
						blnIsXmlEncrypted = false;
					}
				}
			}
			return blnIsXmlEncrypted;
		}

		/// <summary>
		/// Plain XML comes back exactly as read by IsXmlEncrypted. Otherwise the file is reopened
		/// and read through a Rijndael CryptoStream built from the key field. Any exception is
		/// logged and yields null, which LoadXml then rejects inside GetReaderObject's catch.
		/// </summary>
		private string DecryptXMLFile(string p_FilePath)
		{
			string strDecryptedXMLString = string.Empty;
			try
			{
				if (IsXmlEncrypted(p_FilePath, out strDecryptedXMLString))
				{
					using (FileStream fileStreamFilePath = new FileStream(p_FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						RijndaelManaged objRijndael = new RijndaelManaged();
						using (CryptoStream cryptostreamDecr = new CryptoStream(fileStreamFilePath, objRijndael.CreateDecryptor(this.key, this.key), CryptoStreamMode.Read))
						{
							StreamReader reader = new StreamReader(cryptostreamDecr);
							strDecryptedXMLString = reader.ReadToEnd();
						}
					}
				}
			}
			catch (Exception exception)
			{
				strDecryptedXMLString = null;
			    LogFile.Error(exception.Message);
				LogFile.Error(exception.StackTrace);
			}
			return strDecryptedXMLString;
		}

		/// <summary>
		/// Shared by all instances and assigned once by the static constructor, so it is ready
		/// before any instance method logs.
		/// </summary>
		internal static ILog LogFile;

		/// <summary>
		/// Applies log4net settings from the application's configuration file each time an instance
		/// is created.
		/// </summary>
		public FileSystemReaderManager()
		{
			// Load log4net settings
			log4net.Config.XmlConfigurator.Configure();
		}

		static FileSystemReaderManager()
		{
			LogFile = log4net.LogManager.GetLogger("FileSystemReaderManager");
		}

		/// <summary>
		/// The boot sector bytes are decoded as UTF-8 so that ASCII signatures can be searched as
		/// text. A null parameter object or block, or any exception, results in null.
		/// </summary>
		public IFileSystemReader GetFileSystemReader(FileSystemReaderParams p_objFileSystemReaderParams)
		{
			IFileSystemReader objFileSystemReader = null;
			string f_strFileSystemType = null;
			string f_strBootSector = null;
			try
			{
				if ((null != p_objFileSystemReaderParams))
				{
					if (null != p_objFileSystemReaderParams.BootSectorBlock)
					{
						f_strBootSector = Encoding.UTF8.GetString(p_objFileSystemReaderParams.BootSectorBlock);

						// An empty decode leaves the type null, so GetReaderObject finds no Reader
						// entry.
						if (!string.IsNullOrEmpty(f_strBootSector)) f_strFileSystemType = GetFileSystemType(f_strBootSector);

						LogFile.Debug("f_strFileSystemType : " + f_strFileSystemType);
						LogFile.Debug("f_strBootSector : " + f_strBootSector);

						objFileSystemReader = GetReaderObject(p_objFileSystemReaderParams, f_strFileSystemType);
						
					}
				}

			}
			catch (Exception exc)
			{
				LogFile.Error(exc.Message);
				LogFile.Error(exc.StackTrace);
			}
			return objFileSystemReader;
		}

		/// <summary>
		/// Works in two phases: it reads the configuration to get the factory and DLL names, then
		/// loads the DLL and calls the factory through Process.
		/// </summary>
		private IFileSystemReader GetReaderObject(FileSystemReaderParams p_objFSReaderParams, string p_strFileSystemType)
		{
			IFileSystemReader objFileSystemReader = null;
			XmlNodeList objXmlNodeList = null;
			XmlDocument objXmlDocument = null;
			string f_strFactoryName = null;
			string f_strDllName = null;

			try
			{
				string f_path = Assembly.GetExecutingAssembly().Location;
				// Cutting at the last separator leaves the assembly's directory, and the
				// configuration is expected at that directory, XML, FileSystemReader.xml.
				f_path = f_path.Substring(0, f_path.LastIndexOf(Path.DirectorySeparatorChar));
				f_path = f_path + Path.DirectorySeparatorChar + "XML" + Path.DirectorySeparatorChar + "FileSystemReader.xml";

				objXmlDocument = new XmlDocument();
				string xmlString = DecryptXMLFile(f_path);               
                objXmlDocument.LoadXml(xmlString);


				objXmlNodeList = objXmlDocument.GetElementsByTagName("Reader");
				if (null != objXmlNodeList)
				{
					if (objXmlNodeList.Count > 0)
					{
						foreach (XmlNode objXmlNode in objXmlNodeList)
						{

							if (null != objXmlNode)
							{
								if (objXmlNode.Name.ToLower() == "Reader".ToLower())
								{
									if ((null != objXmlNode.Attributes["DllName"])
										&& null != (objXmlNode.Attributes["FactoryName"])
										&& null != (objXmlNode.Attributes["FSName"])
										)
									{
										if (!string.IsNullOrEmpty(p_strFileSystemType))
										{
											// Together the two tests amount to a case-insensitive
											// exact match, so FSName "ntfs" matches "NTFS" but
											// "NTFS,FAT" does not. The break keeps the first
											// match.
											if ((objXmlNode.Attributes["FSName"].Value.ToLower().Contains(p_strFileSystemType.ToLower()))
												&& p_strFileSystemType.ToLower() == (objXmlNode.Attributes["FSName"].Value.ToLower())
											   )
											{
												f_strFactoryName = objXmlNode.Attributes["FactoryName"].Value;
												f_strDllName = objXmlNode.Attributes["DllName"].Value;

												break;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				LogFile.Error(exc.Message);
				LogFile.Error(exc.StackTrace);
			}
			string f_strPath = null;
			Assembly readerAssembly = null;
			try
			{

				f_strPath = Assembly.GetExecutingAssembly().Location;
				// Remove keeps the trailing separator, so the DLL name is appended directly. With
				// no match the name is null, the path is just the directory, LoadFile throws, the
				// error is logged at debug level and null is returned.
				f_strPath = f_strPath.Remove(f_strPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
				f_strPath += f_strDllName;
				readerAssembly = Assembly.LoadFile(f_strPath);
			}

			catch (Exception exc)
			{
				LogFile.Debug("path : " + f_strPath);
				LogFile.Debug(exc.Message);
				LogFile.Debug(exc.StackTrace);
			}
			if (null == readerAssembly)
				return objFileSystemReader;

			Type[] readertypes = readerAssembly.GetTypes();

			// The loop does not stop at a match, so a later type with the same simple name
			// replaces an earlier result.
			foreach (Type type in readertypes)
			{
				// Fetching it through reflection
				try
				{
					if (type.Name.Equals(f_strFactoryName))
					{
						if ((false == type.IsInterface) && (true == type.IsClass))
						{
							if (CheckBaseType(type))
							{
								// Beyond reaching IFileSystemReaderFactory somewhere up the chain,
								// the immediate base class must also be abstract.
								if (true == type.BaseType.IsAbstract)
								{
									object[] fsParameters = new object[1];
									fsParameters[0] = p_objFSReaderParams;

									objFileSystemReader = (IFileSystemReader)Process(type, type.Name, "CreateInstance", fsParameters);

									fsParameters = null;
								}
							}
						}
					}
				}
				catch (Exception exc)
				{
					LogFile.Error(exc.Message);
					LogFile.Error(exc.StackTrace);
				}
			}

			return objFileSystemReader;
		}

		/// <summary>
		/// Walks up the base chain comparing names only, and stops at Object or when no base
		/// exists. For example, A deriving from B, which derives from IFileSystemReaderFactory,
		/// returns true on the second step.
		/// </summary>
		private bool CheckBaseType(Type p_type)
		{
			if (p_type != null)
			{
				if (p_type.BaseType != null)
				{
					if (p_type.BaseType.Name.ToLower().CompareTo("object") != 0)
					{
						if (p_type.BaseType.Name.CompareTo("IFileSystemReaderFactory") == 0)
						{
							return true;
						}
						else
						{
							return (CheckBaseType(p_type.BaseType));
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Builds a signature from the runtime types of the arguments and looks up the named method
		/// with those types. It creates an instance through the parameterless constructor and
		/// invokes the method on it. Any failure is logged and returns null.
		/// </summary>
		private object Process(Type p_type, string className, string methodName, object[] parameterForTheMethod)
		{
			object returnValue = null;
			MethodInfo methodInfo = null;
			ConstructorInfo constructorInfo = null;
			object classInstance = null;
			Type classType = p_type;
			Type[] types;
			int i = 0;
			try
			{
				// The upper bound plus one is the array length, so one argument gives a one-slot
				// types array.
				types = new Type[(parameterForTheMethod.GetUpperBound(0))

				   + 1];

				foreach (object parameter in parameterForTheMethod)
				{
					if (parameter != null)
						types[i] = (parameter).GetType();
					i++;
				}


				// Fetching it through reflection
				methodInfo = classType.GetMethod(methodName, types);
				constructorInfo = classType.GetConstructor(Type.EmptyTypes);
				classInstance = constructorInfo.Invoke(null);
				returnValue = methodInfo.Invoke(classInstance, parameterForTheMethod);
			}
			catch (Exception exc)
			{
				LogFile.Error(exc.Message);
				LogFile.Error(exc.StackTrace);
			}
			finally
			{
				methodInfo = null;
				constructorInfo = null;
				classInstance = null;
				classType = null;
				types = null;
			}
			return returnValue;
		}

		/// <summary>
		/// Order matters: FAT32 and FAT16 are tested before FAT because both contain "FAT", so a
		/// block containing "FAT32" yields "FAT32". NTFS wins over every other signature, and a
		/// block with none of them yields null.
		/// </summary>
		private string GetFileSystemType(string p_strBlock)
		{
			string f_fileSystemType = null;
			if (!string.IsNullOrEmpty(p_strBlock))
			{
				if (p_strBlock.Contains("NTFS"))
					f_fileSystemType = "NTFS";
				else if (p_strBlock.Contains("FAT32"))
					f_fileSystemType = "FAT32";
				else if (p_strBlock.Contains("FAT16"))
					f_fileSystemType = "FAT16";
				else if (p_strBlock.Contains("FAT"))
					f_fileSystemType = "FAT";
				else if (p_strBlock.Contains("EXT2"))
					f_fileSystemType = "EXT2";
				else if (p_strBlock.Contains("EXT3"))
					f_fileSystemType = "EXT3";

			}
			return f_fileSystemType;
		}
	}
}
