using System;

using System.IO;

namespace AnarchyEngine.Core.Helpers
{
    public static class Files
    {
        #region File Methods
        /// <summary>
        /// Returns the filename
        /// </summary>
        /// <param name="fileName">Full Path</param>
        /// <param name="removeExtension">Remove extension</param>
        public static string GetFileName(string fileName, bool removeExtension)
        {
            // Backslashes and forward slashes both split the path.
            string[] str = Helpers.Arrays.SplitString(fileName.Replace('/', '\\'), '\\');

            if (removeExtension) return RemoveFileExtension(str[str.GetUpperBound(0)]);
            else return str[str.GetUpperBound(0)];
        }

        /// <summary>
        /// Returns the file path
        /// </summary>
        /// <param name="fileName">Full Path</param>
        public static string GetFilePath(string fileName)
        {
            return fileName.Substring(0, fileName.Length - GetFileName(fileName, false).Length);
        }

        /// <summary>
        /// Returns the file extension
        /// </summary>
        /// <param name="fileName">Full Path</param>
        public static string GetFileExtension(string fileName)
        {
            // Returns an empty string when the file name has no dot; a dot in a folder name does
            // not count, so "a.b\c" gives "".
            string result = "";
            char[] filePathArray = GetFileName(fileName, false).ToCharArray();

            int lastDot = -1;
            for (int i = 0; i < filePathArray.Length; i++)
            {
                if (filePathArray[i] == '.') lastDot = i;
            }
            if (lastDot == -1) return result;
            for (int i = lastDot + 1; i < filePathArray.Length; i++)
            {
                result = result + filePathArray[i];
            }

            return result;
        }

        /// <summary>
        /// Returns the filename without the extension
        /// </summary>
        /// <param name="fileName">Full Path</param>
        public static string RemoveFileExtension(string fileName)
        {
            string result = "";
            char[] filePathArray = fileName.ToCharArray();

            int lastDot = -1;
            for (int i = 0; i < filePathArray.Length; i++)
            {
                if (filePathArray[i] == '.') lastDot = i;
            }
            // With no dot the name comes back unchanged; "x.tar.gz" loses only ".gz".
            if (lastDot == -1) return fileName;
            for (int i = 0; i < lastDot; i++)
            {
                result = result + filePathArray[i];
            }

            return result;
        }
        #endregion

        #region IO Methods
        /// <summary>
        /// Open file and return as byte array
        /// </summary>
        public static byte[] FileToByteArray(string filePath)
        {
            byte[] buffer = null;

            FileInfo objFileInfo = new FileInfo(filePath);
            long fileSize = objFileInfo.Length;

            // The streams are not closed if reading throws.
            FileStream objFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            BinaryReader objBinaryReader = new BinaryReader(objFileStream);

            // The cast to int limits files to under 2 GB.
            buffer = objBinaryReader.ReadBytes((int)fileSize);

            objBinaryReader.Close();
            objFileStream.Close();
            objFileStream.Dispose();

            return buffer;
        }

        /// <summary>
        /// Write byte array to file
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="filePath">File Location</param>
        public static void ByteArrayToFile(byte[] data, string filePath)
        {
            FileStream objFileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            BinaryWriter objBinaryWriter = new BinaryWriter(objFileStream);

            objBinaryWriter.Write(data);

            objBinaryWriter.Close();
            objFileStream.Close();
            objFileStream.Dispose();
        }

        /// <summary>
        /// Write text to file
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="filePath">File Location</param>
        public static void StringToFile(string data, string filePath)
        {
            StreamWriter streamWriter = new StreamWriter(filePath);
            streamWriter.Write(data);
            streamWriter.Close();
        }

        /// <summary>
        /// Open file and output text contents
        /// </summary>
        /// <param name="filePath">File Path</param>
        public static string FileToString(string filePath)
        {
            // Lines are rejoined with CRLF, adding one after the last line; an empty file returns
            // null rather than an empty string.
            StreamReader objFile = File.OpenText(filePath);
            string strResult = null;
            string strLine = null;
            while ((strLine = objFile.ReadLine()) != null)
            {
                strResult = strResult + strLine + "\r\n";
            }
            objFile.Close();
            return strResult;
        }
        #endregion

        #region Find Methods
        /// <summary>
        /// Find the path of a file, used for contentless loading
        /// </summary>
        /// <param name="sStartPath">Start path</param>
        /// <param name="sFilename">Filename</param>
        public static string FindFile(string sStartPath, string sFilename)
        {
            string[] sFolders;
            string sTmp;

            // get the files in the current path
            string[] oFiles = Directory.GetFiles(sStartPath);

            if (oFiles.Length != 0)
            {
                // Search through for the specified filename
                foreach (string oFile in oFiles)
                {
                    sTmp = Path.GetFileName(oFile);
                    if (sTmp.ToUpper() == sFilename.ToUpper())
                        return oFile;
                }//foreach
            }//if 

            // get the sub directories of the current folder
            sFolders = Directory.GetDirectories(sStartPath);

            if (sFolders.Length != 0)
            {
                // recursive iteration of each folder
                foreach (string sFolder in sFolders)
                {
                    string sFoundPath;
                    sFoundPath = FindFile(sFolder, sFilename);

                    if (sFoundPath != "")
                        return sFoundPath;
                }//foreach
            }//if

            return "";
        }
        #endregion
    }
}
