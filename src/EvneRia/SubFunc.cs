/*
 * Static helpers for the settings text file and for the record list ChSetForm.FileAllCotent. The
 * file helpers create a default file, read a file whole, or rewrite it from a string array with
 * each entry followed by a carriage return. The record helpers map an address to a record by
 * dividing by 13, then read or replace the 26-character field at offset 7. ByteToString formats a
 * byte as two lowercase hex digits.
 */
using System;
using System.IO;
using System.Text;
namespace EvneRia
{
    class SubFunc
    {
        #region CheckIniSetExistOrAdd码
        public static void CheckIniSetExistOrAdd(string FileNameTemp)
        {

                // The defaults are three entries, each ended by \r, the same separator that
                // WriteFileDataIn uses; an existing file is left untouched.
                string str ="COM5\r9600\rEnglish\r";
                if (!System.IO.File.Exists(FileNameTemp))
                {
                    using (System.IO.FileStream fs = System.IO.File.Create(FileNameTemp))
                    {

                        // GetBytes does not emit the byte-order mark even with UTF8Encoding(true),
                        // so the file holds only the encoded text.
                        Byte[] bt = new System.Text.UTF8Encoding(true).GetBytes(str);
                        fs.Write(bt, 0, bt.Length);
                        fs.Dispose();
                    }
                }
            }
        #endregion
        #region SetFileRead
        public static string ReadFileDataOut(string filePathName)
        {
            System.IO.StreamReader fileRead = new System.IO.StreamReader(filePathName);
            string strResult = fileRead.ReadToEnd();
            fileRead.Close();
            return strResult;
        }
        #endregion
        #region SetFileWrite
        /// <summary>
        /// For StrData {"COM5", "9600"} the file ends up containing "COM5\r9600\r".
        /// </summary>
        public static void WriteFileDataIn(string filePathName, string[] StrData)
        {
            string str = "";


            if (!System.IO.File.Exists(filePathName))
            {
                using (System.IO.FileStream fs = System.IO.File.Create(filePathName))
                {

                    Byte[] bt = new System.Text.UTF8Encoding(true).GetBytes(str);
                    fs.Write(bt, 0, bt.Length);
                    fs.Dispose();
                }
            }


            // Opening with Truncate empties the file before the new text is written; any failure
            // to open it here is swallowed.
            try
            {
                System.IO.FileStream fs = System.IO.File.Open(filePathName, System.IO.FileMode.Truncate);
                fs.Dispose();
                fs.Close();
            }
            catch
            {

            }
            System.Threading.Thread.Sleep(10);
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(System.IO.File.OpenWrite(filePathName)))
            {

                for (int Ti = 0; Ti < StrData.Length; Ti++)
                {

                    writer.Write(StrData[Ti] + "\r");
                }

                writer.Dispose();
            }
        }
        #endregion
        #region ReadStringData13FromRam
        public static string ReadStringData13FromRam(int startAddress)
        {
            string StrTemp = "";
            // Thirteen addresses share one record: address 26 maps to record 2, and so does
            // address 38. An out-of-range index, or a record shorter than 33 characters, leaves
            // the result empty.
            int TempDataIndex2 = startAddress / 13;
            try
            {

                StrTemp += ChSetForm.FileAllCotent[TempDataIndex2].Substring(7, 26);
            }
            catch
            { }
            return StrTemp;
        }
        #endregion
        #region WriteStringData13ToRam
        /// <summary>
        /// Rebuilds the record as its first 7 characters, then stringdata, then the 6 characters
        /// from offset 33, after the 26 field characters. A record shorter than 39 characters or an
        /// index out of range leaves it unchanged without notice.
        /// </summary>
        public static void WriteStringData13ToRam(string stringdata, int startAddress)
        {
            string StrTemp2;
            int TempDataIndex2 = startAddress / 13;
            try
            {
                StrTemp2 = ChSetForm.FileAllCotent[TempDataIndex2].Substring(33, 6);
                StrTemp2 = stringdata + StrTemp2;
                ChSetForm.FileAllCotent[TempDataIndex2] = ChSetForm.FileAllCotent[TempDataIndex2].Substring(0, 7) + StrTemp2;
            }
            catch
            { }
        }
        #endregion
        #region ByteToString
        public static string ByteToString(byte dataTemp)
        {
            string st1;
            // Base 16 gives lowercase digits with no padding, so 0x0A first becomes "a" and is
            // then padded to "0a"; 0xFF stays "ff".
            st1 = Convert.ToString(dataTemp, 16);
            //查看是否完整
            if (st1.Length == 1)
            {
                st1 = "0" + st1;
            }
            return st1;
        }
        #endregion
    }
}
