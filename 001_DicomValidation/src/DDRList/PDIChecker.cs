#pragma warning disable 1591

namespace DDRList {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DicomDirListItem {
        
        private string patientsNameField;
        
        private string patientIDField;
        
        private string patientsBirthDateField;
        
        private string patientSexField;
        
        private string studyDateField;
        
        private string studyTimeField;
        
        private string studyInstanceUIDField;
        
        private string studyIDField;
        
        private string modalityField;
        
        private string seriesInstanceUIDField;
        
        private string seriesNumberField;
        
        private string recordTypeField;
        
        private string fileIDField;
        
        private string sOPClassUIDField;
        
        private string sOPInstanceUIDField;
        
        private string transferSyntaxUIDField;
        
        private string instanceNumberField;
        
        private DicomDirListItemErrorList[] errorListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string PatientsName {
            get {
                return this.patientsNameField;
            }
            set {
                this.patientsNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string PatientsBirthDate {
            get {
                return this.patientsBirthDateField;
            }
            set {
                this.patientsBirthDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string PatientSex {
            get {
                return this.patientSexField;
            }
            set {
                this.patientSexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string StudyDate {
            get {
                return this.studyDateField;
            }
            set {
                this.studyDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string StudyTime {
            get {
                return this.studyTimeField;
            }
            set {
                this.studyTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string StudyInstanceUID {
            get {
                return this.studyInstanceUIDField;
            }
            set {
                this.studyInstanceUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string StudyID {
            get {
                return this.studyIDField;
            }
            set {
                this.studyIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string Modality {
            get {
                return this.modalityField;
            }
            set {
                this.modalityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public string SeriesInstanceUID {
            get {
                return this.seriesInstanceUIDField;
            }
            set {
                this.seriesInstanceUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public string SeriesNumber {
            get {
                return this.seriesNumberField;
            }
            set {
                this.seriesNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public string RecordType {
            get {
                return this.recordTypeField;
            }
            set {
                this.recordTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=12)]
        public string FileID {
            get {
                return this.fileIDField;
            }
            set {
                this.fileIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=13)]
        public string SOPClassUID {
            get {
                return this.sOPClassUIDField;
            }
            set {
                this.sOPClassUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=14)]
        public string SOPInstanceUID {
            get {
                return this.sOPInstanceUIDField;
            }
            set {
                this.sOPInstanceUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=15)]
        public string TransferSyntaxUID {
            get {
                return this.transferSyntaxUIDField;
            }
            set {
                this.transferSyntaxUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=16)]
        public string InstanceNumber {
            get {
                return this.instanceNumberField;
            }
            set {
                this.instanceNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ErrorList", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=17)]
        public DicomDirListItemErrorList[] ErrorList
        {
            get
            {
                return this.errorListField;
            }
            set
            {
                this.errorListField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DicomDirListItemErrorList {
        
        private string errorCountField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string ErrorCount {
            get {
                return this.errorCountField;
            }
            set {
                this.errorCountField = value;
            }
        }
    }
}
namespace DicomDirCheck.Validation {
    using DicomValidation.Validation;
    using DicomValidation.Validation.Exception;
    using System.IO;
    
    
    /// Existence check of DicomDirFile
    internal class DicomDirExistsChecker : AbstractValidation, BeforeValidationIF, OutputIF {

        /// <summary>
        /// Validation
        /// Sets an error and throws when the DICOMDIR file does not exist under the given path.
        /// </summary>
        /// <param name="rootPath">Check target path.</param>
        /// <exception cref="ValidationException">When the DICOMDIR file does not exist.</exception>
        public void validation(string rootPath) {

            string dicomDirPath = Path.Combine(rootPath, "DICOMDIR");
            FileInfo dicomDirInfo = new FileInfo(dicomDirPath);
            if (!dicomDirInfo.Exists) {
                setError(2011);
                throw new ValidationException(2011);
            }
            this.validate.setValidate(DicomValidation.Validation.Validate.RSULT.PASS);
        }
    }
}
namespace OtherCheck.Validation {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using DicomValidation.Validation;
    using DicomValidation.Data;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Other directories DICOM check.
    /// </summary>
    internal class OtherDirDicomChecker : AbstractValidation, AfterValidationIF, OutputIF {

        private List<String> rootDirList = new List<string>();
        public List<OtherDirInfo> dirInfoList = new List<OtherDirInfo>();
        private String dicomDirPath = "";

        public void validation(String rootPath, List<Patient> list, List<FileInfo> imagePathList) {

            foreach (FileInfo fileInfo in imagePathList) {
                String path = fileInfo.FullName.Substring(rootPath.Length);
                Regex reg = new Regex("^" + Regex.Escape(Path.DirectorySeparatorChar.ToString()));
                path = reg.Replace(path, "");
                String dir = path.Substring(0, path.IndexOf(Path.DirectorySeparatorChar) < 0 ? 0 : path.IndexOf(Path.DirectorySeparatorChar));
                path = Path.Combine(rootPath, dir);
                if (!this.rootDirList.Contains(path)) {
                    this.rootDirList.Add(path);
                }
            }

            String[] rootDirArray = Directory.GetDirectories(rootPath);
            foreach (String dir in rootDirArray) {
                if (!this.rootDirList.Contains(dir)) {
                    this.dirInfoList.Add(new OtherDirInfo(dir));
                }
            }

            this.dicomDirPath = Path.Combine(rootPath, "DICOMDIR");
            if (this.isOtherDicomCheck(rootPath)) {
                this.validate.setValidate(Validate.RSULT.ERROR);
            }
            else {
                this.validate.setValidate(Validate.RSULT.PASS);
            }
        }

        private bool isOtherDicomCheck(String folder) {

            OtherDirInfo info = null;
            foreach (OtherDirInfo temp in dirInfoList) {
                if (folder == temp.dirFullPath || folder.StartsWith(temp.dirFullPath + Path.DirectorySeparatorChar)) {
                    info = temp;
                    break;
                }
            }

            bool ret = false;
            String[] fileArray = Directory.GetFiles(folder);
            foreach (String file in fileArray) {
                if (dicomDirPath.Equals(file)) {
                    continue;
                }
                try {
                    FileInfo fileInfo = new FileInfo(file);
                    if (isDicom(fileInfo)) {
                        setError(4011, file);
                        ret = true;
                    }
                    if (info != null) {
                        info.addCount();
                        info.addSize(fileInfo.Length);
                    }
                }
                catch {
                    setError(4012, file);
                    ret = true;
                }
            }

            String[] dirArray = Directory.GetDirectories(folder);
            foreach (String dir in dirArray) {
                if (this.rootDirList.Contains(dir)) {
                    continue;
                }
                try {
                    if (this.isOtherDicomCheck(dir)) {
                        ret = true;
                    }
                }
                catch {
                    setError(4012, dir);
                    ret = true;
                }
            }
            return ret;
        }

        public bool isDicom(FileInfo fileInfo) {
            FileStream fileStream = null;
            try {
                fileStream = fileInfo.OpenRead();
                byte[] bs = new byte[132];
                fileStream.Read(bs, 0, 132);
                if (bs.Length > 131) {
                    byte[] bs1 = new byte[4];
                    bs1[0] = bs[128];
                    bs1[1] = bs[129];
                    bs1[2] = bs[130];
                    bs1[3] = bs[131];
                    if ("DICM".Equals(Encoding.ASCII.GetString(bs1))) {
                        return true;
                    }
                    else {
                        return false;
                    }
                }
                else {
                    return false;
                }
            }
            catch (FileNotFoundException) {
                throw new DicomValidation.Validation.Exception.DicomFileNotFoundException(fileInfo.FullName);
            }
            finally {
                if (fileStream != null) {
                    fileStream.Close();
                }
            }
        }

        public override void output() {
            base.output();
            foreach (OtherDirInfo info in this.dirInfoList) {
                dicomCheckResultXml.otherDirInfo.add(info.dirName, info.count, info.getSize());

            }
        }
    }


    internal class OtherDirInfo {
        public String dirFullPath = "";
        public String dirName = "";
        public int count = 0;
        public double size = 0;

        public OtherDirInfo(String dirFullPath) {
            this.dirFullPath = dirFullPath;
            this.dirName = Path.GetFileName(dirFullPath);
        }

        public bool Equals(String dirName) {
            if (this.dirName.Equals(dirName)) {
                return true;
            }
            else {
                return false;
            }
        }
        public void addCount() {
            this.count++;
        }
        public void addSize(double size) {
            this.size += size;
        }


        public double getSize() {
            return this.size / 1024 / 1024;
        }

    }
}
namespace DicomValidation.Data{

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml.Serialization;

    /// <summary>
    /// Patient information
    /// </summary>
    public class Patient {

        /// <summary>
        /// Patient's ID
        /// </summary>
        public String id;

        /// <summary>
        /// Patient's UID
        /// </summary>
        public String uid = "";

        /// <summary>
        /// Patient's Name
        /// </summary>
        public String name = "";

        /// <summary>
        /// Study List
        /// </summary>
        public List<Study> study = new List<Study>();
        public override string ToString() {
            return "患者ID = " + id + ", 患者名 = " + name;
        }
    }

    /// <summary>
    /// Study information
    /// </summary>
    public class Study {

        /// <summary>
        /// StudyID
        /// </summary>
        public String id = "";

        /// <summary>
        /// Studyinstanceuid
        /// </summary>
        public String instanceUID = "";

        /// <summary>
        /// StudyDate
        /// </summary>
        public String date;

        /// <summary>
        /// StudyTime
        /// </summary>
        public String time;

        /// <summary>
        /// Series List
        /// </summary>
        public List<Series> series = new List<Series>();

        public Study() {

        }

        public Study(string id, string instanceUID, string date, string time) {
            this.id = id;
            this.instanceUID = instanceUID;
            this.date = date;
            this.time = time;

        }

        /// <summary>
        /// Convert any date string to yyyy/MM/dd format string
        /// </summary>
        /// <returns></returns>
        public string getStudyDate() {
            if (date == null) {
                return "";
            }
            else if ("".Equals(date)) {
                return "";
            }
            String ret;
            try {
                ret = DateTime.ParseExact(date, "yyyyMMdd", null).ToString("yyyy/MM/dd");
            }
            catch (Exception) {
                ret = date;
            }
            return ret;
        }

        /// <summary>
        /// 各種時刻のフォーマットで出力されている文字列を渡すと、HH:mm:ssのフォーマットで出力する
        /// </summary>
        /// <returns></returns>
        public string getStudyTime() {
            if (time == null) {
                return "";
            }
            else if ("".Equals(time)) {
                return "";
            }
            String ret;
            try {
                ret = DateTime.ParseExact(time, "HHmmss", null).ToString("HH:mm:ss");
            }
            catch (Exception) {
                ret = time;
            }
            return ret;
        }

        /// <summary>
        /// Convert using format string 
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return string.Format("検査ID = {0}, 検査インスタンスUID = {1}, 検査日 = {2}, 検査時刻 = {3}", id, instanceUID, getStudyDate(), getStudyTime());
        }
    }

    /// <summary>
    /// Series information
    /// </summary>
    public class Series {

        /// <summary>
        /// SeriesNumber
        /// </summary>
        public String number = "";

        /// <summary>
        /// Seriesinstanceuid
        /// </summary>
        public String instanceUID = "";

        /// <summary>
        /// Modality
        /// </summary>
        public String modality = "";

        /// <summary>
        /// Image List
        /// </summary>
        public List<Image> image = new List<Image>();

        /// <summary>
        /// Convert using format string 
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return string.Format("モダリティ = {0}, シリーズNo = {1}, シリーズインスタンスUID = {2}", modality, number, instanceUID);
        }
    }

    /// <summary>
    /// Image information
    /// </summary>
    public class Image {

        /// <summary>
        /// Whether or not file exists
        /// </summary>
        public bool exists = false;

        /// <summary>
        /// File size
        /// </summary>
        public long size = 0L;

        /// <summary>
        /// Instance UID
        /// </summary>
        public String instanceUID = "";

        /// <summary>
        /// File path
        /// </summary>
        public String filePath = "";
    }
}
namespace DicomValidation.Data {

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Errors confirmation
    /// </summary>
    public class ErrorInfo {

        /// <summary>
        /// Parameters
        /// </summary>
        private String[] param;

        /// <summary>
        /// Error defined data
        /// </summary>
        private Massage massage;

        /// <summary>
        /// Error number
        /// </summary>
        private String errorNo = "";

        /// <summary>
        /// Constructor with parameter
        /// </summary>
        /// <param name="errorNo"></param>
        /// <param name="param"></param>
        public ErrorInfo(int errorNo, params String[] param) {
            this.errorNo = errorNo.ToString();
            this.param = param;
            if (!DicomValidation.Init.massageTable.ContainsKey(errorNo)) {
                DicomValidation.Init.massageTable.Add(errorNo, new Massage("ERROR", string.Format("(内部エラー){0}は定義されていないエラーです。InitialSettings.xmlを確認してください。", errorNo), "1"));
            }
            this.massage = (Massage)DicomValidation.Init.massageTable[errorNo];
        }

        /// <summary>
        /// Constructor with parameter
        /// </summary>
        /// <param name="errorNo"></param>
        /// <param name="massageSpaceIndex"></param>
        /// <param name="param"></param>
        public ErrorInfo(int errorNo, int massageSpaceIndex, params String[] param) : this(errorNo, param) {
        }

        /// <summary>
        /// Convert error information as a string
        /// </summary>
        /// <returns></returns>
        public String getMessage() {
            return massage.MASSAGE;
        }

        /// <summary>
        /// Get error type
        /// </summary>
        /// <returns></returns>
        public DicomValidation.Validation.Validate.RSULT getErrorType() {
            return massage.ValidateType;
        }

        /// <summary>
        /// Get parameters
        /// </summary>
        /// <returns></returns>
        public String[] getParam() {
            return param;
        }

        public string MassageTAB {
            get {
                return "".PadLeft(this.massage.TAB * 5, char.Parse(" "));
            }
        }

        public string ParmaterTAB {
            get {
                return "".PadLeft((this.massage.TAB + 1) * 5, char.Parse(" "));
            }
        }
    }
}
namespace DORSAREN.PDIChecker {

    /// <summary>
    /// PDIデータリストに表示する情報クラス
    /// </summary>
    public class PrintDataInfo {
        /// <summary>
        /// 施設名を表示するプロパティです
        /// </summary>
        public string FacilityName {
            set { this._facilityName = value; }
            get { return this._facilityName; }
        }

        /// <summary>
        /// 患者名を表示するプロパティです
        /// </summary>
        public string PatientName {
            set { this._patientName = value; }
            get { return this._patientName; }
        }

        /// <summary>
        /// 作成日を表示するプロパティです
        /// </summary>
        public string CreateDate {
            set { this._createDate = value; }
            get { return this._createDate; }
        }

        /// <summary>
        /// 連絡先1を表示するプロパティです
        /// </summary>
        public string Contact1 {
            set { this._contact1 = value; }
            get { return this._contact1; }
        }

        /// <summary>
        /// 連絡先2を表示するプロパティです
        /// </summary>
        public string Contact2 {
            set { this._contact2 = value; }
            get { return this._contact2; }
        }

        /// <summary>
        /// 施設名
        /// </summary>
        private string _facilityName = string.Empty;
        /// <summary>
        /// 患者名
        /// </summary>
        private string _patientName = string.Empty;
        /// <summary>
        /// 作成日
        /// </summary>
        private string _createDate = string.Empty;
        /// <summary>
        /// 連絡窓口1
        /// </summary>
        private string _contact1 = string.Empty;
        /// <summary>
        /// 連絡窓口2
        /// </summary>
        private string _contact2 = string.Empty;
    }
}
namespace ImageInfo.Validation {

    using System;
    using System.Collections.Generic;
    using System.Text;
    using DicomValidation.Validation;
    using DicomValidation.Data;
    using System.IO;
    using DicomValidation.Validation.Exception;

    class TotalSummary : AbstractDetailValidation, ValidationIF, OutputIF {

        public List<String> patientList = new List<string>();
        public List<String> studyList = new List<string>();
        public List<String> seriesList = new List<string>();

        public long size = 0L;
        public int count = 0;


        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo) {
            if (!patientList.Contains(patient.id)) {
                patientList.Add(patient.id);
            }
            String ps = patient.id + study.id;
            if (!studyList.Contains(ps)) {
                studyList.Add(ps);
            }
            String pss = ps + series.number.PadLeft(10, char.Parse("0"));
            if (!seriesList.Contains(pss)) {
                seriesList.Add(pss);
            }

            if (image.size == 0) {
                if (fileInfo.Exists) {
                    image.size = fileInfo.Length;
                }
            }
            this.addCount();
            this.addSize(image.size);
        }

        public void addCount() {
            this.count++;
        }

        public void addSize(long size) {
            this.size += size;
        }

        public double getSize() {
            return (double)size / 1024 / 1024;
        }

        public override void output() {
            if (patientList.Count != 0) {
                dicomCheckResultXml.pictureInfo.setPatientCount(patientList.Count.ToString());
                dicomCheckResultXml.pictureInfo.setStudyCount(studyList.Count.ToString());
                dicomCheckResultXml.pictureInfo.setSeriesCount(seriesList.Count.ToString());
                dicomCheckResultXml.pictureInfo.setPictureCount(this.count.ToString());
                dicomCheckResultXml.pictureInfo.setPictureSize(getSize().ToString("#0.0"));
                dicomCheckResultXml.pictureInfo.setSizeRunk(DicomValidation.Init.runking.ToString(getSize()));
            }
            else {
                dicomCheckResultXml.pictureInfo.setPatientCount("　");
                dicomCheckResultXml.pictureInfo.setStudyCount(" ");
                dicomCheckResultXml.pictureInfo.setSeriesCount(" ");
                dicomCheckResultXml.pictureInfo.setPictureCount(" ");
                dicomCheckResultXml.pictureInfo.setPictureSize(" ");
                dicomCheckResultXml.pictureInfo.setSizeRunk(" ");
            }
        }
    }

    class PatientStudySummary : AbstractDetailValidation, ValidationIF, OutputIF {

        public List<Summary> list = new List<Summary>();

        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo) {
            if (image.size == 0) {
                if (fileInfo.Exists) {
                    image.size = fileInfo.Length;
                }
            }
            bool find = false;
            foreach (Summary sum in list) {
                if (sum.Equals(patient.id, study.id, study.getStudyDate(), series.modality, series.number)) {
                    sum.addCount();
                    sum.addSize(image.size);
                    sum.addFileId(image.filePath);
                    find = true;
                }
            }
            if (!find) {
                Summary sum = new Summary(patient.id, patient.name, study.id, study.getStudyDate(), series.modality, series.number);
                sum.addCount();
                sum.addSize(image.size);
                sum.addFileId(image.filePath);
                list.Add(sum);
            }
        }

        public override void output() {
            if (list.Count != 0) {
                foreach (Summary sum in list) {
                    dicomCheckResultXml.summaryInfo.add(sum.patientId, sum.patientName, sum.studyDate, sum.studyId, sum.modality, sum.seriesNo, sum.count, sum.getSize());
                }
            } else {
                dicomCheckResultXml.summaryInfo.add("　", null, "", "", -1, -1d);
            }
        }
    }

    class Summary {
        public String patientId = "";
        public String patientName = "";
        public String studyId = "";
        public String studyDate;
        public String modality = "";
        public String seriesNo = "";
        public long size = 0;
        public int count = 0;
        private List<String> fileIdList = new List<string>();
        public string[] fileIds {
            get {
                return this.fileIdList.ToArray();
            }
        }

        public Summary(String patientId, String patientName, String studyId, String studyDate, String modality, String seriesNo) {
            this.patientId = patientId;
            this.patientName = patientName;
            this.studyId = studyId;
            this.studyDate = studyDate;
            this.modality = modality;
            this.seriesNo = seriesNo;
        }

        public bool Equals(String patientId, String studyId, String studyDate, String modality, String seriesNo) {
            if (this.patientId.Equals(patientId)) {
                if (this.studyId.Equals(studyId)) {
                    if ((this.studyDate == null && studyDate == null) || (this.studyDate != null && this.studyDate.Equals(studyDate))) {
                        if (this.modality.Equals(modality)) {
                            if (this.seriesNo.Equals(seriesNo)) {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public bool MatchedStudy(Summary sum) {
            return MatchedStudy(sum.patientId, sum.studyId, sum.studyDate);
        }

        public bool MatchedStudy(String patientId, String studyId, String studyDate) {
            if (this.patientId.Equals(patientId)) {
                if (this.studyId.Equals(studyId)) {
                    if ((this.studyDate == null && studyDate == null) || (this.studyDate != null && this.studyDate.Equals(studyDate))) {
                        return true;
                    }
                }
            }
            return false;
        }


        public void addCount() {
            this.count++;
        }
        public void addSize(long size) {
            this.size += size;
        }
        public void addFileId(String fileId) {
            this.fileIdList.Add(fileId);
        }

        public double getSize() {
            return (double)this.size / 1024 / 1024;
        }


    }


}
namespace DicomValidation.Validation.Exception {

    using System;
    using System.Collections.Generic;
    using System.Text;
    using DicomValidation.Data;

    /// <summary>
    /// In case the DICOMDIR file is not found.
    /// </summary>
    class DicomDirFileNotFoundException : ValidationException {

        private const int MassageNo = 2021;

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="dicomFilePath"></param>
        public DicomDirFileNotFoundException(string dicomFilePath)
            : base(DicomDirFileNotFoundException.getMessage(MassageNo, dicomFilePath)) {
        }

        /// <summary>
        /// Get massage
        /// </summary>
        /// <param name="mssageNo"></param>
        /// <param name="param1"></param>
        /// <returns></returns>
        public static String getMessage(int mssageNo, String param1) {
            String massage = Init.massageTable[mssageNo].ToString();
            return massage.Replace("#PRM1#", param1);
        }
    }
}
