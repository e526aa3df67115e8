/*
 * Fills in a report template. The constructor loads an XML file and wraps fixed sections of that
 * one XmlDocument in helper objects (base info, picture counts, patient summary, other directories
 * and the check-result groups), whose setters and add methods write straight into the shared
 * document. setValue and setSerialNo write to any node by XPath. save must come after all values
 * are set: it writes the document as XML and runs two XSLT stylesheets over it to produce two HTML
 * files. Setters throw when their target node is absent, while getters return an empty string
 * instead.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.IO;

namespace DicomValidation.Report
{
    /// <summary>
    /// 画像CD 妥当性検査チェックシートの出力用クラス
    /// </summary>
    public class DicomCheckReportXml
    {
        /// <summary>
        /// The single document that every section object edits; the saved report is whatever this
        /// document holds when save runs.
        /// </summary>
        private XmlDocument tempXmlDoc = null;

        /// <summary>
        /// Public section objects, each bound to one fixed node of tempXmlDoc, so callers can set
        /// values by method instead of by XPath.
        /// </summary>
        public BaseInfo baseInfo;
        public PictureInfo pictureInfo;
        public PatientSummaryInfo summaryInfo;
        public OtherDirInfo otherDirInfo;
        public MediaRole mediaRole;
        public DicomDirRole dicomDirRole;
        public DicomFileRole dicomFileRole;
        public OtherRole otherRole;

        /// <summary>
        /// xmlファイルを取り込み
        /// xmlファイル内のノードをメンバ変数にセット
        /// </summary>
        /// <param name="xmlPath">取り込むxmlのパス</param>
        public DicomCheckReportXml(String xmlPath)
        {
            tempXmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the template are not
            // fetched.
            tempXmlDoc.XmlResolver = null;
            // A missing or malformed template throws here, before any section object is created.
            tempXmlDoc.Load(xmlPath);

            // Each section looks up its own node once here, so the template must already contain
            // these sections; a missing one leaves that object holding a null node.
            baseInfo = new BaseInfo(tempXmlDoc);
            pictureInfo = new PictureInfo(tempXmlDoc);
            summaryInfo = new PatientSummaryInfo(tempXmlDoc);
            otherDirInfo = new OtherDirInfo(tempXmlDoc);
            mediaRole = new MediaRole(tempXmlDoc);
            dicomDirRole = new DicomDirRole(tempXmlDoc);
            dicomFileRole = new DicomFileRole(tempXmlDoc);
            otherRole = new OtherRole(tempXmlDoc);
        }
        /// <summary>
        ///  nodePathで指定したXmlNodeのテキストにvalueをセットする
        /// </summary>
        /// <param name="nodePath">要素のパス</param>
        /// <param name="value">セットする値</param>
        public void setValue(string nodePath, string value)
        {
            // nodePath is an XPath from the document root, such as
            // "Report/CheckResult/DicomDirRole/DicomCheck". If nothing matches, SelectSingleNode
            // returns null and setting InnerText throws.
            XmlNode reportNode = tempXmlDoc.SelectSingleNode(nodePath);
            reportNode.InnerText = value;
        }

        /// <summary>
        /// XMLへ値を保存
        /// 保存したXMLからHTMLを保存
        /// </summary>
        public string[] save(string outputDir, string outputFile, string xslFile, string imageInfoXslFile)
        {
            // 出力ファイル名を決める
            string[] output = new string[2] {
                Path.Combine(outputDir, outputFile + ".html"),
                Path.Combine(outputDir, outputFile + "ImageInfo.html")
            };

            // For example, outputDir "out" and outputFile "R1" give out\R1.Xml, out\R1.html and
            // out\R1ImageInfo.html.
            string outXmlPath = Path.Combine(outputDir, outputFile + ".Xml");
            // The XML is saved before the transforms, and the same in-memory document then feeds
            // both of them.
            tempXmlDoc.Save(outXmlPath);

            // Copies each stylesheet next to the output files, overwriting any earlier copy; the
            // transform still loads it from the source path.
            File.Copy(xslFile, Path.Combine(outputDir, Path.GetFileName(xslFile)), true);
            XslCompiledTransform pXslt = new XslCompiledTransform();
            pXslt.Load(xslFile);

            // The main stylesheet's result goes to the first path in the returned array.
            using (XmlWriter writer = XmlWriter.Create(output[0]))
            {
                pXslt.Transform(tempXmlDoc, writer);
            }

            File.Copy(imageInfoXslFile, Path.Combine(outputDir, Path.GetFileName(imageInfoXslFile)), true);
            XslCompiledTransform imageInfoXslt = new XslCompiledTransform();
            imageInfoXslt.Load(imageInfoXslFile);

            // The image-info report is built the same way from the same document with the second
            // stylesheet.
            using (XmlWriter imageInfoWriter = XmlWriter.Create(output[1]))
            {
                imageInfoXslt.Transform(tempXmlDoc, imageInfoWriter);
            }

            // Index 0 is the main HTML report and index 1 is the image-info report.
            return output;
        }

        /// <summary>
        /// ドキュメント固有の管理番号Xmlノードにnoを設定
        /// </summary>
        /// <param name="no">設定する管理番号</param>
        public void setSerialNo(int no)
        {
            // Throws if the template has no Report/SerialNo node.
            tempXmlDoc.SelectSingleNode("Report/SerialNo").InnerText = no.ToString();
        }
    }

    /// <summary>
    /// ベース情報の格納
    /// </summary>
    public class BaseInfo
    {
        /// <summary>
        /// Section node for Report/BaseInfo, looked up once in the constructor; every accessor
        /// below searches for its cell relative to it.
        /// </summary>
        private XmlNode node = null;

        public BaseInfo(XmlNode node)
        {
            this.node = node.SelectSingleNode("Report/BaseInfo");
        }

        /// <summary>
        /// 機関名セット
        /// </summary>
        /// <param name="value">機関名</param>
        public void setAssigningAuthorityName(string value)
        {
            XmlNode cell = node.SelectSingleNode("AssigningAuthorityName");
            cell.InnerText = value;
        }

        /// <summary>
        /// 作成日時セット
        /// </summary>
        /// <param name="value">作成日時</param>
        public void setCreateTime(DateTime value)
        {
            XmlNode cell = node.SelectSingleNode("CreateTime");
            // Custom format with a 24-hour clock; each '/' is replaced by the current culture's
            // date separator.
            cell.InnerText = value.ToString("yyyy/MM/dd HH:mm");
        }

        /// <summary>
        /// 検査日時セット
        /// </summary>
        public void setCheckTime()
        {
            XmlNode cell = node.SelectSingleNode("CheckTime");
            // Stamps the current local time rather than a passed value, in the same format as
            // setCreateTime.
            cell.InnerText = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
        }

        /// <summary>
        /// 検査結果セット
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setCheckReslt(string value)
        {
            // The result text is stored exactly as given; its value is not checked.
            XmlNode cell = node.SelectSingleNode("CheckReslt");
            cell.InnerText = value;
        }

        /// <summary>
        /// 機関名取得
        /// </summary>
        /// <returns></returns>
        public string getAssigningAuthorityName()
        {
            try
            {
                // The lookup and the read sit inside try, so a null section node or a missing cell
                // yields string.Empty instead of an exception.
                XmlNode cell = node.SelectSingleNode("AssigningAuthorityName");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 作成日時を取得
        /// </summary>
        /// <returns></returns>
        public string getCreateTime()
        {
            try
            {
                XmlNode cell = node.SelectSingleNode("CreateTime");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 検査日時を取得
        /// </summary>
        /// <returns></returns>
        public string getCheckTime()
        {
            try
            {
                XmlNode cell = node.SelectSingleNode("CheckTime");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 検査結果を取得
        /// </summary>
        /// <returns></returns>
        public string getCheckReslt()
        {
            try
            {
                XmlNode cell = node.SelectSingleNode("CheckReslt");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// DICOM写真格納状況の格納
    /// </summary>
    public class PictureInfo
    {
        /// <summary>
        /// Points at Report/PictureInfo. Every value is stored and returned as a string, so callers
        /// format the numbers themselves.
        /// </summary>
        private XmlNode node = null;

        public PictureInfo(XmlNode node)
        {
            this.node = node.SelectSingleNode("Report/PictureInfo");
        }

        /// <summary>
        /// 患者人数を格納
        /// </summary>
        /// <param name="value">患者人数の値</param>
        public void setPatientCount(string value)
        {
            XmlNode cell = node.SelectSingleNode("PatientCount");
            // value is already a string, so ToString leaves the text unchanged.
            cell.InnerText = value.ToString();
        }
        /// <summary>
        /// 検査数を格納
        /// </summary>
        /// <param name="value">検査数の値</param>
        public void setStudyCount(string value)
        {
            XmlNode cell = node.SelectSingleNode("StudyCount");
            cell.InnerText = value.ToString();
        }
        /// <summary>
        /// シリーズ数を格納
        /// </summary>
        /// <param name="value">シリーズ数の値</param>
        public void setSeriesCount(string value)
        {
            XmlNode cell = node.SelectSingleNode("SeriesCount");
            cell.InnerText = value.ToString();
        }
        /// <summary>
        /// イメージ数を格納
        /// </summary>
        /// <param name="value">イメージ数の値</param>
        public void setPictureCount(string value)
        {
            XmlNode cell = node.SelectSingleNode("PictureCount");
            cell.InnerText = value.ToString();
        }
        /// <summary>
        /// イメージ総サイズを格納
        /// </summary>
        /// <param name="value">総サイズの値</param>
        public void setPictureSize(string value)
        {
            XmlNode cell = node.SelectSingleNode("PictureSize");
            cell.InnerText = value.ToString();
        }

        /// <summary>
        /// 信頼ランク格納
        /// </summary>
        /// <param name="value">チェック結果</param>
        public void setSizeRunk(string value)
        {
            XmlNode cell = node.SelectSingleNode("SizeRunk");
            cell.InnerText = value;
        }

        /// <summary>
        /// 患者人数を取得
        /// </summary>
        /// <returns>患者人数（string）</returns>
        public string getPatientCount()
        {
            // Same pattern as BaseInfo: any failure, including a missing section, returns
            // string.Empty.
            try
            {
                XmlNode cell = node.SelectSingleNode("PatientCount");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 検査数を取得
        /// </summary>
        /// <returns>検査数（string）</returns>
        public string getStudyCount()
        {
            try
            {
                XmlNode cell = node.SelectSingleNode("StudyCount");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// シリーズ数を取得
        /// </summary>
        /// <returns>シリーズ数（string）</returns>
        public string getSeriesCount()
        {
            try
            {
                XmlNode cell = node.SelectSingleNode("SeriesCount");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// イメージ数を取得
        /// </summary>
        /// <returns>イメージ数（string）</returns>
        public string getPictureCount()
        {
            try
            {
                XmlNode cell = node.SelectSingleNode("PictureCount");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// イメージ総サイズ取得
        /// </summary>
        /// <returns>イメージ総サイズ（string）</returns>
        public string getPictureSize()
        {
            try
            {
                XmlNode cell = node.SelectSingleNode("PictureSize");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 信頼ランク取得
        /// </summary>
        /// <returns></returns>
        public string getSizeRunk()
        {
            try
            {
                XmlNode cell = node.SelectSingleNode("SizeRunk");
                return cell.InnerText;
            }
            catch
            {
                return string.Empty;
            }
        }

    }

    /// <summary>
    /// 患者毎の画像格納状況の格納
    /// </summary>
    public class PatientSummaryInfo
    {
        /// <summary>
        /// Kept because new elements must be created by the document that owns the section node
        /// before they can be appended to it.
        /// </summary>
        private XmlDocument doc;
        private XmlNode node = null;

        public PatientSummaryInfo(XmlDocument doc)
        {
            this.doc = doc;
            // Null if the template has no Report/PatientSummaryInfo, in which case add fails when
            // it appends.
            node = doc.SelectSingleNode("Report/PatientSummaryInfo");
        }

        /// <summary>
        /// 患者諸情報を設定する
        /// </summary>
        /// <param name="patientName">患者名（ひらがな氏名）</param>
        /// <param name="studyDate">検査日</param>
        /// <param name="studyId">検査ID</param>
        /// <param name="modality">モダリティ</param>
        /// <param name="pictureCount">画像枚数</param>
        /// <param name="pictureSize">画像サイズ(MByte)</param>
        public void add(
            string patientName
            , string studyDate
            , string studyId
            , string modality
            , int pictureCount
            , double pictureSize
            )
        {
            // Each call appends one Record with six children in a fixed order: PatientName,
            // StudyDate, StudyId, Modality, PictureCount and PictureSize.
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Record", string.Empty);

            // The Record is attached before its children are filled in, so it is already in the
            // document if a later step throws.
            node.AppendChild(root);

            XmlNode pname = doc.CreateNode(XmlNodeType.Element, "PatientName", string.Empty);
            // Setting InnerText escapes markup characters, so a name containing '<' or '&' is
            // stored as plain text.
            pname.InnerText = patientName;
            root.AppendChild(pname);

            XmlNode sdate = doc.CreateNode(XmlNodeType.Element, "StudyDate", string.Empty);
            sdate.InnerText = studyDate;
            root.AppendChild(sdate);

            XmlNode sid = doc.CreateNode(XmlNodeType.Element, "StudyId", string.Empty);
            // An empty studyId leaves the element empty, while "123" becomes "(ID:123)".
            if(!"".Equals(studyId))
            {
                sid.InnerText = "(ID:" + studyId + ")";
            }
            root.AppendChild(sid);

            XmlNode md = doc.CreateNode(XmlNodeType.Element, "Modality", string.Empty);
            md.InnerText = modality;
            root.AppendChild(md);

            XmlNode pcount = doc.CreateNode(XmlNodeType.Element, "PictureCount", string.Empty);
            // A negative pictureCount leaves the element empty; for example, 3 becomes "3枚".
            if (pictureCount >= 0)
            {
                pcount.InnerText = pictureCount.ToString() + "枚";
            }
            root.AppendChild(pcount);

            XmlNode psize = doc.CreateNode(XmlNodeType.Element, "PictureSize", string.Empty);
            // Tests pictureCount, not pictureSize, so the size is written only when the count is;
            // 12.34 becomes "12.3MB".
            if (pictureCount >= 0)
            {
                psize.InnerText = pictureSize.ToString("#0.0") + "MB";
            }
            root.AppendChild(psize);

        }

        /// <summary>
        /// ファイルの諸量を記載する
        /// </summary>
        /// <param name="seriesNo">該当シリーズ一連No</param>
        /// <param name="pictureCount">該当シリーズイメージ枚数</param>
        /// <param name="pictureSize">該当シリーズのイメージ容量</param>
        public void add(
            string patienId
            , string patientName
            , string studyDate
            , string studyId
            , string modality
            , string seriesNo
            , int pictureCount
            , double pictureSize
            )
        {
            // Same layout as the overload above, plus a leading PatientId and a SeriesNo before
            // the counts, for eight children in all. The size here has no "MB" suffix.
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Record", string.Empty);

            node.AppendChild(root);

            XmlNode id = doc.CreateNode(XmlNodeType.Element, "PatientId", string.Empty);
            // A null or empty ID gives an empty element, while "P01" becomes "(P01)".
            id.InnerText = string.IsNullOrEmpty(patienId) ? "" : string.Format("({0})", patienId);
            root.AppendChild(id);

            XmlNode pname = doc.CreateNode(XmlNodeType.Element, "PatientName", string.Empty);
            pname.InnerText = patientName;
            root.AppendChild(pname);

            XmlNode sdate = doc.CreateNode(XmlNodeType.Element, "StudyDate", string.Empty);
            sdate.InnerText = studyDate;
            root.AppendChild(sdate);

            XmlNode sid = doc.CreateNode(XmlNodeType.Element, "StudyId", string.Empty);
            if (!"".Equals(studyId))
            {
                sid.InnerText = "(ID:" + studyId + ")";
            }
            root.AppendChild(sid);

            XmlNode md = doc.CreateNode(XmlNodeType.Element, "Modality", string.Empty);
            md.InnerText = modality;
            root.AppendChild(md);

            XmlNode snum = doc.CreateNode(XmlNodeType.Element, "SeriesNo", string.Empty);
            snum.InnerText = seriesNo;
            root.AppendChild(snum);

            XmlNode pcount = doc.CreateNode(XmlNodeType.Element, "PictureCount", string.Empty);
            if(pictureCount >= 0)
            {
                pcount.InnerText = pictureCount.ToString() + "枚";
            }
            root.AppendChild(pcount);

            XmlNode psize = doc.CreateNode(XmlNodeType.Element, "PictureSize", string.Empty);
            // As above, a negative pictureCount leaves both count and size empty; 12.34 is written
            // as "12.3".
            if (pictureCount >= 0)
            {
                psize.InnerText = pictureSize.ToString("#0.0");
            }
            root.AppendChild(psize);
        }

        internal void add()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    /// <summary>
    /// 配布ディレクトリ以下の関連ファイルの情報格納
    /// </summary>
    public class OtherDirInfo
    {
        private XmlDocument doc;
        private XmlNode node = null;

        public OtherDirInfo(XmlDocument doc)
        {
            this.doc = doc;
            // The same lookup as PatientSummaryInfo, so the section must exist in the template for
            // add to work.
            node = doc.SelectSingleNode("Report/OtherDirInfo");
        }

        /// <summary>
        /// 配布ディレクトリ直下の指定ディレクトリの諸量を記録する
        /// </summary>
        /// <param name="dirName">ディレクトリ名（DICOMDIRと同ディレクトリならDICOMDIR）</param>
        /// <param name="fileCount">ファイル数</param>
        /// <param name="fileSize">ファイルサイズ</param>
        public void add(string dirName, int fileCount, double fileSize)
        {
            // Each call appends one Dir element whose values are stored as attributes, not as
            // child text.
            XmlElement root = doc.CreateElement("Dir");
            node.AppendChild(root);

            root.SetAttribute("name", dirName);
            // "#,##0" adds group separators and drops decimals, so 12345 gives "12,345" in a
            // culture that groups with commas; fileSize 1234.56 formatted with "#,##0.0" gives
            // "1,234.6".
            root.SetAttribute("fileCount", fileCount.ToString("#,##0"));
            root.SetAttribute("fileSize", fileSize.ToString("#,##0.0"));
        }
    }

    /// <summary>
    /// メディアチェックの格納
    /// </summary>
    public class MediaRole
    {
        private XmlNode node = null;

        public MediaRole(XmlNode node)
        {
            // The check-result groups each bind to a child of Report/CheckResult. A checkOutPath
            // pointing into them, such as "Report/CheckResult/MediaRole/IsoCheck", makes
            // AbstractValidation.isValidateType true.
            this.node = node.SelectSingleNode("Report/CheckResult/MediaRole");
        }

        /// <summary>
        /// media_XXX接尾辞付きメタデータファイルの検査結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setIsoCheck(string value)
        {
            // Like the other setters, this throws if the template lacks the cell, because
            // SelectSingleNode then returns null.
            XmlNode cell = node.SelectSingleNode("IsoCheck");
            cell.InnerText = value;
        }
    }

    /// <summary>
    /// DICOMディスク要件1格納
    /// </summary>
    public class DicomDirRole
    {
        private XmlNode node = null;

        public DicomDirRole(XmlNode node)
        {
            // Holds the cells for the DICOMDIR checks. Each setter overwrites the text of one
            // named child, so a second call replaces the earlier result.
            this.node = node.SelectSingleNode("Report/CheckResult/DicomDirRole");
        }

        /// <summary>
        /// DICOMDIRファイルのチェック結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setRootCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("RootCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// DICOM PS3.10フォーマットかどうかの検査結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setDicomCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("DicomCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// タグ存在チェックの検査結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setMetaTagCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("MetaTagCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// タグ存在チェックの検査結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setDirTagCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("DirTagCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// 患者要素タグ存在チェックの検査結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setPatientTagCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("PatientTagCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// 検査要素タグ存在チェックの検査結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setStudyTagCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("StudyTagCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// シリーズ要素タグ存在チェックの検査結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setSeriesTagCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("SeriesTagCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// イメージ要素タグ存在チェック
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setImageTagCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("ImageTagCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// URIによる2重チェックの検査結果格納
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setRootDobleCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("RootDobleCheck");
            cell.InnerText = value;
        }
    }

    /// <summary>
    /// DICOMディスク要件2以降
    /// </summary>
    public class DicomFileRole
    {
        private XmlNode node = null;

        public DicomFileRole(XmlNode node)
        {
            // Cells for checks on the files below DICOMDIR. Its DicomCheck is a different node
            // from DicomDirRole's DicomCheck, though both setters share a name.
            this.node = node.SelectSingleNode("Report/CheckResult/DicomFileRole");
        }

        /// <summary>
        /// DICOMDIR配下ファイル存在チェック
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setExistCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("ExistCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// 拡張子および大文字小文字チェック
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setExtensionCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("ExtensionCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// DICOM PS3.10フォーマットのチェック
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setDicomCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("DicomCheck");
            cell.InnerText = value;
        }

        /// <summary>
        /// DICOM準拠の確認
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setOtherFileCheck(string value)
        {
            XmlNode cell = node.SelectSingleNode("OtherFileCheck");
            cell.InnerText = value;
        }

    }

    /// <summary>
    /// DICOMディスク要件 その他
    /// </summary>
    public class OtherRole
    {
        private XmlNode node = null;

        public OtherRole(XmlNode node)
        {
            // Holds a single cell, OtherDirDicomChk, under Report/CheckResult/OtherRole.
            this.node = node.SelectSingleNode("Report/CheckResult/OtherRole");
        }

        /// <summary>
        /// その他ファイルのDICOM PS3.10フォーマットの確認
        /// </summary>
        /// <param name="value">検査結果</param>
        public void setOtherDirDicomChk(string value)
        {
            XmlNode cell = node.SelectSingleNode("OtherDirDicomChk");
            cell.InnerText = value;
        }

    }
}
