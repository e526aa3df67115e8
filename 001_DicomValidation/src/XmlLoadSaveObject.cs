/*
 * Generic base that gives a type T static methods to build an instance from an XML file or string,
 * and instance methods to write itself to a file or string, all through XmlSerializer;
 * DDRList.root derives from it to read its error-code file.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

/// <summary>
/// XMLファイルを対象にシリアライズ/デシリアライズを行うためのクラス
/// </summary>
/// <typeparam name="T">シリアライズ/デシリアライズの対象</typeparam>
public abstract class XmlLoadSaveObject<T>
{
    /// <summary>
    /// シリアライズの対象となるXmlファイルから対象のインスタンスを生成します
    /// </summary>
    /// <param name="xmlFilePath">シリアライズの対象となるXmlファイル</param>
    /// <returns>指定したXMLの情報を元にシリアライズしたインスタンス</returns>
    public static T Load(string xmlFilePath)
    {
        if (!File.Exists(xmlFilePath))
        {
            // Checking first gives a message that names the missing path, instead of the reader's
            // own exception.
            throw new FileNotFoundException(string.Format("ファイル[{0}]が存在しないためオブジェクト化できませんでした。", xmlFilePath));
        }

        XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
        using (XmlTextReader reader = new XmlTextReader(xmlFilePath))
        {
            // With no resolver set, external DTDs and entities referenced by the document are not
            // fetched.
            reader.XmlResolver = null;
            return (T)serializer.Deserialize(reader);
        }
    }

    /// <summary>
    /// シリアライズの対象となるXml系の文字列から対象のインスタンスを生成します
    /// </summary>
    /// <param name="xml">シリアライズの対象となるXml 文字列</param>
    /// <returns>指定したXMLの情報を元にシリアライズしたインスタンス</returns>
    public static T LoadXml(string xml)
    {
        XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
        using (MemoryStream xstream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
        {
            using (XmlTextReader reader = new XmlTextReader(xstream))
            {
                reader.XmlResolver = null;
                return (T)serializer.Deserialize(reader);
            }
        }
    }

    /// <summary>
    /// セーブ対象となるインスタンスを指定されたパスのXMLファイルにセーブを行います
    /// </summary>
    /// <param name="xmlFilePath">セーブ先となるパスおよびファイル名を指定します。</param>
    public virtual void Save(string xmlFilePath)
    {
        // Uses the runtime type, so a subclass such as root is written with its own elements and
        // root attributes.
        XmlSerializer serializer = new XmlSerializer(this.GetType());
        using (XmlTextWriter writer = new XmlTextWriter(xmlFilePath, System.Text.Encoding.UTF8))
        {
            writer.Formatting = Formatting.Indented;
            serializer.Serialize(writer, this);
        }
    }

    /// <summary>
    /// セーブ対象となるインスタンスをXMLファイル形式に変換します
    /// </summary>
    /// <returns>xmlファイルとして作成された文字列を返しますが、対象インスタンスが不適切な場合はAppException
    /// や、InvalidOperationExceptionをthrowします</returns>
    public virtual string ToXml()
    {
        XmlSerializer serializer = new XmlSerializer(this.GetType());
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                serializer.Serialize(writer, this);
            }
            // The inner using disposes the writer before ToArray, which flushes its buffer;
            // reading the stream before that could return incomplete XML. The bytes are then
            // decoded back as UTF-8.
            return Encoding.UTF8.GetString(stream.ToArray());
        }

    }
}
