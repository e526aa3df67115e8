/*
 * Persists PrintSettings objects as XML with XmlSerializer and reads them back. Each direction has
 * an overload taking an explicit path, and a parameterless one that forwards to the default file,
 * PrintSettings.xml in the directory of the assembly that defines PrintSettings. Both overloads
 * open a FileStream and close it in a finally block, so the file handle is released even when
 * serialization throws.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace DORSAREN.PDIChecker{
    public static class PrintSettingsFactory
    {

        /// <summary>
        /// PrintSettingsのシリアライズ先
        /// </summary>
        public static readonly string SETTING_FILENAME = "PrintSettings.xml";

        /// <summary>
        /// Resolved once, when the class is first used, from the location of the assembly holding
        /// PrintSettings rather than from the running executable.
        /// </summary>
        private static readonly string _baseDirPath =  Path.GetDirectoryName(typeof(PrintSettings).Assembly.Location);
        
        /// <summary>
        /// 指定された情報をシリアライズし、XMLファイルに保存する
        /// </summary>
        /// <param name="target">シリアライズするPrintSettingsオブジェクト</param>
        public static void Serialize(PrintSettings target)
        {
            Serialize(target, getDefaultXmlFilePath());
        }

        /// <summary>
        /// 指定された情報をシリアライズし、指定されたXMLファイルに保存する
        /// </summary>
        /// <param name="target">シリアライズするPrintSettingsオブジェクト</param>
        /// <param name="xmlFilePath">PrintSettingsをシリアライズするXMLのファイルパス</param>
        public static void Serialize(PrintSettings target, string xmlFilePath)
        {
            System.Xml.Serialization.XmlSerializer serializer = null;
            FileStream file = null;
            try
            {
                // Built from the runtime type of target, so a derived instance writes its own
                // extra members too.
                serializer = new System.Xml.Serialization.XmlSerializer(target.GetType());
                // FileMode.Create makes a new file or truncates an existing one, so the old
                // settings are replaced completely.
                file = new FileStream(xmlFilePath, FileMode.Create);
                serializer.Serialize(file, target);

            }
            finally
            {
                // Stays null if the serializer constructor or the FileStream constructor threw,
                // leaving nothing to close.
                if (file != null)
                {
                    file.Close();
                }
            }
        }

        /// <summary>
        /// デフォルトのXMLファイルからデシリアライズし、PrintSettingsオブジェクトを生成する
        /// </summary>
        /// <returns>デシリアライズしたPrintSettingsオブジェクト</returns>
        public static PrintSettings Deserialize()
        {
            return Deserialize(getDefaultXmlFilePath());
        }

        /// <summary>
        /// 指定されたXMLファイルからデシリアライズし、PrintSettingsオブジェクトを生成する
        /// </summary>
        /// <param name="xmlFilePath">デシリアライズするXMLのファイルパス</param>
        /// <returns>デシリアライズしたPrintSettingsオブジェクト</returns>
        public static PrintSettings Deserialize(string xmlFilePath)
        {
            System.Xml.Serialization.XmlSerializer serializer = null;
            FileStream file = null;
            try
            {
                serializer = new System.Xml.Serialization.XmlSerializer(typeof(PrintSettings));
                // Opens read-only; a missing file throws FileNotFoundException here, before
                // anything is deserialized.
                file = new System.IO.FileStream(xmlFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                return serializer.Deserialize(file) as PrintSettings;
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
        }

        /// <summary>
        /// デフォルトのシリアライズ先(EXEと同じディレクトリにあるPrintSettingsFactory::SETTING_FILENAME)
        /// </summary>
        /// <returns></returns>
        private static string getDefaultXmlFilePath()
        {
            return System.IO.Path.Combine( _baseDirPath, SETTING_FILENAME);
        }
        


    }

}
