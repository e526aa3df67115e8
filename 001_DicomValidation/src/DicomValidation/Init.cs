/*
 * Loads InitialSettings.xml from the started executable's folder into static fields shared by the
 * rest of the program: serial number, institution and contact text, level-3 check flags, media
 * directory, output settings, size ranges, the validation list and the numbered message table.
 * Creating an Init instance runs the load. The static save methods then edit that same XmlDocument
 * and write it back to the same path, so they need a constructed Init first, because xmlDoc is
 * null until then. Output, ValidationInfo and Massage each hold one parsed section; massageTable
 * maps message numbers to Massage objects.
 */
using System.IO;
using System.Reflection;
using DicomValidation.Common;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
namespace DicomValidation
{
    /// <summary>
    /// 共通部の初期化クラス.
    /// 本クラスのコンストラクタで共通部の初期化を行う。
    /// </summary>
    class Init
    {
        /// <summary>
        /// Set by the constructor and reused by every save method, so writes go back to the file
        /// that was read.
        /// </summary>
        private static string xmlPath = "";
        /// <summary>
        /// Kept after loading so the save methods change single nodes and save the whole loaded
        /// document.
        /// </summary>
        private static XmlDocument xmlDoc = null;
        /// <summary>
        /// Read from serialNo; addSerialNo increments it and writes it back.
        /// </summary>
        public static int no = 0;
        public static string medicalInstitutionName = "";
        public static string contact1 = "";
        public static string contact2 = "";
        /// <summary>
        /// レベル2Check強制フラグ
        /// </summary>
        public static bool IsForceLevel2 = false;
        /// <summary>
        /// レベル3Check時すべてのファイルのチェックを行うかどうかのフラグ
        /// </summary>
        public static bool IsLv3AllFileCheck = false;


        /// <summary>
        /// Made absolute by load; setMediaDirctory stores the given path unchanged.
        /// </summary>
        public static string mediaDirctory = "";
        public static Output output = new Output();
        /// <summary>
        /// Keys are ints parsed from each message's no attribute. Hashtable.Add throws on a
        /// repeated number.
        /// </summary>
        public static Hashtable massageTable = new Hashtable();

        //チェック項目リスト
        public static List<ValidationInfo> validations = new List<ValidationInfo>();
        /// <summary>
        /// ファイルサイズ別チェック項目リスト
        /// </summary>
        public static DicomValidation.Common.Runking runking = new DicomValidation.Common.Runking();

        /// <summary>
        /// load appends to the static collections. A second construction would add every message
        /// number again and massageTable.Add would throw.
        /// </summary>
        public Init()
        {
            // The entry assembly's folder is used so the settings file is found beside the started
            // executable, whatever the working directory is.
            string pathOfExe = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            xmlPath = pathOfExe + "\\InitialSettings.xml";

            load(xmlPath);

        }

        /**
         * 共通部の初期化を行う。
         */
        private void load(string path)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.Load(path);

            // These Init nodes are required. If one is missing, SelectSingleNode returns null and
            // InnerText throws. int.Parse also throws on a non-numeric serial.
            Init.no = int.Parse(xmlDoc.SelectSingleNode("DicomChecker/Init/serialNo").InnerText);
            Init.medicalInstitutionName = xmlDoc.SelectSingleNode("DicomChecker/Init/MedicalInstitutionName").InnerText;
            Init.contact1 = xmlDoc.SelectSingleNode("DicomChecker/Init/Contact1").InnerText;
            Init.contact2 = xmlDoc.SelectSingleNode("DicomChecker/Init/Contact2").InnerText;
            // Lv3Check flags are optional. A missing node, or any text other than "true" in any
            // case, leaves them false. For example "TRUE" gives true and "yes" gives false.
            XmlNode tmp = xmlDoc.SelectSingleNode("DicomChecker/Lv3Check/ForceLevel2");
            Init.IsForceLevel2 = (tmp != null && tmp.InnerText.ToLower() == "true");
            tmp = xmlDoc.SelectSingleNode("DicomChecker/Lv3Check/AllFileCheck");
            Init.IsLv3AllFileCheck = (tmp != null && tmp.InnerText.ToLower() == "true");
            // GetFullPath resolves a relative setting against the current working directory, not
            // the executable folder.
            Init.mediaDirctory = System.IO.Path.GetFullPath(xmlDoc.SelectSingleNode("DicomChecker/Init/MediaDirctory").InnerText);

            Init.output.load(xmlDoc.SelectSingleNode("DicomChecker/Output"));

            XmlNodeList items = xmlDoc.SelectNodes("DicomChecker/SizeRanking/Range");
            foreach (XmlNode item in items)
            {
                // A missing Min or Max becomes "" rather than null. For example, Range with only
                // Max="10" adds ("", "10", text).
                XmlNode attMin = item.Attributes["Min"];
                
                string Min = "";
                if (attMin != null)
                {
                    Min = attMin.Value;
                }
                XmlNode attMax = item.Attributes["Max"];
                
                string Max = "";
                if (attMax != null)
                {
                    Max = attMax.Value;
                }
                string text = item.InnerText;

                Init.runking.Add(Min, Max, text);

            }

            XmlNodeList xmlX = xmlDoc.SelectNodes("DicomChecker/Validations/Group");
            foreach (XmlNode x in xmlX)
            {
                // The group name is copied into each ValidationInfo of the group. The attributes
                // name, type, Checked and processNo and the child elements Class and CheckOutPath
                // are all required. Checked goes through bool.Parse, so only "true" or "false" in
                // any case is accepted.
                string group = x.Attributes["name"].Value;

                XmlNodeList xml = x.SelectNodes("Validation");
                foreach (XmlNode v in xml)
                {
                    string type = v.Attributes["type"].Value;
                    bool check = bool.Parse(v.Attributes["Checked"].Value);
                    string className = v.SelectSingleNode("Class").InnerText;
                    string checkOutPath = v.SelectSingleNode("CheckOutPath").InnerText;
                    int processNo = int.Parse(v.Attributes["processNo"].Value);
                    string Discription = v.Attributes["name"].Value;
                    Init.validations.Add(new ValidationInfo(type, processNo, check, className, checkOutPath, group, Discription));
                }
            }

            // The Massage constructor throws InitException on an unknown type. That stops load
            // partway, and entries added before it stay in the static tables.
            XmlNodeList massages = xmlDoc.SelectNodes("DicomChecker/MassageMap/Massage");
            foreach (XmlNode massage in massages)
            {
                string no = massage.Attributes["no"].Value;
                string type = massage.Attributes["type"].Value;
                string tab = massage.Attributes["tab"].Value;

                Init.massageTable.Add(int.Parse(no), new Massage(type, massage.InnerText, tab));
            }

        }
        /// <summary>
        /// Writes the path into the loaded document, saves the file, then updates the field. No
        /// GetFullPath is applied here.
        /// </summary>
        public static void setMediaDirctory(string path)
        {
            xmlDoc.SelectSingleNode("DicomChecker/Init/MediaDirctory").InnerText = path;
            xmlDoc.Save(xmlPath);
            mediaDirctory = path;

        }

        /// <summary>
        /// Increments in memory first, then persists. For example, 41 becomes 42 in both Init.no
        /// and serialNo.
        /// </summary>
        public static void addSerialNo()
        {
            Init.no++;
            xmlDoc.SelectSingleNode("DicomChecker/Init/serialNo").InnerText = Init.no.ToString();
            xmlDoc.Save(xmlPath);
        }

        /// <summary>
        /// Changes to the static text fields reach the file only when this is called.
        /// </summary>
        public static void saveEditField()
        {
            xmlDoc.SelectSingleNode("DicomChecker/Init/MedicalInstitutionName").InnerText = Init.medicalInstitutionName;
            xmlDoc.SelectSingleNode("DicomChecker/Init/Contact1").InnerText = Init.contact1;
            xmlDoc.SelectSingleNode("DicomChecker/Init/Contact2").InnerText = Init.contact2;
            xmlDoc.Save(xmlPath);
        }
    }
    /// <summary>
    /// 出力設定情報格納用クラス.
    /// </summary>
    public class Output
    {
        public string outputDirctory = "";
        public string outputFileName = "";
        public string templatePath = "";
        public string xslFilePath = "";
        public string imageInfoXslFilePath = "";
        public bool autoNumbering;

        /// <summary>
        /// All six elements are required. OutputFileNameAutoNumbering must parse as a bool, and
        /// every path except OutputFileName is made absolute against the working directory.
        /// </summary>
        public void load(XmlNode node)
        {
            this.autoNumbering = bool.Parse(node.SelectSingleNode("OutputFileNameAutoNumbering").InnerText);
            this.outputDirctory = System.IO.Path.GetFullPath(node.SelectSingleNode("OutputDirctory").InnerText);
            this.outputFileName = node.SelectSingleNode("OutputFileName").InnerText;
            this.templatePath = System.IO.Path.GetFullPath(node.SelectSingleNode("TemplatePath").InnerText);
            this.xslFilePath = System.IO.Path.GetFullPath(node.SelectSingleNode("XslFilePath").InnerText);
            this.imageInfoXslFilePath = System.IO.Path.GetFullPath(node.SelectSingleNode("ImageInfoXslFilePath").InnerText);
        }

    }

    /// <summary>
    /// 各チェック時のDicomValidationの情報を格納するクラス.
    /// </summary>
    class Validations
    {
        public List<ValidationInfo> before = new List<ValidationInfo>();//プロンプト入力前のチェックリスト
        public List<ValidationInfo> patient = new List<ValidationInfo>();//プロンプト入力時のチェックリスト
        public List<ValidationInfo> after = new List<ValidationInfo>();//プロンプト入力後のチェックリスト
    }

    /// <summary>
    /// One Validation entry from the settings file.
    /// </summary>
    class ValidationInfo
    {
        /// <summary>
        /// チェック処理グループの名称
        /// </summary>
        public string CheckGroupName = String.Empty;
        /// <summary>
        /// チェック処理の名称
        /// </summary>
        public string Discription = String.Empty;
        /// <summary>
        /// 各チェック用のValidation*クラス(Validationインターフェース実装クラス)
        /// </summary>
        public string className = "";
        /// <summary>
        /// 各チェック用のValidation*クラスType(画像系（Image)か管理系(Admin))
        /// </summary>
        public string type = "";
        /// <summary>
        /// 各チェック時の出力エラーリスト
        /// </summary>
        public string checkOutPath = "";

        public int processNo;
        public bool check;

        public ValidationInfo(string type, int processNo, bool check, string className, string checkOutPath, string checkGroupName, string discription)
        {
            this.className = className;
            this.type = type;
            this.check = check;
            this.checkOutPath = checkOutPath;
            this.processNo = processNo;
            CheckGroupName = checkGroupName;
            Discription = discription;
        }

        /// <summary>
        /// This overload leaves CheckGroupName and Discription as String.Empty.
        /// </summary>
        public ValidationInfo(string type, int processNo, bool check, string className, string checkOutPath)
        {
            this.className = className;
            this.type = type;
            this.check = check;
            this.checkOutPath = checkOutPath;
            this.processNo = processNo;
        }

    }

    class Massage
    {

        private DicomValidation.Validation.Validate.RSULT validateType;

        private string massage = "";
        
        private int tab;

        /// <summary>
        /// Type matching is case-sensitive, so "error" throws InitException. A tab that int.Parse
        /// rejects, including null or empty, becomes 0.
        /// </summary>
        public Massage(string type, string massage,string tab){
            if ("FATAL".Equals(type))
            {
                validateType = DicomValidation.Validation.Validate.RSULT.FATAL;
            }
            else if("ERROR".Equals(type))
            {
                validateType = DicomValidation.Validation.Validate.RSULT.ERROR;
            }
            else if("WARNING".Equals(type))
            {
                validateType = DicomValidation.Validation.Validate.RSULT.WARNING;
            }
            else{
                throw new InitException("MassageのTypeにFATAL,ERROR,WARNINGのいずれかを設定してください。");
            }
            this.massage = massage;
            try
            {
                this.tab = int.Parse(tab);
            }
            catch (System.Exception)
            {
                this.tab = 0;
            }
        }

        public string MASSAGE
        {
            get
            {
                return this.massage;
            }
            private set
            {
                this.massage = value;
            }
        }

        public DicomValidation.Validation.Validate.RSULT ValidateType
        {
            get
            {
                return this.validateType;
            }
        }

        public int TAB
        {
            get
            {
                return this.tab;
            }
        }
    }

    class InitException : System.Exception
    {
        public InitException(string massage)
            : base(massage)
        {
        }
    }
}
