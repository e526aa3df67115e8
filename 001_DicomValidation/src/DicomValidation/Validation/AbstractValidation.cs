/*
 * Shared state and reporting for every check. Errors are collected in a list, the running result
 * is kept in a Validate object, and messages go to the log. The caller must set the log output,
 * the report and the XPath checkOutPath before use; output then writes the result text to that
 * node of the report.
 */
using System;
using System.Collections.Generic;
using DicomValidation.Validation.Exception;
using DicomValidation.Data;
using DicomValidation.LogOutput;
using DicomValidation.Report;

namespace DicomValidation.Validation
{
    /// <summary>
    /// エラー結果報告操作インターフェースの実装クラス
    /// </summary>
    public abstract class AbstractValidation : OutputIF
    {
        protected List<ErrorInfo> error = new List<ErrorInfo>();
        protected Validate validate = new Validate();
        /// <summary>
        /// XPath into the report. With "Report/CheckResult/DicomDirRole/DicomCheck", isValidateType
        /// is true; with "Report/BaseInfo/CheckReslt", it is false.
        /// </summary>
        protected String checkOutPath = "";
        protected DicomCheckReportXml dicomCheckResultXml;
        protected LogOutputIF logoutput;

        private int processNoValue;

        private string _checkGroupName = string.Empty;
        private string _discription = string.Empty;

        /// <summary>
        /// 妥当性検査結果の出力パス
        /// </summary>
        /// <param name="path"></param>
        public void setCheckOutPath(string path)
        {
            this.checkOutPath = path;
        }

        /// <summary>
        /// ログ出力先クラスセット
        /// </summary>
        /// <param name="logoutput"></param>
        public void setLogOutput(LogOutputIF logoutput)
        {
            this.logoutput = logoutput;
        }

        /// <summary>
        /// 妥当性検査結果出力クラスセット
        /// </summary>
        /// <param name="dicomCheckResultXml"></param>
        public void setDicomCheckResultXml(DicomCheckReportXml dicomCheckResultXml)
        {
            this.dicomCheckResultXml = dicomCheckResultXml;
        }

        public int processNo
        {
            get { return processNoValue; }
            set { processNoValue = value; }
        }

        //エラー情報の格納（継承先で呼び出している）
        public virtual void setError(int massageNo, params String[] param)
        {
            // Each error's type is passed to validate before the error is stored and logged.
            ErrorInfo err = new ErrorInfo(massageNo, param);
            validate.setValidate(err.getErrorType());
            error.Add(err);

            // FATAL and ERROR go to the error log, which LogListOutput draws red; any other type
            // is logged as a warning. logoutput must be set first, or this call throws.
            if (err.getErrorType() == Validation.Validate.RSULT.FATAL || err.getErrorType() == Validation.Validate.RSULT.ERROR)
            {
                logoutput.error(err);
            }
            else {
                logoutput.warning(err);
            }
        }

        /// <summary>
        /// 検査自体がエラー発生せず、処理がすべて実行できた時、要素ごとの検査結果を出力する。
        /// エラー発生で中断した場合は、このメソッドは呼ばれず、呼び出し元でシステムエラーを出力する。
        /// </summary>
        public virtual void output()
        {
            // Writes validate.ToString() into the node named by checkOutPath; setValue throws if
            // the report has no such node.
            dicomCheckResultXml.setValue(checkOutPath, validate.ToString());
        }

        public Validate.RSULT getValidate()
        {
            return validate.validate;
        }

        public string CheckGroupName
        {
            get { return _checkGroupName; }
            set { _checkGroupName = value; }
        }

        public string Discription
        {
            get { return _discription; }
            set { _discription = value; }
        }

        public bool isValidateType
        {
            get { return (checkOutPath.IndexOf("/CheckResult/") >= 0); }
        }

    }
}
