/*
 * Contracts for validation steps. OutputIF is the common surface for output path, process number,
 * group name, description, report XML, logger, output and result. Three contracts build on it.
 * ValidationIF is called per image with patient, study, series, image and file, and adds before
 * and after hooks. BeforeValidationIF takes only a root path; ISOChecker passes a drive there.
 * AfterValidationIF receives the collected patient list and image files.
 */
using System.Collections.Generic;
using System.IO;
using DicomValidation.Common;
using DicomValidation.Data;
using DicomValidation.LogOutput;
using DicomValidation.Report;
using DicomValidation.Validation;

namespace DicomValidation.Validation
{
    /// <summary>
    /// 検査管理インターフェイス
    /// </summary>
    internal interface OutputIF
    {
        void setCheckOutPath(string path);

        int processNo
        {
            get;
            set;
        }

        string CheckGroupName
        {
            get;
            set;
        }
        void setDicomCheckResultXml(DicomCheckReportXml dicomCheckResultXml);

        void setLogOutput(LogOutputIF logoutput);

        string Discription
        {
            get;
            set;
        }

        void output();

        Validate.RSULT getValidate();

        bool isValidateType
        {
            get;
        }
    }

    internal interface ValidationIF : OutputIF
    {
        void beforeValidation(string rootPath);

        void validation(string rootPath, Patient patient, Study study,Series series, Image image, FileInfo fileInfo);

        void afterValidation(string rootPath,List<Patient> list,List<FileInfo> imagePathList);
    }

    internal interface BeforeValidationIF : OutputIF
    {
        void validation(string rootPath);

    }

    internal interface AfterValidationIF : OutputIF
    {
        void validation(string rootPath, List<Patient> list, List<FileInfo> imagePathList);

    }
}
