/*
 * Runs the level-3 DICOM instance check through PDILv3CheckMain and passes its progress on to a
 * caller's callback and log. Check first clears old results from the output directory. It then
 * builds one order per file to check, either the first file of each series or every file, and
 * records each order's series and file position in a parallel list. The library calls
 * checkCallback for each state: on Result it logs, folds per-file results into series and total
 * results, and forwards each finished series; on End it merges the per-file HTML reports into one
 * total report. A static constructor decides once whether the checker is enabled, whether the
 * license failed and whether an EULA must be shown.
 */
using System;
using System.Collections.Generic;
using DORSAREN.PDILv3Checker;
using DORSAREN.PDILv3Checker.LicenseManage;
using System.Xml;
using System.IO;
using DicomValidation.LogOutput;
using DicomValidation.Data;


namespace DORSAREN.PDIChecker {
/// <summary>
/// One instance keeps per-run state in fields that Check resets, so each Check call starts with
/// fresh orders, totals and cancellation.
/// </summary>
public class PDILv3CheckManager
{
    /// <summary>
    /// Exit codes of PDIChecker.exe.
    /// </summary>
    public enum ExitCode {
        InitializeError = 1,
        LicenseKeyError = 2,
        LicenseKeyNotAccepted = 3,
        UnexpectedError = 9
    }

    /// <summary>
    /// Caller notification, called directly or marshalled through the ISynchronizeInvoke given to
    /// the constructor.
    /// </summary>
    public delegate void Callback(CallbackArg arg);

    public class CallbackArg
    {
        public  CallbackState   State;
        /// <summary>
        /// Counts stay -1 unless copied from a library argument; SeriesCount is set only on
        /// series-completion events, as the 1-based series number.
        /// </summary>
        public  int             TotalCheckCount = -1;
        public  int             CurrentCheckCount = -1;
        public  int             SeriesCount = -1;
        public  string          Result = "";
        public  string          Message = "";

        public  CallbackArg()
        {
        }

        /// <summary>
        /// Maps the library state by name; a state outside the four cases leaves State at 0, which
        /// no CallbackState member has. Result and Message stay empty when the library argument
        /// carries no result.
        /// </summary>
        public  CallbackArg(PDILv3CheckCallbackArg arg)
        {
            switch (arg.State)
            {
                case PDILv3CallbackState.Start:
                    this.State = CallbackState.Start;
                    break;
                case PDILv3CallbackState.Result:
                    this.State = CallbackState.Result;
                    break;
                case PDILv3CallbackState.End:
                    this.State = CallbackState.End;
                    break;
                case PDILv3CallbackState.Cancel:
                    this.State = CallbackState.Cancel;
                    break;
            }
            this.TotalCheckCount = arg.TotalCheckCount;
            this.CurrentCheckCount = arg.CurrentCheckCount;
            if (arg.Result != null)
            {
                this.Result = arg.Result.Result;
                this.Message = arg.Result.Message;
            }
        }
    }

    public enum CallbackState {
        Start = 1,
        Result = 2,
        End = 8,
        Cancel = 9
    }

    /// <summary>
    /// Name of the merged report that makeReportHtml writes next to the first per-file report.
    /// </summary>
    public static string ResultHtmlFileName { get { return RESULTHTMLFILENAME; } }

    /// <summary>
    /// The question marks are replaced by the order number formatted as _0000, so order 7 gives
    /// DicomLv3CheckResult_0007.xml; InitOutDir uses the same pattern as a wildcard to delete
    /// earlier results.
    /// </summary>
    private static readonly string RESULTXMLPTN = "DicomLv3CheckResult?????.xml";
    private static readonly string RESULTHTMLPTN = "DicomLv3CheckReport?????.html";
    private static readonly string RESULTHTMLFILENAME = "DicomLv3CheckReportTotal.html";

    /// <summary>
    /// _orderList and _seriesfileIdIndexList are filled in step, so entry n of each describes the
    /// same check; checkCallback relies on that pairing.
    /// </summary>
    private List<PDILv3CheckOrderInfo> _orderList;
    private List<string> _seriesfileIdIndexList;

    private System.ComponentModel.ISynchronizeInvoke _syncObj;
    private Callback _callback;
    /// <summary>
    /// Set by Cancel, read by checkCallback, cleared at the start of each Check.
    /// </summary>
    private bool _isCancel = false;
    private bool _isAllFilesCheck = false;

    private LogOutputIF _logOutput;

    public static readonly string LV3CHECKDLL = "PDILv3Checker.dll";

    internal PDILv3CheckManager(System.ComponentModel.ISynchronizeInvoke syncObj, Callback callback) :
        this(syncObj, callback, null)
    { }

    internal PDILv3CheckManager(System.ComponentModel.ISynchronizeInvoke syncObj, Callback callback, LogOutputIF logOutput)
    {
        _syncObj = syncObj;
        _callback = callback;
        _logOutput = logOutput;
    }

    /// <summary>
    /// Checks only one file per series.
    /// </summary>
    internal void Check(string AssigningAuthorityName, string targetBaseDir, ImageInfo.Validation.Summary[] targets, string outDir)
    {
        this.Check(AssigningAuthorityName, targetBaseDir, targets, outDir, false);
    }

    internal void Check(string AssigningAuthorityName, string targetBaseDir, ImageInfo.Validation.Summary[] targets, string outDir, bool isAllFilesCheck)
    {
        // Run state is reset first so results from an earlier run don't leak into the new totals.
        _isCancel = false;
        _isAllFilesCheck = isAllFilesCheck;
        _svResultSeries = "";
        _svResultTotal = "";

        // An empty or undeletable output directory throws here, before any order is built or the
        // check starts.
        InitOutDir(outDir);

        _orderList = new List<PDILv3CheckOrderInfo>();
        _seriesfileIdIndexList = new List<string>();
        // num counts orders across all series from 1 and numbers the result files; indSeries is
        // the 0-based series position.
        int num = 0;
        int indSeries = -1;
        foreach (ImageInfo.Validation.Summary sm in targets)
        {
            indSeries++;
            // Without all-files mode only the first file ID of each series is checked.
            int fileIdCount = isAllFilesCheck ? sm.fileIds.Length : 1;
            for (int indFile = 0; indFile < fileIdCount; indFile++)
            {
                num++;
                PDILv3CheckOrderInfo order = new PDILv3CheckOrderInfo();
                order.TargetDicomFilePath = Path.Combine(targetBaseDir, sm.fileIds[indFile]);
                order.ResultXmlFilePath = Path.Combine(outDir, RESULTXMLPTN.Replace("?????", num.ToString("_0000")));
                order.ResultHtmlFilePath = Path.Combine(outDir, RESULTHTMLPTN.Replace("?????", num.ToString("_0000")));
                //// INSTANCEレベルチェックで必要な情報の取得は呼び出し元のexe（dll）で必要なため、
                //// 提出PDIチェッカではこの値は固定で与えています。（独自チェッカではDVD履歴から取得する等してください）
                order.AcceptDefaultValue = true; //　dllで設定するかどうか。
                // Always true here, so the authority name and display fields are always filled.
                if (order.AcceptDefaultValue)
                {
                    //// （必ず必要） 保管機関アノテーション情報は呼び出し元で指定してください。
                    order.AssigningAuthorityName = AssigningAuthorityName;
                    //// （オプショナル） 表示用用のシリーズ情報については、呼び出し元で指定してください。
                    order.PatientName = sm.patientName;
                    order.StudyDate = sm.studyDate;
                    order.Modality = sm.modality;
                    order.SeriesNo = sm.seriesNo;
                    order.FileID = sm.fileIds[indFile];
                }
                this._orderList.Add(order);
                // Stores the 1-based series number, file number and files in the series; the third
                // of five files in the second series gives "2,3,5".
                this._seriesfileIdIndexList.Add(String.Format("{0},{1},{2}", indSeries + 1, indFile + 1, fileIdCount));
            }
        }

        PDILv3CheckMain main = new PDILv3CheckMain();
        // checkCallback is the progress handler; the order array keeps the same sequence as
        // _seriesfileIdIndexList.
        main.Run(this._orderList.ToArray(), this.checkCallback, null, true);
    }

    internal void Cancel()
    {
        // Only sets a flag; the next library callback sees it and sets IsCancel on that argument.
        _isCancel = true;
    }

    private void InitOutDir(string outDir)
    {
        if (string.IsNullOrEmpty(outDir))
        {
            throw new ArgumentException("出力先ディレクトリが指定されていません。");
        }

        // Old result files are removed so that a file this run doesn't rewrite can't be merged
        // from an earlier run.
        if (System.IO.Directory.Exists(outDir))
        {
            List<string> targetFileList = new List<string>();
            targetFileList.AddRange(System.IO.Directory.GetFiles(outDir, RESULTXMLPTN));
            targetFileList.AddRange(System.IO.Directory.GetFiles(outDir, RESULTHTMLPTN));
            foreach (string targetFile in targetFileList)
            {
                bool isDel = false;
                // Each stale result file gets up to three delete attempts; the third failure is
                // thrown.
                for (int i = 0; i < 3 && !isDel; i++)
                {
                    try
                    { System.IO.File.Delete(targetFile); isDel = true; }
                    catch (Exception e) { if (i == 2) { throw new ApplicationException(string.Format("出力先ファイル[{0}]の事前削除に失敗しました。({1})", targetFile, e.Message)); } }
                }
            }
        }
        else
        {
            try
            {
                // Access and other failures are rethrown as ApplicationException naming the
                // directory.
                System.IO.Directory.CreateDirectory(outDir);
            }
            catch (UnauthorizedAccessException)
            {
                throw new ApplicationException(string.Format("出力先ディレクトリ[{0}]が作成できませんでした。", outDir));
            }
            catch (Exception e)
            {
                throw new ApplicationException(string.Format("出力先ディレクトリ[{0}]が作成できませんでした。({1})", outDir, e.Message));
            }
        }
    }

    private string _svResultSeries = "";
    private string _svResultTotal = "";

    /// <summary>
    /// Start forwards the total result, which is still empty, to the caller. Result logs and
    /// aggregates, End merges the reports and forwards the total, and Cancel forwards the total
    /// without a report.
    /// </summary>
    void checkCallback(PDILv3CheckCallbackArg arg)
    {
        // キャンセルされていた場合
        if (_isCancel && arg.State != PDILv3CallbackState.End && arg.State != PDILv3CallbackState.Cancel)
        {
            // End and Cancel still pass through so the caller gets its final notice; every other
            // state after Cancel logs and asks the library to stop, without notifying the caller.
            this.logPutCancel();
            arg.IsCancel = true;
            return;
        }

        switch (arg.State)
        {
            case PDILv3CallbackState.Start:
                this.logPut(0, "レベル３(DICOMインスタンス)チェック 開始");
                string tempStr = this._isAllFilesCheck ? "（シリーズ内全てのDICOMファイルの内容をチェックします）" : "（シリーズ単位に任意1件のDICOMファイルの内容をチェックします）";
                this.logPut(0, tempStr);
                if (_callback != null)
                {
                    CallbackArg cbArg = new CallbackArg(arg);
                    cbArg.Result = _svResultTotal;
                    // BeginInvoke doesn't wait, so the handler may run later; each event gets its
                    // own cbArg, so later events don't overwrite it.
                    if (_syncObj != null && _syncObj.InvokeRequired)
                    {
                        _syncObj.BeginInvoke(new Action<CallbackArg>(_callback), new object[] { cbArg });
                    }
                    else
                    {
                        _callback(cbArg);
                    }
                }
                break;
            case PDILv3CallbackState.Result:
                // Treats CurrentCheckCount as the 1-based position of the order in the run to look
                // up its series and file numbers.
                string[] svSeriesfileIdIndex = this._seriesfileIdIndexList[arg.CurrentCheckCount - 1].Split(',');
                int indSeries = int.Parse(svSeriesfileIdIndex[0]);
                int indFile = int.Parse(svSeriesfileIdIndex[1]);
                int cntFile = int.Parse(svSeriesfileIdIndex[2]);
                // The series header is logged only with the first file of each series.
                if (indFile == 1)
                    this.logPut(1, String.Format("患者[{0}] 検査日[{1}] モダリティ[{2}] シリーズ[{3}] ファイル数[{4}]", arg.Order.PatientName, arg.Order.StudyDate, arg.Order.Modality, arg.Order.SeriesNo, cntFile));
                this.logPut(2, String.Format("チェック：{0}", arg.Order.TargetDicomFilePath));
                // Compared with the literal error result string; any other result counts as
                // non-error.
                if (arg.Result.Result == "エラー")
                {
                    this.logPutError();
                }
                // Series and total aggregation runs only when a callback is set.
                if (_callback != null)
                {
                    // On the last file of a series the series result is settled and sent, and an
                    // error anywhere in the series sticks. For three files with results non-error,
                    // error, non-error: after file 2 the series holds the error, file 3 leaves it,
                    // and the error is sent and copied to the total.
                    if (indFile == cntFile)
                    {
                        if (_svResultSeries != "エラー") _svResultSeries = arg.Result.Result;
                        // The total takes each finished series' result until one series reports
                        // the error, then keeps the error.
                        if (_svResultTotal != "エラー") _svResultTotal = _svResultSeries;
                        CallbackArg cbArg = new CallbackArg(arg);
                        cbArg.SeriesCount = indSeries;
                        cbArg.Result = _svResultSeries;
                        if (_syncObj != null && _syncObj.InvokeRequired)
                        {
                            _syncObj.BeginInvoke(new Action<CallbackArg>(_callback), new object[] { cbArg });
                        }
                        else
                        {
                            _callback(cbArg);
                        }
                        // Cleared so the next series starts without the previous series' result.
                        _svResultSeries = "";
                    }
                    else if (_svResultSeries != "エラー")
                    {
                        _svResultSeries = arg.Result.Result;
                    }
                }
                break;
            case PDILv3CallbackState.End:
            case PDILv3CallbackState.Cancel:
                // Only a normal End builds the merged report; Cancel skips it.
                if (arg.State == PDILv3CallbackState.End)
                {
                    this.makeReportHtml();
                    this.logPut(0, "レベル３(DICOMインスタンス)チェック 終了");
                }
                if (_callback != null)
                {
                    CallbackArg cbArg = new CallbackArg(arg);
                    cbArg.Result = _svResultTotal;
                    if (_syncObj != null && _syncObj.InvokeRequired)
                    {
                        _syncObj.BeginInvoke(new Action<CallbackArg>(_callback), new object[] { cbArg });
                    }
                    else
                    {
                        _callback(cbArg);
                    }
                }
                break;
        }
    }

    private void makeReportHtml()
    {
        // No orders means Check never ran, so there is nothing to merge.
        if (_orderList == null) { return; }

        //// 結果出力
        XmlDocument doc_a = new XmlDocument();
        XmlNode node_a = null;
        string dir_a = string.Empty;
        foreach (PDILv3CheckOrderInfo order in this._orderList)
        {
            if (File.Exists(order.ResultHtmlFilePath))
            {
                XmlDocument doc_w = new XmlDocument();
                // Each report must parse as XML, or Load throws.
                doc_w.Load(order.ResultHtmlFilePath);

                // The first existing report becomes the base document whole, and its directory
                // decides where the total is saved; missing reports are skipped.
                if (doc_a.DocumentElement == null)
                {
                    doc_a.LoadXml(doc_w.OuterXml);
                    node_a = doc_a.SelectSingleNode("/html/body");
                    dir_a = Path.GetDirectoryName(order.ResultHtmlFilePath);
                }
                else
                {
                    // Later reports give only their page div, preceded by a page-break div; a
                    // report without one adds nothing.
                    XmlNode node_w = doc_w.SelectSingleNode("/html/body/div[@class='page']");
                    if (node_w != null)
                    {
                        // The page-break div is parsed inside a throwaway element, and its first
                        // child is moved into the body.
                        XmlElement ele_dmy = doc_a.CreateElement("dmy");
                        ele_dmy.InnerXml = "<div class=\"pageBreak\"></div>";
                        node_a.AppendChild(ele_dmy.ChildNodes[0]);
                        // ImportNode deep-copies the page, since a node from another XmlDocument
                        // can't be appended directly.
                        node_a.AppendChild(doc_a.ImportNode(node_w, true));
                    }
                }
            }
        }
        // If no report file existed, no total is written.
        if (doc_a.DocumentElement != null)
        {
            doc_a.Save(Path.Combine(dir_a, RESULTHTMLFILENAME));
        }
    }

    /// <summary>
    /// index is passed through unchanged: this class uses 0 for run start and end, 1 for series
    /// headers and 2 for each file. All three log helpers do nothing without a log output.
    /// </summary>
    private void logPut(int index, string massage)
    {
        if (_logOutput == null) { return; }

        _logOutput.output(index, massage);
    }

    private void logPutError()
    {
        if (_logOutput == null) { return; }

        // Logs error code 8011 with no arguments for a file whose result is the error string.
        ErrorInfo ei = new ErrorInfo(8011, new string[0]);
        _logOutput.error(ei);
    }

    private void logPutCancel()
    {
        if (_logOutput == null) { return; }

        // Logs code 9000 when a callback arrives after Cancel.
        ErrorInfo ei = new ErrorInfo(9000, new string[0]);
        _logOutput.error(ei);
    }

    /// <summary>
    ///  提出PDIチェッカ_Lv3 が有効か。
    /// </summary>
    public static bool Enabled { get { return _enabled; } }
    /// <summary>
    /// Static field initializers run before the static constructor body, so these defaults hold
    /// until it changes them.
    /// </summary>
    private static bool _enabled = false;

    public static LicenseData License = null;

    /// <summary>
    /// Runs once before first use of the class. Forced level 2 returns early, leaving _isLicenseNG
    /// false and _requiredShowEULA true. Otherwise the check is enabled when the DLL sits beside
    /// this assembly and the license check doesn't throw; a throwing check disables it and marks
    /// the license NG.
    /// </summary>
    static PDILv3CheckManager()
    {
        if (DicomValidation.Init.IsForceLevel2)
        {
            _enabled = false;
            return;
        }

        string thisDirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        _enabled = File.Exists(Path.Combine(thisDirPath, LV3CHECKDLL));
        _isLicenseNG = false;
        if (_enabled)
        {
            try
            {
                License = DORSAREN.PDILv3Checker.LicenseManage.LicenseChecker.CheckLicense();
            }
            catch
            {
                _enabled = false;
                _isLicenseNG = true;
            }
        }

        //// EULAの表示をするか。
        if (!_enabled || (!_isLicenseNG && !DORSAREN.PDILv3Checker.LicenseManage.EULA.RequiredShowEULA()))
        {
            // When enabled the license can't be NG, so the flag follows EULA.RequiredShowEULA(),
            // which is called only then; when disabled, no EULA is required.
            _requiredShowEULA = false;
        }
    }

    public static bool IsLicenseNG { get { return _isLicenseNG; } }
    private static bool _isLicenseNG = false;
    public static bool RequiredShowEULA { get { return _requiredShowEULA; } }
    private static bool _requiredShowEULA = true;
}
}
